/*
 * City entity that wraps a FighterData.
 */
using Reborn.Core;

public class CityFighter : AbstractEntity
{
    private const int TRAINING_LOSS_WARNING_HOURS = 24;

    public FighterData Data { get; set; }

    public string GetGladiatorName()
    {
        return Data.name;
    }

    public bool IsTrainingLossNear()
    {
        // True only when training is above zero and the loss is due within 24 hours: with the loss
        // at 10:00 tomorrow and the time now 11:00, now plus 24 hours is past it.
        return Data.training > 0 && TimeManager.Instance.GetServerTime().AddHours(TRAINING_LOSS_WARNING_HOURS) >= Data.trainingLossDate;
    }
}

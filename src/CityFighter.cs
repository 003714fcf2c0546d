using System;

public class CityFighter : AbstractEntity
{
    public FighterData Data { get; private set; }

    public string GetGladiatorName()
    {
        return Data.name;
    }

    public bool IsTrainingLossNear()
    {
        throw new NotImplementedException();
    }
}

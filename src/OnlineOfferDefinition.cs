using System;

[Serializable]
public class OnlineOfferDefinition
{
    public enum TierCategory
    {
        NONE,
        TIER_1,
        TIER_2,
        TIER_3,
        TIER_4,
        TIER_5
    }

    public void ConfigureDates()
    {
        throw new NotImplementedException();
    }
}

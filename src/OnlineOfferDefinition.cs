/*
 * Serializable offer window with start and end times in Unix milliseconds, and numbered tiers from
 * 1 to 5. ConfigureDates must run after loading to fill the UTC DateTime fields; for example,
 * 86400000 becomes one day after the Unix epoch.
 */
using System;

[Serializable]
public class OnlineOfferDefinition
{
    public enum TierCategory
    {
        TIER_1 = 1,
        TIER_2,
        TIER_3,
        TIER_4,
        TIER_5
    }

    public long startTime;
    public long endTime;
    public DateTime startDate;
    public DateTime endDate;

    public void ConfigureDates()
    {
        startDate = DateTimeOffset.FromUnixTimeMilliseconds(startTime).UtcDateTime;
        endDate = DateTimeOffset.FromUnixTimeMilliseconds(endTime).UtcDateTime;
    }
}

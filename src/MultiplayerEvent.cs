/*
 * Serializable timed event made of consecutive seasons of seasonDays days from startDate, at most
 * maxSeasons of them, with expiry judged against server time.
 */
using System;
using Reborn.Core;

[Serializable]
public class MultiplayerEvent
{
    public string eventNameKey;
    public DateTime startDate;
    public float seasonDays;
    public int maxSeasons = 1;

    public int GetMaxSeasons(UserInfo _userInfo)
    {
        return maxSeasons;
    }

    public DateTime GetNextEndOfSeason()
    {
        DateTime end = startDate;
        // Adds one season for each end already past, up to maxSeasons times. Start at day 0, 7-day
        // seasons, max 3, server at day 10: ends 0 and 7 have passed, so 14 is returned. Once
        // every season is over, the last end comes back even though it is past.
        for (int season = 0; season < maxSeasons && HasExpired(end); season++)
        {
            end = end.AddDays(seasonDays);
        }
        return end;
    }

    public bool HasExpired(DateTime _date)
    {
        return _date <= TimeManager.Instance.GetServerTime();
    }
}

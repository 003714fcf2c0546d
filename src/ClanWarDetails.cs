/*
 * Serializable container for one team's clan war data: identity, banner, xp and war points.
 */
using System;

[Serializable]
public class ClanWarDetails
{
    [Serializable]
    public class WarTeamData
    {
        public string teamId;
        public string teamName;
        public string bannerBase64;
        public int xp;
        public int warPoints;
    }
}

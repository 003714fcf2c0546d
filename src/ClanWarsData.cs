/*
 * Serializable pair of team records; GetTeamData(true) returns firstTeam and false returns
 * secondTeam.
 */
using System;

[Serializable]
public class ClanWarsData
{
    public ClanWarDetails.WarTeamData firstTeam;
    public ClanWarDetails.WarTeamData secondTeam;

    public ClanWarDetails.WarTeamData GetTeamData(bool _firstTeam)
    {
        return _firstTeam ? firstTeam : secondTeam;
    }
}

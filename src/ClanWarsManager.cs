/*
 * Scene singleton that holds the current clan war's teams, scores, per-sample scores, phase, and
 * start and end dates.
 */
using System;
using Reborn.Core;
using UnityEngine;

public class ClanWarsManager : MonoBehaviour
{
    public static ClanWarsManager Instance { get; private set; }

    public ClanWarDetails.WarTeamData MyTeam { get; set; }
    public ClanWarDetails.WarTeamData EnemyTeam { get; set; }
    public int MyTeamScore { get; set; }
    public int EnemyTeamScore { get; set; }
    public int MyTeamScorePerSampleTime { get; set; }
    public int EnemyTeamScorePerSampleTime { get; set; }
    public ClanWarState ClanWarState { get; set; }
    public DateTime WarStartDate { get; set; }
    public DateTime WarEndDate { get; set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// True selects the local team's per-sample score and false selects the enemy's.
    /// </summary>
    public int GetScoresPerSampleTime(bool _myTeam)
    {
        return _myTeam ? MyTeamScorePerSampleTime : EnemyTeamScorePerSampleTime;
    }

    /// <summary>
    /// Seconds from the current server time to WarEndDate; the value becomes negative once the end
    /// date has passed.
    /// </summary>
    public double TimeLeftInSeconds()
    {
        return (WarEndDate - TimeManager.Instance.GetServerTime()).TotalSeconds;
    }

    /// <summary>
    /// Works the same way but measures toward WarStartDate, so it turns negative once the start has
    /// passed.
    /// </summary>
    public double TimePreviewLeftInSeconds()
    {
        return (WarStartDate - TimeManager.Instance.GetServerTime()).TotalSeconds;
    }
}

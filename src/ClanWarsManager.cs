using System;
using UnityEngine;

public class ClanWarsManager : MonoBehaviour
{
    public static ClanWarsManager Instance { get; private set; }

    public ClanWarDetails.WarTeamData MyTeam { get; set; }
    public ClanWarDetails.WarTeamData EnemyTeam { get; set; }
    public int MyTeamScore { get; set; }
    public int EnemyTeamScore { get; set; }
    public ClanWarState ClanWarState { get; set; }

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

    public int GetScoresPerSampleTime(bool _myTeam)
    {
        throw new NotImplementedException();
    }

    public double TimeLeftInSeconds()
    {
        throw new NotImplementedException();
    }

    public double TimePreviewLeftInSeconds()
    {
        throw new NotImplementedException();
    }
}

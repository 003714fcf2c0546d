/*
 * Shows the two sides of a clan war next to each other: names, banners, point totals, a laurel on
 * the leader, the points each side gains per sample and a countdown. Initialize reads the live war
 * from ClanWarsManager.Instance, and InitializePastWarScore fills the same fields from a given
 * ClanWarsData. RefreshScore can be called again whenever totals change. Update reruns
 * ConfigureTimer every frame while both timer texts are assigned, so the countdown follows the
 * manager's state. The two clan buttons are hooked in OnEnable and unhooked in OnDisable, and both
 * end in OpenClanWindow, which opens the clan window of whichever HUD matches the game state.
 */
using GameSparks.Api.Responses;
using Reborn.TaskManaging;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClanWarsScore : MonoBehaviour
{
    /// <summary>
    /// Localization keys for the timer title; CLAN_WAR_END is looked up only in InitializeTime.
    /// </summary>
    public const string CLAN_WAR_TIME_START_TITLE = "CLAN_WAR_TIME_START_TITLE";
    public const string CLAN_WAR_TIME_END_TITLE = "CLAN_WAR_TIME_END_TITLE";
    public const string CLAN_WAR_END = "CLAN_WAR_END";
    public Text myTeamName;
    public Text myTeamScore;
    public Text myTeamCurrentScoreAdd;
    public UIClanBanner myTeamFlag;
    public Image myTeamLaurel;
    public Text enemyName;
    public Text enemyScore;
    public Text enemyCurrentScoreAdd;
    public UIClanBanner enemyFlag;
    public Image enemyLaurel;
    public Text timeLeftTitle;
    public Text timeLeft;
    public RebornButton myTeamGoToClanButton;
    public RebornButton enemyTeamGoToClanButton;
    /// <summary>
    /// When true, the enemy button takes the opponent from GameFSM.gameData.previousClanWarsData
    /// instead of the live war.
    /// </summary>
    public bool isPreviousWar;

    /// <summary>
    /// Handlers are added here and removed in OnDisable, so toggling the object does not stack
    /// duplicate subscriptions.
    /// </summary>
    public void OnEnable()
    {
        if (myTeamGoToClanButton != null) myTeamGoToClanButton.OnClickEvent += GoToClanWindowWithMyClan;
        if (enemyTeamGoToClanButton != null) enemyTeamGoToClanButton.OnClickEvent += GoToClanWindowWithEnemyClan;
    }

    public void OnDisable()
    {
        if (myTeamGoToClanButton != null) myTeamGoToClanButton.OnClickEvent -= GoToClanWindowWithMyClan;
        if (enemyTeamGoToClanButton != null) enemyTeamGoToClanButton.OnClickEvent -= GoToClanWindowWithEnemyClan;
    }

    void Update()
    {
        if (timeLeft != null && timeLeftTitle != null)
        {
            ConfigureTimer();
        }
    }

    /// <summary>
    /// Does nothing when no ClanWarsManager exists. The own banner uses Clan.GetLevel(), while the
    /// enemy level is computed from the enemy's xp.
    /// </summary>
    public void Initialize()
    {
        if (ClanWarsManager.Instance != null)
        {
            InitializeTime();
            var _myTeamData = ClanWarsManager.Instance.MyTeam;
            if (_myTeamData != null)
            {
                myTeamName.text = _myTeamData.teamName;
                myTeamFlag.RefreshContent(_myTeamData.bannerBase64, Clan.GetLevel());
            }

            var _enemyData = ClanWarsManager.Instance.EnemyTeam;
            if (_enemyData != null)
            {
                enemyName.text = _enemyData.teamName;
                enemyFlag.RefreshContent(_enemyData.bannerBase64, Clan.CalculateLevel(_enemyData.xp));
            }
            // Goes through RefreshScore so the laurels, the per-sample labels and the score
            // counters are set up too, not just the totals.
            RefreshScore(ClanWarsManager.Instance.MyTeamScore, ClanWarsManager.Instance.EnemyTeamScore);
        }
    }

    /// <summary>
    /// Returns and leaves the view unchanged when the player has no clan. Scores are written
    /// straight from warPoints, with no laurel, per-sample label or counter update.
    /// </summary>
    public void InitializePastWarScore(ClanWarsData _data)
    {
        ClanWarDetails.WarTeamData _myTeamData;
        ClanWarDetails.WarTeamData _enemyData;

        if (!Clan.HasClan)
            return;

        // Whichever side's teamId equals the player's clan is "mine". For example, if side true
        // matches, true is mine and false is the enemy; otherwise the roles swap.
        if (_data.GetTeamData(true).teamId == Clan.Current.teamId)
        {
            _myTeamData = _data.GetTeamData(true);
            _enemyData = _data.GetTeamData(false);
        }
        else
        {
            _myTeamData = _data.GetTeamData(false);
            _enemyData = _data.GetTeamData(true);
        }

        if (_myTeamData != null)
        {
            myTeamName.text = _myTeamData.teamName;
            myTeamFlag.RefreshContent(_myTeamData.bannerBase64, Clan.GetLevel());
            myTeamScore.text = _myTeamData.warPoints.ToString();
        }

        if (_enemyData != null)
        {
            enemyName.text = _enemyData.teamName;
            enemyFlag.RefreshContent(_enemyData.bannerBase64, Clan.CalculateLevel(_enemyData.xp));
            enemyScore.text = _enemyData.warPoints.ToString();
        }
    }


    public void RefreshScore(int _myTeamScore, int _enemyScore)
    {
        // Both score texts are required; if either is missing, nothing else in this method runs
        // either.
        if (myTeamScore == null || enemyScore == null) return;

        myTeamScore.text = _myTeamScore.ToString();
        enemyScore.text = _enemyScore.ToString();

        if (myTeamLaurel != null && enemyLaurel != null)
        {
            // Both laurels are hidden first, so a tie such as 10 vs 10 shows neither.
            myTeamLaurel.gameObject.SetActive(false);
            enemyLaurel.gameObject.SetActive(false);


            if (_myTeamScore > _enemyScore)
                myTeamLaurel.gameObject.SetActive(true);

            else if (_enemyScore > _myTeamScore)
                enemyLaurel.gameObject.SetActive(true);
        }

        // A gain of 0 hides that side's "+N" label; any other value shows it, for example "+5".
        int _myTimeSamplePointsPerSample = ClanWarsManager.Instance.GetScoresPerSampleTime(true);
        int _enemyTimeSamplePointsPerSample = ClanWarsManager.Instance.GetScoresPerSampleTime(false);
        if (myTeamCurrentScoreAdd != null && enemyCurrentScoreAdd != null)
        {
            if (_myTimeSamplePointsPerSample == 0)
                myTeamCurrentScoreAdd.gameObject.SetActive(false);
            else
                myTeamCurrentScoreAdd.gameObject.SetActive(true);

            if (_enemyTimeSamplePointsPerSample == 0)
                enemyCurrentScoreAdd.gameObject.SetActive(false);
            else
                enemyCurrentScoreAdd.gameObject.SetActive(true);

            myTeamCurrentScoreAdd.text = string.Format("+{0}", _myTimeSamplePointsPerSample.ToString());
            enemyCurrentScoreAdd.text = string.Format("+{0}", _enemyTimeSamplePointsPerSample.ToString());

        }

        // An optional counter on each score text is refreshed with its side flag: true for my
        // team, false for the enemy.
        ClanWarsDynamicScoreCounter _myTeamCounter = myTeamScore.GetComponent<ClanWarsDynamicScoreCounter>();
        if (_myTeamCounter != null)
        {
            _myTeamCounter.Refresh(true);
        }

        ClanWarsDynamicScoreCounter _enemyTeamCounter = enemyScore.GetComponent<ClanWarsDynamicScoreCounter>();
        if (_enemyTeamCounter != null)
        {
            _enemyTeamCounter.Refresh(false);
        }
    }

    /// <summary>
    /// InWar counts down to the war's end and InPreview to its start, with the seconds cut to an
    /// int before formatting. Any other state blanks both texts.
    /// </summary>
    private void ConfigureTimer()
    {
        if (ClanWarsManager.Instance.ClanWarState == ClanWarState.InWar)
        {
            if (timeLeft != null)
            {
                timeLeft.text = Task<TaskTypes>.GetFormatedDate((int)ClanWarsManager.Instance.TimeLeftInSeconds());
            }
            if (timeLeftTitle != null)
                timeLeftTitle.text = RebornLocalization.Get(CLAN_WAR_TIME_END_TITLE);
        }

        else if (ClanWarsManager.Instance.ClanWarState == ClanWarState.InPreview)
        {
            if (timeLeft != null)
            {
                timeLeft.text = Task<TaskTypes>.GetFormatedDate((int)ClanWarsManager.Instance.TimePreviewLeftInSeconds());
            }
            if (timeLeftTitle != null)
                timeLeftTitle.text = RebornLocalization.Get(CLAN_WAR_TIME_START_TITLE);
        }

        else
        {
            if (timeLeft != null)
                timeLeft.text = string.Empty;
            if (timeLeftTitle != null)
                timeLeftTitle.text = string.Empty;
        }
    }

    /// <summary>
    /// Sets only the title; the time text itself is written by ConfigureTimer. If the war has 0 or
    /// fewer seconds left, both timer objects are hidden, and nothing in this class turns them back
    /// on.
    /// </summary>
    private void InitializeTime()
    {
        if (timeLeft != null && timeLeftTitle != null)
        {
            if (ClanWarsManager.Instance.ClanWarState == ClanWarState.InWar)
            {
                timeLeftTitle.text = RebornLocalization.Get(CLAN_WAR_TIME_END_TITLE);
                if ((int)ClanWarsManager.Instance.TimeLeftInSeconds() <= 0)
                {
                    if (timeLeft != null)
                        timeLeft.gameObject.SetActive(false);
                    timeLeftTitle.gameObject.SetActive(false);
                }
            }

            else if (ClanWarsManager.Instance.ClanWarState == ClanWarState.InPreview)
            {
                timeLeftTitle.text = RebornLocalization.Get(CLAN_WAR_TIME_START_TITLE);
            }

            else
            {
                RebornLocalization.Get(CLAN_WAR_END);
            }
        }
    }

    /// <summary>
    /// In game states other than City and ClanWars, nothing opens. The window is opened before
    /// ClanWarsVisitor is given the clan.
    /// </summary>
    public void OpenClanWindow(Clan _clan)
    {
        if (GameFSM.Instance.ActualGameState() == GameFSM.GameStates.City)
        {
            CityHud.Instance.clanWindow.Open();
            CityHud.Instance.clanWindow.ClanWarsVisitor(_clan);
        }
        else if (GameFSM.Instance.ActualGameState() == GameFSM.GameStates.ClanWars)
        {
            ClanWarsHud.Instance.clanWindow.Open();
            ClanWarsHud.Instance.clanWindow.ClanWarsVisitor(_clan);
        }
    }

    /// <summary>
    /// isPreviousWar chooses between the live opponent and the previous war's opponent.
    /// </summary>
    void GoToClanWindowWithEnemyClan(GameObject _source)
    {
        if (!isPreviousWar)
            GoToClanWindowWithEnemyClanInWar();
        else
            GoToClanWindowWithEnemyClanInLastWarResult();
    }

    void GoToClanWindowWithEnemyClanInWar()
    {
        // The lookup is asynchronous. On success the first clan in the returned list is opened; a
        // failed lookup is ignored.
        FENLAREXOnlineManager.Instance.FindClanById(ClanWarsManager.Instance.EnemyTeam.teamId, (List<Clan> clans, bool succes) =>
        {
            if (succes)
            {
                OpenClanWindow(clans[0]);
            }
        });
    }

    /// <summary>
    /// The opponent is the side of the previous war whose teamId is not the player's clan. Returns
    /// when the player has no clan.
    /// </summary>
    void GoToClanWindowWithEnemyClanInLastWarResult()
    {
        if (!Clan.HasClan)
            return;

        string _id;

        if (GameFSM.gameData.previousClanWarsData.GetTeamData(true).teamId == Clan.Current.teamId)
        {
            _id = GameFSM.gameData.previousClanWarsData.GetTeamData(false).teamId;
        }
        else
        {
            _id = GameFSM.gameData.previousClanWarsData.GetTeamData(true).teamId;
        }

        FENLAREXOnlineManager.Instance.FindClanById(_id, (List<Clan> clans, bool succes) =>
        {
            if (succes)
            {
                OpenClanWindow(clans[0]);
            }
        });
    }

    /// <summary>
    /// My own clan is opened from Clan.Current directly, with no online lookup.
    /// </summary>
    void GoToClanWindowWithMyClan(GameObject _source)
    {
        if (!Clan.HasClan)
            return;

        OpenClanWindow(Clan.Current);
    }
}

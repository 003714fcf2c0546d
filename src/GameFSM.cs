/*
 * Singleton that boots the game and reports which top-level state it is in. Awake loads or creates
 * the save into the static gameData and userSaveGame, then enters Loading. Start passes gameData
 * to the resources manager and, when completeBootOnStart is set, starts online initialization.
 * Only a successful online init moves to City, after OnOnlineInitialized is raised and shop offers
 * are requested. Resuming from pause outside Loading runs the same boot again, unless a skip
 * window set beforehand is still open.
 */
using System;
using FSM;
using UnityEngine;

public class GameFSM : MonoBehaviour
{
    public enum GameStates
    {
        Loading,
        City,
        WorldMap,
        ClanWars,
        MultiplayerCombat
    }

    public static GameFSM Instance { get; private set; }
    /// <summary>
    /// Static, so SaveGameManager.LoadOrCreate can fill it and other classes can read it without
    /// the instance.
    /// </summary>
    public static GameData gameData;
    public static UserSaveGame userSaveGame;
    public static event Action OnOnlineInitialized;

    public bool enableFacebookLogin = true;
    public bool completeBootOnStart = true;
    public FSMStateMachine fsm = new FSMStateMachine();
    public FSMState loadingState = new FSMState("Loading");
    public FSMState cityState = new FSMState("City");
    public FSMState worldMapState = new FSMState("WorldMap");
    public FSMState clanWarsState = new FSMState("ClanWars");
    public FSMState multiplayerCombatState = new FSMState("MultiplayerCombat");
    public bool tutorialActive;
    /// <summary>
    /// Deadline in realtimeSinceStartup seconds; resumes before it do not restart the boot.
    /// </summary>
    private float skipInitializationUntil;

    public HelpShiftManager HelpShiftProperty
    {
        get { return GetComponent<HelpShiftManager>(); }
    }

    void Awake()
    {
        Instance = this;
        // Runs before the first state change, and LoadOrCreate leaves gameData non-null for Start
        // to hand on.
        SaveGameManager.LoadOrCreate();
        fsm.ChangeState(loadingState);
    }

    void Start()
    {
        if (FENLAREXResourcesManager.Instance != null)
        {
            FENLAREXResourcesManager.Instance.Initialize(gameData);
        }
        if (completeBootOnStart)
        {
            CompleteInitBoostrap();
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Compares the current state by reference. Any state that matches none of these, Loading
    /// included, reports Loading.
    /// </summary>
    public GameStates ActualGameState()
    {
        FSMState state = fsm.GetCurrentState();
        if (state == cityState) return GameStates.City;
        if (state == worldMapState) return GameStates.WorldMap;
        if (state == clanWarsState) return GameStates.ClanWars;
        if (state == multiplayerCombatState) return GameStates.MultiplayerCombat;
        return GameStates.Loading;
    }

    public bool IsTutorialActive()
    {
        return tutorialActive;
    }

    public void SkipInitializationWhenReturningFromBackground(int _seconds)
    {
        // At realtimeSinceStartup 100 with 30 seconds, any resume before 130 keeps the current
        // state.
        skipInitializationUntil = Time.realtimeSinceStartup + _seconds;
    }

    void OnApplicationPause(bool _paused)
    {
        // Acts only on resume, not on pause, and not while already Loading, so two boots do not
        // overlap.
        if (!_paused && fsm.GetCurrentState() != loadingState && Time.realtimeSinceStartup >= skipInitializationUntil)
        {
            fsm.ChangeState(loadingState);
            CompleteInitBoostrap();
        }
    }

    public void CompleteInitBoostrap()
    {
        FENLAREXOnlineManager.Instance.Initialize((bool _success) =>
        {
            if (!_success)
            {
                // On failure the machine stays in Loading.
                return;
            }
            if (HelpShiftProperty != null)
            {
                HelpShiftProperty.Inititialize();
            }
            if (OnOnlineInitialized != null)
            {
                OnOnlineInitialized();
            }
            if (ShopOffersManager.Instance != null)
            {
                ShopOffersManager.Instance.DownloadMerchantOffers(null);
                ShopOffersManager.Instance.GetTierAndDownloadEventOffers(null);
                ShopOffersManager.Instance.GetAllEventsOffers(null);
                ShopOffersManager.Instance.DownloadAtributtionGift(null);
            }
            // City is entered last, after listeners have run and the offer requests are sent.
            fsm.ChangeState(cityState);
        });
    }

    public string RivalUserId { get; private set; }

    public void GoToMultiplayerCombat(MultiplayerEvent _event, MatchDifficulties _difficulty, string _rivalUserId, object _rivalData, bool _isDeveloperFight)
    {
        // Only the rival id is kept here; the other arguments are not stored by this method.
        RivalUserId = _rivalUserId;
        fsm.ChangeState(multiplayerCombatState);
    }
}

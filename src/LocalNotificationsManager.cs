/*
 * Schedules Android local notifications when the app pauses and cancels them on start and on
 * resume. On pause, with notifications enabled and a task manager present, it schedules one
 * notification per active task that has body text and is not waiting for manual completion. It
 * then schedules one for each seasonal, unexpired local and cached server multiplayer event. Every
 * scheduled id is kept in the user save game, so ClearNotifications can cancel them all later.
 * Turning notifications on also registers with Google Cloud Messaging and polls each second until
 * a registration id arrives, then hands it to the online manager as a push token.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using Reborn.TaskManaging;
using UnityEngine;


public class LocalNotificationsManager : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Passed as cancelsNotificationId. It is incremented only for event notifications, while task
    /// notifications reuse its current value. ClearNotifications resets it to zero.
    /// </summary>
    private int androidNotificationsCount;

    public AudioClip notificationSound;
    private static LocalNotificationsManager instance;
    private bool notificationsEnabled;
    private readonly string GCM_SENDER_ID = "YOUR_GCM_SENDER_ID";
    /// <summary>
    /// Stays empty until HandleRegistrationSucceeded stores an id; the registration coroutine polls
    /// on this value.
    /// </summary>
    private string androidRegistratioId = string.Empty;
    #endregion

    #region Properties
    /// <summary>
    /// When the field is null (before Awake or after OnDestroy), falls back to the component on
    /// GameFSM.Instance. That lookup yields null if the component is not there.
    /// </summary>
    public static LocalNotificationsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameFSM.Instance.GetComponent<LocalNotificationsManager>();
            }

            return instance;
        }

        private set { instance = value; }
    }

    public string TokenInStringFormat { get; private set; }
    
    #endregion

    #region Methods
    #region Unity Methods
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (GameFSM.userSaveGame != null)
        {
            // Without a loaded save the cached flag stays false, so pausing schedules nothing
            // until ToggleNotifications is called.
            notificationsEnabled = GameFSM.userSaveGame.localNotifications;
        }

        // Removed from the static event again in OnDestroy.
        GoogleCloudMessagingManager.registrationSucceededEvent += HandleRegistrationSucceeded;

        // Clear all notifications when opening the game
        ClearNotifications();
    }

    void OnDestroy()
    {
        GoogleCloudMessagingManager.registrationSucceededEvent -= HandleRegistrationSucceeded;
        Instance = null;
    }

    void HandleRegistrationSucceeded(string regId)
    {
        androidRegistratioId = regId;
    }
   

    #endregion
    #region Public API

    /// <summary>
    /// Reads the saved setting rather than the cached field, and needs GameFSM.userSaveGame to be
    /// loaded.
    /// </summary>
    public bool AreNotificationsEnabled()
    {
        return GameFSM.userSaveGame.localNotifications;
    }

    /// <summary>
    /// Updates both the cached and the saved flag. Turning off only changes these flags;
    /// notifications already scheduled stay until the next ClearNotifications.
    /// </summary>
    public void ToggleNotifications(bool _toggle)
    {
        notificationsEnabled = _toggle;
        GameFSM.userSaveGame.localNotifications = _toggle;
        if (_toggle)
        {
            InitializeForPushNotifications((token) =>
            {
                if (token != null && FENLAREXOnlineManager.Instance != null)
                {
                    FENLAREXOnlineManager.Instance.InitializePushNotifications(token);
                }
            });
        }
    }

    public void InitializeForPushNotifications(Action<String> _onComplete)
    {
        StartCoroutine(InitializeForPushNotificationsCoroutine(_onComplete));
    }

    /// <summary>
    /// Registers, waits one second, then either delivers the id or starts a fresh copy of itself
    /// that registers again. It retries every second with no limit until an id arrives, and
    /// _onComplete must not be null.
    /// </summary>
    public IEnumerator InitializeForPushNotificationsCoroutine(Action<String> _onComplete)
    {
        GoogleCloudMessaging.register(GCM_SENDER_ID);
        yield return new WaitForSeconds(1);
        if (androidRegistratioId != string.Empty)
        {
            _onComplete.Invoke(androidRegistratioId);
        }
        else
        {
            StartCoroutine(InitializeForPushNotificationsCoroutine(_onComplete));
        }

        yield return null;
    }

    #endregion
    #region Scheduling Methods
    
    void OnApplicationPause(bool pause)
    {
        // Pausing schedules notifications; resuming (pause false) cancels everything scheduled.
        if (pause)
        {
            if (TaskManager<TaskTypes>.Instance == null)
            {
                return;
            }

            if (!notificationsEnabled)
            {
                return;
            }

            // Counts scheduled notifications. In the task loop it advances only when a
            // notification was actually created.
            var index = 0;

            var localTasks = TaskManager<TaskTypes>.Instance.GetAllActiveTasks().Values;
            // Send local notifications for every active local task
            foreach (var task in localTasks)
            {
                // Tasks waiting for manual completion get no notification.
                if (task.status != Status.WAITING_MANUAL_COMPLETE)
                {
                    var toAdd = CreateLocalNotificationFromTask(task, index);
                    if (toAdd)
                    {
                        index++;
                    }
                }
            }

            // fetch all locally created events
            var localEvents = MultiplayerEventsController.Instance.GetAllLocalEvents();

            foreach (var localEvent in localEvents)
            {
                CreateLocalNotificationFromMultiplayerEvent(localEvent, index);
                // Advances for every event, even when the event is skipped as non-seasonal or
                // expired.
                index++;
            }

            // fetch cached events from server, if any are cached
            var serverEvents = MultiplayerEventsController.Instance.GetCachedEventsFromServer();

            // A null or empty cache from the server schedules nothing.
            if (serverEvents != null && serverEvents.Length > 0)
            {
                foreach (var serverEvent in serverEvents)
                {
                    CreateLocalNotificationFromMultiplayerEvent(serverEvent, index);
                    index++;
                }
            }
        }
        else
        {
            ClearNotifications();
        }
    }

    private bool CreateLocalNotificationFromTask(Task<TaskTypes> _task, int _index)
    {
        var toReturn = false;
        // Create a push notifications
        var text = GetBodyForNotification(_task);
        if (!string.IsNullOrEmpty(text))
        {
            // Delay until the task ends, measured against local time and truncated to whole
            // seconds when cast. For example, 90.7 s left gives a delay of 90. The same text fills
            // all three string arguments of the configuration.
            var timeToEnd = _task.GetLocalEndDate() - DateTime.Now;

            var cfg = new AndroidNotificationConfiguration((long)timeToEnd.TotalSeconds, text, text, text);
            cfg.sound = true;
            cfg.vibrate = true;
            toReturn = true;
            cfg.cancelsNotificationId = androidNotificationsCount;
            var notificationId = EtceteraAndroid.scheduleNotification(cfg);
            // Storing the id in the save game lets ClearNotifications cancel it, including after a
            // restart.
            GameFSM.userSaveGame.androidNotificationsId.Add(notificationId);
        }

        return toReturn;
    }

    private string GetBodyForNotification(Task<TaskTypes> _task)
    {
        string toReturn = null;

        // PVE_FIGHT and any other type return null, so no notification is made for them. Targets
        // are cast with as, so a target of an unexpected type becomes null and the following call
        // throws.
        switch (_task.type)
        {
            case TaskTypes.HEALING:
                var cFighter = _task.GetTarget() as CityFighter;
                toReturn = RebornLocalization.Get("FIGHTER_HEALING_NOTIFICATION", cFighter.GetGladiatorName());
                break;
            case TaskTypes.LEVELING_UP:
                var cLevelFighter = _task.GetTarget() as CityFighter;
                // Names the next rank, not the current one: meta level 3 produces the readable
                // name for 4.
                var currentRank = cLevelFighter.Data.GetMetaLevel();
                var rankName = FighterManager.Instance.GetReadableRankAndMetaLevel(currentRank + 1);
                toReturn = RebornLocalization.Get("FIGHTER_LEVELINGUP_NOTIFICATION", cLevelFighter.GetGladiatorName(), rankName);
                break;
            case TaskTypes.TRAINING:
                var cTrainingFighter = _task.GetTarget() as CityFighter;
                toReturn = RebornLocalization.Get("FIGHTER_TRAINING_NOTIFICATION", cTrainingFighter.GetGladiatorName());
                break;
            case TaskTypes.UPGRADE:
                var building = _task.GetTarget() as Building;
                toReturn = RebornLocalization.Get("BUILDING_UPGRADE_NOTIFICATION", RebornLocalization.Get(building.nameKey));
                break;
            default:
                break;
        }

        return toReturn;
    }

    public void CreateLocalNotificationFromMultiplayerEvent(MultiplayerEvent _multiplayerEvent, int _index)
    {
        // no notifications for non-seasonal events
        if (_multiplayerEvent.GetMaxSeasons(GameFSM.userSaveGame.GetUserInfo()) == 1)
        {
            return;
        }

        var eventName = RebornLocalization.Get(_multiplayerEvent.eventNameKey);
        var notificationText = RebornLocalization.Get("MULTIPLAYER_EVENT_OUTDATED_NOTIFICATION", eventName);
        var eventShowdown = _multiplayerEvent.GetNextEndOfSeason();
        // Only a season end that HasExpired reports as not yet passed is scheduled; the time is
        // converted to local before taking the difference.
        var eventEnds = _multiplayerEvent.HasExpired(eventShowdown);
        if (!eventEnds)
        {
            var timeToEnd = eventShowdown.ToLocalTime() - DateTime.Now;
            var cfg = new AndroidNotificationConfiguration((long)timeToEnd.TotalSeconds, notificationText, notificationText, notificationText);
            cfg.sound = true;
            cfg.vibrate = true;

            // Incremented before use, so after a clear the first event notification gets 1.
            androidNotificationsCount++;
            cfg.cancelsNotificationId = androidNotificationsCount;
            var notificationId = EtceteraAndroid.scheduleNotification(cfg);
            GameFSM.userSaveGame.androidNotificationsId.Add(notificationId);
        }
    }

    /// <summary>
    /// Cancels every stored id, then empties the list and resets the counter. Without a loaded save
    /// it does nothing, and any stored ids remain.
    /// </summary>
    private void ClearNotifications()
    {
        if (GameFSM.userSaveGame != null)
        {
            for (int i = 0; i < GameFSM.userSaveGame.androidNotificationsId.Count; i++)
            {
                EtceteraAndroid.cancelNotification(GameFSM.userSaveGame.androidNotificationsId[i]);
            }

            GameFSM.userSaveGame.androidNotificationsId.Clear();
            androidNotificationsCount = 0;
        }
    }

    public void AskToEnableNotifications()
    {
        // Either answer goes through ToggleNotifications, so declining is also saved as disabled.
        CityHud.Instance.yesNoWindow.Open((_yes) =>
        {
            if (_yes)
            {
                ToggleNotifications(true);
            }
            else
            {
                ToggleNotifications(false);
            }
        }, "ASK_NOTIFICATIONS_TITLE", "ASK_NOTIFICATIONS_BODY");
    }
    #endregion
    #endregion

}

/*
 * Tests the device-side services: the task manager, rewarded video ads, local notifications, the
 * Helpshift support SDK and its notification badge. Each test boots the game with only the
 * managers it names, drives them, and then asserts what was recorded: requests sent, clips played,
 * ad placements shown, notifications scheduled and SDK fields set. AddTask puts a task straight
 * into the manager's active-task table, with a property loaded from Resources and an end a given
 * number of hours away. Logins counts the device logins sent so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameSparks.Core;
using Prime31;
using Reborn.TaskManaging;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class DeviceServicesTests : GameTest
{
    /// <summary>
    /// The property path is Tasks/ plus the enum name, e.g. Tasks/HEALING, and the end is measured
    /// from the real UTC clock, so _hoursLeft 4 ends four hours after the call.
    /// </summary>
    private static Task<TaskTypes> AddTask(string _id, TaskTypes _type, AbstractEntity _target, double _hoursLeft)
    {
        FENLAREXTaskProperty property = Resources.Load<FENLAREXTaskProperty>("Tasks/" + _type);
        Task<TaskTypes> task = new Task<TaskTypes> { type = _type, target = _target, properties = property, endDate = DateTime.UtcNow.AddHours(_hoursLeft) };
        TaskManager<TaskTypes>.Instance.GetAllActiveTasks().Add(_id, task);
        return task;
    }

    private static int Logins()
    {
        // Counts the requests whose @class is .DeviceAuthenticationRequest, one for each device
        // login.
        return GS.Requests.Count(r => r.GetString("@class") == ".DeviceAuthenticationRequest");
    }

    [Fact]
    public void Tasks_ManagerFollowsOnlineStartUpOneTaskPerTargetAndACompletedTaskPlaysItsSound()
    {
        Boot(true, typeof(FENLAREXTaskManager), typeof(SoundManager));
        // OnOnlineInitialized is a private static delegate on GameFSM, read by reflection to show
        // that the manager subscribes when it starts and unsubscribes when it is destroyed.
        FieldInfo online = typeof(GameFSM).GetField("OnOnlineInitialized", BindingFlags.Static | BindingFlags.NonPublic);
        TaskManager<TaskTypes> manager = TaskManager<TaskTypes>.Instance;
        Assert.Contains(((Action)online.GetValue(null)).GetInvocationList(), d => d.Target == manager);
        CityFighter ana = Make<CityFighter>();
        Task<TaskTypes> heal = AddTask("heal", TaskTypes.HEALING, ana, 1);
        FENLAREXTaskProperty healing = (FENLAREXTaskProperty)heal.properties;
        Engine.Frame();
        // Ana already has the healing task, so a new one is refused with this reason, while a
        // fighter with no task passes.
        Assert.False(healing.CanCreateTask(ana, 1, out string reason));
        Assert.Equal("Already busy with another task.", reason);
        Assert.True(healing.CanCreateTask(Make<CityFighter>(), 1, out reason));
        Assert.Empty(Engine.PlayedClips);
        // With the end set to now, the next frame finishes the task: its completion clip plays
        // through the SoundManager's UI AudioSource and the task leaves the active table.
        heal.endDate = DateTime.UtcNow;
        Engine.Frame();
        Assert.Equal(new[] { healing.audioClipWhenCompleted }, Engine.PlayedClips);
        Assert.Same(healing.audioClipWhenCompleted, SoundManager.Instance.transform.Find("UI").GetComponent<AudioSource>().clip);
        Assert.Empty(manager.GetAllActiveTasks());
        UnityEngine.Object.Destroy(manager);
        Assert.Null(TaskManager<TaskTypes>.Instance);
        // Removing the last subscriber can leave the delegate null, so an empty list stands in for
        // it there.
        Assert.DoesNotContain(((Action)online.GetValue(null))?.GetInvocationList() ?? new Delegate[0], d => d.Target == manager);
    }

    [Fact]
    public void RewardedVideo_AvailableAfterAwakeAndAFinishedViewReachesSubscribersAsTrue()
    {
        Boot(true, typeof(FENLAREXAdsManager));
        List<bool> results = new List<bool>();
        FENLAREXAdsManager.OnRewardedVideo += results.Add;
        // The video is available right after boot, and a finished view through the rewardedVideo
        // placement reports true to OnRewardedVideo subscribers.
        Assert.True(FENLAREXAdsManager.Instance.IsVideoAvailable());
        FENLAREXAdsManager.Instance.ShowVideo();
        Assert.Equal(new[] { "rewardedVideo" }, Advertisement.ShownPlacements);
        Assert.Equal(new[] { true }, results);
    }

    [Fact]
    public void RewardedVideo_SkippedIsFalseAndOnlyAReturnAfterTheMinuteRestartsStartUp()
    {
        GameFSM fsm = Boot(true, typeof(FENLAREXAdsManager));
        List<bool> results = new List<bool>();
        FENLAREXAdsManager.OnRewardedVideo += results.Add;
        // A skipped view reports false instead.
        Advertisement.NextResult = ShowResult.Skipped;
        FENLAREXAdsManager.Instance.ShowVideo();
        Assert.Equal(new[] { false }, results);
        // An immediate pause and resume sends no new login, so the login made at boot is still the
        // only one.
        Engine.Pause(true);
        Engine.Pause(false);
        Assert.Equal(1, Logins());
        // After 60 s of run time the next pause and resume sends a second login, and the game ends
        // up back in City.
        Engine.Run(60f);
        Engine.Pause(true);
        Engine.Pause(false);
        Assert.Equal(2, Logins());
        Assert.Equal(GameFSM.GameStates.City, fsm.ActualGameState());
    }

    [Fact]
    public void Notifications_ToggleOnSavesAndHandsTheRegistrationIdToTheOnlineManagerASecondLater()
    {
        GameFSM.userSaveGame.localNotifications = false;
        Boot(true, typeof(LocalNotificationsManager));
        // Starting from off, turning notifications on saves true and sends the push token 1 s
        // later: nothing is sent by 0.9 s, and one RegisterPushToken request is sent by 1.1 s.
        LocalNotificationsManager.Instance.ToggleNotifications(true);
        Assert.True(LocalNotificationsManager.Instance.AreNotificationsEnabled());
        Engine.Run(0.9f);
        Assert.DoesNotContain(GS.Requests, r => r.GetString("eventKey") == "RegisterPushToken");
        Engine.Run(0.2f);
        Assert.Equal("reg-YOUR_GCM_SENDER_ID", GS.Requests.Single(r => r.GetString("eventKey") == "RegisterPushToken").GetString("token"));
    }

    [Fact]
    public void Notifications_PauseSchedulesTaskAndSeasonRemindersResumeCancelsThemAndOffSchedulesNothing()
    {
        Boot(true, typeof(LocalNotificationsManager), typeof(FENLAREXTaskManager), typeof(FighterManager));
        CityFighter ana = Make<CityFighter>(f => f.Data = new FighterData { name = "Ana", metaLevel = 2 });
        Building forge = Make<Building>(b => b.nameKey = "BUILDING_FORGE");
        AddTask("heal", TaskTypes.HEALING, ana, 1);
        AddTask("level", TaskTypes.LEVELING_UP, ana, 2);
        AddTask("train", TaskTypes.TRAINING, ana, 3);
        AddTask("upgrade", TaskTypes.UPGRADE, forge, 4);
        AddTask("fight", TaskTypes.PVE_FIGHT, ana, 5);
        // Six tasks and three events give only five notifications: the PVE fight, the task waiting
        // for manual completion and ONE_SEASON (no maxSeasons) get none, and EXPIRED ended 16 days
        // ago (30 days back, 2 seasons of 7).
        AddTask("collect", TaskTypes.TRAINING, ana, 6).status = Status.WAITING_MANUAL_COMPLETE;
        DateTime now = DateTime.UtcNow;
        Make<MultiplayerEventsController>(c =>
        {
            c.localEvents.Add(new MultiplayerEvent { eventNameKey = "EVENT_ARENA_CUP", startDate = now.AddDays(-1), seasonDays = 7, maxSeasons = 4 });
            c.localEvents.Add(new MultiplayerEvent { eventNameKey = "ONE_SEASON", startDate = now.AddDays(-1), seasonDays = 7 });
            c.cachedServerEvents = new[] { new MultiplayerEvent { eventNameKey = "EXPIRED", startDate = now.AddDays(-30), seasonDays = 7, maxSeasons = 2 } };
        });
        Engine.Pause(true);
        // The titles come from the data: metaLevel 2 announces rank 3, and the key BUILDING_FORGE
        // gives the name Forge.
        Assert.Equal(new[]
        {
            "Ana is healed and ready to fight!", "Ana has reached rank 3!", "Ana has finished training!",
            "Your Forge has been upgraded!", "The Arena Cup season is ending!"
        }, EtceteraAndroid.ScheduledNotifications.Values.Select(n => n.title));
        // Arena Cup started a day ago with 7-day seasons, so its season ends in 6 days (518400 s);
        // the 5 s of slack covers the time passed since now was read.
        Assert.InRange(EtceteraAndroid.ScheduledNotifications.Values.Last().secondsFromNow, 6 * 86400 - 5, 6 * 86400);
        // The scheduled ids are saved in the same order, which lets a resume cancel them.
        Assert.Equal(EtceteraAndroid.ScheduledNotifications.Keys, GameFSM.userSaveGame.androidNotificationsId);
        Engine.Pause(false);
        // Resume cancels every scheduled notification and empties the saved ids; once
        // notifications are toggled off, a pause schedules nothing.
        Assert.Empty(EtceteraAndroid.ScheduledNotifications);
        Assert.Empty(GameFSM.userSaveGame.androidNotificationsId);
        LocalNotificationsManager.Instance.ToggleNotifications(false);
        Engine.Pause(true);
        Assert.Empty(EtceteraAndroid.ScheduledNotifications);
    }

    [Fact]
    public void Notifications_AskOpensTheYesNoWindowAndTheAnswerToggles()
    {
        Boot(true, typeof(LocalNotificationsManager));
        YesNoWindow window = Make<YesNoWindow>(w =>
        {
            w.titleText = w.gameObject.AddComponent<Text>();
            w.bodyText = new GameObject("body").AddComponent<Text>();
            w.yesButton = MakeButton(w.transform);
            w.noButton = MakeButton(w.transform);
        });
        Make<CityHud>(h => h.yesNoWindow = window);
        // Asking opens the CityHud's yes/no window titled Notifications; No closes it and leaves
        // notifications off, and Yes turns them on.
        LocalNotificationsManager.Instance.AskToEnableNotifications();
        Assert.True(window.IsOpened);
        Assert.Equal("Notifications", window.titleText.text);
        Click(window.noButton);
        Assert.False(window.IsOpened);
        Assert.False(GameFSM.userSaveGame.localNotifications);
        LocalNotificationsManager.Instance.AskToEnableNotifications();
        Click(window.yesButton);
        Assert.True(GameFSM.userSaveGame.localNotifications);
    }

    [Fact]
    public void Support_InitializeWithASavedIdSendsThePlayersMetadata()
    {
        GameFSM fsm = Boot(true, typeof(HelpShiftManager));
        fsm.HelpShiftProperty.googleGcmSenderId = "sender";
        UserInfo user = GameFSM.userSaveGame.user;
        user.customUsername = "Rome";
        user.level = 7;
        user.fame = 120;
        user.deviceName = "Pixel";
        GameFSM.gameData.fighters.Add(new FighterData { name = "Ana" });
        GameFSM.gameData.fighters.Add(new FighterData { name = "Bo" });
        // With one purchase registered, hs-tags holds payinguser and the pack id appears with a
        // count of 1; in the next test, with no purchase, there is no hs-tags key.
        GameFSM.gameData.RegisterPurchase("hardCoinPack1");
        Clan.Current = new Clan { teamId = "c1", teamName = "Wolves" };
        fsm.HelpShiftProperty.Inititialize();
        Helpshift.HelpshiftSdk sdk = Helpshift.HelpshiftSdk.getInstance();
        Assert.True(sdk.Installed);
        Assert.Equal("sender", sdk.PushSenderId);
        Assert.Equal("local-player", sdk.UserIdentifier);
        Assert.Equal(new[] { "payinguser" }, (string[])sdk.MetaData["hs-tags"]);
        // hs-tags is removed so the rest can be compared as one dictionary; every value is a
        // string, numbers included, and each fighter gets a Gladiator N Name entry by its index.
        sdk.MetaData.Remove("hs-tags");
        Assert.Equal(new Dictionary<string, object>
        {
            { "CityName", "Rome" }, { "CityLevel", "7" }, { "Fame", "120" }, { "Gladiators Quantity", "2" },
            { "Gladiator 0 Name", "Ana" }, { "Gladiator 1 Name", "Bo" }, { "Device Name", "Pixel" },
            { "hardCoinPack1", "1" }, { "ClanID", "c1" }, { "ClanName", "Wolves" }
        }, sdk.MetaData);
        Assert.True(fsm.HelpShiftProperty.IsSetup);
    }

    [Fact]
    public void Support_WithoutASavedIdStopsAfterPushAndTheCountIsOneLessNeverBelowZero()
    {
        HelpShiftManager support = Boot(false, typeof(HelpShiftManager)).HelpShiftProperty;
        Helpshift.HelpshiftSdk sdk = Helpshift.HelpshiftSdk.getInstance();
        // GetNotificationCount gives one less than the SDK's count, with a floor of 0: 3 gives 2,
        // and 0 gives 0, not -1.
        Assert.Equal("0", support.GetNotificationCount(false));
        support.Inititialize();
        Assert.True(sdk.Installed);
        // After Initialize here no user identifier or metadata is set, and IsSetup stays false.
        Assert.Null(sdk.UserIdentifier);
        Assert.Null(sdk.MetaData);
        Assert.False(support.IsSetup);
        sdk.NotificationCount = 3;
        Assert.Equal("2", support.GetNotificationCount(false));
        sdk.NotificationCount = 0;
        Assert.Equal("0", support.GetNotificationCount(false));
        // Metadata sent with no clan uses None for both clan fields, and with no purchase no
        // hs-tags key is added.
        support.SetMetaDataToUser();
        Assert.Equal("None", sdk.MetaData["ClanID"]);
        Assert.Equal("None", sdk.MetaData["ClanName"]);
        Assert.False(sdk.MetaData.ContainsKey("hs-tags"));
    }

    [Fact]
    public void SupportBadge_ShowsTheCountOnlineHidesOnZeroSoundsAndPunchesOnAppearAndPollsWhileActive()
    {
        GameFSM fsm = Boot(false, typeof(HelpShiftManager), typeof(SoundManager));
        HelpShiftManager support = fsm.HelpShiftProperty;
        Helpshift.HelpshiftSdk sdk = Helpshift.HelpshiftSdk.getInstance();
        sdk.UnityGameObject = fsm.name;
        sdk.NotificationCount = 3;
        AudioClip sound = new AudioClip();
        HelpShiftNotificationBadge badge = Make<HelpShiftNotificationBadge>(b =>
        {
            GameObject bubble = new GameObject("Bubble");
            bubble.transform.SetParent(b.transform, false);
            bubble.SetActive(false);
            b.badgeText = new GameObject("Text").AddComponent<Text>();
            b.badgeText.transform.SetParent(bubble.transform, false);
            b.sound = sound;
        });
        // The bubble starts inactive and is the text's parent, so the badge shows and hides the
        // count as a whole.
        Transform bubble = badge.badgeText.transform.parent;
        // When bootstrap finishes the badge reads the count: 3 from the SDK shows as 2, the bubble
        // appears, its sound plays once, and a scale punch runs over the next frames.
        fsm.CompleteInitBoostrap();
        Assert.Equal("2", badge.badgeText.text);
        Assert.True(bubble.gameObject.activeSelf);
        Assert.Equal(new[] { sound }, Engine.PlayedClips);
        Engine.Frames(5);
        Assert.NotEqual(Vector3.one, bubble.localScale);
        Engine.Run(1f);
        // A new count while the bubble is already showing updates the text with no sound and no
        // punch, and by then the scale is back at one.
        support.didReceiveNotificationCount("5");
        Engine.Frames(5);
        Assert.Equal("5", badge.badgeText.text);
        Assert.Single(Engine.PlayedClips);
        Assert.Equal(Vector3.one, bubble.localScale);
        // A count of 0 hides the bubble, and 1 shows it again, which plays the sound a second
        // time.
        support.didReceiveNotificationCount("0");
        Assert.False(bubble.gameObject.activeSelf);
        support.didReceiveNotificationCount("1");
        Assert.Equal(2, Engine.PlayedClips.Count);
        int requests = sdk.NotificationCountRequests;
        sdk.NotificationCount = 6;
        // Within 10.1 s the badge asks the SDK for the count once more, and the reply of 6 is
        // shown as is, unlike the 3 read at start-up.
        Engine.Run(10.1f);
        Assert.Equal(requests + 1, sdk.NotificationCountRequests);
        Assert.Equal("6", badge.badgeText.text);
        badge.gameObject.SetActive(false);
        // After the badge is turned off and on again, 20 s bring no more requests, and a count of
        // 0 no longer hides the bubble.
        badge.gameObject.SetActive(true);
        Engine.Run(20f);
        support.didReceiveNotificationCount("0");
        Assert.Equal(requests + 1, sdk.NotificationCountRequests);
        Assert.True(bubble.gameObject.activeSelf);
    }
}

using System;
using DeltaDNA;
using GameSparks.Core;
using Prime31;
using Reborn.Core;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Shared base of the tests: a fresh engine and game state, GameObjects built as a scene builds them, and frames.
public abstract class GameTest
{
    protected GameTest()
    {
        Environment.SetEnvironmentVariable("TZ", null);
        TimeZoneInfo.ClearCachedData();
        Engine.Reset();
        GS.Reset();
        DDNA.Instance.Reset();
        Helpshift.HelpshiftSdk.Reset();
        EtceteraAndroid.Reset();
        GoogleCloudMessagingManager.Reset();
        Advertisement.Reset();
        UnityEngine.Purchasing.StandInStore.Reset();
        FENLAREXWindow.Reset();
        FENLAREXOnlineManager.PerformingMaintenance = false;
        GameFSM.gameData = new GameData();
        GameFSM.userSaveGame = new UserSaveGame();
        Clan.Current = null;
    }

    // Adds T on a new object; the setup runs before Awake, as a scene's serialized fields do.
    protected static T Make<T>(Action<T> _setup = null, Transform _parent = null) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        if (_parent != null)
        {
            go.transform.SetParent(_parent, false);
        }
        T component = go.AddComponent<T>();
        if (_setup != null)
        {
            _setup(component);
        }
        go.SetActive(true);
        return component;
    }

    protected static RebornButton MakeButton(Transform _parent = null)
    {
        return Make<RebornButton>(b => b.gameObject.AddComponent<Button>(), _parent);
    }

    protected static T Child<T>(Component _parent) where T : Component
    {
        return Make<T>(null, _parent.transform);
    }

    protected static Text NewText()
    {
        return new GameObject("Text").AddComponent<Text>();
    }

    protected static void Click(RebornButton _button)
    {
        _button.Button.onClick.Invoke();
    }

    // The boot object of the first scene; with _online its first frame goes online and reaches the city.
    protected static GameFSM Boot(bool _online = true, params Type[] _managers)
    {
        GameFSM fsm = Make<GameFSM>(f =>
        {
            f.completeBootOnStart = _online;
            f.gameObject.AddComponent<SaveGameManager>();
            f.gameObject.AddComponent<TimeManager>();
            f.gameObject.AddComponent<FENLAREXOnlineManager>();
            foreach (Type manager in _managers)
            {
                f.gameObject.AddComponent(manager);
            }
        });
        Engine.Frame();
        return fsm;
    }
}

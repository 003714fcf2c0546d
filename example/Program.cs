/*
 * Builds the inactive boot object that hosts the game managers and the GameFSM, attaches console
 * logging to its state changes and online startup, then activates it, runs the engine and prints
 * the resulting game state.
 */
using System;
using Reborn.Core;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameObject boot = new GameObject("GameFSM");
        // Kept inactive so that no added component runs Awake until every manager is attached and
        // configured.
        boot.SetActive(false);
        boot.AddComponent<SaveGameManager>();
        boot.AddComponent<TimeManager>();
        boot.AddComponent<FENLAREXOnlineManager>();
        // The resources definition is assigned before activation, so it is already in place when
        // that manager wakes.
        boot.AddComponent<FENLAREXResourcesManager>().resourcesDefinition = Resources.Load<FENLAREXResourcesDefinition>("ResourcesDefinition");
        boot.AddComponent<FENLAREXTaskManager>();
        boot.AddComponent<LocalNotificationsManager>();
        boot.AddComponent<HelpShiftManager>();
        boot.AddComponent<FENLAREXAdsManager>();
        boot.AddComponent<EventTracker>();
        boot.AddComponent<SoundManager>();
        GameFSM gameFSM = boot.AddComponent<GameFSM>();
        Helpshift.HelpshiftSdk.getInstance().UnityGameObject = boot.name;

        gameFSM.fsm.OnStateChange += (_old, _new) => Console.WriteLine("FSM state: " + _new);
        GameFSM.OnOnlineInitialized += () => Console.WriteLine("Online initialized");

        boot.SetActive(true);
        Engine.Run(1f);
        Console.WriteLine("Game state: " + gameFSM.ActualGameState());
    }
}

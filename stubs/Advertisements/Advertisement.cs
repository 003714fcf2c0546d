// Stand-in for the Unity Ads SDK: ready once initialised, and every ad shown ends with the result the host or a test set.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static ShowResult NextResult = ShowResult.Finished;

        public static readonly List<string> ShownPlacements = new List<string>();

        public static bool isSupported => true;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string _gameId, bool _testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string _placementId) => isInitialized;

        public static void Show(string _placementId, ShowOptions _options)
        {
            ShownPlacements.Add(_placementId);
            // Calls back at once with NextResult, unlike Unity Ads, which reports the result only
            // after the ad closes.
            _options.resultCallback(NextResult);
        }

        public static void Reset()
        {
            NextResult = ShowResult.Finished;
            ShownPlacements.Clear();
            isInitialized = false;
        }
    }
}

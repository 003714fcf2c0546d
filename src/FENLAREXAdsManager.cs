/*
 * Singleton that initializes the Unity Ads SDK in Awake and shows rewarded videos from a single
 * placement. ShowVideo plays only when that placement is ready, and it first calls GameFSM's
 * background-return skip. HandleShowResult then broadcasts through the static OnRewardedVideo
 * event whether the video finished.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


using UnityEngine.Advertisements;

public class FENLAREXAdsManager : MonoBehaviour
{
    public static FENLAREXAdsManager Instance { get; private set; }

    private string rewardedVideosZoneId = "rewardedVideo";
    private string androidGameId = "YOUR_UNITY_ADS_GAME_ID";


    public static event Action<bool> OnRewardedVideo;

    void Awake()
    {
        Instance = this;
        
        string gameId = androidGameId;
        

        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId, false);
        }
        
    }

    void OnDestroy()
    {
        Instance = null;
        // The event is static, so clearing it here drops every subscriber when the instance is
        // destroyed instead of keeping them beyond this object.
        OnRewardedVideo = null;
    }

    public bool IsVideoAdsEnable()
    {
        return true;
    }

    public bool IsVideoAvailable()
    {
        return IsVideoAdsEnable() && Advertisement.IsReady(rewardedVideosZoneId);
    }

    public void ShowVideo()
    {
        if (IsVideoAvailable())
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            GameFSM.Instance.SkipInitializationWhenReturningFromBackground(60);
            Advertisement.Show(rewardedVideosZoneId, options);
        }
    }

    private void HandleShowResult(ShowResult _result)
    {
        if (OnRewardedVideo != null)
        {
            // Only a Finished result reports true; Skipped and Failed both report false.
            OnRewardedVideo(_result == ShowResult.Finished);
        }
    }
}

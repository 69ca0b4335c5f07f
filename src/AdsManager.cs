/*
 * Wraps two ad services: Unity Ads for rewarded video and Chartboost for interstitials. Start
 * initializes Unity Ads where the platform supports it and pre-caches a Chartboost interstitial,
 * while OnEnable and OnDisable attach and detach the Chartboost callbacks. ShowVideoAds reports
 * its outcome only through an ON_VIDEO_ADS_COMPLETED notification, whether or not a video was
 * ready. ShowIntersitialAds uses the saved GameData adsCounter to show an interstitial on only
 * some calls, and it re-caches and saves progress on every call.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : SingletonMonoBehaviour<AdsManager> {

    public bool IsInterstitialReady
    {
        get
        {
            return ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default); // change the location here
        }
    }

    public bool isUnityAdsReady
    {
        get
        {
            return Advertisement.isReady();
        }
    }

    void Start()
    {
        if (Advertisement.isSupported)
        { // If runtime platform is supported...
            Debug.Log("Advertisement.isSupported = " + Advertisement.isSupported);
            Advertisement.allowPrecache = true;
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false); // ...initialize.
        }
        else
        { // If the platform is not supported...
            Debug.Log("Advertisement.isSupported = " + Advertisement.isSupported);
            Debug.Log("Platform not supported");
        }

        // interstial
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }

    void OnEnable()
    {
        // Each handler added here has a matching removal in OnDisable, so a disabled manager stops
        // receiving the Chartboost static events.
        ChartboostSDK.Chartboost.didDisplayInterstitial += didDisplayInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
        ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
    }

    void OnDisable()
    {
        ChartboostSDK.Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        ChartboostSDK.Chartboost.didDismissInterstitial -= didDismissInterstitial;
        ChartboostSDK.Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
    }

    void didDisplayInterstitial(ChartboostSDK.CBLocation location)
    {
        Debug.Log("AdsManager: Chartboost interstitial loaded at " + location);
        // Requests the next interstitial as soon as one displays, so a later show has one cached.
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }

    void didDismissInterstitial(ChartboostSDK.CBLocation location)
    {
        // Resets timeScale to 1 on dismissal, even though nothing in this class sets it to 0.
        Debug.Log("AdsManager: Chartboost interstitial closed at " + location);
        // Resume game
        Time.timeScale = 1f;
    }

    void didFailToLoadInterstitial(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error)
    {
        Debug.LogWarning("AdsManager: Failed to load Chartboost interstitial at " + location + " with error " + error);
    }

    public void ShowVideoAds()
    {
        Debug.Log("Showing Video Ads");

        if (Advertisement.isReady())
        {
            Debug.Log("Video Ads is ready");
            // With pause set to true, the game is paused while the video plays.
            var options = new ShowOptions { pause = true, resultCallback = result =>
                {
                    Debug.Log("ShowVideoAds result = " + result.ToString());
                    // Listeners get true only for a video watched to the end.
                    EventsManager.PostNotification(GameData.Notifications.ON_VIDEO_ADS_COMPLETED, result == ShowResult.Finished);
                } 
            };

            Advertisement.Show("rewardedVideoZone", options);

        }
        else
        {
            Debug.Log("Video Ads is not ready");
            // Posts false so listeners waiting on the notification still get an answer when no
            // video can be shown.
            EventsManager.PostNotification(GameData.Notifications.ON_VIDEO_ADS_COMPLETED, false);
        }
        
    }

    public void ShowIntersitialAds()
    {
        bool isInterstitialLoaded = IsInterstitialReady;
        Debug.Log("AdsManager: Requesting to load Chartboost interstitial with status " + isInterstitialLoaded);
        Debug.Log("current adsCounter = " + GameData.Instance.adsCounter);

        // With the counter starting at 0, calls one to three raise it to 1, 2 and 3, and the
        // fourth call shows and resets it, so an interstitial is shown once every four calls. The
        // show happens even if IsInterstitialReady is false.
        if (GameData.Instance.adsCounter >= 3)
        {  // Either load the interstitial

            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
            GameData.Instance.adsCounter = 0;
            Debug.Log("adsCounter resetted = " + GameData.Instance.adsCounter);

        }
        else
        {
            GameData.Instance.adsCounter += 1;
            Debug.Log("adsCounter+1 = " + GameData.Instance.adsCounter);
        }

        // Caches on every call, whether or not anything was shown.
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        // Saves so the counter carries over between sessions.
        GameData.Instance.SaveProgress();
    }
}

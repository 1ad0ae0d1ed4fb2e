/*
 * Coordinates ads for the game from three sources: the admob plugin wrapper reached through
 * Admob.Instance(), Google Mobile Ads rewarded video, and Unity Ads. Awake sets the static
 * instance, initializes the wrapper and preloads a rewarded video and an interstitial. Start then
 * wires up the reward callbacks and loads a Google rewarded ad, and OnDestroy unhooks those
 * callbacks. Every reward path adds a flat 500 to the PlayerPrefs key "Total_Cash". Banners are
 * shown or removed by the loaded scene index under the name "defaultBanner".
 */
using System;
using UnityEngine;
using admob;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class Adsmanager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, and ShowRewardVideo and OnDestroy dereference it, so both need Start to
    /// have run first.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideoAd;

    public bool isTestMode;

    public static bool hidebanner;
    public GameObject Message;

    public  static Adsmanager instance { get; set; }

    void disapear()
    {
    }

    public string bannerID = "YOUR_BANNER_AD_UNIT_ID";
    public string videoID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public string rewardedVideoID = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
    /// <summary>
    /// Handler for the wrapper's rewarded-video events; only the "onRewarded" event credits 500,
    /// and any other event name is just logged.
    /// </summary>
    private void OnRewardVideoEvent(string eventName,string msg) {
        Debug.Log ("Inside OnRewardVideoEvent method with name: "+ eventName + " and msg: "+ msg);
        if (eventName == "onRewarded")
            PlayerPrefs.SetInt("Total_Cash", PlayerPrefs.GetInt("Total_Cash") + 500);
    }
    /// <summary>
    /// The banner appears only while scene index 8 is loaded and is removed by name in every other
    /// scene, whereas Awake also allows index 1.
    /// </summary>
    public void ShowBannerAds()
    {
        if (Application.loadedLevel == 8)
        {
            Admob.Instance().showBannerRelative(AdSize.SmartBanner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        }
        else
        {
            Admob.Instance().removeBanner("defaultBanner");
        }
    }

    /// <summary>
    /// A new load is requested in both branches, so a later call can find an interstitial ready;
    /// when none is ready, this call shows nothing.
    /// </summary>
    public void ShowInterstitalAds() {
        Debug.Log ("Show Interstitial Called");
        if (Admob.Instance ().isInterstitialReady ()) {
            Admob.Instance().showInterstitial();

            Admob.Instance().loadInterstitial();
        } else {
            Admob.Instance().loadInterstitial();

        }
    }
    public void Hide()
    {
        Message.SetActive(false);
    }

    /// <summary>
    /// Unity Ads result callback: only Finished credits 500, while Skipped and Failed are only
    /// logged.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
               
                 PlayerPrefs.SetInt("Total_Cash", PlayerPrefs.GetInt("Total_Cash") + 500);
                 break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// Sources are tried in order: Google rewarded, then the wrapper's rewarded video, then Unity
    /// Ads "rewardedVideo". googleLoaded is read before ShowRewardBasedAd, which starts a reload
    /// when nothing is loaded. The method returns early only if Google already had an ad to show.
    /// </summary>
    public void ShowRewardVideo()
    {
        bool googleLoaded = rewardBasedVideoAd.IsLoaded();
        ShowRewardBasedAd();
        
        Debug.Log("Inside ShowRewardVideo Method.");
        if (googleLoaded)
            return;
        if (Admob.Instance().isRewardedVideoReady()) {
            Admob.Instance().showRewardedVideo();
            Debug.Log("Showing reward Video");
        } else if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else {
            // With no rewarded source ready, a wrapper reload is requested and an interstitial is
            // shown; in the store scene a message also appears and Invoke hides it after 7
            // seconds.
            Debug.Log ("Loading Reward Video");
            Admob.Instance().loadRewardedVideo(rewardedVideoID);
            Admob.Instance().showInterstitial();
            if (Application.loadedLevelName == "StoreScene NewBackGround 1")
            {
               
                Message.SetActive(true);
                Invoke("Hide",7);
            }
        }
    }

    /// <summary>
    /// args.Amount and args.Type are only printed; the credit is always the fixed 500.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "User rewarded with: "
                        + amount.ToString() + " " + type);
        PlayerPrefs.SetInt("Total_Cash", PlayerPrefs.GetInt("Total_Cash") + 500);
    }

    /// <summary>
    /// Awake runs before this object's Start, so instance is already set when Start calls through
    /// it.
    /// </summary>
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        instance = this;
        Admob.Instance().initAdmob(bannerID,videoID);
        Admob.Instance().loadRewardedVideo(rewardedVideoID);
        hidebanner = false;
        Admob.Instance().loadInterstitial();

        if (Application.loadedLevel == 1 || Application.loadedLevel == 8)
        {
            Admob.Instance().showBannerRelative(AdSize.SmartBanner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        } else
        {
            Admob.Instance().removeBanner("defaultBanner");
        }
    }

    void Start()
    {
        instance.ShowBannerAds();

        rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        Admob.Instance().rewardedVideoEventHandler += OnRewardVideoEvent;
        this.LoadRewardBasedAd();
    }

    void OnDestroy()
    {
        rewardBasedVideoAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        Admob.Instance().rewardedVideoEventHandler -= OnRewardVideoEvent;
    }

    /// <summary>
    /// The request is built with default settings; the ad unit id is fixed here and not taken from
    /// the serialized fields.
    /// </summary>
    private void LoadRewardBasedAd()
    {
        string adUnitId = "YOUR_REWARD_BASED_AD_UNIT_ID";
        this.rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), adUnitId);
    }

    /// <summary>
    /// If no ad is loaded, a load is started so that a later call can show one.
    /// </summary>
    private void ShowRewardBasedAd()
    {
        if (this.rewardBasedVideoAd.IsLoaded())
        {
            this.rewardBasedVideoAd.Show();
        }
        else
        {
            this.LoadRewardBasedAd();
        }
    }

    /// <summary>
    /// Each time the component is enabled, the banner rule for the current scene is applied again.
    /// </summary>
    void OnEnable()
    {
        hidebanner = false;
        ShowBannerAds();
    }

    private void RewardBasedVideoAd_OnAdRewarded1(object sender, Reward e)
    {
        PlayerPrefs.SetInt("Total_Cash", PlayerPrefs.GetInt("Total_Cash") + 500);
    }
    
}

/*
 * Wraps AdMob banner and interstitial ads and Unity Ads rewarded video behind one singleton that
 * persists across scenes. Init must run first: when usingAdmob is set, it builds and loads the
 * banner and interstitial, resets both ad timestamps and shows the banner. ShowBanner, HideBanner
 * and ShowInterAd return quietly until then. Interstitial SDK events stamp lastInterAdTime and
 * reload the ad after it closes, which drives the five-minute throttle in ShowInterAd. Rewarded
 * video outcomes arrive through HandleShowResult and reach callers through onAdViewComplete.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using AOT;
using UnityEngine.Advertisements;


public class AdManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake to run; any later copy is destroyed in its Start.
    /// </summary>
    private static AdManager _instance;

    public bool usingAdmob       = true;
    public bool usingUnityAd     = true;

    public string admobAOS_AppID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    public string admobIOS_AppID = "";
    public string vungleAOS_AppID = "YOUR_VUNGLE_APP_ID";
    public string vungleIOS_AppID = "";

    public string admobinter_AOS_AppID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    public string admobinter_IOS_AppID = "";

    public string unityAd_GameID = "YOUR_UNITY_ADS_GAME_ID";
    public string unityAd_ZoneID = "rewardedVideo";

    /// <summary>
    /// When accessed before any Awake has run, it logs an error instead of throwing and still
    /// returns null.
    /// </summary>
    public static AdManager instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("AdManager is Null");
            }

            return _instance;
        }
    }

    // Use this for initialization
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        // Runs for every copy, duplicates included, so they survive the scene change until their
        // Start removes them.
        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        // A copy that lost the race in Awake removes its whole GameObject, which leaves a single
        // AdManager.
        if (_instance != null && _instance != this)
        {
            DestroyImmediate(gameObject, true);
        }
    }

    //-- SDK

    private BannerView      bannerView;
    private InterstitialAd  interstitialAd;

    private DateTime        lastVungleAdTime;
    private DateTime        lastInterAdTime;

    /// <summary>
    /// Set by Init; when true, each ad request also registers testDeviceId as a test device.
    /// </summary>
    bool isTest = false;

    public string testDeviceId = "";

    public void ShowBanner()
    {
        if(bannerView == null)
        {
            return;
        }

        bannerView.Show();
    }
    public void HideBanner()
    {
        if(bannerView == null)
        {
            return;
        }

        bannerView.Hide();
    }

    public bool CheckUnityAdAble()
    {
        // Reports only whether the configured placement has a video ready; PlayUnityAd shows
        // without checking, so callers can test this first.
        return Advertisement.IsReady(unityAd_ZoneID);
    }

    public void PlayUnityAd()
    {
        lastVungleAdTime = DateTime.Now;

        ShowOptions options = new ShowOptions();
        // The outcome arrives later through HandleShowResult instead of being returned from Show.
        options.resultCallback = HandleShowResult;

        Advertisement.Show(unityAd_ZoneID, options);
    }

    void HandleShowResult(ShowResult result)
    {
        // Only Finished reports success; Skipped and Failed both pass false, with the result name
        // as the message. Nothing is called if onAdViewComplete has no subscriber.
        switch (result)
        {
        case ShowResult.Finished:
            if (onAdViewComplete != null)
            {
                onAdViewComplete(true, "Finished");
            }

            break;
        case ShowResult.Skipped:
            if (onAdViewComplete != null)
            {
                onAdViewComplete(false, "Skipped");
            }

            break;
        case ShowResult.Failed:
            if (onAdViewComplete != null)
            {
                onAdViewComplete(false, "Failed");
            }

            break;
        }
    }

    public void ShowInterAd(bool isCheck = true)
    {
        // Returns without showing when Init has not created the interstitial, for example when
        // usingAdmob is false.
        if(interstitialAd == null)
        {
            return;
        }
        TimeSpan span = DateTime.Now - lastInterAdTime;
         
        // With isCheck true, the ad shows only if more than five minutes have passed since the
        // last one opened: an ad that opened four minutes ago blocks the call, and one that opened
        // six minutes ago lets it through. Right after Init the stamp is DateTime.MinValue, so the
        // first call passes.
        if(isCheck == false || span.TotalMinutes > 5.0)
        {
            interstitialAd.Show();
        }
    }

    public void Init(bool _isTest = false)
    {
        isTest = _isTest;

        // When usingAdmob is false, bannerView and interstitialAd stay null and the banner and
        // interstitial methods do nothing.
        if (usingAdmob)
        {
            RequestBanner();
            requestInterAD();

            lastInterAdTime  = DateTime.MinValue;
            lastVungleAdTime = DateTime.MinValue;

            bannerView.Show();
        }
    }
    
    /// <summary>
    /// Receives the rewarded video outcome: true only when the video finished, plus a short status
    /// text.
    /// </summary>
    public System.Action<bool, string> onAdViewComplete;
    public System.Action onAdStarted;
    public System.Action<double, double> onAdViewed;

    /// <summary>
    /// Logs and then forwards to onAdStarted only when it has a subscriber.
    /// </summary>
    private void onAdStartedEvent()
    {
        Debug.Log("onAdStartedEvent");
        if (onAdStarted != null)
        {
            onAdStarted();
        }
    } 
    private void onAdViewedEvent(double watched, double length)
    {
        Debug.Log("onAdViewedEvent. watched: " + watched + ", length: " + length);
        if (onAdViewed != null)
        {
            onAdViewed(watched, length);
        }
    }

    //-- Pub
    private void RequestBanner()
    {
        string adUnitId = admobAOS_AppID;
        Debug.Log("ADID " + adUnitId);
        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
    }

    private void requestInterAD()
    {
        string adUnitId = admobinter_AOS_AppID;

        // Initialize an InterstitialAd.
        this.interstitialAd = new InterstitialAd(adUnitId);
        // Handlers are attached once to this object; HandleInterstitialClosed reloads into the
        // same object, so they stay attached for every later ad.
        this.interstitialAd.AdLoaded += HandleInterstitialLoaded;
        this.interstitialAd.AdFailedToLoad += HandleInterstitialFailedToLoad;
        this.interstitialAd.AdOpened += HandleInterstitialOpened;
        this.interstitialAd.AdClosing += HandleInterstitialClosing;
        this.interstitialAd.AdClosed += HandleInterstitialClosed;
        this.interstitialAd.AdLeftApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        this.interstitialAd.LoadAd(createAdRequest());
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
        // The five-minute throttle in ShowInterAd counts from when an ad opens, not from when it
        // closes.
        lastInterAdTime = DateTime.Now;
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Loads the next interstitial into the same object, so a later ShowInterAd has one ready.
        interstitialAd.LoadAd(createAdRequest());
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    private AdRequest createAdRequest()
    {
        // Every request carries the same two keywords and a fixed test device entry; testDeviceId
        // is added on top only when isTest is set.
        AdRequest.Builder request = new AdRequest.Builder()
                .AddKeyword("game")
                .AddKeyword("puzzle")
                .AddTestDevice("YOUR_TEST_DEVICE_ID");

        if (isTest)
        {
            request.AddTestDevice(testDeviceId);
        }

        return request.Build();
    }
}

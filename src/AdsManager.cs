/*
 * Wraps Google Mobile Ads for a Unity scene, covering a bottom banner, an interstitial and a
 * rewarded video. Awake starts the SDK and hooks the shared rewarded-video callbacks. Start then
 * loads the first interstitial. A closed interstitial loads its replacement, and a closed video
 * starts the next video load. OnShowVideoAdmob stores a reward type in typeVideo. When the reward
 * arrives, OnAdRewarded reads that type to decide which game state to change.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Event signature for EventDisplayReward, which receives the new coin total as a float.
    /// </summary>
    public delegate void VideoEventController(float eventParam);
    BannerView bannerView;
    InterstitialAd interstitial;
    public string bannerID = string.Empty;
    RewardBasedVideoAd rewardBase;
    /// <summary>
    /// Reward type picked by OnShowVideoAdmob and read later in OnAdRewarded, so it must be set
    /// before the video is shown.
    /// </summary>
    int typeVideo;
    /// <summary>
    /// Set true only by RequestVideoReward when a video is already loaded, and cleared when one is
    /// shown. Starting a load leaves it unchanged.
    /// </summary>
    public bool isLoaded = false;
    /// <summary>
    /// Starts with an empty delegate, so OnAdRewarded can raise it with no subscribers and without
    /// a null check.
    /// </summary>
    public event System.Action OnRewarded = delegate { };

    public string appID;
    public string interstitiadlID;
    public string videoRewardID;

    public static event VideoEventController EventDisplayReward;

    private static AdsManager mInstance;
    /// <summary>
    /// Looks up an existing AdsManager in the scene. If none exists, it creates a GameObject named
    /// AdsManager and returns the new component. That call leaves mInstance null, so the next
    /// access finds the object through the scene search.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<AdsManager>();
                if (mInstance == null)
                {
                    GameObject container = new GameObject();
                    container.name = "AdsManager";
                    container.AddComponent<AdsManager>();
                    return container.GetComponent<AdsManager>();
                }
            }
            return mInstance;
        }
    }

    /// <summary>
    /// RewardBasedVideoAd.Instance is one shared object, so the handlers attached here are removed
    /// again in OnDestroy.
    /// </summary>
    void Awake()
    {
        MobileAds.Initialize(appID);
        this.rewardBase = RewardBasedVideoAd.Instance;
        this.rewardBase.OnAdClosed += OnAdsClosed;
        this.rewardBase.OnAdRewarded += this.OnAdRewarded;
        this.rewardBase.OnAdOpening += OnAdsOpening;
    }

    /// <summary>
    /// Runs after Awake, so the SDK is initialized before the first interstitial request.
    /// </summary>
    void Start()
    {
        Init();
    }

    void OnAdsOpening(object sender, System.EventArgs e)
    {
    }

    IEnumerator DelayLoadAds()
    {
        yield return new WaitForSecondsRealtime(.5f);
        string IDBanner = RemoteSettings.GetString("IDBanner", bannerID);
        string IDFull = RemoteSettings.GetString("IDInterstitial", interstitiadlID);
        string IDReward = RemoteSettings.GetString("IDVideo", videoRewardID);
        if (IDBanner != string.Empty)
        {
            bannerID = IDBanner;
        }
        if (IDFull != string.Empty)
        {
            interstitiadlID = IDFull;
        }
        if (IDReward != string.Empty)
        {
            videoRewardID = IDReward;
        }
        Init();
    }

    public void Init()
    {
        this.RequestInterstitial();
    }
    /// <summary>
    /// bannerView exists only after RequestBanner, hence the null check.
    /// </summary>
    public void HideBanner()
    {
        if (bannerView != null)
        {
            this.bannerView.Hide();
        }
    }
    public void ShowBanner()
    {
        this.bannerView.Show();
    }

    public void ShowInterstitial()
    {
        this.interstitial.Show();
    }

    /// <summary>
    /// Each call builds a new SmartBanner at the bottom of the screen and starts loading it. The
    /// attached handlers only log.
    /// </summary>
    public void RequestBanner()
    {
        this.bannerView = new BannerView(this.bannerID, AdSize.SmartBanner, AdPosition.Bottom);

        bannerView.OnAdLoaded += this.HandleAdLoaded;

        bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;

        bannerView.OnAdOpening += this.HandleAdOpened;

        bannerView.OnAdClosed += this.HandleAdClosed;


        bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        AdRequest request = new AdRequest.Builder().Build();
        this.bannerView.LoadAd(request);
    }
    /// <summary>
    /// An InterstitialAd shows once, so a fresh object is built and loaded here and again after
    /// every close.
    /// </summary>
    public void RequestInterstitial()
    {
        this.interstitial = new InterstitialAd(this.interstitiadlID);

        this.interstitial.OnAdLoaded += HandleInterstitialLoaded;

        this.interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;

        this.interstitial.OnAdOpening += HandleInterstitialOpened;

        this.interstitial.OnAdClosed += HandleInterstitialClosed;

        this.interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        AdRequest request = new AdRequest.Builder().Build();
        this.interstitial.LoadAd(request);
    }


    #region Banner callback handlers

    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }



    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    /// <summary>
    /// Loads the next interstitial so a later ShowInterstitial has an ad to display.
    /// </summary>
    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        this.RequestInterstitial();
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion

    /// <summary>
    /// If a video is already loaded, only the flag is set. Otherwise a load starts with the current
    /// videoRewardID.
    /// </summary>
    public void RequestVideoReward()
    {
        AdRequest request = new AdRequest.Builder().Build();
        if (this.rewardBase.IsLoaded())
        {
            this.isLoaded = true;
        }
        else
        {
            this.rewardBase.LoadAd(request, this.videoRewardID);
        }
    }

    /// <summary>
    /// Values from 0 to 3 are stored as the reward type. Any other value keeps the previous
    /// typeVideo, so the last type is reused.
    /// </summary>
    public void OnShowVideoAdmob(int typeParam)
    {
        if (typeParam == 0)
        {
            this.typeVideo = 0;
        }
        else if (typeParam == 1)
        {
            this.typeVideo = 1;
        }
        else if (typeParam == 2)
        {
            this.typeVideo = 2;
        }
        else if (typeParam == 3)
        {
            this.typeVideo = 3;
        }

        this.ShowVideoReward();
    }

    /// <summary>
    /// Shows the video only when one is loaded, then always calls RequestVideoReward to prepare or
    /// flag the next one.
    /// </summary>
    public void ShowVideoReward()
    {
        if (this.rewardBase.IsLoaded())
        {
            this.rewardBase.Show();
            this.isLoaded = false;
        }
        this.RequestVideoReward();
    }

    /// <summary>
    /// Case 0 grants nothing, and case 1 adds 600 coins, saves and logs. Case 2 only resumes time:
    /// timeScale becomes 1 and fixedDeltaTime becomes 0.02 × 1 = 0.02. Case 3 doubles the match
    /// coins, so 150 becomes 300, then shows the new total and resumes time. OnRewarded is raised
    /// for every type.
    /// </summary>
    void OnAdRewarded(object sender, Reward e)
    {
        switch (typeVideo)
        {
            case 0:
                break;
            case 1:
                PlayerBaseManager.Instance.playerInfo.coin += 600f;
                PlayerBaseManager.Instance.SaveData();
                Time.timeScale = 1;
                ShopContainer.Instance.DisplayGemCollected();
                FBManager.Instance.FbWatchingVideoFollow("Play_Video_Get_Gem");
                break;
            case 2:
                Time.timeScale = 1;
                Time.fixedDeltaTime = 0.02F * Time.timeScale;
                break;
            case 3:
                PlayerBaseManager.Instance.tempInfo.coinCollected *= 2;
                EventDisplayReward(PlayerBaseManager.Instance.tempInfo.coinCollected);
                GameMatchManager.Instance.DisplayGem();
                Time.timeScale = 1;
                Time.fixedDeltaTime = 0.02F * Time.timeScale;
                FBManager.Instance.LogPlayVideoX2();
                break;

        }

        OnRewarded();

    }

    /// <summary>
    /// Resumes time whether or not a reward was granted, then reloads the video only if none is
    /// ready.
    /// </summary>
    void OnAdsClosed(object sender, System.EventArgs e)
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02F * Time.timeScale;
        if (!this.rewardBase.IsLoaded())
        {
            this.RequestVideoReward();
        }
    }

    void OnDestroy()
    {
        this.rewardBase.OnAdClosed -= OnAdsClosed;
        this.rewardBase.OnAdRewarded -= this.OnAdRewarded;
        this.rewardBase.OnAdOpening -= OnAdsOpening;
    }
}

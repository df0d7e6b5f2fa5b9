/*
 * Wraps ad networks, in-app purchase stores and Play Games sign-in behind one persistent
 * component. Instance lazily creates a GameObject that survives scene loads, and initIAP must run
 * before purchases or rewarded video, since it picks the store, creates the listener objects those
 * methods write callbacks into, and starts AppLovin, Chartboost caching and Play Games. Each
 * public method follows one pattern: off Android and iOS it logs and returns early, false where a
 * bool is returned; otherwise it calls the SDK and, for interstitials and video, requests the next
 * ad right after.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using ChartboostSDK;
using Amazon.InAppPurchasing;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class AdSDKHelper : MonoBehaviour
{

    public enum MarketType
    {
        None,
        GooglePlay,
        Amazon,
    }

    // Admob
    BannerView mAdmobBannerView;
    // Chartboost
    private ChartboostEventListener mChartboostListener;
    /* GoogleIAB*/
    private GoogleIABEventListener mGoogleIabListener;
    /* AmazonIAP */
    private AmazonIAPEventListener mAmazonIabListener;

    private static AdSDKHelper sInstance = null;
    private static object mLock = new object();

    /// <summary>
    /// Reset to None in Awake; initIAP sets it once to the chosen store and purchaseProduct
    /// branches on it.
    /// </summary>
    public MarketType Market { get; private set; }
    /// <summary>
    /// Double-checked lock: the outer test skips locking once an instance exists. AddComponent runs
    /// Awake, which assigns sInstance too, and a scene-placed AdSDKHelper is returned without
    /// creating another.
    /// </summary>
    public static AdSDKHelper Instance
    {
        get
        {
            if (sInstance == null)
            {
                lock (mLock)
                {
                    if (sInstance == null)
                    {
                        GameObject singleton = new GameObject("AdSDKHelper");
                        DontDestroyOnLoad(singleton);
                        sInstance = singleton.AddComponent<AdSDKHelper>();
                    }
                }
            }
            return sInstance;
        }
    }

    public void initIAP(MarketType market, string[] skus)
    {
        // Setup runs once per instance; a second call returns here. Passing None leaves Market at
        // None, so a later call runs the whole setup again.
        if (Market != MarketType.None)
            return;

        Market = market;

        // Each store listener is created only in the branch that sets Market to that store, so
        // purchaseProduct reaches only the listener made here.
        if (Market == MarketType.GooglePlay)
        {
            GoogleIAB.init(AdSDKParams.GooglePlayPublicKey);
            mGoogleIabListener = new GoogleIABEventListener();
            GoogleIAB.queryInventory(skus);
        }
        else if (Market == MarketType.Amazon)
        {
            AmazonIAP.initiateItemDataRequest(skus);
            mAmazonIabListener = new AmazonIAPEventListener();
        }

        // Preloads one AppLovin interstitial and caches a Chartboost interstitial and rewarded
        // video so the first show calls can find one ready.
        AppLovin.SetSdkKey(AdSDKParams.AppLovinKey);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();

        mChartboostListener = new ChartboostEventListener();
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);

        // Saved Games is enabled in the config before InitializeInstance; Activate then makes Play
        // Games the platform behind Unity's Social API, which signInGooglePlay and postScore go
        // through.
        PlayGamesClientConfiguration.Builder builder = new PlayGamesClientConfiguration.Builder();
        builder.EnableSavedGames();
        PlayGamesClientConfiguration cfg = builder.Build();  

        PlayGamesPlatform.InitializeInstance(cfg);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    void Awake()
    {
        // Runs during AddComponent in the Instance getter and for any instance placed in a scene;
        // each Awake overwrites sInstance and sets its own Market to None.
        sInstance = this;
        Market = MarketType.None;
    }

    /// <summary>
    /// Checks the running player, so the editor and desktop builds get false.
    /// </summary>
    bool isMobilePlatform()
    {
        return (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.IPhonePlayer);
    }

    #region Google Admob

    /// <summary>
    /// Shows the Google Admob banner.
    /// </summary>
    public void showAdmobBanner()
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return;
        }
        // The first call creates the banner and loads it without calling Show; later calls only
        // call Show on the existing view and send no new request.
        if (mAdmobBannerView == null)
        {
            mAdmobBannerView = new BannerView(AdSDKParams.AdmobUnitId, AdSize.Banner, AdPosition.Bottom);

            // Create an ad request.
            AdRequest request = new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")  
                .AddTestDevice("YOUR_TEST_DEVICE_ID")
                .Build();

            // Load the banner with the request.
            mAdmobBannerView.LoadAd(request);
        }
        else
            mAdmobBannerView.Show();
    }

    /// <summary>
    /// Hides the Google Admob banner.
    /// </summary>
    public void hideAdmobBanner()
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return;
        }
        if (mAdmobBannerView != null)
            mAdmobBannerView.Hide();
    }

    #endregion

    #region AppLovin

    /// <summary>
    /// Shows the applovin Interstitials.
    /// </summary>
    /// <returns><c>true</c>, if appLovin interstitials was shown, <c>false</c> otherwise.</returns>
    public bool showApplovinInterstitials()
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return false;
        }
        // A show is followed by a preload so the next call can find one ready; with nothing
        // preloaded it starts a preload and returns false.
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
            AppLovin.PreloadInterstitial();
            return true;
        }
        else
        {
            AppLovin.PreloadInterstitial();
            return false;
        }
    }
    #endregion

    #region Chartboost
    void initChartboost()
    {
        // Finds the scene object by name and instantiates the Chartboost prefab from Resources
        // only when none exists, renaming the clone so the next lookup finds it instead of making
        // another.
        if (GameObject.Find("Chartboost") == null)
        {
            GameObject prefab = (GameObject)Resources.Load("Chartboost");
            GameObject iap = (GameObject)Instantiate(prefab);
            iap.name = "Chartboost";
        }
    }
    /// <summary>
    /// Shows the chartboost interstitials.
    /// </summary>
    /// <returns><c>true</c>, if chartboost interstitials was shown, <c>false</c> otherwise.</returns>
    public bool showChartboostInterstitials()
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return false;
        }
        initChartboost();
        // True only when a cached interstitial existed and was shown; either way a new one is
        // cached for the next call.
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
            Chartboost.cacheInterstitial(CBLocation.Default);

            return true;
        }
        else
        {
            Chartboost.cacheInterstitial(CBLocation.Default);
            return false;
        }
    }


    /// <summary>
    /// Determines if has chartboost video.
    /// </summary>
    /// <returns><c>true</c> if has chartboost video; otherwise, <c>false</c>.</returns>
    public bool hasChartboostVideo()
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return false;
        }
        initChartboost();
        return Chartboost.hasRewardedVideo(CBLocation.Default);
    }
    /// <summary>
    /// Shows the chartboost video.
    /// </summary>
    /// <param name="videoDelegate">Video delegate.</param>
    public void showChartboostVideo(System.Action<bool> videoDelegate)
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return;
        }
        initChartboost();
        // The delegate is stored before the show, even when no video is cached, replacing any
        // earlier one; the rewarded video is recached in every case.
        mChartboostListener.CompleteRewardedVideoDelegate = videoDelegate;
        if (Chartboost.hasRewardedVideo(CBLocation.Default))
            Chartboost.showRewardedVideo(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    #endregion

    #region IAP

    /// <summary>
    /// Purchases the product.
    /// </summary>
    /// <param name="sku">Sku.</param>
    /// <param name="successCallback">Success callback.</param>
    /// <param name="failCallback">Fail callback.</param>
    public void purchaseProduct(string sku, System.Action<string> successCallback, System.Action<string> failCallback)
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return;
        }
        // With Market still None neither branch runs and neither callback is called.
        if (Market == MarketType.GooglePlay)
        {
            // One purchase at a time: a call is refused while either callback from an earlier call
            // is still set; new callbacks are stored before the request so the listener can reach
            // them.
            if (mGoogleIabListener.PurchaseSuccessCallback != null
                || mGoogleIabListener.PurchaseFailCallback != null)
            {
                Debug.Log("Already has a purchase in process!");
                return;
            }
            mGoogleIabListener.PurchaseSuccessCallback = successCallback;
            mGoogleIabListener.PurchaseFailCallback = failCallback;
            GoogleIAB.purchaseProduct(sku);
        }
        else if (Market == MarketType.Amazon)
        {

            // Creates the AmazonIAPManager object from its Resources prefab when absent, as
            // initChartboost does for Chartboost.
            if (GameObject.Find("AmazonIAPManager") == null)
            {
                GameObject prefab = (GameObject)Resources.Load("AmazonIAPManager");
                GameObject iap = (GameObject)Instantiate(prefab);
                iap.name = "AmazonIAPManager";
            }

            if (mAmazonIabListener.PurchaseSuccessCallback != null
                || mAmazonIabListener.PurchaseFailCallback != null)
            {
                Debug.Log("Already has a purchase in process!");
                return;
            }
            mAmazonIabListener.PurchaseSuccessCallback = successCallback;
            mAmazonIabListener.PurchaseFailCallback = failCallback;
            AmazonIAP.initiatePurchaseRequest(sku);
        }
    }

    #endregion

    #region Play Service

    /// <summary>
    /// Signs in google play.
    /// </summary>
    public void signInGooglePlay()
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return;
        }
        // Goes through Unity's Social API, which reaches Play Games once initIAP has called
        // Activate.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {

            }
        });
    }

    /// <summary>
    /// Determines whether this instance is signed google play.
    /// </summary>
    /// <returns><c>true</c> if this instance is signed google play; otherwise, <c>false</c>.</returns>
    public bool isSignedGooglePlay()
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return false;
        }
        return PlayGamesPlatform.Instance.IsAuthenticated();
    }

    /// <summary>
    /// Signs out google play.
    /// </summary>
    public void signOutGooglePlay()
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return;
        }
        PlayGamesPlatform.Instance.SignOut();
    }

    /// <summary>
    /// Posts the score to leaderboard.
    /// </summary>
    /// <param name="score">Score.</param>
    /// <param name="boardName">Board name.</param>
    public void postScore(long score, string boardName)
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return;
        }
        // boardName is passed to Social.ReportScore as the leaderboard id.
        Social.ReportScore(score, boardName, (bool success) =>
        {
            if (success)
            {

            }
        });
    }

    /// <summary>
    /// Shows the leaderboard.
    /// </summary>
    /// <param name="boardName">Board name.</param>
    public void showLeaderboard(string boardName)
    {
        if (!isMobilePlatform())
        {
            Debug.Log("Android and IOS platform only!");
            return;
        }
        PlayGamesPlatform.Instance.ShowLeaderboardUI(boardName);
    }

    #endregion
}

/*
 * Keeps a persisted ads-enabled flag in PlayerPrefs and uses it to gate an AdMob bottom banner,
 * AppLovin interstitials and periodic Chartboost caching. Start seeds the flag, shows the banner,
 * then hands store and SDK setup to AdSDKHelper with the listed SKUs. Update polls both
 * interstitial networks each frame, and every path checks IsShowADs first, so clearing the flag
 * with SetADShow stops new ads without tearing anything down.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using ChartboostSDK;

public class ADManager : MonoBehaviour
{

    #region 初始化

    /// <summary>
    /// Set in Awake, so GetInstance returns null until an ADManager has woken, and returns the last
    /// one to wake if there are several.
    /// </summary>
    private static ADManager instance = null;

    public static ADManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Must run before ShowAdmobADs: on first launch the key is absent, GetInt reads 0 and
        // IsShowADs would report false.
        InitADParam();
        ShowAdmobADs();

        AdSDKHelper.Instance.initIAP(AdSDKHelper.MarketType.GooglePlay, AdSDKParams.SKUs);
    }

    void InitADParam()
    {
        if (!PlayerPrefs.HasKey(GameData.KEY_ADs))
        {
            PlayerPrefs.SetInt(GameData.KEY_ADs, 1);
        }
    }

    #endregion

    private int frameCount = 0;
    private bool showApplovinAds = false;
    private bool hasChartboostAds = false;

    void Update()
    {
        CheckApplovinADs();
        CheckChartBoostADs();
    }

    void CheckApplovinADs()
    {
        if (!IsShowADs())
        {
            return;
        }
        // While the flag is set, each frame either shows a ready interstitial and clears the flag
        // or requests a preload, so it retries until one arrives.
        if (!showApplovinAds)
        {
            return;
        }
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
            showApplovinAds = false;
        }
        else
        {
            AppLovin.PreloadInterstitial();
        }
    }

    void CheckChartBoostADs()
    {
        if (!IsShowADs())
        {
            return;
        }
        frameCount++;
        // Counts only frames with ads on; on the 31st it acts and resets to 0.
        if (frameCount > 30)
        {
            if (hasChartboostAds)
            {
                ShowChartBoostADs();
            }
            CacheChartBoostADs();
            frameCount = 0;
        }
    }

    public void ShowChartBoostADs()
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
            hasChartboostAds = false;
        }
    }

    void CacheChartBoostADs()
    {
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    public bool IsShowADs()
    {
        // Only a stored 1 counts as on; SetADShow writes -1 for off, and a missing key reads as 0.
        return PlayerPrefs.GetInt(GameData.KEY_ADs) == 1;
    }

    public void SetADShow(bool adShow)
    {
        int a = adShow ? 1 : -1;
        PlayerPrefs.SetInt(GameData.KEY_ADs,a);
    }

    #region Admob ADs
    BannerView bannerView;
    public void ShowAdmobADs()
    {
        if (!IsShowADs())
        {
            return;
        }
        if (bannerView == null)
        {
            bannerView = new BannerView(AdSDKParams.AdmobUnitId, AdSize.Banner, AdPosition.Bottom);
        }

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
        bannerView.Show();
    }

    public void HideAdmobADs()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    #endregion


}

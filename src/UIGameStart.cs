/*
 * Start screen that shows the last score and the stored best score. It offers start, quit, store
 * links for three apps, and a purchase that removes ads. InitData runs on every enable, so the
 * scores and the visibility of the remove-ads button are refreshed each time the screen comes
 * back. The purchase goes through AdSDKHelper only when the market matches. On success RemoveAds
 * switches ads off in ADManager, hides the AdMob ads and hides the button.
 */
using ChartboostSDK;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class UIGameStart : MonoBehaviour
{
    private Text scoreTxt;
    private Text bestTxt;
    private Button startBtn;
    private Button exitBtn;
    private Button adsBtn;
    private Button rateBtn;
    private Button dandanBtn;
    private Button jijiaBtn;

    static System.Action<string> jm = null;
    static System.Action<string> jn = null;
	// Use this for initialization
    void Awake()
    {
        scoreTxt = transform.FindChild("ScoreBoard/Score/Text").GetComponent<Text>();
        bestTxt = transform.FindChild("ScoreBoard/Best/Text").GetComponent<Text>();
        startBtn = transform.FindChild("ScoreBoard/StartBtn").GetComponent<Button>();
        exitBtn = transform.FindChild("ScoreBoard/ExitBtn").GetComponent<Button>();
        adsBtn = transform.FindChild("ScoreBoard/ADsBtn").GetComponent<Button>();
        rateBtn = transform.FindChild("ScoreBoard/RateBtn").GetComponent<Button>();
        dandanBtn = transform.FindChild("ScoreBoard/DandanBtn").GetComponent<Button>();
        jijiaBtn = transform.FindChild("ScoreBoard/JijiaBtn").GetComponent<Button>();

    }

   

    void OnEnable()
    {
        InitData();
    }


    void Start()
    {
        Init();
    }

    private void Init()
    {
        startBtn.onClick.AddListener(GameStartEvent);
        exitBtn.onClick.AddListener(ExitEvent);
        // The ads button starts the Google Play purchase path.
        adsBtn.onClick.AddListener(onGoogleIAB);
        rateBtn.onClick.AddListener(Rate);
        dandanBtn.onClick.AddListener(RateDanDan);
        jijiaBtn.onClick.AddListener(RateJiJia);
    }

    private void GameStartEvent()
    {
        GameManager.GetInstance().GameStart();
    }

    private void RemoveAds()
    {
        ADManager.GetInstance().SetADShow(false);
        ADManager.GetInstance().HideAdmobADs();
        // Hidden at once; after that InitData keeps it hidden for as long as IsShowADs returns
        // false.
        adsBtn.gameObject.SetActive(false);
    }

    private void ExitEvent()
    {
        Application.Quit();
    }

    private void InitData()
    {
        int num = GetBestScore();
        bestTxt.text = num.ToString();
        scoreTxt.text = GameData.SCORE.ToString();
        // The remove-ads button appears only while ads are still enabled.
        adsBtn.gameObject.SetActive(ADManager.GetInstance().IsShowADs());
    }

    private int GetBestScore()
    {
        // Gives 0 when no best score has been stored yet.
        if (PlayerPrefs.HasKey(GameData.KEY_BESTSCORE))
        {
            return PlayerPrefs.GetInt(GameData.KEY_BESTSCORE);
        }
        return 0;
    }

    void Rate()
    {

        OpenURl("market://details?id=smash.boss");
    }

    void RateDanDan()
    {

        OpenURl("market://details?id=sky.monster.pop.bubble.buster2");

    }

    void RateJiJia()
    {
        OpenURl("market://details?id=com.sky.metalangel.en");

    }

    void OpenURl(string url)
    {

        Application.OpenURL(url);

    }
    #region APP Pay in game


    public void onGoogleIAB()
    {

        // On any other market nothing happens, so the button has no effect there.
        if (AdSDKHelper.Instance.Market == AdSDKHelper.MarketType.GooglePlay)
        {
            // Buys the fourth entry of AdSDKParams.SKUs; only the success callback removes ads,
            // and a failure just logs.
            AdSDKHelper.Instance.purchaseProduct(AdSDKParams.SKUs[3], (sku) => {
                RemoveAds();
                Debug.Log("Purchase products with sku:" + sku + " success!");
            },
                       (err) => {
                Debug.Log("Purchase products fail!");
            }
            );
        }
    }

    public void onAmazonIAP()
    {

        // Same flow as onGoogleIAB, limited to the Amazon market.
        if (AdSDKHelper.Instance.Market == AdSDKHelper.MarketType.Amazon)
        {
            AdSDKHelper.Instance.purchaseProduct(AdSDKParams.SKUs[3], (sku) => {
                RemoveAds();
                Debug.Log("Purchase products with sku:" + sku + " success!");
            },
            (err) => {
                Debug.Log("Purchase products fail!");
            }
            );
        }
    }

    #endregion
}

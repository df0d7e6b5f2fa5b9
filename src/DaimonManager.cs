/*
 * Keeps a persisted currency count in PlayerPrefs under KEY_DAI, seeding it with DAI_INIT the
 * first time, and pushes the value to UIManager after each change. Purchases go through
 * AdSDKHelper only when its reported market matches the entry point. On success, BuyLogic either
 * adds currency or turns ads off.
 */
using UnityEngine;

public class DaimonManager : MonoBehaviour
{
	private static DaimonManager instance = null;
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Init();
	}

	public static DaimonManager GetInstance()
	{
		return instance;
	}

	private void Init()
	{
		if (!PlayerPrefs.HasKey(GameData.KEY_DAI))
			PlayerPrefs.SetInt(GameData.KEY_DAI, GameData.DAI_INIT);
	}

	public void AddDai(int daiNum)
	{
		// Init is repeated here so AddDai works even if it is called before Start has seeded the
		// key.
		Init();
		int dai = PlayerPrefs.GetInt(GameData.KEY_DAI);
		dai += daiNum;
		PlayerPrefs.SetInt(GameData.KEY_DAI, dai);
        UpdateDaiNum();
	}

    public void UpdateDaiNum()
    {
        int dai = PlayerPrefs.GetInt(GameData.KEY_DAI);
        UIManager.GetInstance().UpdateDaiNum(dai);
    }

    public void onGoogleIAB(int buyIndex)
    {
        if (AdSDKHelper.Instance.Market == AdSDKHelper.MarketType.GooglePlay)
        {
            //buy
            AdSDKHelper.Instance.purchaseProduct(AdSDKParams.SKUs[buyIndex], (sku) => {
                //consume money or get goods in here
                BuyLogic(buyIndex);
                Debug.Log("Purchase products with sku:" + sku + " success!");
            }, (err) => {
                Debug.Log("Purchase products fail!");
            });
        }
    }

    public void onAmazonIAP(int buyIndex)
    {
        if (AdSDKHelper.Instance.Market == AdSDKHelper.MarketType.Amazon)
        {
            //buy
            AdSDKHelper.Instance.purchaseProduct(AdSDKParams.SKUs[buyIndex], (sku) => {
                //consume money or get goods in here
                BuyLogic(buyIndex);
                Debug.Log("Purchase products with sku:" + sku + " success!");
            }, (err) => {
                Debug.Log("Purchase products fail!");
            });
        }
    }

    private void BuyLogic(int buyIndex)
    {
        // Indexes 0 to 2 map to DAI_GET amounts, so index 1 adds 60. Any higher index is treated
        // as the product that turns ads off.
        if (buyIndex < 3)
        {
            AddDai(GameData.DAI_GET[buyIndex]);
        }else
        {
            ADManager.GetInstance().SetADShow(false);
        }
    }


}

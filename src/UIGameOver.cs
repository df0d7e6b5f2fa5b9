/*
 * Game-over panel that revives the player either through a Chartboost rewarded video or by
 * spending diamonds. CheckAD picks the path: ADManager must allow ads and a rewarded video must be
 * cached for the default location, and it swaps the two button images to match. It runs on enable
 * and every frame, so the button keeps up with video availability. The reward listener is attached
 * in OnEnable and removed in OnDisable, so only a visible panel resumes the game when a video
 * completes.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;

public class UIGameOver : MonoBehaviour {

    private Button reviveBtn;
    private Button backBtn;
    private GameObject img;
    private GameObject img1;
	// Use this for initialization
    void Awake()
    {
        reviveBtn = transform.FindChild("Kuang/ReviveBtn").GetComponent<Button>();
        img = transform.FindChild("Kuang/ReviveBtn/Image").gameObject;
        img1 = transform.FindChild("Kuang/ReviveBtn/Image1").gameObject;
        backBtn = transform.FindChild("Kuang/BackBtn").GetComponent<Button>();
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable; without it a hidden panel would still react to
        // later videos, and handlers would pile up across enables.
        Chartboost.didCompleteRewardedVideo += OnVideoComplete;

        CheckAD();
    }

    void OnDisable()
    {
        Chartboost.didCompleteRewardedVideo -= OnVideoComplete;
    }

	void Start () {
        Init();
	}

    void Update()
    {
        CheckAD();
    }

    private void Init()
    {
        reviveBtn.onClick.AddListener(OnReviveEvent);
        backBtn.onClick.AddListener(OnBackEvent);
    }

    private void OnReviveEvent()
    {
        if (CheckAD())
        {
            // Checked again just before showing the video, even though CheckAD already required
            // it.
            if (Chartboost.hasRewardedVideo(CBLocation.Default))
            {
                Chartboost.showRewardedVideo(CBLocation.Default);
            }
        }
        else
        {
            //pay dai get chance
            CostDaiRevive();
        }
        
    }

    private void OnBackEvent()
    {
        ActionManager.GetInstance().Clear();
        GameManager.GetInstance().InitGame();
    }

    private void OnVideoComplete(CBLocation location,int reward)
    {
        // Any completed rewarded video resumes the game; the location and the reward amount are
        // ignored.
        GameManager.GetInstance().GameContinue();
    }

    bool CheckAD()
    {
        bool canShowChartBoostAD = ADManager.GetInstance().IsShowADs();
        if(canShowChartBoostAD)
            canShowChartBoostAD = Chartboost.hasRewardedVideo(CBLocation.Default);

        img.SetActive(canShowChartBoostAD);
        img1.SetActive(!canShowChartBoostAD);

        return canShowChartBoostAD;
    }

    /// <summary>
    ///消耗3钻石复活
    /// </summary>
    void CostDaiRevive()
    {
        int num = PlayerPrefs.GetInt(GameData.KEY_DAI);
        // With too few diamonds nothing happens and the panel stays up.
        if (num < GameData.REVIVE_COST)
        {
            return;
        }
        // A negative amount takes the revive cost off before the game resumes.
        DaimonManager.GetInstance().AddDai(-GameData.REVIVE_COST);

        GameManager.GetInstance().GameContinue();
    }
}

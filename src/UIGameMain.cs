/*
 * Drives the in-game HUD. Awake caches child widgets, Start wires the button handlers, and each
 * enable refreshes the score, the diamond count, the weapon counts and the reload points. The
 * selected weapon and the loaded shot count live in shared GameData fields (WEAPON_INDEX,
 * CURRENTPOINTS, TOTALPOINTS): choosing a weapon and reloading write them, and UpdatePoints reads
 * them to show up to nine markers. Weapon stock comes from WeaponManager, and when a chosen or
 * reloaded weapon has none left, the weapon shop opens instead. The weapon box opens and closes
 * through DOTween animations, and isOpen stops the same animation from restarting.
 */
using DG.Tweening;
using UnityEngine;
using  UnityEngine.UI;

public class UIGameMain : MonoBehaviour
{

    private Button reloadBtn;
    private Button pauseBtn;
    private Button weaponBtn;
    private Button addDaiBtn;
    private Toggle soundToggle;
    /// <summary>
    /// Nine reload markers, point1 to point9 under ReloadCross/Points; UpdatePoints shows the first
    /// CURRENTPOINTS of them.
    /// </summary>
    private GameObject[] points = new GameObject[9];
    /// <summary>
    /// Slot 0 is the cross and slots 1 to 3 are the stocked weapons, matching the button names
    /// Weapon1 to Weapon4.
    /// </summary>
    private Button[] weapons = new Button[4];

    private Transform mTrans;
    private Transform reload;
    private Clock clock;
    private Transform hand;
    private Transform weaponBox;//weapon choose box
    private Text scoreTxt;
    private Text daiNum;

    /// <summary>
    /// Tracks whether the weapon box is out, so WeaponOpen and WeaponClose restart an animation
    /// only when the state changes.
    /// </summary>
    private bool isOpen;
    // Use this for initialization
    void Awake ()
    {
        mTrans = transform;
        reload = transform.FindChild("ReloadCross");
        reloadBtn = transform.FindChild("ReloadCross").GetComponent<Button>();
        pauseBtn = transform.FindChild("PauseBtn").GetComponent<Button>();
        weaponBtn = transform.FindChild("WeaponChooseBtn").GetComponent<Button>();
        addDaiBtn = transform.FindChild("DaiBuy").GetComponent<Button>();
        soundToggle = transform.FindChild("ToggleSound").GetComponent<Toggle>();
        clock = transform.FindChild("ClockScore").GetComponent<Clock>();
        hand = transform.FindChild("Hand");
        scoreTxt = mTrans.FindChild("ClockScore/Score/Text").GetComponent<Text>();
        daiNum = mTrans.FindChild("Dai/Text").GetComponent<Text>();
        weaponBox = mTrans.FindChild("WeaponBox");


        // Runs in Awake so the arrays are filled before OnEnable's Refresh calls UpdatePoints.
        InitPoints();
        InitWeapons();
    }

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        // Runs on every enable, so the HUD is redrawn each time the panel is shown again, not only
        // the first time.
        Refresh();
    }

    private void Refresh()
    {
        UpdateScore();
        UpdatePoints();
        RefreshDaimond();
        RefreshWeaponsNum();
    }

    /// <summary>
    /// update dai number
    /// </summary>
    public void RefreshDaimond()
    {
       
        DaimonManager.GetInstance().UpdateDaiNum();
    }

    /// <summary>
    /// refresh all the weapons's number
    /// </summary>
    public void RefreshWeaponsNum()
    {
        // Starts at 1 because index 0 is the cross, which has no stock; UpdateWeaponNum also
        // ignores indices below 1.
        for (int i = 1; i <= 3; i++)
        {
            WeaponManager.GetInstance().UpdateWeaponNum(i);
        }
    }

    private void InitPoints()
    {
        for (int i = 0; i < 9; i++)
        {
            points[i] = mTrans.FindChild("ReloadCross/Points/point" + (i+1)).gameObject;
        }
    }

    /// <summary>
    /// init weapon choose button, set listener
    /// </summary>
    private void InitWeapons()
    {
        for (int i = 0; i < 4; i++)
        {
            // A per-iteration copy, so each listener captures its own index instead of the loop's
            // final value.
            var index = i;
            weapons[i] = mTrans.FindChild("WeaponBox/Weapon" + (i + 1)).GetComponent<Button>();

            weapons[i].onClick.AddListener(()=>WeaponChoose(index));

        }
    }

    private void Init()
    {
        reloadBtn.onClick.AddListener(OnReloadEvent);
        pauseBtn.onClick.AddListener(OnPauseEvent);
        soundToggle.onValueChanged.AddListener(ToggleSound);
        weaponBtn.onClick.AddListener(WeaponOpen);
        addDaiBtn.onClick.AddListener(AddDai);
    }

    private void AddDai()
    {
        UIManager.GetInstance().ShowUIBuyDaimond();
    }

    /// <summary>
    /// choose the selected weapon, or open the weapon shop when none is left
    /// </summary>
    /// <param name="index">weapon button index, 0 is the cross</param>
    private  void WeaponChoose(int index)
    {
        // The cross needs no stock check, so picking it acts as a full reload and closes the box.
        if (index == 0)
        {
            GameData.WEAPON_INDEX = 0;
            OnReloadEvent();
            WeaponClose();
            return;
        }

        int num = WeaponManager.GetInstance().GetWeaponNum(index);

        if (num> 0)
        {
            GameData.WEAPON_INDEX = index;
            WeaponClose();

            // Loaded shots are capped by both stock and magazine size: if TOTALPOINTS were 6,
            // having 2 in stock loads 2 and having 20 in stock loads 6.
            GameData.CURRENTPOINTS = (num < GameData.TOTALPOINTS) ? num : GameData.TOTALPOINTS;

            UpdatePoints();
        }
        else
        {
            // With no stock the selection does not change and the weapon shop opens, which also
            // pauses actions through UIManager.
            OpenWeaponBuy();
        }
    }

    private void OpenWeaponBuy()
    {
        UIManager.GetInstance().ShowUIBuyWeapon();
    }

    private void WeaponOpen()
    {
        if (!isOpen)
        {
            // Plays the WeaponBox animation with id "out"; WeaponClose plays the one with id
            // "back".
            weaponBox.GetComponent<DOTweenAnimation>().DORestartById("out");
            isOpen = true;
        }
    }

    public void WeaponClose()
    {
        if (isOpen)
        {
            weaponBox.GetComponent<DOTweenAnimation>().DORestartById("back");
            isOpen = false;
        }
    }

    /// <summary>
    ///reload
    /// </summary>
    private void OnReloadEvent()
    {


        // An index below 1 means the cross, which always refills to TOTALPOINTS.
        if (GameData.WEAPON_INDEX < 1)
        {
            GameData.CURRENTPOINTS = GameData.TOTALPOINTS;
        }
        else
        {
            int num = WeaponManager.GetInstance().GetWeaponNum(GameData.WEAPON_INDEX);
            // An empty weapon opens the shop and returns before UpdatePoints, so CURRENTPOINTS
            // stays unchanged.
            if (num <= 0)
            {
                OpenWeaponBuy();
                return;
            }

            GameData.CURRENTPOINTS = (num < GameData.TOTALPOINTS) ? num : GameData.TOTALPOINTS;  
        }
       
        UpdatePoints();
    }

    private void OnPauseEvent()
    {
        // Leaves UIGamePause as the only visible managed panel, so this HUD is hidden too.
        UIManager.GetInstance().HideUIList("UIGamePause");

        //for sometime bug
        GameData.GAMESTART = false;
        // The cleared GAMESTART flag and the paused actions are both undone by the continue button
        // in UIGamePause.
        ActionManager.GetInstance().PauseActions(true);
    }

    private void ToggleSound(bool check)
    {
        GameData.SOUNDS_ON = check;
        // Called after the flag changes so the background music follows the new setting.
        GameManager.GetInstance().PlayBgSound();
    }


    /// <summary>
    /// 更新点数label
    /// </summary>
    public void UpdatePoints()
    {
        int num = GameData.CURRENTPOINTS;
        for (int i = 0; i < 9; i++)
        {
            GameObject p = points[i];
            if (p == null)
                continue;

            // Marker i+1 shows when it falls within the count: with CURRENTPOINTS 3, point1 to
            // point3 show and the rest hide, and any value of 9 or more shows all nine.
            p.SetActive(((i + 1) <= num));
        }
    }

    /// <summary>
    /// 更新分数
    /// </summary>
    public void UpdateScore()
    {
        clock.UpdateScore();
    }

    public void UpdateDaiNum(int num)
    {
        daiNum.text = num.ToString();
    }

    public void UpdateWeaponNum(int weaponIndex,int weaponNum)
    {
        // The cross (index 0) has no count label.
        if (weaponIndex <1)
            return;

        // Button names run one above the weapon index, so weapon 2 writes to Weapon3/num/Text.
        Text txt = weaponBox.FindChild("Weapon" + (weaponIndex + 1) + "/num/Text").GetComponent<Text>();
        txt.text = weaponNum.ToString();
    }

    public void TweenScaleAni()
    {
        // Replays the ReloadCross tween from its start.
        reload.GetComponent<DOTweenAnimation>().DORestart(false);
    }
}

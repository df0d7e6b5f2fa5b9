/*
 * A popup offering three weapons for diamonds. Awake wires close, which hides the popup and
 * resumes actions unless the diamond popup is showing. Start binds the three buy buttons to
 * WeaponBuy with indices 0 to 2. When the stored diamonds are too few, WeaponBuy opens the diamond
 * popup, stores ShowSelf in GameData.normalDelegate so closing that popup reopens this one, and
 * hides itself. Otherwise it passes the price to AddDai and asks WeaponManager for the weapon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIBuyWeapon : MonoBehaviour {

    Button weaponBtn1;
    Button weaponBtn2;
    Button weaponBtn3;
    Button closeBtn;
    int buyIndex;
    Transform mTrans;
    void Awake()
    {
        mTrans = transform;
        weaponBtn1 = transform.FindChild("WeaponBuy/weapon1/weaponPic/BuyBtn").GetComponent<Button>();
        weaponBtn2 = transform.FindChild("WeaponBuy/weapon2/weaponPic/BuyBtn").GetComponent<Button>();
        weaponBtn3 = transform.FindChild("WeaponBuy/weapon3/weaponPic/BuyBtn").GetComponent<Button>();
        closeBtn = transform.FindChild("BuyBox/Common/CloseBtn").GetComponent<Button>();
        closeBtn.onClick.AddListener(delegate { 
            //关闭UI弹窗
            gameObject.SetActive(false);
            //如果钻石和武器只要有一个是显示的，就继续暂停
            //恢复游戏时间
            if (!UIManager.GetInstance().CheckActive("UIBuyDiamond"))
            {
                ActionManager.GetInstance().PauseActions(false);
            }
        });
    }

    void OnEnable()
    {
        //每次激活重来动画
        transform.GetComponent<DOTweenAnimation>().DORestart();
    }

    void OnDisable()
    {

    }
    void Start()
    {
        Init();
    }

    void Init()
    {
        weaponBtn1.onClick.AddListener(delegate{
            //购买武器刀
            WeaponBuy(0);
        });

        weaponBtn2.onClick.AddListener(delegate{
            //购买武器飞镖
            WeaponBuy(1);
        });

        weaponBtn3.onClick.AddListener(delegate{
            //购买武器炸弹
            WeaponBuy(2);
        });
    }
    /// <summary>
    /// buyIndex is 0-based here; WeaponManager.BuyWeapon shifts it to its 1-based weapon numbering.
    /// </summary>
    void WeaponBuy(int buyIndex)
    {
        //得到要现金的价格
        int cash = GameData.DAI_COST[buyIndex];
        //得到金币的数量，大于购买的数量，才能购买成功
        int gold=PlayerPrefs.GetInt(GameData.KEY_DAI); 
        // The check uses the price's magnitude, so a price of 50 or -50 both need at least 50
        // stored. The raw value with its sign is what goes to AddDai.
        if (gold < Mathf.Abs(cash))
        {
            UIManager.GetInstance().ShowUIBuyDaimond();
            // This must be set after the diamond popup is opened, because that popup's close
            // handler runs the callback and clears it.
            GameData.normalDelegate = ShowSelf;
            //关闭自己的窗口
            gameObject.SetActive(false);
            return;
        }
        //减钻石
        DaimonManager.GetInstance().AddDai(cash);

        //购买武器
        WeaponManager.GetInstance().BuyWeapon(buyIndex);
    }//end WeaponBuy

    //显示自己
    void ShowSelf()
    {
        UIManager.GetInstance().ShowUIBuyWeapon();
    }
}

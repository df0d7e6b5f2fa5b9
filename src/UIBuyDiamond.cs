/*
 * A popup for buying diamonds. Awake wires the close button and three choice toggles. Checking a
 * toggle records its index and passes it to DaimonManager.onGoogleIAB. Closing hides the popup and
 * resumes actions unless the weapon popup is showing. It then runs and clears a one-shot callback
 * in GameData.normalDelegate, which UIBuyWeapon sets to reopen itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIBuyDiamond : MonoBehaviour {


    Button yesBtn;
    Button closeBtn;
    Transform mTrans;

    int buyIndex;

    Toggle[] toggles=new Toggle[3];

    void Awake()
    {
        mTrans = transform;
        closeBtn = transform.FindChild("DaiBox/Common/CloseBtn").GetComponent<Button>();
        closeBtn.onClick.AddListener(delegate { 
            //关闭购买窗口
            gameObject.SetActive(false);
            //如果关闭钻石购买弹窗，而购武器的弹窗是关闭的，这才恢复运动
            if (!UIManager.GetInstance().CheckActive("UIBuyWeapon"))
            {
                ActionManager.GetInstance().PauseActions(false);
            }
            if (GameData.normalDelegate != null)
            {
                GameData.normalDelegate();
                GameData.normalDelegate = null;
            }
        });
        //商品初始化
        InitToggle();
    }

    void InitToggle()
    {
        for (int i = 0; i < 3; i++)
        {
            // Each closure needs its own copy. With i itself, all three would see the final loop
            // value 3.
            int index=i;
            toggles[i] = mTrans.FindChild("DaiBox/Dai/dai" + (i + 1) + "/ToggleChoose").GetComponent<Toggle>();
            toggles[i].onValueChanged.AddListener(delegate(bool check) { 
                if(check)
                {
                    buyIndex=index;
                    //调用google商店购买钻石
                    DaimonManager.GetInstance().onGoogleIAB(buyIndex);
                }
            });
        }
    
    }

    void InitToggleValue()
    {
        for (int i = 0; i < 3; i++)
        {
            // Setting isOn to false fires onValueChanged with false, which the listener ignores.
            // So reopening the popup starts no purchase, and the same choice can be checked again.
            toggles[i].isOn = false;
        }
    }

    void OnEnable()
    {
        //每次激活重来动画
        transform.GetComponent<DOTweenAnimation>().DORestart();
       InitToggleValue();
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
       
    }
    void BuyEvent()
    {
        //调用google商店购买钻石
        DaimonManager.GetInstance().onGoogleIAB(buyIndex);
    }
}

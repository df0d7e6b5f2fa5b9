/*
 * A character that walks, takes hits and shows its health. Awake finds its hands, head, body and
 * health bar by child path. Start sets the role type from the object name and raises every child
 * sprite's sorting order by a base chosen from depth. Update flips the body horizontally every
 * walkSpeed seconds while walkable is set. BeHit, called from Cross, stops the hand animators and
 * walking, subtracts the weapon's damage, updates the bar and swaps the face.
 */
using UnityEngine;
using DG.Tweening;
//角色行为：
public class Role : MonoBehaviour {

    //角色类型
    ROLE roleType;
    //动画
    DOTweenAnimation tween;
    Sequence sequence;
    //变换
    Transform mTrans;
    Transform handl;
    Transform handr;
    Transform head;
    Transform bodyd;
    //血液
    Transform blood;
    //计时器
    float time;

    AudioSource audio;

    //行走速度
    bool walkable = true;
    float walkSpeed = 0.15f;
    //生命值
    float life = GameData.MAX_LIFE;
    void Awake()
    {
        mTrans = transform;
        //hand对象为动态创建,进行初始化
        handl = mTrans.FindChild("handL/hand");
        handr = mTrans.FindChild("handR/hand");
        head = mTrans.FindChild("head");
        bodyd = mTrans.FindChild("bodyd");
        blood = mTrans.FindChild("bloodkuang/blood");

        audio = mTrans.GetComponent<AudioSource>();
    }
    /// <summary>
    /// 设置角色类型
    /// </summary>
    void InitRoleType()
    {
        // A name matching none of these leaves roleType unchanged. A matching name replaces any
        // type set by SetType before Start.
        if (name.Equals("child"))
        {
            roleType=ROLE.CHILD;
        }
        else if (name.Equals("baron"))
        {
            roleType = ROLE.BARON;
        }
        else if (name.Equals("witch"))
        {
            roleType = ROLE.WITCH;
        }
    }

    void Start()
    {
        //初始化角色类型
        InitRoleType();
        //调整层级
        int baseLayer = GetBaseLayer();
        AdjustLayer(baseLayer);
    }

    /// <summary>
    /// 用于调整角色的SpriteRender的层级
    /// </summary>
    public void AdjustLayer(int baseLayer)
    {
        // GetComponentsInChildren includes the root itself. The base is added to each existing
        // order, so a child at 2 with base 7 becomes 9, and a second call would add it again.
        foreach (Transform child in mTrans.GetComponentsInChildren<Transform>())
        {
            SpriteRenderer sr = child.GetComponent<SpriteRenderer>();
            if (sr == null)
                continue;
            int layer = sr.sortingOrder;
            sr.sortingOrder = baseLayer + layer;
        }
    }//end AdjustLayer

    /// <summary>
    /// 设置角色类型
    /// </summary>
    public void SetType(ROLE role)
    {
        roleType = role;
    }//end SetType

    /// <summary>
    /// 得到角色类型
    /// </summary>
    /// <returns></returns>
    public ROLE GetRoleType()
    {
        return roleType;

    }
    /// <summary>
    /// 处理每个角色动画的基本层
    /// </summary>
    int GetBaseLayer()
    {
        float z = mTrans.position.z;
        int baseLayer = 0;
        // These bases sit one below the orders Cross uses for the same depth bands (8, 4, 1). A z
        // beyond ZDESK, or exactly on a limit, keeps base 0.
        if (z < GameData.ZCHOUTI)
        {
            baseLayer = 7;
        }
        else if (z > GameData.ZCHOUTI && z < GameData.ZDESK)
        {
            baseLayer = 3;
        }
        return baseLayer;
    }//end GetBaseLayer

    /// <summary>
    /// 被击打
    /// </summary>
    public void BeHit(int weaponIndex)
    {
        DisableAnimator(false);
        // weaponIndex must be a valid index into WEAPON_HURTS.
        Hurts(GameData.WEAPON_HURTS[weaponIndex]);

        ChangeFace();
    }

    /// <summary>
    /// 生命伤害,更新
    /// </summary>
    /// <param name="hurt"></param>
    void Hurts(int hurt)
    {
        // With a MAX_LIFE of 100, a hurt of 30 leaves 70 and a bar scale of 0.7. At zero or below,
        // life is clamped and the bar is left as it was.
        life -= hurt;
        if (life <= 0)
        {
            life = 0;
            Destroy(gameObject, 0.1f);
            return;//角色直接消失，并且不进行血的显示
        }
        UpdateBlood();
    }//end Hurts

    /// <summary>
    /// 生命值更新
    /// </summary>
    void UpdateBlood()
    {
        float ratio = life / GameData.MAX_LIFE;
        print(ratio);
        blood.localScale = new Vector3(ratio, 1, 1);
    }//end UpdateBlood

    /// <summary>
    /// 停止行走
    /// </summary>
    public void DisableAnimator(bool isActive)
    {
        ActiveAnimator(handl, isActive);
        ActiveAnimator(handr, isActive);
        walkable = isActive;
    }//end DisableAnimator

    /// <summary>
    /// 改变面部表情
    /// </summary>
    void ChangeFace()
    {
        SpriteRenderer sr = head.GetComponent<SpriteRenderer>();
        // The role type's integer value is the index of the face sprite.
        sr.sprite = GameManager.GetInstance().GetFace((int)roleType);
    }
    /// <summary>
    /// 根据动画的Animator来判断角色是否可操作
    /// </summary>
    public void ActiveAnimator(Transform trans, bool isActive)
    {
        trans.GetComponent<Animator>().enabled = isActive;
    }//end ActiveAnimator

    /// <summary>
    /// 速度调整
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="ratio"></param>
    public void SpeedDown(Transform trans,float ratio)
    {
        Animator animator=trans.GetComponent<Animator>();
        float speed=animator.speed;
        float newSpeed = speed * ratio;
        // Starting from speed 1 with ratio 0.5, calls give 0.5, then 0.25, then 0.125. That last
        // value is within the cutoff, so the third call stops the animator.
        if (newSpeed <= 0.125)
        {
            newSpeed = 0;
        }
        animator.speed = newSpeed;
    }

    /// <summary>
    /// 调整为默认的速度
    /// </summary>
    /// <param name="trans"></param>
    void SpeedDefaultDown(Transform trans)
    {
        SpeedDown(trans, 0.5f);
    }

    /// <summary>
    /// 行走
    /// </summary>
    void Update()
    {
        // Resetting to 0 drops the overshoot, so each step takes at least walkSpeed seconds.
        time += Time.deltaTime;
        if (time >= walkSpeed)
        {
            Walk();
            time = 0;
        }
    }//end Update

    void Walk()
    {
        Vector3 localScale = bodyd.localScale;            
        float scaleX=localScale.x;
        if (walkable)
        {
            // When walking is off, the same scale is written back, so the body keeps its last
            // facing.
            scaleX *= -1;
        }
        bodyd.localScale = new Vector3(scaleX, localScale.y, localScale.z);
    }

    /// <summary>
    /// 设置角色是否可动，当角色遇到障碍或者出门，需要控制可移动性
    /// 通过安输入值来进行角色的方向进行调整
    /// </summary>
    /// <param name="walkable"></param>
    public void SetWalk(bool walkable)
    {
        this.walkable = walkable;
    }//end SetWalk

    /// <summary>
    /// 是否隐藏 BodyD
    /// </summary>
    /// <param name="isActive"></param>
    public void HideBodyD(bool isActive)
    {
        if (bodyd == null)
            return;
        bodyd.gameObject.SetActive(isActive);

    }//end HideBodyD

    /// <summary>
    /// 在初始化的时候设置玩家的位置
    /// </summary>
    public void SetPosition(Vector3 pos)
    {
        mTrans.localPosition = pos;
    }//end SetPosition

    /// <summary>
    /// 玩家被击中后的帮助话语
    /// </summary>
    public void Help()
    { 
        AudioClip helpClip = ResourceManager.GetInstance().GetSoundHelp();
        GameUtils.PlaySound(audio, helpClip);
    }//end Help
}//end Role

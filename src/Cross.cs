/*
 * Shows the current weapon as a thrown sprite that flies under physics and reacts to one
 * collision. Awake takes the sprite from ResourceManager by GameData.WEAPON_INDEX, Throw pushes
 * the Rigidbody, and Update sets the sorting order from depth. OnCollisionEnter sorts the hit
 * object by name into furniture, the window or a role. Each handler plays a hit sound, spawns an
 * effect and hides the sprite; role and window hits also add score. The detectable flag lets just
 * the first such hit count.
 */
using UnityEngine;
using DG.Tweening;
//十字
public class Cross : MonoBehaviour {

    Transform mTrans;
    //组件
    SpriteRenderer sr;
    AudioSource audio;
    //玻璃击打检测
    bool detectable = true;
    void Awake()
    {
        mTrans = transform;
        sr = GetComponent<SpriteRenderer>();
        audio = mTrans.GetComponent<AudioSource>();
        //更换武器
        ChangeWeapon();
    }//end Awake
    void Start()
    {
       
    }

    void ChangeWeapon()
    {
        sr.sprite=ResourceManager.GetInstance().GetWeaponRes(
            GameData.WEAPON_INDEX);
    }

    /// <summary>
    /// 方向投掷
    /// </summary>
    /// <param name="dir"></param>
    public void Throw(Vector3 dir,float UpForce)
    {
        Rigidbody rigidbody = GetComponent<Rigidbody>();
        //直接关掉同层之间的碰撞
        Physics.IgnoreLayerCollision(GameData.CROSSLAYER, GameData.CROSSLAYER, true);
        // Horizontal components are scaled by CROSS_FORCE (200), while the upward force is passed
        // through as given (CROSS_UP_FORCE is 1).
        rigidbody.AddForce(dir.x * GameData.CROSS_FORCE, UpForce * GameData.CROSS_UP_FORCE, dir.z * GameData.CROSS_FORCE);
    }//end Throw

    /// <summary>
    /// 碰撞体接触时，进行检测
    /// </summary>
    void OnCollisionEnter(Collision collison)
    {
        string name=collison.transform.name;
        if (!detectable)
            return;
        // Furniture names are checked first, then the exact name "window", then role names, so a
        // name in both lists counts as furniture.
        if (NameIn(name,GameData.NAMES))
        {
            HitFurniture(collison.transform);
        }
        else if (name.Equals("window"))
        {
            HitWindow(collison.transform);
        }
        else if (NameIn(name, GameData.ROLENAMES))
        {
            HitRole(collison.transform);
        }
    }//end OnCollisionEnter
    /// <summary>
    /// 击中角色
    /// </summary>
    void HitRole(Transform trans)
    {
        // BeHit may queue this role for destruction after 0.1 s when its life reaches zero. The
        // role is still usable for the rest of this call.
        Role roleComp = trans.GetComponent<Role>();
        roleComp.BeHit(GameData.WEAPON_INDEX);
        roleComp.Help();
        //击打声音
        HitSound();
        //击打加分
        AddScore(GameData.WEAPON_HURTS[GameData.WEAPON_INDEX]);
        //角色消亡
        Destroy(trans.gameObject, 1.0f);
        //检测失效
        detectable = false;
        //添加血液
        AddBlood();
        //添加特效
        AddEffect();
        //十字歇菜
        HideDestroy();
    }

    /// <summary>
    /// 玻璃被击碎
    /// </summary>
    void HitWindow(Transform trans)
    {
        // With gravity enabled the pane falls once it is hit.
        trans.GetComponent<Rigidbody>().useGravity = true;
        //击打加分
        AddScore(GameData.SCORE_HIT1);
        //改名，避免再次被识别为玻璃
        trans.gameObject.name = "windowx";
        detectable = false;
        //击打声音
        HitSound();
        //添加特效
        AddEffect();
        HideDestroy();
    }

    /// <summary>
    /// 击打家具
    /// </summary>
    /// <param name="trans"></param>
    void HitFurniture(Transform trans)
    {
        // The furniture must carry a DOTweenAnimation, which replays from its start on each hit.
        trans.GetComponent<DOTweenAnimation>().DORestart();
        detectable = false;
        //击打声音
        HitSound();
        //添加特效
        AddEffect();
        HideDestroy();
    }
    /// <summary>
    /// The sprite disappears at once, but the object and its AudioSource last one more second, so
    /// the hit sound played from it is not cut off right away.
    /// </summary>
    void HideDestroy()
    { 
        //十字歇菜
        mTrans.GetComponent<SpriteRenderer>().enabled=false;
        //一定时间后销毁十字对象
        Destroy(gameObject, 1.0f);
    }
    /// <summary>
    /// 判断某个名字是否在列表中
    /// </summary>
    public bool NameIn(string itemName,string[] itemNames)
    {
        // This is a linear, case-sensitive exact match, and an empty array returns false.
        foreach (string name in itemNames)
        {
            if (name.Equals(itemName))
            {
                return true;
            }
        }
        return false;
    }

    void Update()
    {
        ControlLayer();
    }//end Update


    void ControlLayer()
    {
        Vector3 pos = mTrans.position;
        // Depth picks the order: beyond ZDESK gives 1, between the two limits gives 4, and nearer
        // than ZCHOUTI gives 8. A z exactly equal to either limit matches no branch and keeps the
        // previous order.
        if (pos.z > GameData.ZDESK)
        {
            sr.sortingOrder = 1;
        }
        else if (pos.z > GameData.ZCHOUTI
             && pos.z < GameData.ZDESK)
        {
            sr.sortingOrder = 4;
        }
        else if (pos.z < GameData.ZCHOUTI)
        {
            sr.sortingOrder = 8;
        }
    }//end ControlLayer

    /// <summary>
    /// 击打得到分数
    /// </summary>
    /// <param name="score"></param>
    void AddScore(int score)
    {
        GameManager.GetInstance().AddScore(score);
    }//end AddScore

    /// <summary>
    /// 击打声音
    /// </summary>
    void HitSound()
    {
        AudioClip soundClip = GetSoundClip();
        print(soundClip.name);
        GameUtils.PlaySound(audio, soundClip);
    }

    AudioClip GetSoundClip()
    {
        AudioClip soundClip = ResourceManager.GetInstance().GetSoundCrosshit();
        // Weapon 3 uses the boom sound and weapons 1 and 2 use the knife sound. Any other index,
        // such as 0, keeps the cross-hit default.
        if (GameData.WEAPON_INDEX == 3)
            soundClip = ResourceManager.GetInstance().GetSoundBoomhit();
        else if (GameData.WEAPON_INDEX == 2 || GameData.WEAPON_INDEX == 1)
            soundClip = ResourceManager.GetInstance().GetSoundDarthknifehit();
        return soundClip;
    }//end GetSoundClip

    /// <summary>
    /// 添加击打特效
    /// </summary>
    void AddEffect()
    {
        // EFFECTS is indexed by the same weapon index, so it needs an entry for every index in
        // use.
        string path = GameData.EFFECTS[GameData.WEAPON_INDEX];
        GameObject effect = GameUtils.LoadResource(path,mTrans.position);
        Destroy(effect,1.0f);
    }

    /// <summary>
    /// 添加血液特效
    /// </summary>
    void AddBlood()
    {
        GameObject effect = GameUtils.LoadResource(GameData.EFFECT_BLOOD,mTrans.position);
        Destroy(effect,1.0f);
    }
}//end Cross

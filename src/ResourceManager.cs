using UnityEngine;

//游戏资源管理类
public class ResourceManager : MonoBehaviour {
    public Sprite[] weapons;
    //声音资源
    public AudioClip sound_bg;
    public AudioClip sound_boomhit;
    public AudioClip sound_crosshit;
    public AudioClip sound_darthknifehit;
    public AudioClip[] help;//帮助声

    #region 资源管理单例设置
    private static ResourceManager instance = null;
    //获取资源管理器单例
    public static ResourceManager GetInstance()
    {
        // Null until some ResourceManager has run Awake; the most recent Awake wins.
        return instance;
    }
    void Awake()
    {
        instance = this;//得到单例
    }
    #endregion

    //获取武器资源
    public Sprite GetWeaponRes(int weaponIndex)
    {
        //如果武器索引不成立，则返回null
        if (weaponIndex<0||weaponIndex>weapons.Length-1)
        {
            return null;
        }
        return weapons[weaponIndex];
    }//end GetWeaponRes

    /// <summary>
    /// 得到背景音乐
    /// </summary>
    /// <returns></returns>
    public AudioClip GetSoundBg()
    {
        return sound_bg;
    }

    /// <summary>
    /// 得到炸弹击中音效
    /// </summary>
    /// <returns></returns>
    public AudioClip GetSoundBoomhit()
    {
        return sound_boomhit;
    }

    /// <summary>
    /// 得到飞镖击中音效
    /// </summary>
    /// <returns></returns>
    public AudioClip GetSoundCrosshit()
    {
        return sound_crosshit;
    }

    /// <summary>
    /// 得到刀的击中音效
    /// </summary>
    /// <returns></returns>
    public AudioClip GetSoundDarthknifehit()
    {
        return sound_darthknifehit;
    }
    /// <summary>
    /// 帮助
    /// </summary>
    /// <returns></returns>
    public AudioClip GetSoundHelp()
    {
        // The integer Random.Range excludes its upper bound, so the index is 0..Length-1. An empty
        // array makes the indexing throw.
        int index = Random.Range(0, help.Length);
        return help[index];
    }
}//end ResourceManager

/*
 * Keeps per-weapon counts in PlayerPrefs. Awake registers the static instance. Start writes each
 * of the three keys with its starting count unless the key already exists, so saved counts carry
 * over between runs. Weapons are numbered 1 to 3 and mapped to keys by GetWeaponKey, and BuyWeapon
 * converts the shop's 0-based index. ChangeWeaponNum applies a delta, rejects a negative result,
 * saves, and sends the new count to UIManager; UseWeapon applies a delta of -1.
 */
using UnityEngine;

//武器管理类
public class WeaponManager : MonoBehaviour {

    #region 单例设置
    /// <summary>
    /// Each Awake overwrites this, so the latest instance wins, and it is null before any Awake
    /// runs.
    /// </summary>
    private static WeaponManager instance = null;
    public static WeaponManager GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        instance = this;//得到单例
    }
    #endregion

    void Start()
    {
        Init();
    }
    void Init()
    {
        InitDao();
        InitFeiBiao();
        InitZhaDan();
    }
    void InitDao()
    {
        //如果飞行击打的断不存在的话，首先必须初始化
        if (!PlayerPrefs.HasKey(GameData.KEY_DAO))
        {
            PlayerPrefs.SetInt(GameData.KEY_DAO, GameData.DAO_INIT);//刀的个数
        }
    }//end InitDao
    void InitFeiBiao()
    {
        //如果飞行击打的断不存在的话，首先必须初始化
        if (!PlayerPrefs.HasKey(GameData.KEY_FEIBIAO))
        {
            PlayerPrefs.SetInt(GameData.KEY_FEIBIAO, GameData.FEIBIAO_INIT);//飞镖的个数
        }
    }
    void InitZhaDan()
    {
        //如果飞行击打的断不存在的话，首先必须初始化
        if (!PlayerPrefs.HasKey(GameData.KEY_ZHADAN))
        {
            PlayerPrefs.SetInt(GameData.KEY_ZHADAN, GameData.ZADAN_INIT);//炸弹的个数
        }
    }

    /// <summary>
    /// 武器购买
    /// </summary>
    /// <param name="buyIndex"></param>
    public void BuyWeapon(int buyIndex)
    {
        //更新武器的个数
        int addWeaponIndex = buyIndex + 1;
        // Shop index 0 becomes weapon 1, which GetWeaponKey maps to KEY_DAO.
        ChangeWeaponNum(addWeaponIndex, GameData.WEAPON_ADD);
    }
    private string GetWeaponKey(int buyIndex)
    {
        string key = GameData.KEY_DAO;
        // Index 1 and every unmatched index, 0 included, fall back to KEY_DAO and so share the
        // knife count.
        switch (buyIndex)
        {
            case 1:
                key = GameData.KEY_DAO;
                break;
            case 2:
                key = GameData.KEY_FEIBIAO;
                break;
            case 3:
                key = GameData.KEY_ZHADAN;
                break;
        }
        return key;
    }//end GetWeaponKey

    /// <summary>
    /// 更新武器数量
    /// </summary>
    public void UpdateWeaponNum(int weaponIndex)
    {
        //得到武器的数量
        int weaponNum = GetWeaponNum(weaponIndex);
        //更新UI
        UIManager.GetInstance().UpdateWeaponNum(weaponIndex,weaponNum);
    

    }

    /// <summary>
    /// 得到指定武器的数量
    /// </summary>
    /// <param name="weaponIndex"></param>
    /// <returns></returns>
    public int GetWeaponNum(int weaponIndex)
    {
        string weaponKey = GetWeaponKey(weaponIndex);
        // PlayerPrefs.GetInt returns 0 for a key that was never set.
        int weaponNum = PlayerPrefs.GetInt(weaponKey);
        return weaponNum;
    }

    /// <summary>
    /// 使用武器
    /// </summary>
    /// <param name="weaponIndex"></param>
    /// <returns></returns>
    public bool UseWeapon(int weaponIndex)
    {
        return ChangeWeaponNum(weaponIndex, -1);
    }

    /// <summary>
    /// 改变武器数量
    /// </summary>
    /// <param name="weaponIndex"></param>
    /// <param name="num"></param>
    public bool ChangeWeaponNum(int weaponIndex, int num)
    {
        //得到键名
        string weaponKey = GetWeaponKey(weaponIndex);
        int weaponNum = GetWeaponNum(weaponIndex);
        //增减数量
        weaponNum += num;
        // With a count of 0, UseWeapon gives -1 and returns false, so nothing is saved and the UI
        // is not refreshed.
        if (weaponNum < 0)
            return false;
        //设置数量
        PlayerPrefs.SetInt(weaponKey, weaponNum);

        //更新武器数量
        UpdateWeaponNum(weaponIndex);

        return true;
    }//end ChangeWeaponNum
}//end WeaponManager

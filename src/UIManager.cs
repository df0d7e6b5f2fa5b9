/*
 * Scene-wide access point for the UI. Awake stores the instance in a static field that GetInstance
 * returns, so other scripts depend on this object having woken first. Panels are found by child
 * name under this transform and switched with SetActive, and HideUIList walks the fixed uiList to
 * show one named panel and hide the rest. HUD updates from the managers are passed on to the
 * UIGameMain found under UIMain and skipped if it is missing. Opening the diamond shop or the
 * weapon shop also pauses actions.
 */
using UnityEngine;

/// <summary>
/// this is for ui
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager instance;

    /// <summary>
    /// Returns null until Awake has run.
    /// </summary>
    public static UIManager GetInstance()
    {
        return instance;
    }

    public UIGameMain gameMain;
    private Transform hand;
    private Transform mouse;
    //imitate priority
    private string[] uiList = new[]
    {
        "UIGameStart",
        "UIGamePause",
        "UIGameOver",
        "UIMain",
        "UIBuyDiamond",
        "UIBuyWeapon",};

    void Awake()
    {
        instance = this;
        gameMain = transform.FindChild("UIMain").GetComponent<UIGameMain>();
        hand = transform.FindChild("UIMain/Hand");
        mouse = transform.FindChild("Mouse");
    }

    Transform SetUIShow(string uiName,bool isShow)
    {
        Transform t = GetTrans(uiName);
        if(t == null)
            return null;
        t.gameObject.SetActive(isShow);
        return t;
    }

    public void HideUI(string uiName)
    {
        SetUIShow(uiName, false);
    }

    public Transform ShowUI(string uiName)
    {
        return SetUIShow(uiName, true);
    }

    /// <summary>
    /// since only one ui can be show at one time,use this to hide other ui
    /// </summary>
    /// <param name="uiExcept">ui that would not be hide</param>
    /// <returns>ui that would not be hide</returns>
    public Transform HideUIList(string uiExcept)
    {
        Transform t = null;
        foreach (var name in uiList)
        {
            // A null or empty uiExcept hides every listed panel and returns null.
            if(!string.IsNullOrEmpty(uiExcept) && name == uiExcept)
            {
                t = ShowUI(name);
                continue;
            }
            HideUI(name);
        }
        return t;
    }

    public Transform GetTrans(string objName)
    {
        if (string.IsNullOrEmpty(objName))
            return null;

        // Slash-separated paths reach nested children; returns null if nothing matches.
        Transform t = transform.FindChild(objName);

        return t;
    }

    public void UpdateReloadPoints()
    {
        if (gameMain == null)
            return;
        gameMain.UpdatePoints();
    }

    public void UpdateDaiNum(int daiNum)
    {
        if (gameMain == null)
            return;

        gameMain.UpdateDaiNum(daiNum);
    }

    public void UpdateWeaponNum(int weaponIndex,int weaponNum)
    {
        if (gameMain == null)
            return;

        gameMain.UpdateWeaponNum(weaponIndex,weaponNum);
    }

    public void ShowUIBuyDaimond()
    {
        ShowUI("UIBuyDiamond");
        // Shop panels open over the game without hiding other panels, so actions are paused while
        // they are up.
        ActionManager.GetInstance().PauseActions(true);
    }

    public void ShowUIBuyWeapon()
    {
        ShowUI("UIBuyWeapon");
        ActionManager.GetInstance().PauseActions(true);
    }

    public Transform GetHand()
    {
        return hand;
    }

    public void ShowMouse(bool isActive)
    {
        mouse.gameObject.SetActive(isActive);
    }

    public bool CheckActive(string tName)
    {
        Transform t = GetTrans(tName);
        // Expects an existing child, because GetTrans returns null for unknown or empty names.
        return t.gameObject.activeSelf;
    }

    public void DoTweenAni()
    {
        if (gameMain == null)
            return;

        gameMain.TweenScaleAni();
    }

    public void CloseWeaponChoose()
    {
        if (gameMain == null)
            return;

        gameMain.WeaponClose();
    }
}

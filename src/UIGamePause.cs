/*
 * Pause panel. Showing it asks ADManager for Chartboost ads, the menu button resets the game and
 * clears queued actions, and continue brings back the HUD and resumes actions.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;

public class UIGamePause : MonoBehaviour {

    private Button menuBtn;
    private Button continueBtn;
	// Use this for initialization
    void Awake()
    {
        menuBtn = transform.FindChild("MenuBtn").GetComponent<Button>();
        continueBtn = transform.FindChild("ContinueBtn").GetComponent<Button>();
    }

    void OnEnable()
    {
        ADManager.GetInstance().ShowChartBoostADs();
    }

	void Start () {
        Init();
	}

    private void Init()
    {
        //To Menu
        menuBtn.onClick.AddListener(OnMenuEvent);
        continueBtn.onClick.AddListener(OnContiEvent);
    }

    private void OnMenuEvent()
    {
        GameManager.GetInstance().InitGame();

        ActionManager.GetInstance().Clear();
    }

    private void OnContiEvent()
    {
        // Leaves UIMain as the only visible managed panel, which hides this pause panel.
        UIManager.GetInstance().HideUIList("UIMain");

        //for sometime bug
        GameData.GAMESTART = true;

        // Undoes the pause set by UIGameMain.OnPauseEvent.
        ActionManager.GetInstance().PauseActions(false);
    }
}

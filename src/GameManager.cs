/*
 * Drives a timed round: while GameData.GAMESTART is set, Update triggers a random slot action
 * every TIMESPEED seconds and ends the round once TOTALTIME has passed. A click that does not land
 * on UI spends one throw point and launches a cross toward the room point under the pointer, with
 * an upward strength taken from the click height. GameStart resets score and run state, while
 * GameContinue resets run state but keeps the score. GameEnd stops play, shows the game-over UI,
 * saves the best score, pauses actions and asks ADManager for an ad.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class GameManager : MonoBehaviour
{
	private static GameManager instance = null;

	public Sprite[] faces;

	private Transform crossPos;
	private Transform desk;
	private Transform chouti;
	private Transform window;

	private float time = 0;
	private float totalTime = 0;

	AudioSource audio;

	void Awake()
	{
		instance = this;
		crossPos = GameObject.Find("crosspos").transform;
		desk = GameObject.Find("Room/desk").transform;
		chouti = GameObject.Find("Room/chouti").transform;
		window = GameObject.Find("Room/wallright/window").transform;
		audio = transform.GetComponent<AudioSource>();
		InitData();
	}

	void Start()
	{
		DOTween.timeScale = GameData.TIME_SCALE;
	}

	void Update()
	{
		// Both timers and click handling stop while play is paused or over.
		if (!GameData.GAMESTART)
			return;
		time += Time.deltaTime;
		if (time > GameData.TIMESPEED)
		{
			TakeAction();
			// time is reset to 0 rather than reduced by TIMESPEED, so any overshoot is dropped.
			time = 0;
		}
		print(GameData.ACTIONNUM);
		totalTime += Time.deltaTime;
		// totalTime is not reset here, but GameEnd clears GAMESTART, so this branch does not
		// repeat until InitElse sets it again.
		if (totalTime > GameData.TOTALTIME)
		{
			GameEnd();
		}
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 mousePos = Input.mousePosition;
			if (IsPointerOverUIObject(mousePos))
				return;
			OnMouseDown(mousePos);
		}
		if (Input.GetKeyDown(KeyCode.A))
		{
			PlayerPrefs.DeleteAll();
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	private void InitData()
	{
		GameData.ZCHOUTI = chouti.position.z;
		GameData.ZDESK = desk.position.z;
	}
	public static GameManager GetInstance()
	{
		return instance;
	}

	public void InitGame()
	{
		ShowStartUI();
	}

	public void InitGameData()
	{
		InitScore();
		InitElse();
	}

	public void InitScore()
	{
		GameData.SCORE = 0;
	}

	public void InitElse()
	{
		totalTime = 0;
		GameData.GAMESTART = true;
		GameData.ACTIONNUM = 0;
		// Resuming DOTween here restores TIME_SCALE after GameEnd has set it to 0 through
		// PauseActions.
		ActionManager.GetInstance().PauseDoTween(false);
	}

	public void InitScene()
	{
		InitWindow();
	}

	public void InitWindow()
	{
		window.localPosition = GameData.WINDOW_POS;
		window.GetComponent<Rigidbody>().useGravity = false;
		window.gameObject.name = "window";
	}

	void SaveData()
	{
		if (!PlayerPrefs.HasKey(GameData.KEY_BESTSCORE))
			PlayerPrefs.SetInt(GameData.KEY_BESTSCORE, 0);
		int bestScore = PlayerPrefs.GetInt(GameData.KEY_BESTSCORE);
		if (GameData.SCORE > bestScore)
		{
			PlayerPrefs.SetInt(GameData.KEY_BESTSCORE, GameData.SCORE);
		}
	}

	public void GameStart()
	{
		GameData.GAMESTART = true;
		InitGameData();
		InitScene();
		ShowMainUI();
	}

	public void GameContinue()
	{
		InitElse();
		InitScene();
		ShowMainUI();
	}

	void ShowStartUI()
	{
		UIManager.GetInstance().HideUIList("UIGameStart");
	}

	void ShowMainUI()
	{
		UIManager.GetInstance().HideUIList("UIMain");
	}

	void ShowGameOver()
	{
		UIManager.GetInstance().HideUIList("UIGameOver");
	}

	void OnMouseDown(Vector3 mousePos)
	{
		Vector3 dir = RayHit(mousePos);
		// With Screen.height 1080 and a click at y 576, (576 - 36) / 1080 * 180 gives 90; clicks
		// below y 36 give a negative value.
		float upLength = (mousePos.y - 36) / Screen.height * GameData.CROSS_UP_MAXFORCE;

		if (GameData.CURRENTPOINTS > 0)
		{
			GameData.CURRENTPOINTS--;
			UIManager.GetInstance().UpdateReloadPoints();
			CreateCross(crossPos.position, dir, upLength);
		}
		else
			UIManager.GetInstance().DoTweenAni();

		UIManager.GetInstance().CloseWeaponChoose();
	}

	Vector3 RayHit(Vector3 mousePos)
	{
		Vector3 crossPoint = Camera.main.ScreenToWorldPoint(mousePos);
		Ray ray = Camera.main.ScreenPointToRay(mousePos);
		Debug.DrawRay(ray.origin, ray.direction, Color.red, 5);
		LayerMask mask = 1 << LayerMask.NameToLayer("Room");
		RaycastHit hitInfo;
		Vector3 dir = Vector3.one;
		// Only the Room layer is tested, and if nothing is hit the direction stays Vector3.one.
		if (Physics.Raycast(ray.origin, ray.direction, out hitInfo, 1000, mask.value))
		{
			dir = hitInfo.point - crossPoint;
			dir.Normalize();
		}
		return dir;
	}

	void CreateCross(Vector3 pos, Vector3 dir, float upL)
	{
		if (UseSpecialWp())
			LoadCross(pos, dir, upL);
	}

	private bool UseSpecialWp()
	{
		// Weapon index 0 needs no check. Higher indexes depend on WeaponManager.UseWeapon, and a
		// false result means no cross is thrown, though OnMouseDown has already spent the point.
		if (GameData.WEAPON_INDEX < 1)
			return true;
		return WeaponManager.GetInstance().UseWeapon(GameData.WEAPON_INDEX);
	}

	public void LoadCross(Vector3 pos, Vector3 dir, float upL)
	{
		GameObject go = GameUtils.LoadResource(GameData.ROLE_CROSS, pos);
		if (go == null)
			return;
		Cross cross = go.GetComponent<Cross>();
		cross.Throw(dir, upL);
		// The cross is removed 2.5 seconds after launch whether or not it hit anything.
		Destroy(go, 2.5f);
	}

	public void GameEnd()
	{
		GameData.GAMESTART = false;
		ShowGameOver();
		SaveData();
		ActionManager.GetInstance().PauseActions(true);
		ADManager.GetInstance().ShowChartBoostADs();
	}

	public void PlayBgSound()
	{
		AudioClip sound = ResourceManager.GetInstance().GetSoundBg();
		GameUtils.PlaySound(audio, sound);
	}

	bool IsPointerOverUIObject(Vector3 mousePos)
	{
		// Create a PointerEventData with its position
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(mousePos.x, mousePos.y);

		List<RaycastResult> results = new List<RaycastResult>();
		// Raycast using the Graphics Raycaster and mouse click position
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

		GameUtils.DisplayResultsInfo(results);

		// Return true if there are results
		return CheckResults(results);
	}

	bool CheckResults(List<RaycastResult> results)
	{
		foreach (RaycastResult result in results)
		{
			// Only hits on the layer named UI count, so other event-system hits still allow a
			// throw.
			if (result.gameObject.layer == LayerMask.NameToLayer("UI"))
				return true;
		}
		return false;
	}

	public Sprite GetFace(int index)
	{
		// An out-of-range index returns null instead of throwing.
		if (index < 0 || index > faces.Length - 1)
			return null;
		return faces[index];
	}

	public void TakeAction()
	{
		ActionManager.GetInstance().RandomAction();
	}

	public void AddScore(int scoreNum)
	{
		GameData.SCORE += scoreNum;
		UIGameMain uiMain = GetUIMain();
		if (uiMain != null)
		{
			uiMain.UpdateScore();
		}
		
	}

	public UIGameMain GetUIMain()
	{
		return UIManager.GetInstance().GetTrans("UIMain").GetComponent<UIGameMain>();
	}
}

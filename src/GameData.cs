/*
 * Holds the game's shared tuning constants and mutable global state as static members that the
 * managers read and write. Constants cover timing, resource paths, scene bounds, PlayerPrefs keys,
 * costs, and the start pose and targets of each action slot. Static fields such as GAMESTART,
 * SCORE, CURRENTPOINTS and ACTIONNUM hold run state that GameManager resets and other classes
 * update. Parallel arrays are matched by index, so their lengths must stay in step.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public delegate void NormalDelagate();
	public static NormalDelagate normalDelegate = null;

	public const int TOTALPOINTS = 9;
	public const float TIMESPEED = 1.75f;
	public const int MAXACTION = 5;
	public const float TOTALTIME = 40f;

	public const float MINHANDSPEEDANGLE = -120.0f;
	/// <summary>
	/// MINHANDSPEEDANGLE divided by 5, giving -24.
	/// </summary>
	public const float WATCHHANDSPEEDANGLE = -120.0f / 5.0f;
	public const float MINHANDSTARTANGLE = 0.0f;
	public const float WATCHHANDSTARTANGLE = 0.0f;

	public const string RESOURCE_ROLE = "Prefabs/role/";
	public const string ROLE_CROSS = "Prefabs/role/cross";
	public const string ROLE_CHILD = "Prefabs/role/child";
	public const string ROLE_BARON = "Prefabs/role/baron";
	public const string ROLE_WITCH = "Prefabs/role/witch";

	public const string RESOURCE_EFFECT = "Prefabs/effect/";
	public const string EFFECT_BLOOD = "Prefabs/effect/blood_effect";
	public const string EFFECT_BOOM = "Prefabs/effect/boomhit_effect";
	public const string EFFECT_CROSS = "Prefabs/effect/crosshit_effect";
	public const string EFFECT_DARTHIT = "Prefabs/effect/darthit_effect";
	public const string EFFECT_KNIFE = "Prefabs/effect/knifehit_effect";

	public const float CROSS_FORCE = 200;
	public const float CROSS_UP_FORCE = 1f;
	public const float CROSS_UP_MAXFORCE = 180f;

	public const int CROSSLAYER = 9;
	public const int ROOMLAYER = 8;

	public const float SCENE_LEFT = -4.2f;
	public const float SCENE_RIGHT = 4.8f;
	public const float SCENE_AFTER = 4.8f;
	/// <summary>
	/// ActionManager sizes its slot array from this and looks up children named action1 to action5,
	/// so the scene must contain that many.
	/// </summary>
	public const int ACTION_NUMS = 5;

	public const float ANGLE_2 = 320f;
	public const float ANGLE_3 = -210f;

	public const float ADJUST_Y = 0.26f;

	public const string KEY_BESTSCORE = "BEST";
	public const string KEY_ADs = "ADS";
	public const string KEY_DAI = "DAI";
	public const string KEY_DAO = "DAO";
	public const string KEY_FEIBIAO = "FEIBIAO";
	public const string KEY_ZHADAN = "ZHADAN";

	public const int SCORE_HIT = 100;
	public const int SCORE_HIT1 = 30;

	public const int DAI_INIT = 30;
	public const int DAO_INIT = 27;
	public const int FEIBIAO_INIT = 18;
	public const int ZADAN_INIT = 9;

	public const int WEAPON_ADD = 27;

	public const int REVIVE_COST = 3;

	public const int MAX_LIFE = 100;

    public const float TIME_SCALE = 0.75f;

    public const string RATELINK = "market://details?id=com.example.rategame";

    public const string MOREGAMELINK = "market://details?id=com.example.moregames";
    public const string MOREGAMELINK1 = "market://details?id=com.example.moregames1";

	/// <summary>
	/// Starts at TOTALPOINTS and drops by one per throw in GameManager.OnMouseDown, which throws
	/// nothing once it reaches 0.
	/// </summary>
	public static int CURRENTPOINTS = TOTALPOINTS;
	/// <summary>
	/// Decremented by GameAction.DestroyChild but never below 0, and reset to 0 by
	/// GameManager.InitElse.
	/// </summary>
	public static int ACTIONNUM = 0;

	public static bool GAMESTART = false;

	/// <summary>
	/// Indexed in step with ROLENAMES: entry 0 loads the child prefab and the object is renamed
	/// "child", which ActionManager.GetYPos uses to choose its height.
	/// </summary>
	public static string[] ROLES = 
	{
		RESOURCE_ROLE + "child",
		RESOURCE_ROLE + "baron",
		RESOURCE_ROLE + "witch"
	};

	public static string[] EFFECTS =
	{
		RESOURCE_EFFECT + "crosshit_effect",
		RESOURCE_EFFECT + "knifehit_effect",
		RESOURCE_EFFECT + "darthit_effect",
		RESOURCE_EFFECT + "boomhit_effect"
	};

	public static Vector3 CROSS_POS = new Vector3(0, 1.5f, -5);

	public static string[]  NAMES = {"chouti", "box","droplight", "desk"};
	public static string[] ROLENAMES = { "child", "baron", "witch" };
	public static float[] YPOS = { 1f, 1.62f, 1.54f };
	public static Vector3[] ACTIONPOS =
	{
		new Vector3(-5.39f, 0, -0.31f),
		new Vector3(5.19f, 0, 3.26f)
	};
	/// <summary>
	/// Filled on Awake by GameManager.InitData from the scene's desk and chouti positions.
	/// </summary>
	public static float ZDESK = 0f;
	public static float ZCHOUTI = 0f;

	public static int[] BASELAYERS = {7, 3 };

	// action1 offset 
	public static Vector3 FROM_1 = new Vector3(-4.92f, 0, 2.02f);
	/// <summary>
	/// Action1 path: the slot starts at FROM_1, moves through TO_1_1 and TO_1_2, flips by ROTATE_1,
	/// lands at the matching TO_1_3 and finally leaves toward TO_1_4.
	/// </summary>
	public static Vector3 TO_1_1 = new Vector3(0, 0, 0.5f);
	public static Vector3 TO_1_2 = new Vector3(0, -1.8f, 0.5f);
	public static float[] ROTATE_1 = {30f, -30f };
	public static Vector3[] TO_1_3 =
	{
		new Vector3(-0.7f, 0.17f, 0),
		new Vector3(1f, 0.17f, 0)
	};
	public static Vector3 TO_1_4 = new Vector3(4.92f, 0.17f, 0);

	// actiont2 offset
	public static Vector3 FROM_2 = new Vector3(-4.91f, -1.93f, -1.08f);
	public static Vector3 TO_2 = new Vector3(-3.83f, -0.64f, -1.08f);
	
	// action3 offset
	public static Vector3 FROM_3 = new Vector3(3.47f, 5.88f, -1.08f);
	public static Vector3 TO_3 = new Vector3(2.03f, 3.37f, -1.08f);


	// action4 offset
	public static Vector3 FROM_4 = new Vector3(0.22f, -0.03f, 5.05f);
	public static Vector3 TO_4_1 = new Vector3(0.22f, -0.03f, 0.63f);
	public static Vector3 TO_4_2 = new Vector3(0.22f, -1.75f, 0.63f);

	// action5 offset
	public static Vector3[] FROM_5 =
	{
		new Vector3(-0.62f, 0.01f, 0.22f),
		new Vector3(0.6f, -0.1f, 0.22f)
	};
	/// <summary>
	/// Entries of FROM_5, TO_5 and ANGLE_5 belong together, because Action5 picks one index for all
	/// three.
	/// </summary>
	public static Vector3[] TO_5 = 
	{
		new Vector3(-2.18f, 0.01f, 0.22f),
		new Vector3(2.14f, -0.1f, 0.22f)
	};
	public static float[] ANGLE_5 = { 90f, -90f };

	public static int SCORE = 0;

	//---window---
	public static Vector3 WINDOW_POS = new Vector3(0.023f, 0.144f, -1.089f);
	//---daimon---
	public static int[] DAI_COST = {-5, -15, -25};
	/// <summary>
	/// DAI_GET[i] is the amount DaimonManager.BuyLogic credits for purchase index i, so index 2
	/// adds 100.
	/// </summary>
	public static int[] DAI_GET = {10, 60, 100 };

	//---weapon choose---
	public static int WEAPON_INDEX = 0;

	public static bool SOUNDS_ON = true;

	public static int[] WEAPON_HURTS = {20, 40, 70, 100};
}

/*
 * Spawns a random role onto one of a fixed set of action slots and starts that slot's animation.
 * It can also pause, resume or empty every slot. Slots are the children named action1 to actionN,
 * gathered once on Awake, and a slot counts as occupied while it has a child. RandomAction picks a
 * slot, walks forward to a free one through SearchClosest when needed, parents a new role to it,
 * then calls GameAction.TakeAction on it.
 */
using UnityEngine;
using DG.Tweening;

public class ActionManager : MonoBehaviour
{
	private static ActionManager instance = null;

	private Transform mTrans;
	/// <summary>
	/// Index i holds the child named "action(i+1)".
	/// </summary>
	private GameObject[] actions = new GameObject[GameData.ACTION_NUMS];

	private int tempIndex;

	void Awake()
	{
		instance = this;
		mTrans = transform;
		InitActionsObj();
	}

	public static ActionManager GetInstance()
	{
		return instance;
	}

	private void InitActionsObj()
	{
		for (int i = 0; i < GameData.ACTION_NUMS; ++i)
		{
			actions[i] = mTrans.FindChild("action" + (i + 1)).gameObject;
		}
	}

	private GameObject RandomRole()
	{
		// Integer Random.Range excludes the upper bound, so only ROLES entries 0 to 2 are loaded.
		// The object is renamed from ROLENAMES so GetYPos can read it.
		int index = Random.Range(0, 3);
		string name = GameData.ROLES[index];
		GameObject go = GameUtils.LoadDefaultResource(name);
		go.name = GameData.ROLENAMES[index];
		return go;
	}

	public void RandomAction()
	{
		int index = Random.Range(0, actions.Length);
		GameObject go = actions[index];
		// 检测是否有角色在上面
		if (go.transform.childCount > 0)
		{
			// tempIndex keeps the occupied start slot so SearchClosest stops after one lap: with 5
			// slots and start 3 it tries 4, 0, 1, 2 and returns -1 on reaching 3.
			tempIndex = index;
			index = SearchClosest(index);
			if (index < 0)
				return;
		}
		go = actions[index];
		GameAction ga = go.GetComponent<GameAction>();
		// The role is parented before TakeAction so the slot's tween carries it.
		AddRole(go.transform);
		ga.TakeAction();
	}

	// 查询这个动作是否有角色组件
	// 是： 查询临近的动作组件
	//      是：1 和 4 之间不许出现孩子
	//          回到临近动作查询函数
	//      否： 回到临近动作查询函数
	// 否： 执行这个动作
	private int SearchClosest(int actionIndex)
	{
		int index = (actionIndex+1) % actions.Length;
		if (index == tempIndex)
		{
			return -1;
		}
		if (actions[index].transform.childCount > 0 || CheckIncompatible())
		{
			return SearchClosest(index);
		}
		return index;
	}

	private bool CheckIncompatible()
	{
		bool incompatible = (tempIndex == 4 && isActionOn(1) ) || (tempIndex == 1 && isActionOn(4));
		return incompatible;
	}

	private void OnTweenComplete(int actionIndex)
	{
		GameObject go = actions[actionIndex];
		if (go.transform.childCount > 0)
		{
			Destroy(go.transform.GetChild(0).gameObject, 1.5f);
		}
	}

	private void AddRole(Transform tran)
	{
		GameObject go = RandomRole();
		go.transform.parent = tran;
		float y = GetYPos(go.name);
		go.transform.localPosition = new Vector3(0, y, 0);
		
		go.transform.localRotation = Quaternion.identity;
	}

	private float GetYPos(string name)
	{
		if (name.Equals("child"))
			return 0.9f;
		return 1.49f;
	}

	private bool isActionOn(int actionIndex)
	{
		if (actionIndex < 0 || actionIndex > actions.Length - 1)
			return false;
		return actions[actionIndex].transform.childCount > 0;
	}

	public void PauseActions(bool isPause)
	{
		GameData.GAMESTART = !isPause;
		PauseDoTween(isPause);
		PauseAllAnimator(isPause);
	}

	public void PauseDoTween(bool isPause)
	{
		// Resuming restores the fixed TIME_SCALE, not any earlier value.
		float scale = isPause ? 0f : GameData.TIME_SCALE;
		DOTween.timeScale = scale;
	}

	public void PauseAllAnimator(bool isPause)
	{
		for (int i = 0; i < GameData.ACTION_NUMS; ++i)
		{
			Transform action = actions[i].transform;
			if (action.childCount <= 0)
				continue;
			Role role = action.GetChild(0).GetComponent<Role>();
			if (role != null)
			{
				role.DisableAnimator(!isPause);
			}
		}
	}

	public void Clear()
	{
		for (int i = 0; i < actions.Length; ++i)
		{
			Transform action = actions[i].transform;
			if (action.childCount <= 0)
				continue;
			Destroy(action.GetChild(0).gameObject);
		}
	}
}

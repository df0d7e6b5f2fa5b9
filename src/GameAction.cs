/*
 * Animates one action slot, and whatever role is parented to it, along a tween path chosen by the
 * slot's GameObject name, then resets the slot. TakeAction and Init both dispatch on the names
 * action1 to action5. Each ActionN sets the slot's start pose and builds a DOTween sequence whose
 * completion calls DestroyChild, which removes the role after a delay, decrements the shared
 * GameData.ACTIONNUM and restores the start pose. Every frame the role is hidden while its world
 * position lies outside the scene bounds.
 */
using UnityEngine;
using DG.Tweening;

public class GameAction : MonoBehaviour
{
	private Transform mTrans;

	void Awake()
	{
		mTrans = transform;
	}

	void ControlDisplay()
	{
		Transform child = GetChild();
		if (child == null)
			return;
		Vector3 childPos = child.position;
		// The role stays shown only while x is within SCENE_LEFT to SCENE_RIGHT and z is at most
		// SCENE_AFTER; for example, x = 5 exceeds 4.8 and hides it.
		bool isActive = childPos.x < GameData.SCENE_LEFT || childPos.x > GameData.SCENE_RIGHT || childPos.z > GameData.SCENE_AFTER;
		SetChildDisplay(!isActive);
	}

	void SetChildDisplay(bool isActive)
	{
		Transform child = GetChild();
		if (child != null)
			child.gameObject.SetActive(isActive);
	}

	Transform GetChild()
	{
		if (mTrans.childCount > 0)
			return mTrans.GetChild(0);
		return null;
	}

	void Update()
	{
		ControlDisplay();
	}

	public void TakeAction()
	{
		string childName = gameObject.name;
		if (childName.Equals("action1"))
			Action1();
		else if (childName.Equals("action2"))
			Action2();
		else if (childName.Equals("action3"))
			Action3();
		else if (childName.Equals("action4"))
			Action4();
		else if (childName.Equals("action5"))
			Action5();
	}

	void DestroyChild()
	{
		if (mTrans.childCount > 0)
		{
			Destroy(mTrans.GetChild(0).gameObject, 1f);
			// ACTIONNUM is kept from going below zero.
			if (GameData.ACTIONNUM > 0)
			{
				GameData.ACTIONNUM--;
			}
		}
			
		// Init runs whether or not a child existed, so the slot always returns to its start pose.
		Init();
	}

	void Action1()
	{
		// An index of 0 or 1 picks the matching entries of ROTATE_1 and TO_1_3, so the flip and
		// the landing point lean the same way.
		int index = Random.Range(0, 2);
		InitAction1();
		Sequence seq = DOTween.Sequence();
		seq.Append(mTrans.DOLocalMove(GameData.TO_1_1, 1)).Append(mTrans.DOLocalMove(GameData.TO_1_2, 0.25f));

		// 反转
		seq.Append(mTrans.DOLocalRotate(new Vector3(0, 0, GameData.ROTATE_1[index]),0.01f,RotateMode.Fast));
		// Append returns the sequence, so this OnComplete sets the whole sequence's callback, and
		// DestroyChild runs only after the final move to TO_1_4.
		seq.Append(mTrans.DOLocalMove(GameData.TO_1_3[index], 0.25f)).OnComplete(DestroyChild);
		seq.Append(mTrans.DOLocalMove(GameData.TO_1_2, 0.25f).SetDelay(0.5f));
		// 恢复初始样子
		seq.Append(mTrans.DOLocalRotate(Vector3.zero,0,RotateMode.Fast));
		seq.Append(mTrans.DOLocalMove(GameData.TO_1_1, 0.15f).SetDelay(0.25f));
		seq.Append(mTrans.DOLocalMove(GameData.TO_1_4, 1.5f).SetDelay(0.25f));

	}
	
	void Action2()
	{
		InitAction2();
		Sequence seq = DOTween.Sequence();
		
		seq.Append(mTrans.DOMove(GameData.TO_2, 0.5f).SetEase(Ease.InOutQuad));
			seq.Append(mTrans.DOMove(GameData.FROM_2, 0.5f).SetEase(Ease.InOutQuad).SetDelay( 0.7f)).OnComplete(DestroyChild);
	}
	
	void Action3()
	{
		InitAction3();
		Sequence seq = DOTween.Sequence();
		seq.Append(mTrans.DOMove(GameData.TO_3, 0.5f).SetEase(Ease.InOutQuad));
			seq.Append(mTrans.DOMove(GameData.FROM_3, 0.5f).SetEase(Ease.InOutQuad).SetDelay(0.7f)).OnComplete(DestroyChild);
	}
	
	void Action4()
	{
		InitAction4();
		Sequence seq = DOTween.Sequence();
		seq.Append(mTrans.DOMove(GameData.TO_4_1, 0.5f).SetEase(Ease.InOutQuad));
			seq.Append(mTrans.DOMove(GameData.TO_4_2, 0.5f).SetEase(Ease.InOutQuad).SetDelay(0.7f)).OnComplete(DestroyChild);
	}
	
	void Action5()
	{
		Role role = GetChildRole();
		if (role != null)
		{
			role.HideBodyD(false);
			role.SetPosition(Vector3.zero);
		}
		// One 0-or-1 pick pairs ANGLE_5, FROM_5 and TO_5 for the same side.
		int index = Random.Range(0,  2);
		
		mTrans.localRotation = Quaternion.Euler(0, 0, GameData.ANGLE_5[index]);
		mTrans.localPosition = GameData.FROM_5[index];
		Sequence seq = DOTween.Sequence();
		seq.Append(mTrans.DOMove(GameData.TO_5[index], 0.5f));
			seq.Append(mTrans.DOMove(GameData.FROM_5[index], 0.5f).SetDelay(0.7f)).OnComplete(DestroyChild);
	}

	void Init()
	{
		string childName = gameObject.name;
		if (childName.Equals("action1"))
			InitAction1();
		else if (childName.Equals("action2"))
			InitAction2();
		else if (childName.Equals("action3"))
			InitAction3();
		else if (childName.Equals("action4"))
			InitAction4();
		else if (childName.Equals("action5"))
			InitAction5();
	}

	void InitAction1()
	{
		mTrans.localPosition = GameData.FROM_1;
		mTrans.localRotation = Quaternion.identity;
	}

	void InitAction2()
	{
		mTrans.localPosition = GameData.FROM_2;
		mTrans.localRotation = Quaternion.Euler(0, 0, GameData.ANGLE_2);
	}

	void InitAction3()
	{
		mTrans.localPosition = GameData.FROM_3;
		mTrans.localRotation = Quaternion.Euler(0, 0, GameData.ANGLE_3);
	}

	void InitAction4()
	{
		mTrans.localPosition = GameData.FROM_4;
		mTrans.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Empty, so after an action5 run the slot keeps its last tweened pose until Action5 sets a new
	/// one.
	/// </summary>
	void InitAction5()
	{
	}

	Role GetChildRole()
	{
		Transform childTrans = mTrans.GetChild(0);
		if (childTrans != null)
		{
			return childTrans.GetComponent<Role>();
		}
		return null;
	}


	void AdjustChildLayer(int baseLayer)
	{
		Role role = GetChildRole();
		if (role == null)
			return;
		role.AdjustLayer(baseLayer);
	}
}

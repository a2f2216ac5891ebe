/*
 * Trigger collider for a FaZhenObj area that damages roles of another camp. When a role's BeHitBox
 * enters, the role is queued and resolved at once through BattleDamage, using the area's owner and
 * skill. mAlreadyHitList keeps each role to one hit until the component is re-enabled or ReSet is
 * called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FaZhenBoxTrigger : MonoBehaviour
{
	public FaZhenObj mFZObj;
	private List<Role> mHitList = new List<Role>();
	private List<Role> mAlreadyHitList = new List<Role>();
	void AddToHitList(Role target)
	{
		if (target == null || mHitList.Contains(target) || mAlreadyHitList.Contains(target))
			return;

		mHitList.Add(target);
	}
	void HitHandle()
	{
		// Drains the queue front to back and records each role before applying damage, so a repeat
		// entry is refused by AddToHitList.
		while (mHitList.Count > 0)
		{
			Role target = mHitList[0];
			mHitList.RemoveAt(0);
			if(target==null)
			{
				continue;
			}
			mAlreadyHitList.Add(target);
			if (target != null)
			{
				HitBoxConfig conf = this.gameObject.GetComponent<HitBoxConfig>();
				if (conf == null)
				{
					// Ensures a HitBoxConfig exists on this object.
					conf = this.gameObject.AddComponent<HitBoxConfig>();
				}
				BattleDamage.Instance.HitHandle(mFZObj.mOwner, target, mFZObj.mSkill, conf);
			}
		}
	}
	void OnEnable()
	{
		mHitList.Clear();
		mAlreadyHitList.Clear();
	}
	void OnDisable()
	{
		HitHandle();
		mHitList.Clear();
		mAlreadyHitList.Clear();
	}
	/// <summary>
	/// Flushes any queued hits, then forgets who was hit so the same roles can be hit again.
	/// </summary>
	public void ReSet()
	{
		HitHandle();
		mHitList.Clear();
		mAlreadyHitList.Clear();
	}
	private void Update()
	{

	}
	void OnTriggerEnter(Collider other)
	{
		HitBoxTrigger targetBox = other.gameObject.GetComponent<HitBoxTrigger>();
		if (targetBox == null)
			return;
		string targetTag = targetBox.mRootNode.gameObject.tag;
		if (targetTag != Global.PlayerTag && targetTag != Global.EnemyTag)
		{
			return;
		}
		// Only the collider named BeHitBox counts, so other boxes on the same role do not cause
		// damage.
		if (other.gameObject.name != "BeHitBox")
		{
			return;
		}
		Role targetRole = targetBox.mRootNode.mOwner;
		// Roles in the same camp, the owner included, are ignored.
		if (mFZObj.mOwner.Camp != targetRole.Camp)
		{
			AddToHitList(targetRole);
			HitHandle();
		}
	}
}

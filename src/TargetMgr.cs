/*
 * Keeps a role's candidate targets and its last hit target. SelectTarget rebuilds the list from a
 * physics sphere around the owner, SetTarget replaces it with a single role, and the getters read
 * it by index. The default getter reads index 0, which is the nearest target after SelectTarget.
 * Roles are checked for being alive when stored and for canBeAttack when read, so a stored target
 * can still come back as null.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetMgr
{
	public Role mOwner { get; private set; }
	private Role mLastHitTarget = null;
	private List<Role> mTargetList = new List<Role>();
	
	public TargetMgr(Role owner)
	{
		this.mOwner = owner;
	}
	
	public void Init()
	{
		
	}

    public void SetLastHitTarget(Role target)
    {
        if (IsValidTarget(target))
        {
            mLastHitTarget = target;
        }
        else
        {
            // A null or dead target clears the last hit target rather than keeping the previous
            // one.
            mLastHitTarget = null;
        }
    }
	
	public void SetTarget(Role target)
	{
		// Cleared first, so an invalid target leaves the list empty.
		mTargetList.Clear();
		if( IsValidTarget(target) )
		{
			mTargetList.Add(target);
		}
	}
	
	/// <summary>
	/// 根据范围检索目标
	/// </summary>
	public void SelectTarget(float radius)
	{
		mTargetList.Clear();
		
		Collider[] results = Physics.OverlapSphere(mOwner.mRoleGO.transform.position, radius);
		foreach( Collider c in results )
		{
			// Only colliders named exactly BeHitBox that carry a HitBoxTrigger count. Living roles
			// of a hittable camp are kept, nearest first (sorted below).
			if( c.name == "BeHitBox" )
			{
				HitBoxTrigger box = c.gameObject.GetComponent<HitBoxTrigger>();
				if( box != null )
				{
					Role target = box.mRootNode.mOwner;
                    if (target != null && !target.IsDead && ToolUtility.CheckCampCanHit(mOwner.Camp, target.Camp))
					{
						mTargetList.Add(target);
					}
				}
			}
		}
		Vector3 pos = mOwner.mRoleGO.transform.position;
		// Sorted by straight-line distance from the owner, nearest first. Example: targets 3 and 1
		// units away end up ordered [1, 3].
		mTargetList.Sort((a, b) => (a.mRoleGO.transform.position - pos).magnitude.CompareTo((b.mRoleGO.transform.position - pos).magnitude));
	}
	
	//-----------------------------------------
	/// <summary>
	/// 默认情况下，取最近的一个目标
	/// </summary>
	public Role GetTargetDefault()
	{
		return GetTargetByIndex(0);
	}
	
	public Role GetTargetByIndex(int index)
	{
		Role target = null;
		// An index outside the list gives null.
		if( index >= 0 && index < mTargetList.Count )
		{
			target = mTargetList[index];
		}
		
        if (target != null && !target.canBeAttack())
        {
            return null;
        }
        return target;
	}
	
	private bool IsValidTarget(Role target)
	{
		if( target != null && !target.IsDead )
		{
			return true;
		}
		
		return false;
	}

    public void Update(float deltaTime)
    {

    }
}

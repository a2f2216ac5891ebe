/*
 * Sits on a projectile and applies damage to enemy roles whose hit boxes it touches, at most once
 * per role per enable. OnTriggerEnter accepts a collider only when it has a HitBoxTrigger, its
 * root is tagged player or enemy, it is named BeHitBox and its owner is in another camp. Accepted
 * roles are queued, damaged at once, and the ShootObj is told it hit. Enable and disable clear
 * both lists, and disable first flushes anything still queued.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootBoxTrigger : MonoBehaviour {
    /// <summary>
    /// 父物体的控制器
    /// </summary>
    private ShootObj mShootObj;
    /// <summary>
    /// 需要产生战斗的目标
    /// </summary>
    private List<Role> mHitList = new List<Role>();
    /// <summary>
    /// 已经遭遇过的目标
    /// </summary>
    private List<Role> mAlreadyHitList = new List<Role>();

    private void Awake()
    {
        mShootObj = gameObject.GetComponent<ShootObj>();
    }

    private void AddToHitList(Role target)
    {
        // A null role, one already queued or one already hit is ignored, so a role is damaged
        // once.
        if (target == null || mHitList.Contains(target) || mAlreadyHitList.Contains(target))
            return;
        mHitList.Add(target);
    }

    private void HitHandle()
    {
        // Drained front first; each target goes into the already-hit list before damage.
        while (mHitList.Count > 0)
        {
            Role target = mHitList[0];
            mHitList.RemoveAt(0);
            if (target == null)
                continue;
            mAlreadyHitList.Add(target);
            if (target != null)
            {
                // A HitBoxConfig is added if the projectile has none, so damage always receives
                // one.
                HitBoxConfig config = gameObject.GetComponent<HitBoxConfig>();
                if (config == null)
                {
                    config = gameObject.AddComponent<HitBoxConfig>();
                }
                BattleDamage.Instance.HitHandleByShoot(mShootObj, target, mShootObj.mSkill, config);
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
        // Queued targets are damaged before the lists are cleared.
        HitHandle();
        mHitList.Clear();
        mAlreadyHitList.Clear();
    }

    // Update is called once per frame
    void Update () {
	
	}
    /// <summary>
    /// 碰撞开始时候
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        HitBoxTrigger hitBox = other.gameObject.GetComponent<HitBoxTrigger>();
        if (hitBox == null)
            return;
        string tag = hitBox.mRootNode.gameObject.tag;
        if (tag != Global.PlayerTag && tag != Global.EnemyTag)
            return;
        //判断对方的被打的盒子
        if (other.gameObject.name != "BeHitBox")
            return;
        Role role = hitBox.mRootNode.mOwner;
        
        // Roles in the projectile owner's own camp are ignored.
        if (mShootObj.mOwner.Camp != role.Camp)
        {//对方是敌对关系
            AddToHitList(role);
            HitHandle();
            mShootObj.HitAnValidTarget();
        }
    }
}

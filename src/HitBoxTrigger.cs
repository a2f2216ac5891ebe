/*
 * Box collider under a RoleControl that works either as an attacking box (mIsHitBox) or as a box
 * that can be hit. An attacking box that touches another role's BeHitBox queues that role and
 * resolves damage through BattleDamage with the owner's last skill. Update also drains the queue
 * each frame. mAlreadyHitList limits each role to one hit until the component is re-enabled or
 * ReSet runs, and SetTriggerEnable pauses detection without clearing the lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DarkTonic.MasterAudio;

public class HitBoxTrigger : MonoBehaviour
{
    public RoleControl mRootNode;
    public bool mIsHitBox;
    public List<Role> mHitList = new List<Role>();
    public List<Role> mAlreadyHitList = new List<Role>();
    private bool mEnable = true;
    // Use this for initialization
    void Start()
    {
        mHitList.Clear();
        mAlreadyHitList.Clear();
    }
    /// <summary>
    /// Disabling stops OnTriggerEnter and Update, but OnDisable and ReSet still flush queued hits.
    /// </summary>
    public void SetTriggerEnable(bool enable)
    {
        mEnable = enable;
    }
    void AddToHitList(Role target)
    {
        if (target == null || mHitList.Contains(target) || mAlreadyHitList.Contains(target))
            return;

        mHitList.Add(target);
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
    public void ReSet()
    {
        HitHandle();
        mHitList.Clear();
        mAlreadyHitList.Clear();
    }
    /// <summary>
    /// Roles are marked as already hit before damage is applied, so re-entering during the same
    /// cycle is ignored. conf is passed as found and is null when this object carries no
    /// HitBoxConfig.
    /// </summary>
    void HitHandle()
    {
        while (mHitList.Count > 0)
        {
            Role target = mHitList[0];
            mHitList.RemoveAt(0);
            if (target == null)
            {
                continue;
            }
            mAlreadyHitList.Add(target);
            if (target != null)
            {
                HitBoxConfig conf = this.gameObject.GetComponent<HitBoxConfig>();
                BattleDamage.Instance.HitHandle(mRootNode.mOwner, target, mRootNode.mOwner.mSkillBattleMgr.mLastSkill, conf);
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (!mEnable)
        {
            return;
        }
        // Boxes that only receive hits never start damage themselves.
        if (!mIsHitBox)
        {
            return;
        }
        HitBoxTrigger targetBox = other.gameObject.GetComponent<HitBoxTrigger>();
        if (targetBox == null)
            return;
        string targetTag = targetBox.mRootNode.gameObject.tag;
        if (targetTag != Global.PlayerTag && targetTag != Global.EnemyTag)
        {
            return;
        }
        if (other.gameObject.name == "BeHitBox")
        {
            RoleControl rControl = targetBox.mRootNode;
            Role targetRole = rControl.mOwner;
            // Only the owner's own boxes are excluded; camp is not compared here.
            if (targetRole != mRootNode.mOwner)
            {
                DebugUtility.Log(mRootNode.name + "Hit Target " + rControl.gameObject.name, "BoxTrigger");
                AddToHitList(targetRole);
                HitHandle();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!mEnable)
        {
            return;
        }
        HitHandle();
    }
}

/*
 * Turns animation events on a role into battle effects, reaching the role through mRoleControl and
 * its owner. CreateShootObj and CreateFullFaZhenObj both look up the prefab named by the owner's
 * last cast skill through BattleResMgr, instantiate it under the scene's role layer and initialize
 * its ShootObj or FaZhenObj component with the source role and skill. The other handlers forward
 * to ghost cloning, frame freezing, camera shake, direction sync or hit-box reset. Every handler
 * that uses mRoleControl, except ChangeDirectionForce, reads it without a null check, so it must
 * be assigned first.
 */
using UnityEngine;

public class AnimationCustomEvent : MonoBehaviour {
    public RoleControl mRoleControl;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CreateGhost()
    {
        Role role = mRoleControl.mOwner;
        // No ghost is made when the control currently has no owner.
        if (role != null)
        {
            role.CloneGhost(0.8f);
        }
    }

    public void CreateShootObj()
    {
        Skill curSkill = mRoleControl.mOwner.mSkillBattleMgr.mLastSkill;
        // With no last skill there is nothing to spawn, so the event does nothing.
        if (curSkill == null)
            return;

        var prefab = BattleResMgr.Instance.GetObj(curSkill.ShootObj);
        if (prefab != null)
        {
            var go = Object.Instantiate(prefab);
            if (go != null)
            {
                // Parented to the scene's role layer so the object lives among the roles.
                go.transform.parent = ToolUtility.GetRoleLayerTrs();

                ShootObj shootObj = go.GetComponent<ShootObj>();
                if (shootObj != null)
                {
                    ShootCreateParam param = new ShootCreateParam();
                    param.mSourceRole = mRoleControl.mOwner;
                    // Spawn position comes from the role's shoot point and travel direction from
                    // its current facing.
                    param.mBornPos = mRoleControl.mShootPoint.position;
                    param.mDir = mRoleControl.CurDir;
                    param.mSkill = mRoleControl.mOwner.mSkillBattleMgr.mLastSkill;
                    param.mTarget = null;

                    shootObj.Init(param);
                }
                // Mirrors the object along z for any facing other than Right, for example Left
                // gives scale (1, 1, -1); this runs even when the prefab has no ShootObj
                // component.
                go.transform.localScale = new Vector3(1, 1, mRoleControl.CurDir == Direction.Right ? 1 : -1);
            }
        }
    }

    public void CreateFullFaZhenObj()
    {
        Skill curSkill = mRoleControl.mOwner.mSkillBattleMgr.mLastSkill;
        if (curSkill == null)
            return;

        var prefab = BattleResMgr.Instance.GetObj(curSkill.ShootObj);
        if (prefab != null)
        {
            var go = Object.Instantiate(prefab);
            if (go != null)
            {
                go.transform.parent = ToolUtility.GetRoleLayerTrs();

                // Puts the object at the role layer's local origin, using the main camera's world
                // z as its local z.
                var z = Camera.main.transform.position.z;
                go.transform.localPosition = new Vector3(0, 0, z);
                FaZhenObj faZhenObj = go.GetComponent<FaZhenObj>();
                if (faZhenObj != null)
                {
                    FaZhenCreateParam param = new FaZhenCreateParam();
                    param.mSourceRole = mRoleControl.mOwner;
                    // Every object created here gets a live time of 5.
                    param.mLiveTime = 5;
                    param.mSkill = mRoleControl.mOwner.mSkillBattleMgr.mLastSkill;
                    faZhenObj.Init(param);
                }
            }
        }
    }

    public void stopEvent(float shake)
    {
        // Freezes 10 frames, then shakes the camera by the event's strength.
        TimeFrozen.Instance.FrozenFrames(10);
        BgMove bgmove = ToolUtility.getBgmove();
        bgmove.shakeCamera(shake);
    }

    public void ChangeDirectionForce()
    {
        if (mRoleControl != null)
        {
            // Skipped when mRoleControl is unassigned.
            mRoleControl.SyncDir(true);
        }
    }

    public void ResetHitBox()
    {
        mRoleControl.ResetHitBox();
    }

    /// <summary>
    /// Same camera shake as stopEvent, but without the frame freeze.
    /// </summary>
    public void shakeCamera(float shake=0.1f)
    {
        BgMove bgmove = ToolUtility.getBgmove();
        bgmove.shakeCamera(shake);
    }
}

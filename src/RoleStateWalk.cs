/*
 * Walk state that runs the role along z toward a fixed point or another role. The run clip loops
 * from Enter. Each Execute refreshes the goal from the followed role if there is one and ends the
 * state once the role's z approximately equals the goal's z. Otherwise it turns the role toward
 * the goal and calls Role.Move. The next state is stand.
 */
using System;
using UnityEngine;

/// <summary>
/// 走路到达，移动到目标
/// </summary>
public class RoleWalkEnterData : FSMEnterData
{
    public Vector3 mTargetPos;
    public Role    mTarget;

    public RoleWalkEnterData()
    {
        mTargetPos  = Vector3.zero;
        mTarget     = null;
    }

    public RoleWalkEnterData(Vector3 pos)
    {
        mTargetPos = pos;
    }

    public RoleWalkEnterData(Role target)
    {
        mTarget = target;
    }
}

public class RoleStateWalk : RoleStateBase
{
    private Role        mWalkToTarget;
    private Vector3     mTargetPos;
    private float       mAxisZ;

    public RoleStateWalk(FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.WALK;

        mWalkToTarget = null;
        mTargetPos = Vector3.zero;
    }

    public RoleStateWalk(RoleWalkEnterData data, FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.WALK;

        mWalkToTarget   = data.mTarget;
        mTargetPos      = data.mTargetPos;
    }

    public override void UpdateEnterData(FSMEnterData data)
    {
        // data must be a RoleWalkEnterData, since any other type gives null here and the next line
        // throws; replacing the data during a walk retargets the running state.
        RoleWalkEnterData walkData = data as RoleWalkEnterData;
        mWalkToTarget = walkData.mTarget;
        mTargetPos = walkData.mTargetPos;
    }

    private void CheckAxisAndDirection(float sz, float tz, Role owner)
    {
        Direction dir = Direction.Null;
        if (tz > sz)
        {
            mAxisZ = 1.0f;
            dir = Direction.Right;
        }
        else if (tz < sz)
        {
            mAxisZ = -1.0f;
            dir = Direction.Left;
        }
        owner.MakeADirection(dir);
    }

    public override void Enter(Role target)
    {
        mAniControl.Start(target.mRoleControl.RunClip.name, true, true, String.Empty, String.Empty, String.Empty, false, 1.0f, 1.0f);
    }

    public override void Exit(Role target)
    {
        base.Exit(target);
    }

    public override void Execute(Role target, float deltaTime)
    {
        base.Execute(target, deltaTime);

        if (mWalkToTarget != null)
        {
            // A followed role takes priority over mTargetPos and is re-read every tick, so the
            // goal tracks its movement.
            mTargetPos = mWalkToTarget.mRoleControl.transform.position;
        }

        float sz = target.mRoleControl.transform.position.z;
        // Only z is compared: at z 2 with goal z 5 the role faces Right and moves with axis +1
        // until the two are approximately equal.
        if (Mathf.Approximately(sz, mTargetPos.z))
        {
            IsOver = true;
            return;
        }

        CheckAxisAndDirection(sz, mTargetPos.z, target);

        target.Move(mTargetPos.z, mAxisZ);
    }

    public override FSMState<Role> GetDefaultNext()
    {
        return new RoleStateStand(mOwner);
    }

    public override bool OnMessage(Role target, Telegram telegram)
    {
        return false;
    }
}

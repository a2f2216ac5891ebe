/*
 * Dash state toward a z position given in the enter data, or zero when none is given. Enter faces
 * the role toward it, starts the spurt animation with the role's two spurt effects and snaps the
 * camera to follow. Execute calls Role.Spurt each tick with the target z and the direction sign,
 * and the state ends when the animation finishes.
 */
using System;
using UnityEngine;

/// <summary>
/// 瞬移
/// </summary>
public class RoleSpurtEnterData : FSMEnterData
{
    public Vector3 mTargetPos;

    public RoleSpurtEnterData()
    {
        mTargetPos = Vector3.zero;
    }

    public RoleSpurtEnterData(Vector3 pos)
    {
        mTargetPos = pos;
    }
}

public class RoleStateSpurt : RoleStateBase
{
    private Vector3 mTargetPos;
    private float mAxisZ;
    private float mEllapsed;

    public RoleStateSpurt(FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.SPURT;

        mTargetPos = Vector3.zero;
    }

    public RoleStateSpurt(RoleSpurtEnterData data, FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.SPURT;

        mTargetPos = data.mTargetPos;
    }

    /// <summary>
    /// Sets mAxisZ to +1 or -1 by the sign of target z minus source z. When the two are equal, the
    /// role gets Direction.Null and mAxisZ keeps its earlier value, which is 0 for a new instance.
    /// </summary>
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
        mEllapsed = 0f;

        CheckAxisAndDirection(target.mRoleControl.transform.position.z, mTargetPos.z, target);
        mAniControl.Start(target.mRoleBase.SpurtAni, false, false, target.mRoleBase.SpurtEffect1, target.mRoleBase.SpurtEffect2, String.Empty, false, 1.0f, 1.0f);

        GameSystem.Instance.mClient.mCurrentGameMode.SetCameraFollowImmediately();
    }

    public override void OnAnimationPlayEnd(string name)
    {
        this.IsOver = true;
    }

    public override void Exit(Role target)
    {
        base.Exit(target);
    }

    public override void Execute(Role target,float deltaTime)
    {
        base.Execute(target,deltaTime);
        target.Spurt(mTargetPos.z, mAxisZ);
    }

    public override FSMState<Role> GetDefaultNext()
    {
        return new RoleStateStand(mOwner);
    }

    /// <summary>
    /// Returns false for every telegram.
    /// </summary>
    public override bool OnMessage(Role target, Telegram telegram)
    {
        return false;
    }
}

/*
 * Hit-knockback state. Enter alternates between two hurt clips using the role's hurtA flag and
 * applies a sign to the slide speed by direction. Execute slides the role along local z while the
 * hurt clip plays. The end of that clip starts a matching "_back" recovery clip, and the end of
 * that clip finishes the state and hands over to stand.
 */
using System;
using UnityEngine;

/// <summary>
/// 受击后退
/// </summary>
public class RoleHurtBackEnterData : FSMEnterData
{
    public Direction mBackDir;
    public float mZSpeed;
    public bool normal;

    public RoleHurtBackEnterData(Direction dir, float zSpeed,bool normal)
    {
        mBackDir = dir;
        mZSpeed = zSpeed;
        this.normal = normal;
    }
}

public class RoleStateHurtBack : RoleStateBase
{
    private float mZSpeed;
    private Direction mBackDir;
    private bool normal;
    private Role role;

    public RoleStateHurtBack(RoleHurtBackEnterData data, FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.HURTBACK;
        mBackDir = data.mBackDir;
        mZSpeed = data.mZSpeed;
        normal = data.normal;
    }

    public override void Enter(Role target)
    {
        role = target;
        this.IsOver = false;
        slideOver = false;
        mAniControl.StopAll();
        mAniControl.Start(role.hurtA ? target.mRoleControl.HurtNormalClip.name : target.mRoleControl.HurtNormalClip1.name, false, false, String.Empty, String.Empty, String.Empty, false, 1.0f, 1.0f);
       
        // Toggled on each hit, so consecutive hits switch between HurtNormalClip and
        // HurtNormalClip1.
        role.hurtA = !role.hurtA;
        if (mBackDir == Direction.Left)
        {
            // The entry speed is taken as a magnitude; a left knockback makes it negative so the
            // slide moves toward lower z.
            mZSpeed = -mZSpeed;
        }
    }

    public override void Exit(Role target)
    {
        base.Exit(target);
    }

    private bool slideOver = false;

    public override void OnAnimationPlayEnd(string name)
    {
        // 滑动动画会重复且从动画事件会调到这里，中断滑步
        if (name.Contains("_back"))
        {
            IsOver = true;
        }
        else
        {
                // For example, the end of a clip named "x_hurt" stops the slide and starts
                // "x_hurt_back"; when "x_hurt_back" ends, its name contains "_back" and the state
                // finishes.
                slideOver = true;
                mAniControl.Start(name + "_back", false, false, String.Empty, String.Empty, String.Empty, false, 1.0f, 1.0f);
        }

    }

    public override void Execute(Role target,float deltaTime)
    {
        base.Execute(target,deltaTime);
        if (IsOver)
        {
            return;
        }

        if (mZSpeed == 0f)
        {
            return;
        }

        if (!slideOver) {
            float x = target.mRoleGO.transform.localPosition.x;
            float y = target.mRoleGO.transform.localPosition.y;
            float z = target.mRoleGO.transform.localPosition.z;
            z += mZSpeed * deltaTime;
            target.mRoleGO.transform.localPosition = new Vector3(x, y, z);
        }
    }

    public override FSMState<Role> GetDefaultNext()
    {
        return new RoleStateStand(mOwner);
    }


}

/*
 * Hit-down state: Enter plays the role's hurt-lie clip once, the first animation end marks the
 * state over, and the role then goes to the stand state. Execute and Exit only run RoleStateBase's
 * animation ticking and stopping.
 */
using System;
using UnityEngine;

/// <summary>
/// 受击倒地
/// </summary>
public class RoleStateHurtLie : RoleStateBase
{
    public RoleStateHurtLie(FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.HURTLIE;
    }

    public override void Enter(Role target)
    {
        mAniControl.Start(target.mRoleControl.HurtLieClip.name, false, false, String.Empty, String.Empty, String.Empty, false, 1.0f, 1.0f);
    }

    public override void Exit(Role target)
    {
        base.Exit(target);
    }

    public override void OnAnimationPlayEnd(string name)
    {
        this.IsOver = true;
    }

    public override void Execute(Role target, float deltaTime)
    {
        base.Execute(target, deltaTime);
    }

    public override FSMState<Role> GetDefaultNext()
    {
        return new RoleStateStand(mOwner);
    }
}

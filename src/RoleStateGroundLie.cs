/*
 * Post-death lying state: Enter plays the role's die clip once, the first animation end marks the
 * state over, and the role then goes to the stand state. Execute and Exit add nothing beyond
 * RoleStateBase's animation ticking and stopping.
 */
using System;
using UnityEngine;

/// <summary>
/// 死后倒地
/// </summary>
public class RoleStateGroundLie : RoleStateBase
{
    public RoleStateGroundLie(FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.GROUNDLIE;
    }

    public override void Enter(Role target)
    {
        mAniControl.Start(target.mRoleControl.DieClip.name, false ,false, String.Empty, String.Empty, String.Empty, false, 1.0f, 1.0f);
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

/*
 * Revive state: Enter plays the role's revive clip once and clears IsOver, so the state lasts
 * until the first animation end marks it over; the role then goes to the stand state.
 */
using System;
using UnityEngine;

/// <summary>
/// 复活
/// </summary>
public class RoleStateRevive : RoleStateBase
{
    public RoleStateRevive(FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.REVIVE;
    }

    public override void Enter(Role target)
    {
        mAniControl.Start(target.mRoleControl.ReviveClip.name, false, false, String.Empty, String.Empty, String.Empty, false, 1.0f, 1.0f);
        this.IsOver = false;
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

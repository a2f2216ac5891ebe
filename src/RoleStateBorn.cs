/*
 * Born state: Enter plays the role's born clip once along with its born effect, the first
 * animation end finishes the state, and the role then goes to the stand state.
 */
using System;
using UnityEngine;

/// <summary>
/// 出生状态
/// </summary>
public class RoleStateBorn: RoleStateBase
{
    public RoleStateBorn(FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)RoleState.RoleStateBorn;
    }

    public override void Enter(Role target)
    {
        mAniControl.Start(target.mRoleControl.BornClip.name, false, false, String.Empty, String.Empty, String.Empty, false, 1.0f, 1.0f);
        target.PlayBornEffect();
        // Cleared on entry so the state lasts until OnAnimationPlayEnd sets it.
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

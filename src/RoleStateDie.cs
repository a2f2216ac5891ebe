/*
 * Death state that finishes on entry: Enter marks the state over and calls OnDeadOver on the state
 * machine's target, and an animation end does both again.
 */
using UnityEngine;

/// <summary>
/// 死亡状态
/// </summary>
public class RoleStateDie : RoleStateBase
{
    public RoleStateDie(FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.DIE;
    }

    public override void Enter(Role target)
    {
        this.IsOver = true;

        mOwner.mTarget.OnDeadOver();
    }

    public override void Exit(Role target)
    {
        base.Exit(target);
    }

    public override void OnAnimationPlayEnd(string name)
    {
        this.IsOver = true;

        mOwner.mTarget.OnDeadOver();
    }

    public override void Execute(Role target, float deltaTime)
    {
        base.Execute(target, deltaTime);
    }

    public override FSMState<Role> GetDefaultNext()
    {
        // Returns null, so no default state follows death.
        return null;
    }
}

/*
 * Drop-down state whose enter data carries a vertical speed. The state does not read that speed,
 * and each override only forwards to RoleStateBase, so it plays no clip of its own and only ticks
 * and stops animations.
 */
using UnityEngine;

public class RoleDropDownEnterData  : FSMEnterData
{
    public float mYSpeed;

    public RoleDropDownEnterData(float ySpeed)
    {
        mYSpeed = ySpeed;
    }
}

public class RoleStateDropDown : RoleStateBase
{
    public RoleStateDropDown(RoleDropDownEnterData data, FSMSystem<Role> owner) : base(owner)
    {
    }

    public override void Enter(Role target)
    {
        base.Enter(target);
    }

    public override void Execute(Role target, float deltaTime)
    {
        base.Execute(target, deltaTime);
    }

    public override void Exit(Role target)
    {
        base.Exit(target);
    }

    public override void OnAnimationPlayEnd(string name)
    {
        base.OnAnimationPlayEnd(name);
    }

    public override void UpdateEnterData(FSMEnterData data)
    {
        base.UpdateEnterData(data);
    }
}

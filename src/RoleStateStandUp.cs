/*
 * Get-up state after a fall: Enter plays the stand-up clip once. With no positive duration the
 * state ends when the clip ends; otherwise it ends after that many Execute calls and the clip end
 * is ignored. The role then stands.
 */
using System;

/// <summary>
/// 受击爬起
/// </summary>
public class RoleStandUpEnterData : FSMEnterData
{
    public float mDuration;

    public RoleStandUpEnterData()
    {
        mDuration = -1.0f;
    }

    public RoleStandUpEnterData(float duration)
    {
        mDuration = duration;
    }
}

public class RoleStateStandUp : RoleStateBase
{
    public float mDuration;
    public float mEllapsed;

    public RoleStateStandUp(FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.STANDUP;
        mDuration = -1.0f;
    }

    public RoleStateStandUp(RoleStandUpEnterData data, FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.STANDUP;
        mDuration = data.mDuration;
    }

    public override void Enter(Role target)
    {
        mEllapsed = 0.0f;
        IsOver = false;

        mAniControl.Start(target.mRoleControl.StandUp.name, false, false, String.Empty, String.Empty, String.Empty, false, 1.0f, 1.0f);
    }

    public override void Exit(Role target)
    {
        base.Exit(target);
    }

    public override void OnAnimationPlayEnd(string name)
    {
        // A positive duration overrides the clip length, so the animation end only matters when no
        // duration was given.
        if (mDuration <= 0)
        {
            IsOver = true;
        }
    }

    public override void Execute(Role target, float deltaTime)
    {
        base.Execute(target, deltaTime);
        if (mDuration > 0)
        {
            // Counts Execute calls, not seconds; mEllapsed is zeroed in Enter, so a re-entered
            // instance counts from the start.
            ++mEllapsed;
            if (mEllapsed >= mDuration)
            {
                IsOver = true;
            }
        }
    }

    public override FSMState<Role> GetDefaultNext()
    {
        return new RoleStateStand(mOwner);
    }
}

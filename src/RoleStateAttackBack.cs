/*
 * RoleAttBackEnterData supplies a delay and a clip name. RoleStateAttackBack waits for that delay,
 * counting the deltaTime passed to Execute, then plays the clip once with refresh. When the
 * animation control reports the clip's end, the state is over, and its default successor is a
 * standing state. For example, with mWaitTime 0.5 and steps of 0.2, the clip starts on the third
 * Execute, once 0.6 has accumulated.
 */
using UnityEngine;


public class RoleAttBackEnterData
{
    public float mWaitTime;
    public string mAttBackAni;

    public RoleAttBackEnterData(float time, string name)
    {
        mWaitTime = time;
        mAttBackAni = name;
    }
}

public class RoleStateAttackBack : RoleStateBase
{
    private float mWaitTime;
    private string mAttBackAni;
    private float mTimeEllaps;
    private bool mIsWaiting;

    public RoleStateAttackBack(RoleAttBackEnterData data, FSMSystem<Role> owner)
        : base(owner)
    {
        Id = RoleStateId.AttackBack;
        mWaitTime = data.mWaitTime;
        mAttBackAni = data.mAttBackAni;
    }

    public override void Enter(Role target)
    {
        mTimeEllaps = 0;
        // Entering restarts the countdown, so a reused state waits its full delay again.
        mIsWaiting = true;
    }

    public override void Exit(Role target)
    {
        base.Exit(target);
    }

    public override void OnAnimationPlayEnd(string name)
    {
        // An empty mAttBackAni makes Start report an end at once, so the state then finishes as
        // soon as the wait is over.
        IsOver = true;
    }

    public override void Execute(Role target, float deltaTime)
    {
        base.Execute(target, deltaTime);

        if (mIsWaiting)
        {
            mTimeEllaps += deltaTime;
        }

        if (mIsWaiting && mTimeEllaps >= mWaitTime)
        {
            mTimeEllaps = 0;
            mIsWaiting = false;

            // The clip plays once at normal speed, with no effect or hit-box clips.
            mAniControl.Start(mAttBackAni, false, true, string.Empty, string.Empty, string.Empty, false, 1, 1);
        }
    }

    public override FSMState<Role> GetDefaultNext()
    {
        return new RoleStateStand(mOwner);
    }
}

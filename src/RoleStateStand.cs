/*
 * Idle state: Enter restarts the idle clip and the counter. Execute keeps the role on local y 0
 * and, when a positive duration was given, ends the state after that many Execute calls. The next
 * state is another stand.
 */
using System;

/// <summary>
/// 站立
/// </summary>
public class RoleStandEnterData : FSMEnterData
{
    public float mDuration;

    public RoleStandEnterData()
    {
        // A negative duration means the role stands until something else changes the state.
        mDuration = -1.0f;
    }

    public RoleStandEnterData(float duration)
    {
        mDuration = duration;
    }
}

public class RoleStateStand : RoleStateBase
{
    public float mDuration;
    public float mEllapsed;

    public RoleStateStand(FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.STAND;
        mDuration = -1.0f;
        mEllapsed = 0.0f;
    }

    public RoleStateStand(RoleStandEnterData data, FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.STAND;
		mDuration = data.mDuration;
		mEllapsed = 0.0f;
    }

    public override void Enter(Role target)
    {
        mEllapsed = 0.0f;
        IsOver = false;

        mAniControl.Start(target.mRoleControl.IdleClip.name, true, true, String.Empty, String.Empty, String.Empty, false, 1.0f, 1.0f);
    }

    public override void Exit(Role target)
    {
        base.Exit(target);
    }

    public override void Execute(Role target, float deltaTime)
    {
        base.Execute(target, deltaTime);
        float x = target.mRoleGO.transform.localPosition.x;
        float y = target.mRoleGO.transform.localPosition.y;
        float z = target.mRoleGO.transform.localPosition.z;
        float nowY = 0;
        // Writes only when local y differs from 0, so a grounded role's transform is left alone.
        if(!UnityEngine.Mathf.Approximately(y,nowY))
            target.mRoleControl.transform.localPosition = new UnityEngine.Vector3(x, nowY, z);
        if (mDuration > 0)
        {
            // Counts calls, not seconds: with mDuration 30 the state ends on the 30th Execute,
            // whatever the frame times.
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

    public override bool OnMessage(Role target, Telegram telegram)
    {
        return false;
    }
}

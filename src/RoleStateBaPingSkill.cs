/*
 * Keeps a role in a timed BaPing skill state. Enter saves the role's position and facing, turns
 * its trail on and tells the current game mode the skill started. Execute adds each deltaTime and
 * sets IsOver once the skill's Duration is reached. Exit turns the trail off and tells the game
 * mode the skill ended. While the state is active, UpdatePosition moves the role along z from the
 * saved spot or puts it back.
 */
using UnityEngine;

public class RoleStateBaPingSkill : RoleStateBase
{
    private Role    mTarget;

    private float   mDuration;
    private float   mEllapsed;
    private Skill   mSkill;

    private Vector3 mOldPos;
    private Direction mOldDir;
    private float mLastPosX = 0f;
    
    public RoleStateBaPingSkill(RoleBaPingSkillEnterData data, FSMSystem<Role> owner) : base(owner)
    {
        Id              = (int)RoleState.RoleStateBaPingSkill;
        mSkill          = data.mSkill;
        mDuration       = mSkill.Duration;
    }

    /// <summary>
    /// Does nothing until Enter has set the target. With isDown false the role returns to the saved
    /// position and facing. Otherwise it faces the given z and moves there at the saved x and y: a
    /// role at z 3 called with z 5 faces Right and moves to (oldX, oldY, 5).
    /// </summary>
    public void UpdatePosition(float z , bool isDown)
    {
        if (mTarget == null)
        {
            return;
        }
        if (!isDown)
        {
          mTarget.mRoleControl.transform.position = mOldPos;
          mTarget.mRoleControl.MakeADirection(mOldDir);
        }
        else
        {
            Direction dir = Direction.Null;
            if (z > mTarget.mRoleControl.transform.position.z)
            {
                dir = Direction.Right;
            }
            else if(z < mTarget.mRoleControl.transform.position.z)
            {
                dir = Direction.Left;
            }
            mTarget.mRoleControl.MakeADirection(dir);
            mTarget.mRoleControl.transform.position = new Vector3(mOldPos.x , mOldPos.y , z);
        }
    }
    
    public override void Enter(Role target)
    {
        mTarget     = target;
        GameSystem.Instance.mClient.mCurrentGameMode.BaPingSkill(target , true);
        mEllapsed   = 0f;
        mOldPos     = target.mRoleControl.transform.position;
        mOldDir     = target.mRoleControl.CurDir;
        target.mRoleControl.SetTrailEnable(true);
    }

    public override void Execute(Role target,float deltaTime)
    {
        base.Execute(target,deltaTime);
        mEllapsed += deltaTime;
        if (mEllapsed >= mDuration)
        {
            IsOver = true;
            mEllapsed = 0f;
            return;
        }
    }

    public override void Exit(Role target)
    {
        target.mRoleControl.SetTrailEnable(false);
        GameSystem.Instance.mClient.mCurrentGameMode.BaPingSkill(target , false);
        base.Exit(target);
    }

    public override FSMState<Role> GetDefaultNext()
    {
        return new RoleStateStand(mOwner);
    }
}

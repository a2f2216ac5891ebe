/*
 * Launched-by-hit state driven by motion integrated by hand. Enter builds the role's fly clip
 * names from its prefix, lifts the role to ground level if it is below, and picks a gravity. While
 * flying, Execute applies gravity to the vertical speed and moves the role in y and z until it
 * drops below the ground, then pins it to the ground and plays the bounce clip. The end of the
 * bounce clip starts a sleep of Global.SleepTime seconds, after which the state is over and the
 * role moves to stand-up.
 */
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 受击飞行
/// </summary>
public class RoleHurtFlyEnterData : FSMEnterData
{
    public float mTargetHeight;
    public float mYSpeed;
    public float mZSpeed;
    public float mStandUpDelay;
    public Direction mFlyDir;

    public RoleHurtFlyEnterData(float zSpeed, float ySpeed, Direction dir, float standupdelay)
    {
        mZSpeed = zSpeed;
        mYSpeed = ySpeed;
        mStandUpDelay = standupdelay;
        mFlyDir = dir;
    }
}

public class RoleStateHurtFly : RoleStateBase
{
    public float mEllapsed;

    private bool mFlyUp;
    private bool mFlying;
    private Direction mFlyDir;
    private float mVSpeed;
    private float mHSpeed;
    private float _V;
    private float _H;
    private float _G;
    private float _Vsrc;

    public float mFlyHeightMax = 1.5f;

    private float mGravity = 10f;

    private float _Vup = 0.8f;

    public float mStandUpDelay;

    private Vector3[] path1 = new Vector3[1];
    private Vector3[] path2 = new Vector3[1];
    private Vector3[] path3 = new Vector3[2];

    private Role target;

    private float flyTime = 0.5f;
    private string aniFlyhit;
    private string aniFlyup;
    private string aniFlykeep;
    private string aniFlydown;
    private string aniFlybounce;
    private string aniFlyback;
    private string aniHit3;
    private string aniHit4;

    private static float g = 1.8f;
    private FlyState flyState;
    private Transform transform;
    private float sleepTime;

    public RoleStateHurtFly(RoleHurtFlyEnterData data, FSMSystem<Role> owner) : base(owner)
    {
        Id = (int)eFSMStateId.HURTFLY;
        mVSpeed = data.mYSpeed;
        mHSpeed = data.mZSpeed;
        mStandUpDelay = data.mStandUpDelay;
        mFlyDir = data.mFlyDir;
    }

    public override void Enter(Role target)
    {
        mEllapsed = 0.0f;
        this.target = target;
        transform = target.mRoleGO.transform;
        // Stops any DOTween tweens on the transform so they cannot move it while this state sets
        // its position each frame.
        transform.DOKill();
        aniFlyhit = target.mRoleControl.prefix + "_flyhit";
        aniFlyup = target.mRoleControl.prefix + "_flyup";
        aniFlykeep = target.mRoleControl.prefix + "_flykeep";
        aniFlydown = target.mRoleControl.prefix + "_flydown";
        aniFlybounce = target.mRoleControl.prefix + "_flybounce";
        aniFlyback = target.mRoleControl.prefix + "_flyback";
        aniHit3 = target.mRoleControl.prefix + "_hit3";
        aniHit4 = target.mRoleControl.prefix + "_hit4";


        flyState = FlyState.flying;
        sleepTime = 0f;
        _V = mVSpeed;
        // Horizontal speed is a magnitude; flying Left makes it negative along z.
        _H = mHSpeed * (mFlyDir == Direction.Left ? -1 : 1);

        if (transform.position.y < ToolUtility.GetGroundTrs().position.y)
        {
            transform.position += new Vector3(0, ToolUtility.GetGroundTrs().position.y - transform.position.y, 0);
        }

        mAniControl.StopAll();

        // With no upward launch speed the role falls under the fixed gravity g of 1.8.
        _G = g;
        if (mVSpeed > 0)
        {
            mAniControl.Start(aniFlyhit, false, false, String.Empty, String.Empty, String.Empty, false, flyTime, 1.0f);
            float h = ToolUtility.GetGroundTrs().position.y - transform.position.y;
            // Gravity is chosen so the role lands 0.5 seconds after launch, matching flyTime. With
            // height gap h (ground minus current y, zero or negative here) and launch speed v, _G
            // = 4v - 8h. For example, v 2 from the ground gives _G 8: _V falls to 0 at 0.25 s and
            // to -2 at 0.5 s. Starting 1 unit above ground gives _G 16, and 2*0.5 - 16*0.25/2 = -1
            // at 0.5 s.
            _G = 8 * h - 4 * mVSpeed;
            _G = -_G;
        }
        else
        {
            mAniControl.Start(aniFlyhit, false, false, String.Empty, String.Empty, String.Empty, true, 1.0f, 1.0f);
        }

    }

    public override void Exit(Role target)
    {
        base.Exit(target);
    }

    public override void Execute(Role target, float deltaTime)
    {
        base.Execute(target, deltaTime);

        if(flyState == FlyState.flying)
        {
            // Integrates with Time.deltaTime rather than the deltaTime argument, and updates the
            // speed before the position step.
            _V -= _G * Time.deltaTime;
            transform.position += new Vector3(0, _V * Time.deltaTime, 0);
            transform.position += new Vector3(0, 0, _H * Time.deltaTime);

            if (transform.position.y < ToolUtility.GetGroundTrs().position.y)
            {
                transform.position = new Vector3(transform.position.x, ToolUtility.GetGroundTrs().position.y, transform.position.z);
                mAniControl.Start(aniFlybounce, false, false, String.Empty, String.Empty, String.Empty, false, 1.0f, 1.0f);
                flyState = FlyState.bounce;
            }


        }

        // Only reachable after the bounce clip has ended, because that is where sleeping and
        // sleepTime are set.
        if (flyState == FlyState.sleeping && sleepTime < Time.time)
        {
            mEllapsed = 0;
            IsOver = true;
            return;
        }
    }

    public void BeAttack()
    {
        
    }

    public override FSMState<Role> GetDefaultNext()
    {
        return new RoleStateStandUp(mOwner);
    }

    public override void OnAnimationPlayEnd(string name)
    {
        if(name.Equals(aniFlybounce))
        {
            flyState = FlyState.sleeping;
            sleepTime = Time.time + Global.SleepTime;
        }

    }
}

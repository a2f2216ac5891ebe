/*
 * RoleSkillEnterData carries a skill id and, optionally, the Skill itself into RoleStateAttack. On
 * Enter, the state plays the skill's animation, effect and hit-box clips at the skill data's
 * playSpeed, and plays the skill's audio. Each Execute may turn the role and slide it along z
 * while the skill data allows movement. When the animation control reports the clip's end, the
 * next Execute marks the state over, and the default successor is a standing state.
 */
using UnityEngine;

public class RoleSkillEnterData
{
    public int mSkillId;
    public Skill mSkill;
    /// <summary>
    /// mSkill stays null here. Enter reads mSkill's fields, so data built this way needs mSkill
    /// assigned before the state is entered.
    /// </summary>
    public RoleSkillEnterData(int skillId)
    {
        mSkillId = skillId;
    }

    public RoleSkillEnterData(Skill skill)
    {
        mSkill = skill;
        // skill must be non-null, because its Id is read here.
        mSkillId = skill.Id;
    }

}

public class RoleStateAttack : RoleStateBase
{
    public float mDuration;
    public float mEllapsed;

    private int mSkillId;
    private Skill mSkill;

    private bool mIsAttackOver;

    DataSkill mSkillData;
    public RoleStateAttack(RoleSkillEnterData data, FSMSystem<Role> owner)
        : base(owner)
    {
        Id = RoleStateId.Attack;
        mSkillId = data.mSkillId;
        mSkill = data.mSkill;
    }

    public override void Enter(Role target)
    {
        mSkillData = DataCache.GetSkillById(mSkillId);
        // refresh is true, so using the same skill twice restarts its clip instead of continuing
        // it.
        mAniControl.Start(mSkill.AnimationName, false, true, mSkill.EffectName1, mSkill.EffectName2, mSkill.HitBoxAniName
            , false, 1, mSkillData.playSpeed);

        target.mRoleControl.PlayAudio(mSkill.Audio);
        mIsAttackOver = false;
    }

    public override void Exit(Role target)
    {
        base.Exit(target);
    }

    public override void OnAnimationPlayEnd(string name)
    {
        mIsAttackOver = true;
    }

    public override void Execute(Role target, float deltaTime)
    {
        base.Execute(target, deltaTime);
        // The role first faces its previous direction, then moves 4 units per second: +z when
        // facing right, −z when facing left. The step uses Time.deltaTime rather than the
        // deltaTime argument, so at 60 fps each frame moves about 0.067.
        if (mSkillData.bMove)
        {
            if (target.mRoleControl.CurDir != target.mRoleControl.GetPreDirection())
            {
                target.mRoleControl.MakeADirection(target.mRoleControl.GetPreDirection());
            }

            if (target.mRoleControl.CurDir == Direction.Right)
            {
                target.mRoleControl.transform.position += new Vector3(0, 0, 4 * Time.deltaTime);
            }
            if (target.mRoleControl.CurDir == Direction.Left)
            {
                target.mRoleControl.transform.position -= new Vector3(0, 0, 4 * Time.deltaTime);
            }
        }
        // The end is recorded in the callback but applied here, so the state finishes on the first
        // Execute after the clip stops.
        if (mIsAttackOver)
        {
            IsOver = true;
            return;
        }
    }

    public override FSMState<Role> GetDefaultNext()
    {
        return new RoleStateStand(mOwner);
    }

    /// <summary>
    /// Handles no messages, so every telegram is reported as not consumed.
    /// </summary>
    public override bool OnMessage(Role target, Telegram telegram)
    {
        return false;
    }

}

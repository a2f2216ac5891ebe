/*
 * Per-role skill handling. The manager holds the role's skill chains, and Update ticks each valid
 * chain. Then, if the role can cast, it polls the input key bound to each chain and routes a press
 * through InvokeSkillInput, which checks CanStartSkill and triggers the chain. A triggered chain
 * is reported through SkillBattleNotify only for the partner the local player controls.
 * DoSkillCast turns a cast list into a queue of states on the owner's state machine.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Role战斗相关管理
/// </summary>
public class SkillBattleMgr
{
    public Role mOwner;

    private List<SkillChain> mSkillChains = new List<SkillChain>();

    public SkillBattleMgr(Role role)
    {
        mOwner = role;
    }

    public Skill mLastSkill { get; private set; }
    public bool mNoCD { get; private set; }

    public void InitForBattle(List<SkillChain> scs)
    {
        if (mOwner != null)
        {
            // Cleared first because GetSkillChains only appends; without an owner the call does
            // nothing and mLastSkill is kept.
            mSkillChains.Clear();
            GetSkillChains(scs);
            mLastSkill = null;
        }
    }

    public void GetSkillChains(List<SkillChain> scs)
    {
        if (scs == null)
        {
            return;
        }

        for (int i = 0; i < scs.Count; i++)
        {
            mSkillChains.Add(scs[i]);

            // Each chain is handed this manager, which binds it to this role.
            scs[i].InitSkillChain(this);
        }
    }

    public void SetNoCDState(bool enable)
    {
        mNoCD = enable;
        // Enabling ends the cooldown on every chain at once; disabling only clears the flag and
        // leaves running cooldowns alone.
        if (enable)
        {
            foreach (SkillChain sc in mSkillChains)
            {
                sc.EndCD(true);
            }
        }
    }

    public SkillChain GetSkillChainByIndex(int index)
    {
        if (index >= 0 && index < mSkillChains.Count)
        {
            return mSkillChains[index];
        }
        return null;
    }

    public List<SkillChain> GetOutSkillChains()
    {
        // Returns the internal list itself, so changes made by a caller alter this manager's
        // chains.
        return mSkillChains;
    }

    public bool CanStartSkill(SkillChain sc, out string sReason)
    {
        sReason = string.Empty;

        Skill skill = sc.GetNextSkill();
        // Having no next skill fails with an empty reason; only a remaining cooldown reports "CD".
        if (skill == null)
        {
            return false;
        }

        if (sc.GetChainCDTimeLeft() > 0)
        {
            sReason = "CD";
            return false;
        }

        return true;
    }

    /// <summary>
    /// The last skill in the list picks the state queue, so list must hold at least one skill.
    /// Combo queues one attack per skill, plus an attack-back of 0.15 when AttBackAniName is set. BaPing
    /// queues only the last skill's attack, followed by the full-screen state.
    /// </summary>
    public void DoSkillCast(List<Skill> list)
    {
        if (list != null)
        {
            // Types other than Combo and BaPing queue nothing but still leave mLastSkill set.
            mLastSkill = list[list.Count - 1];

            if (mLastSkill.Type == SkillType.Combo)
            {
                if (mLastSkill.AttBackAniName != null && mLastSkill.AttBackAniName.Length > 0)
                {
                    FSMStateQueue<Role> stateQueue = new FSMStateQueue<Role>();
                    foreach (Skill skill in list)
                    {
                        stateQueue.AddState(new RoleStateAttack(new RoleSkillEnterData(skill), mOwner.fsm));
                    }
                    stateQueue.AddState(new RoleStateAttackBack(new RoleAttBackEnterData(0.15f,mLastSkill.AttBackAniName), mOwner.fsm));
                    mOwner.fsm.StartQueue(stateQueue);
                }
                else
                {
                    FSMStateQueue<Role> stateQueue = new FSMStateQueue<Role>();
                    foreach (Skill skill in list)
                    {
                        stateQueue.AddState(new RoleStateAttack(new RoleSkillEnterData(skill), mOwner.fsm));
                    }
                    mOwner.fsm.StartQueue(stateQueue);
                }
            }
            else if (mLastSkill.Type == SkillType.BaPing)
            {
                FSMStateQueue<Role> stateQueue = new FSMStateQueue<Role>();
                stateQueue.AddState(new RoleStateAttack(new RoleSkillEnterData(mLastSkill), mOwner.fsm));
                stateQueue.AddState(new RoleStateBaPingSkill(new RoleBaPingSkillEnterData(mLastSkill), mOwner.fsm));
                mOwner.fsm.StartQueue(stateQueue);
            }
        }
    }

    //技能输入方法
    public void InvokeSkillInput(SkillChain sc, Direction dir = Direction.Null)
    {
        string sReason = string.Empty;
        if (!CanStartSkill(sc, out sReason))
        {
            if (sReason == "CD")
            {

            }
        }
        else
        {
            if (sc.InputTrigger(dir))
            {
                // Notifies only when the chain accepted the input and the owner is the Partner
                // whose EId matches the locally controlled one.
                if (mOwner is Partner && mOwner.EId == PlayerSelf.Instance.CtrlEId)
                {
                    SkillBattleNotify.Instance.NotifySkillStart(sc, sc.CurSkill);
                }
            }
        }
    }

    public void OnSkillForceEnd(SkillChain sc, Skill curSkill)
    {
        if (mOwner is Partner && mOwner.EId == PlayerSelf.Instance.CtrlEId)
        {
            // A null chain or skill sends nothing.
            if (sc != null && curSkill != null)
            {
                SkillBattleNotify.Instance.NotifySkillForceEnd(sc, curSkill);
            }
        }
    }

    public void Update(float deltaTime)
    {
        for (int i = 0; i < mSkillChains.Count; i++)
        {
            SkillChain sc = mSkillChains[i];
            // Null or invalid chains are skipped here and in input polling alike.
            if (sc != null && sc.IsValid)
            {
                sc.Update();
            }
        }

        //输入检测
        if (mOwner.CanCastSkill)
        {
            for (int i = 0; i < mSkillChains.Count; i++)
            {
                SkillChain sc = mSkillChains[i];
                // A negative mSkillChainInputKey means the chain has no key, so it is skipped.
                if (sc != null && sc.IsValid && sc.mSkillChainInputKey >= 0 && mOwner.mSkillInput.AttackKeyDown(sc.mSkillChainInputKey))
                {
                    Direction dir = Direction.Null;
                    // With joystick control the direction stays Null; otherwise it comes from the
                    // key's attack direction.
                    if (!Global.ControlWithJoyStick)
                    {
                        dir = mOwner.mSkillInput.GetAttackDir(sc.mSkillChainInputKey);
                    }
                    InvokeSkillInput(sc, dir);
                }
            }
        }
    }
}

/*
 * Formulas for hero stats, experience requirements, fight points, skill damage and upgrade cost,
 * interrupt checks, and the gold/experience exchange rate, reached through a lazily created
 * singleton. GameBrain uses GetHeroExpNeed and GetSkillChainUpCost when levelling heroes and
 * skills. Most methods that take an object return 0 when it is null instead of throwing.
 */
using UnityEngine;

public class GameCalculate
{
    private static GameCalculate instance = null;
    public static GameCalculate Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameCalculate();
            }
            return instance;
        }
    }
    //计算hp、att、def、crit、tough
    public int GetHeroSelfHp(PartnerInfo pInfo)
    {
        if (pInfo == null)
        {
            return 0;
        }
        else
        {
            // Every stat grows linearly from its level-1 base: (Level - 1) * ratio + base. For
            // example, level 10 with ratio 12 and base 100 gives 208.
            return ((pInfo.Level - 1) * pInfo.HpRatio + pInfo.HpBase);
        }

    }
    /// <summary>
    /// Generic form of the same linear formula, for callers that already hold the level, ratio and
    /// base.
    /// </summary>
    public int GetHeroSelfValue(int level, int ratio, int baseValue)
    {
        return (level - 1) * ratio + baseValue;
    }
    public float GetHeroSelfValue(int level, float ratio, float baseValue)
    {
        return (level - 1) * ratio + baseValue;
    }
    public int GetHeroSelfAttack(PartnerInfo pInfo)
    {
        if (pInfo == null)
        {
            return 0;
        }
        else
        {
            return ((pInfo.Level - 1) * pInfo.AttRatio + pInfo.AttBase);
        }
    }

    public int GetHeroSelfDefense(PartnerInfo pInfo)
    {
        if (pInfo == null)
        {
            return 0;
        }
        else
        {
            return ((pInfo.Level - 1) * pInfo.DefRatio + pInfo.DefBase);
        }
    }

    public float GetHeroSelfCrit(PartnerInfo pInfo)
    {
        if (pInfo == null)
        {
            return 0;
        }
        else
        {
            return ((pInfo.Level - 1) * pInfo.CritRatio + pInfo.CritBase);
        }
    }

    public int GetHeroSelfTough(PartnerInfo pInfo)
    {
        if (pInfo == null)
        {
            return 0;
        }
        else
        {
            return (pInfo.Level - 1) * pInfo.ToughRatio + pInfo.ToughBase;
        }
    }
    //计算升级需要经验
    //exp=10*(等级+Div)*(45+5*等级)
    public int GetHeroExpNeed(int level)
    {
        int exp = 0;
        //Div 是宝塔数值
        int Div = 0;
        if (level >= 1 && level <= 10)
        {
            Div = 0;
        }
        else if (level >= 11 && level <= 20)
        {
            Div = 5;
        }
        else if (level >= 21 && level <= 30)
        {
            Div = 10;
        }
        else if (level >= 31 && level <= 40)
        {
            Div = 20;
        }
        else if (level >= 41 && level <= 50)
        {
            Div = 30;
        }
        else if (level >= 51 && level <= 60)
        {
            Div = 40;
        }
        // Div steps up every ten levels, and levels outside 1..60 use 0. Example: level 15 has Div
        // 5, giving 10 * 20 * 120 = 24000.
        exp = 10 * (level + Div) * (45 + 5 * level);
        return exp;
    }

    /// <summary>
    /// Same formula with the level read from pInfo; AddExp uses the int overload instead.
    /// </summary>
    public int GetHeroExpNeed(PartnerInfo pInfo)
    {
        if (pInfo == null)
        {
            return 0;
        }
        int exp = 0;
        //Div 是宝塔数值
        int Div = 0;
        if (pInfo.Level >= 1 && pInfo.Level <= 10)
        {
            Div = 0;
        }
        else if (pInfo.Level >= 11 && pInfo.Level <= 20)
        {
            Div = 5;
        }
        else if (pInfo.Level >= 21 && pInfo.Level <= 30)
        {
            Div = 10;
        }
        else if (pInfo.Level >= 31 && pInfo.Level <= 40)
        {
            Div = 20;
        }
        else if (pInfo.Level >= 41 && pInfo.Level <= 50)
        {
            Div = 30;
        }
        else if (pInfo.Level >= 51 && pInfo.Level <= 60)
        {
            Div = 40;
        }
        exp = 10 * (pInfo.Level + Div) * (45 + 5 * pInfo.Level);
        return exp;
    }

    public int GetHeroFightPoint(PartnerInfo pInfo)
    {
        if (pInfo == null)
        {
            return 0;
        }
        // Fight point is HpMax/5 + Attack + Defense/3 + 40 per total skill level, rounded. For
        // example, 1000 hp, 200 attack, 90 defense and skill total 5 give 200 + 200 + 30 + 200 =
        // 630.
        return Mathf.RoundToInt(pInfo.HpMax / 5f + pInfo.Attack + pInfo.Defense / 3f + pInfo.GetSkillLevelTotal() * 40);
    }
    //获取技能伤害特性
    public float GetSkillChainDamage(PartnerInfo pInfo, SkillChain sc)
    {
        float ret = 0;
        if (pInfo != null && sc != null)
        {
            //技能伤害值 = ((技能等级 - 1) * 成长系数 + 伤害系数) * 100
            ret = ((sc.mLevel - 1) * sc.mGrowUpFactor + sc.mDamageFactor) * 100;
        }
        return ret;
    }

    /// <summary>
    /// Same as GetSkillChainDamage, but evaluated at the given level instead of sc.mLevel.
    /// </summary>
    public float GetSkillChainDamageExt(PartnerInfo pInfo, SkillChain sc,int level)
    {
        float ret = 0;
        if (pInfo != null && sc != null)
        {
            //技能伤害值 = ((技能等级 - 1) * 成长系数 + 伤害系数) * 100
            ret = ((level - 1) * sc.mGrowUpFactor + sc.mDamageFactor) * 100;
        }
        return ret;
    }

    //技能升级需要的金钱
    public int GetSkillChainUpCost(SkillChain sc)
    {
        if (sc != null)
        {
            // Cost is mGoldFactor times the next level, rounded; with factor 50 at level 3, an
            // upgrade costs 200.
            return Mathf.RoundToInt(sc.mGoldFactor * (sc.mLevel + 1));
        }
        else
        {
            return 0;
        }
    }

    //战斗中使用技能造成的伤害
    public int GetSkillChainDamageInBattle(Role attacker, Role beAttacker, Skill skill)
    {
        if (skill == null)
        {
            return 0;
        }
        SkillChain sc = skill.GetBelongTo();
        // Example: level 3, growth 0.1 and factor 1.2 give 1.4, and times 100 attack that is 140.
        // With DPercent 1.5 and defense 50, the damage is 160.
        float baseAttack = ((sc.mLevel - 1) * sc.mGrowUpFactor + sc.mDamageFactor) * attacker.mRoleBattleAttr.Attack;
        float ret = baseAttack * skill.DPercent - beAttacker.mRoleBattleAttr.Defense;
        // Results below 1 are raised to 1, so every hit deals at least 1 damage.
        ret = Mathf.Clamp(ret, 1.0f, ret);
        return Mathf.RoundToInt(ret);
    }

    //计算是否可以将对方打断
    public bool GetSkillCanHitBreakState(Role attacker, Role beAttacker, Skill attackSkill, BattleHitResultType hitType)
    {
        // The defender's FSM state id is converted to RoleState to choose which rule applies.
        RoleState state = (RoleState)System.Enum.ToObject(typeof(RoleState), beAttacker.fsm.CurrentState.Id);
        bool canBreak = false;
        switch (state)
        {
            case RoleState.RoleStateStand:
            case RoleState.RoleStateWalk:
            case RoleState.RoleStateHurtBack:
            case RoleState.RoleStateHurtFly:
            case RoleState.RoleStateHurtLie:
                {
                    // Idle, walking and already-hurt targets are interrupted when the attacker's
                    // Tough times the skill's ToughRate, doubled on a crit, exceeds the target's
                    // Tough. For example, 50 * 1.2 = 60, doubled to 120 on a crit, beats 100.
                    float attackValue = attacker.mRoleBattleAttr.Tough * attackSkill.ToughRate;
                    if (hitType == BattleHitResultType.Crit)
                    {
                        attackValue *= 2.0f;
                    }
                    float defendValue = beAttacker.mRoleBattleAttr.Tough;
                    canBreak = attackValue > defendValue;
                }
                break;
            case RoleState.RoleStateAttack:
                {
                    float attackValue = attacker.mRoleBattleAttr.Tough * attackSkill.ToughRate;
                    if (hitType == BattleHitResultType.Crit)
                    {
                        attackValue *= 2.0f;
                    }
                    float defendValue = beAttacker.mRoleBattleAttr.Tough;
                    // An attacking target also multiplies its Tough by the ToughRate of its last
                    // skill, when it has one.
                    Skill defenseSkill = beAttacker.mSkillBattleMgr.mLastSkill;
                    if (defenseSkill != null)
                    {
                        defendValue *= defenseSkill.ToughRate;
                    }
                    canBreak = attackValue > defendValue;
                }
                break;
            case RoleState.RoleStateBorn:
            case RoleState.RoleStateSpurt:
            case RoleState.RoleStateBaPingSkill:
            case RoleState.RoleStateStandUp:
            case RoleState.RoleStateDie:
            case RoleState.RoleStateRevive:
                {
                    // These states can never be interrupted, while any state not listed always
                    // can.
                    canBreak = false;
                }
                break;
            default:
                canBreak = true;
                break;
        }
        return canBreak;
    }

    //通过经验计算金钱
    public int GetGoldNeedByExp(int exp)
    {
        // Ten experience per gold, rounded up: 25 experience needs 3 gold.
        return Mathf.CeilToInt(exp / 10.0f);
    }
    //通过金钱计算经验
    public int GetExpByGold(int gold)
    {
        // Inverse rate: each gold buys 10 experience.
        return Mathf.CeilToInt(gold * 10f);
    }
}

/*
 * Resolves one hit from a role or from a projectile against a target role. HitHandle and
 * HitHandleByShoot check their inputs, then CalcRoleHitResult rolls the hit type, works out the
 * damage and subtracts the target's HP at once. The caller then updates the combo count through
 * BattleMode. Depending on whether the target died, the hit missed or the hit breaks the target's
 * action, it runs the death sequence, only shows the damage number, or first starts a hurt-back or
 * hurt-fly state. PostDamageResult shows the floating number in every case, and one shared
 * instance is created on first access.
 */
using System;
using UnityEngine;

public class BattleDamage
{
    private static BattleDamage instance;

    public BattleDamage()
    {
    }

    public static BattleDamage Instance
    {
        get
        {
            if (BattleDamage.instance == null)
            {
                BattleDamage.instance = new BattleDamage();
            }
            return BattleDamage.instance;
        }
    }

    /// <summary>
    /// Tells the target it was hit, then shows the floating combat text, but only when the current
    /// game mode is a BattleMode.
    /// </summary>
    private void PostDamageResult(Role attacker, Role beAttacker, Skill skill, BattleHitResult result)
    {
        if (beAttacker != null)
        {
            beAttacker.OnBeHit(attacker, skill);
        }
        BattleMode battleMode = GameSystem.Instance.mClient.mCurrentGameMode as BattleMode;
        if (battleMode != null)
        {
            ActionType type = ActionType.ReduceHp;
            // The cast truncates toward zero, so 37.8 damage shows as "37", and a normal hit then
            // reads "-37". A miss replaces the text entirely, so no number is shown for it.
            string text = ((int)result.mDamage).ToString();
            if (result.mHitType == BattleHitResultType.Normal)
            {
                type = ActionType.ReduceHp;
                text = "-" + text;
            }
            else if (result.mHitType == BattleHitResultType.Miss)
            {
                type = ActionType.Shanbi;
                text = Global.MissFlag;
            }
            else if (result.mHitType == BattleHitResultType.Crit)
            {
                type = ActionType.CritHp;
                text = Global.CritFlag + text;
            }
            bool isPartner = false;
            if (beAttacker is Partner)
            {
                isPartner = true;
            }
            // The text appears at the target's HUD point. isPartner lets the UI treat numbers over
            // the player's own side differently from numbers over enemies.
            battleMode.mUIBattle.ShowDamageNumber(text, type, beAttacker.mRoleControl.mHudPoint.position, isPartner);
        }
    }

    private void CalcDamage(Role attacker, Role beAttacker, Skill skill, ref BattleHitResult result)
    {
        // The base damage comes from the skill chain calculation for this attacker, target and
        // skill. A crit only scales that value, so a base of 100 becomes 100 times
        // Global.CritDamageRatio.
        float hurtHp = GameCalculate.Instance.GetSkillChainDamageInBattle(attacker, beAttacker, skill);
        if (result.mHitType == BattleHitResultType.Crit)
        {
            hurtHp *= Global.CritDamageRatio;
        }
        result.mDamage = hurtHp;
        // The break decision is made after the crit scaling and is given the hit type, so a crit
        // can break where a normal hit would not. Callers start a hurt reaction only when this is
        // true.
        result.mHitBreak = GameCalculate.Instance.GetSkillCanHitBreakState(attacker, beAttacker, skill, result.mHitType);
    }

    private BattleHitResultType CalcRoleHitResultType(Role attacker, Role beAttacker)
    {
        float hitRate = 1f;
        // The crit chance is the attacker's Crit attribute with negatives clamped to zero. A Crit
        // of 0.25 crits on about a quarter of the rolls, and any value of 1 or more always crits.
        float critRate = Mathf.Max(0f, attacker.mRoleBattleAttr.Crit);
        float value;
        // Random.value lies in 0..1 inclusive, so with hitRate at 1 no roll exceeds it, and this
        // method yields only Crit or Normal.
        value = UnityEngine.Random.value;
        if (value > hitRate)
        {
            return BattleHitResultType.Miss;
        }
        // A second, independent roll decides the crit, so the miss chance and the crit chance do
        // not share one range.
        value = UnityEngine.Random.value;
        if (value <= critRate)
        {
            return BattleHitResultType.Crit;
        }
        return BattleHitResultType.Normal;
    }

    /// <summary>
    /// For anything that is not a Partner, empties the AI action queue after a hurt state is
    /// started, so actions queued before the hit are dropped.
    /// </summary>
    public void MonsterAiControl(Role role)
    {
        if (!(role is Partner))
        {
            AIControl aiControl = role.mRoleGO.GetComponent<AIControl>();
            aiControl.mAIActionQueue.ClearAction();
        }
    }

    /// <summary>
    /// Returns false, with a fresh empty result, when either role is missing, the target is already
    /// dead or the target is in a can't-be-hit state. Otherwise it returns true, including for a
    /// miss, so callers still notify and show the miss text.
    /// </summary>
    private bool CalcRoleHitResult(Role attacker, Role beAttacker, Skill skill, out BattleHitResult result)
    {
        result = new BattleHitResult();
        if (attacker == null || beAttacker == null || beAttacker.IsDead)
        {
            return false;
        }
        if (beAttacker.IsInCantBeHitState())
        {
            return false;
        }
        result.mHitType = CalcRoleHitResultType(attacker, beAttacker);
        if (result.mHitType != BattleHitResultType.Miss)
        {
            CalcDamage(attacker, beAttacker, skill, ref result);
            // The HP change is applied here, before the caller checks IsDead, so a killing blow is
            // seen as a death immediately. Damage is truncated and negated, so 37.8 takes 37 HP.
            GameBrain.Instance.ChangeHpInBattle(beAttacker, -(int)result.mDamage);
        }
        return true;
    }

    /// <summary>
    /// Handles a projectile hit. The projectile's owner counts as the attacker, and the push
    /// follows the projectile's flight direction. Returns false on a null argument, an unhittable
    /// target or no running BattleMode, and true once the hit has been handled.
    /// </summary>
    public bool HitHandleByShoot(ShootObj shootObj, Role beAttacker, Skill skill, HitBoxConfig config)
    {
        if (shootObj == null || beAttacker == null || skill == null || config == null)
        {
            return false;
        }
        BattleHitResult result;
        if (!CalcRoleHitResult(shootObj.mOwner, beAttacker, skill, out result))
        {
            return false;
        }
        BattleMode battleMode = GameSystem.Instance.mClient.mCurrentGameMode as BattleMode;
        if (battleMode == null)
        {
            return false;
        }
        // Updates the combo count before any result is shown, for hits, misses and kills alike.
        battleMode.HitNotify(shootObj.mOwner, beAttacker);
        if (beAttacker.IsDead)
        {
            // In the kill sequence the number is shown first, then the death is processed, the
            // role switches to the die state and the kill is credited to the projectile's owner.
            PostDamageResult(shootObj.mOwner, beAttacker, skill, result);
            beAttacker.OnDead();
            beAttacker.fsm.ChangeSingleState(new RoleStateDie(beAttacker.fsm));
            GameBrain.Instance.KilledTarget(shootObj.mOwner, beAttacker, true);
            return true;
        }
        if (result.mHitType == BattleHitResultType.Miss)
        {
            PostDamageResult(shootObj.mOwner, beAttacker, skill, result);
        }
        else
        {
            // When the hit does not break the target's action, only the number is shown and the
            // target keeps its current state.
            if (!result.mHitBreak)
            {
                PostDamageResult(shootObj.mOwner, beAttacker, skill, result);
                return true;
            }
            Direction pushDir = Direction.Null;
            Direction faceDir = Direction.Null;
            // pushDir is the push direction. The target turns to face the opposite way, back toward
            // where the shot came from.
            if (shootObj.mDir == Direction.Right)
            {
                pushDir = Direction.Right;
                faceDir = Direction.Left;
            }
            else
            {
                // Any flight direction other than Right, Null included, pushes the target left.
                pushDir = Direction.Left;
                faceDir = Direction.Right;
            }
            // When HitEType is 0, the target neither turns, lags nor changes state; only the
            // damage number is shown.
            if (skill.HitEType != 0)
            {
                beAttacker.MakeADirection(faceDir);
                // SetHitLag ignores zero or negative times, so a config without lag time adds no
                // freeze.
                beAttacker.mBattleHitLag.SetHitLag(config.mHitLagTime);
                // An exact zero vertical speed means a ground push-back. A target already in a
                // hit-fly state gets a new hurt-fly instead, with the config's speeds.
                if (config.mYSpeed == 0f)
                {
                    if (!beAttacker.IsInBeHitFly())
                    {
                        RoleHurtBackEnterData enterData = new RoleHurtBackEnterData(pushDir, config.mZSpeed, true);
                        beAttacker.fsm.ChangeSingleState(new RoleStateHurtBack(enterData, beAttacker.fsm));
                        MonsterAiControl(beAttacker);
                    }
                    else
                    {
                        RoleHurtFlyEnterData enterData2 = new RoleHurtFlyEnterData(config.mZSpeed, config.mYSpeed, pushDir, 0.5f);
                        beAttacker.fsm.ChangeSingleState(new RoleStateHurtFly(enterData2, beAttacker.fsm));
                        MonsterAiControl(beAttacker);
                    }
                }
                else
                {
                    RoleHurtFlyEnterData enterData2 = new RoleHurtFlyEnterData(config.mZSpeed, config.mYSpeed, pushDir, 0.5f);
                    beAttacker.fsm.ChangeSingleState(new RoleStateHurtFly(enterData2, beAttacker.fsm));
                    MonsterAiControl(beAttacker);
                }
            }
            PostDamageResult(shootObj.mOwner, beAttacker, skill, result);
        }
        return true;
    }

    /// <summary>
    /// Handles a direct hit between two roles. Besides the null checks, it refuses pairs in the
    /// same camp and any role in the Null camp. The death, miss and no-break paths match
    /// HitHandleByShoot. The push direction comes from relative z positions or the attacker's
    /// facing, and the reaction starts through a state queue.
    /// </summary>
    public bool HitHandle(Role attacker, Role beAttacker, Skill skill, HitBoxConfig config)
    {
        if (attacker == null || beAttacker == null || skill == null)
        {
            return false;
        }
        if (attacker.Camp == beAttacker.Camp || attacker.Camp == RoleCamp.Null || beAttacker.Camp == RoleCamp.Null)
        {
            return false;
        }
        BattleHitResult result;
        if (!CalcRoleHitResult(attacker, beAttacker, skill, out result))
        {
            return false;
        }
        BattleMode battleMode = GameSystem.Instance.mClient.mCurrentGameMode as BattleMode;
        if (battleMode == null)
        {
            return false;
        }
        battleMode.HitNotify(attacker, beAttacker);
        if (beAttacker.IsDead)
        {
            PostDamageResult(attacker, beAttacker, skill, result);
            beAttacker.OnDead();
            beAttacker.fsm.ChangeSingleState(new RoleStateDie(beAttacker.fsm));
            GameBrain.Instance.KilledTarget(attacker, beAttacker, true);
            return true;
        }
        if (result.mHitType == BattleHitResultType.Miss)
        {
            PostDamageResult(attacker, beAttacker, skill, result);
        }
        else
        {
            if (!result.mHitBreak)
            {
                PostDamageResult(attacker, beAttacker, skill, result);
                return true;
            }
            Direction pushDir = Direction.Null;
            Direction faceDir = Direction.Null;
            float targetZ = beAttacker.mRoleGO.transform.position.z;
            float attackerZ = attacker.mRoleGO.transform.position.z;
            // Example: an attacker at z 3 and a target at z 5 push the target right, and the
            // target turns left toward the attacker. Equal z values also count as pushing right.
            if (targetZ >= attackerZ)
            {
                pushDir = Direction.Right;
                faceDir = Direction.Left;
            }
            else
            {
                pushDir = Direction.Left;
                faceDir = Direction.Right;
            }
            // When HitDir is 0, the push follows the attacker's facing instead of the positions.
            // With a non-negative mZSpeed the target faces opposite the attacker; with a negative
            // one it faces the same way.
            if (skill.HitDir == 0)
            {
                pushDir = attacker.mRoleGO.GetComponent<RoleControl>().CurDir;
                if (attacker.mRoleGO.GetComponent<RoleControl>().CurDir == Direction.Right)
                {
                    if (config.mZSpeed >= 0f)
                    {
                        faceDir = Direction.Left;
                    }
                    else
                    {
                        faceDir = Direction.Right;
                    }
                }
                else if (config.mZSpeed >= 0f)
                {
                    faceDir = Direction.Right;
                }
                else
                {
                    faceDir = Direction.Left;
                }
            }
            // Unlike the projectile path, the target always turns here, whatever the skill's
            // HitEType, and no hit lag is set.
            beAttacker.MakeADirection(faceDir);
            // Mathf.Approximately treats a vertical speed within float tolerance of zero as a
            // ground push-back.
            if (Mathf.Approximately(config.mYSpeed, 0f))
            {
                if (!beAttacker.IsInBeHitFly())
                {
                    // The reaction runs as a one-state queue started on the target's state
                    // machine, instead of a single state change.
                    FSMStateQueue<Role> fSMStateQueue = new FSMStateQueue<Role>();
                    fSMStateQueue.AddState(new RoleStateHurtBack(new RoleHurtBackEnterData(pushDir, config.mZSpeed, true), beAttacker.fsm));
                    beAttacker.fsm.StartQueue(fSMStateQueue);
                    MonsterAiControl(beAttacker);
                }
                else
                {
                    FSMStateQueue<Role> fSMStateQueue = new FSMStateQueue<Role>();
                    fSMStateQueue.AddState(new RoleStateHurtFly(new RoleHurtFlyEnterData(config.mZSpeed, config.mYSpeed, pushDir, 0.5f), beAttacker.fsm));
                    if (beAttacker.IsDead)
                    {
                        fSMStateQueue.AddState(new RoleStateDie(beAttacker.fsm));
                    }
                    beAttacker.fsm.StartQueue(fSMStateQueue);
                    MonsterAiControl(beAttacker);
                }
            }
            else
            {
                FSMStateQueue<Role> fSMStateQueue = new FSMStateQueue<Role>();
                fSMStateQueue.AddState(new RoleStateHurtFly(new RoleHurtFlyEnterData(config.mZSpeed, config.mYSpeed, pushDir, 0.5f), beAttacker.fsm));
                if (beAttacker.IsDead)
                {
                    fSMStateQueue.AddState(new RoleStateDie(beAttacker.fsm));
                }
                beAttacker.fsm.StartQueue(fSMStateQueue);
                MonsterAiControl(beAttacker);
            }
            PostDamageResult(attacker, beAttacker, skill, result);
        }
        return true;
    }
}

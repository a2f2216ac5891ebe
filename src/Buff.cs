/*
 * A timed effect on a role, filled from the buff data row for its id. While it runs, it can turn
 * on Wudi, NoCD and stat-up effects on the owning role. Init links it to its BuffManager and
 * starts it; Update counts its time down; Release turns off whatever Start turned on. Expiry only
 * raises a flag, and the manager acts on that flag.
 */
using UnityEngine;

public class Buff
{
    public BuffManager mOwner { get; private set; }
    public int mBuffId { get; private set; }

    public int mMaxOverlap { get; private set; }
    public int mOverlap { get; private set; }
    public float mTimeOutMax { get; private set; }
    public float mTimeLeft { get; private set; }
    /// <summary>
    /// Set once the time runs out. BuffManager then releases the buff and removes it.
    /// </summary>
    public bool mRemoveSelfInLogic { get; private set; }

    public string mIcon { get; private set; }
    public bool mWudi { get; private set; }
    public bool mNoCD { get; private set; }
    public float mAddAttrPer { get; private set; }
    public float mAddAttackPer { get; private set; }
    public float mAddDefensePer { get; private set; }
    public string mEffectName { get; private set; }
    public BuffType mBuffType { get; private set; }
    
    private bool mRunning;

    /// <summary>
    /// When there is no data row, every value stays at its default. The time left is then 0, so the
    /// first Update flags the buff for removal.
    /// </summary>
    public Buff(int id)
    {
        mRemoveSelfInLogic = false;
        mBuffId = id;
        DataBuff data = DataCache.GetBuffById(mBuffId);
        if (data != null)
        {
            mTimeOutMax = data.cd;
            mTimeLeft = data.cd;
            mIcon = data.icon;
            mWudi = data.wudi;
            mNoCD = data.noCd;
            mAddAttrPer = data.addAttr;
            mAddAttackPer = data.addAttack;
            mAddDefensePer = data.addDefense;
            mEffectName = data.effect;
            mBuffType = (BuffType)data.buffType;
        }
    }
    
    /// <summary>
    /// Must come before Start, because Start reaches the role through this owner.
    /// </summary>
    public void Init(BuffManager owner)
    {
        mOwner = owner;
        Start();
    }

    /// <summary>
    /// Each effect turned on here has a matching off call in Release. A NoCD buff also updates the
    /// skill display, but only for the currently controlled partner.
    /// </summary>
    public void Start()
    {
        mRunning = true;
        if (mWudi)
        {
            mOwner.mOwner.SetWudiByBuff(true, mEffectName);
        }
        if (mNoCD)
        {
            mOwner.mOwner.SetNoCDByBuff(true, mEffectName);
            if (RoleUtility.IsCurControlPartner(mOwner.mOwner))
            {
                BattleMode battleMode = ToolUtility.GetBattleMode();
                if (battleMode != null)
                {
                    battleMode.SkillEffectWithNocd(true);
                }
            }
        }
        if (mAddAttrPer > 0)
        {
            mOwner.mOwner.SetAttrUpBuffEffect(true, mEffectName);
        }
    }

    /// <summary>
    /// Raises the stack count by one, capped at mMaxOverlap.
    /// </summary>
    public void BuffOverlap(int time = 1)
    {
        mOverlap++;
        mOverlap = Mathf.Min(mOverlap, mMaxOverlap);
    }

    public void Update(float timeDelta)
    {
        if (!mRunning)
        {
            return;
        }
        mTimeLeft -= timeDelta;
        if (mTimeLeft <= 0)
        {
            mRemoveSelfInLogic = true;
        }
    }

    /// <summary>
    /// Undoes the effects of Start by the same checks. It must run before the buff is dropped, or
    /// the role keeps its effects.
    /// </summary>
    public void Release()
    {
        if (mWudi)
        {
            mOwner.mOwner.SetWudiByBuff(false, mEffectName);
        }
        if (mNoCD)
        {
            mOwner.mOwner.SetNoCDByBuff(false, mEffectName);
            if (RoleUtility.IsCurControlPartner(mOwner.mOwner))
            {
                BattleMode battleMode = ToolUtility.GetBattleMode();
                if (battleMode != null)
                {
                    battleMode.SkillEffectWithNocd(false);
                }
            }
        }
        if (mAddAttrPer > 0f)
        {
            mOwner.mOwner.SetAttrUpBuffEffect(false, mEffectName);
        }
    } 
}

/*
 * Keeps at most one buff per BuffType for a role. It rebuilds the role's buff percentages from all
 * active buffs whenever the set changes. AddBuff puts a buff in its type's slot, releasing any
 * buff already there. Update ticks the buffs and removes expired ones. Every change ends in
 * BuffChanged, which recomputes the stats and notifies the battle mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuffManager
{
    public Role mOwner { get; private set; }
    
    private List<Buff> mBuffList = new List<Buff>();

    public BuffManager(Role owner)
    {
        mOwner = owner;
    }

    public void Init()
    {

    }

    /// <summary>
    /// Rebuilds the totals from scratch instead of adjusting them. mAddAttrPer raises all five
    /// stats, and attack and defense also add their own bonus. A buff with attr 0.1 and another
    /// with attack 0.2 give HpMaxPer 0.1 and AttackPer 0.3.
    /// </summary>
    private void BuffChanged()
    {
        mOwner.mRoleBuffAttr.Reset();
        foreach(Buff buff in mBuffList)
        {            
            // Only buffs that have been linked by Init count.
            if (buff.mOwner != null)
            {
                mOwner.mRoleBuffAttr.HpMaxPer += buff.mAddAttrPer;            
                mOwner.mRoleBuffAttr.AttackPer += (buff.mAddAttrPer + buff.mAddAttackPer);
                mOwner.mRoleBuffAttr.DefensePer += (buff.mAddAttrPer + buff.mAddDefensePer);
                mOwner.mRoleBuffAttr.CritPer += buff.mAddAttrPer;
                mOwner.mRoleBuffAttr.ToughPer += buff.mAddAttrPer;
            }
        }
        mOwner.mRoleBattleAttr.UpdateBattleAttr();
        BattleMode battleMode = ToolUtility.GetBattleMode();
        if (battleMode != null)
        {                  
            battleMode.RoleHpChange(mOwner);
            battleMode.BuffChange(mOwner);
        }
    }

    /// <summary>
    /// Returns null for an index past the end.
    /// </summary>
    public Buff GetBuffByIndex(int index)
    {
        if(index < mBuffList.Count)
        {
            return mBuffList[index];
        }        
        return null;
    }
    
    /// <summary>
    /// Each buff is released before the list is cleared, so its effects on the role are turned off.
    /// </summary>
    public void CleanAllBuff()
    {        
        foreach(Buff buff in mBuffList)
        {
            buff.Release();
        }
        mBuffList.Clear();
        BuffChanged();
    }
    
    /// <summary>
    /// True when any active buff has the same type as data. A null data gives false.
    /// </summary>
    public bool CheckHasSameTypeBuff(DataBuff data)
    {
        if (data == null)
        {
            return false;
        }
        foreach (Buff buff in mBuffList)
        {
            if ((int)(buff.mBuffType) == data.buffType)
            {
                return true;
            }
        }

        return false;
    }

    public void AddBuff(Buff buff)
    {        
        bool find = false;
        for(int i = 0; i < mBuffList.Count; ++i)
        {
            if(mBuffList[i].mBuffType == buff.mBuffType)
            {
                // A new buff of an existing type takes that type's slot in place, so the list
                // order stays stable. The old one is released first.
                mBuffList[i].Release();
                mBuffList[i] = buff;
                find = true;
                break;
            }
        }
        if(!find)
        {
            mBuffList.Add(buff);
        }
        
        // Init runs after the buff takes its slot, so Start acts on the role before the stats are
        // rebuilt.
        buff.Init(this);

        BuffChanged();
    }

    /// <summary>
    /// Expired buffs are gathered first and removed after the loop, because the list cannot change
    /// while it is being enumerated. A buff flagged in one call is removed on the next call.
    /// </summary>
    public void Update(float timeDelta)
    {
        if (mBuffList != null)
        {
            List<Buff> expiredBuffs = new List<Buff>();
            foreach (Buff buff in mBuffList)
            {
                if (buff.mRemoveSelfInLogic)
                {
                    expiredBuffs.Add(buff);
                }
                else
                {
                    buff.Update(timeDelta);
                }
            }
            if (expiredBuffs.Count > 0)
            {
                foreach (Buff buff in expiredBuffs)
                {
                    buff.Release();
                    mBuffList.Remove(buff);
                }
                expiredBuffs.Clear();
                BuffChanged();
            }
        }
    }
}

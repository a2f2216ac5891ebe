/*
 * Gathers per-battle totals of gold, diamonds, experience and merged item stacks. It also tracks a
 * combo count that drops back to 0 after mContinueTime seconds without a new positive value. Every
 * combo change is reported to the owning BattleMode through CombeChange.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleStatistic
{
    private int mCombeTotal;
    /// <summary>
    /// Seconds left before the combo resets. A value of 0 means no countdown is running.
    /// </summary>
    private float mTimeOut;
    private int mGoldGain;
    private int mDiamondGain;
    private int mExpGain;
    private List<Item> mItemsGain = new List<Item>();

    public BattleStatistic(BattleMode mode)
    {
        mOwner = mode;
        Init();
    }

    public BattleMode mOwner { get; private set; }
    /// <summary>
    /// With the default 4 s, a combo of 3 left untouched for 4 s is set back to 0.
    /// </summary>
    public float mContinueTime = 4.0f;

    public void Init()
    {
        mCombeTotal = 0;
        mTimeOut = 0;
        mGoldGain = 0;
        mDiamondGain = 0;
        mExpGain = 0;
        mItemsGain.Clear();
    }

    /// <summary>
    /// When the countdown reaches 0, the reset goes through the Combe setter so the owner is
    /// notified.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (mTimeOut > 0)
        {
            mTimeOut -= deltaTime;
            if (mTimeOut <= 0)
            {
                mTimeOut = 0;
                this.Combe = 0;
            }
        }
    }

    public void GoldGain(int num)
    {
        mGoldGain += num;
    }

    public int GetGoldGain()
    {
        return mGoldGain;
    }

    public void DiamondGain(int num)
    {
        mDiamondGain += num;
    }

    public int GetDiamondGain()
    {
        return mDiamondGain;
    }

    public void ExpGain(int num)
    {
        mExpGain += num;
    }

    public int GetExpGain()
    {
        return mExpGain;
    }

    /// <summary>
    /// Items with the same EditId are merged into one stack by adding the new Number. An item with
    /// a new EditId is added to the list as given.
    /// </summary>
    public void ItemsGain(List<Item> items)
    {
        for (int i = 0; i < items.Count; ++i)
        {
            bool find = false;
            foreach(Item gitem in mItemsGain)
            {
                if(gitem.EditId == items[i].EditId)
                {
                    gitem.Add(items[i].Number, true);
                    find = true;
                    break;
                }
            }
            if(!find)
            {
                mItemsGain.Add(items[i]);
            }
        }
    }

    public List<Item> GetItemsGain()
    {
        return mItemsGain;
    }

    public int Combe 
    {
        get
        {
            return mCombeTotal;
        }
        set 
        {
            // Any positive value restarts the countdown. Setting 0 leaves the timer as it is, and
            // the owner is notified either way.
            mCombeTotal = value;
            if (mCombeTotal > 0)
            {
                mTimeOut = mContinueTime;
            }
            if (mOwner != null)
            {
                mOwner.CombeChange(mCombeTotal);
            }
        }
    }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Monster brain. Every thinkInterval it targets the nearest living hero and walks toward it until
/// the hero is within range. Once attackCD has passed it queues one ready skill chain, picked with
/// the weights rate1-5, and plays that chain out stage by stage.
/// </summary>
public class AIControl : MonoBehaviour
{
    public class AIActionQueue : Queue<SkillChain>
    {
        public void ClearAction()
        {
            Clear();
        }
    }

    public AIActionQueue mAIActionQueue = new AIActionQueue();
    private Role mOwner;
    private DataMonster mData;
    private bool mAIStart;
    private float mThinkTime;

    public void AIInit()
    {
        mOwner = GetComponent<RoleControl>().mOwner;
        mData = DataCache.GetMonsterById(mOwner.EId);
        mAIActionQueue.ClearAction();
        mThinkTime = 0;
    }

    public void SetAIStart(bool start)
    {
        mAIStart = start;
        mAIActionQueue.ClearAction();
    }

    void Update()
    {
        if (!mAIStart)
        {
            return;
        }

        Role target = mOwner.mTargetMgr.GetTargetDefault();
        if (target != null && mOwner.IsInWalkState() && InRange(target))
        {
            mOwner.StopMove();
        }
        if (mAIActionQueue.Count > 0 && mOwner.CanCastSkill)
        {
            CastNext(target);
        }

        mThinkTime -= Time.deltaTime;
        if (mThinkTime <= 0)
        {
            mThinkTime = mData.thinkInterval;
            Think();
        }
    }

    private void Think()
    {
        mOwner.mTargetMgr.SetTarget(GetNearestHero());
        Role target = mOwner.mTargetMgr.GetTargetDefault();
        if (target == null)
        {
            mOwner.StopMove();
            return;
        }
        if (!InRange(target))
        {
            mOwner.CommandMoveTo(target.GetPositionZ());
            return;
        }

        mOwner.SetPreDir(GetDirTo(target));
        if (mAIActionQueue.Count == 0 && Time.time - mOwner.attackTimeRecord >= mData.attackCD)
        {
            SkillChain sc = PickSkillChain();
            if (sc != null)
            {
                mAIActionQueue.Enqueue(sc);
                mOwner.attackTimeRecord = Time.time;
            }
        }
    }

    /// <summary>
    /// Inputs the next stage of the queued chain. The chain leaves the queue after its last stage,
    /// or when it can no longer start because it was broken off and is cooling down.
    /// </summary>
    private void CastNext(Role target)
    {
        SkillChain sc = mAIActionQueue.Peek();
        string reason;
        bool ready = mOwner.mSkillBattleMgr.CanStartSkill(sc, out reason);
        if (ready)
        {
            mOwner.mSkillBattleMgr.InvokeSkillInput(sc, target != null ? GetDirTo(target) : Direction.Null);
        }
        if (!ready || sc.IsLastSkillOfChain)
        {
            mAIActionQueue.Dequeue();
        }
    }

    /// <summary>
    /// rateN weighs the chain configured as skillN. Keeping each ready chain with chance
    /// rate / (sum of rates so far) picks every chain with chance rate / total.
    /// </summary>
    private SkillChain PickSkillChain()
    {
        float[] rates = { mData.rate1, mData.rate2, mData.rate3, mData.rate4, mData.rate5 };
        SkillChain pick = null;
        float total = 0;
        foreach (SkillChain sc in mOwner.mSkillBattleMgr.GetOutSkillChains())
        {
            float rate = rates[sc.mSkillChainInputKey];
            string reason;
            if (rate > 0 && mOwner.mSkillBattleMgr.CanStartSkill(sc, out reason))
            {
                total += rate;
                if (Random.value * total < rate)
                {
                    pick = sc;
                }
            }
        }
        return pick;
    }

    private Role GetNearestHero()
    {
        Role nearest = null;
        foreach (Partner partner in GameSystem.Instance.mClient.mRoleManager.mPartners)
        {
            if (!partner.IsDead && (nearest == null || GetDistance(partner) < GetDistance(nearest)))
            {
                nearest = partner;
            }
        }
        return nearest;
    }

    private float GetDistance(Role target)
    {
        return Mathf.Abs(target.GetPositionZ() - mOwner.GetPositionZ());
    }

    private bool InRange(Role target)
    {
        return GetDistance(target) <= mOwner.mDangerousRange;
    }

    private Direction GetDirTo(Role target)
    {
        return target.GetPositionZ() > mOwner.GetPositionZ() ? Direction.Right : Direction.Left;
    }
}

/*
 * Models one skill chain: up to six skills from a DataSkillChain record, cast in order by
 * successive inputs and gated by a cooldown. A chain is built either by the data constructor or,
 * after JSON restores only Id and mLevel, by InitById. InitSkillChain then binds it to a
 * SkillBattleMgr and resets progress; this must happen before any input, because casting goes
 * through that owner. mCurStage holds the last skill cast, with -1 meaning the chain starts over.
 * Input advances it, Update counts the cooldown down and breaks the chain when a link window
 * expires, and finishing the last skill starts the cooldown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

#pragma warning disable 0472

/// <summary>
/// 技能链
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class SkillChain
{
    /// <summary>
    /// Set only by InitSkillChain; casting and force-ending go through it.
    /// </summary>
    private SkillBattleMgr mOwner;

	[JsonProperty]
	public int Id;

    [JsonProperty]
    public int mLevel;

	public string mIcon;
	public string mName;
	public List<Skill> mSkills = new List<Skill>();	
	public float mDamageFactor;                  //伤害系数
	public float mGrowUpFactor;                  //成长系数
	public float mGoldFactor;                    //金币系数 对应技能链解锁所需要的金币
    public bool mNormalAttack;                   //是否普通攻击技能链
    public bool mIngoreNocd;                     //是否不受无cd影响.Like列王技能链,then plzz的大招
    public bool mUnLocked;                       //是否解锁
    public List<bool> mSkillsAuto = new List<bool>();		//每个技能是否可以自动通过点击或滑动方向键触发.技能链里面若有一个技能不自动,触发技能链就是要额外滑一次或点击一次
    public int mSkillChainInputKey;              //对应WSAD_J组合键 1~6.主角多一个必杀键
    private PartnerInfo mPInfo;

	private float mCdTimeDefault;                //技能链cd总时间
	
	private int mCurStage;						//当前是技能链的第几个技能
	/// <summary>
	/// Stays 0 until a chain finishes, and intermediate casts set it back to 0.
	/// </summary>
	private float mCdTimeTotal = 0;				//当前技能链cd怎么计算总时间
	private float mTimeLeft = 0;                //还有多少cd时间
	private float mTimeEllaps = 0;				//从上次技能释放完成到现在已经过去多长时间
	
	/// <summary>
	/// Parameterless constructor through which Json.NET can create the object before filling Id and
	/// mLevel; InitById must then rebuild everything else.
	/// </summary>
	public SkillChain(){}

    //pInfo 表示是不是伙伴的技能链
    public SkillChain(DataSkillChain data, int index, PartnerInfo pInfo=null)
	{
        // A non-null pInfo marks a partner chain, which CheckUnlocked uses to gate slot 5.
        mPInfo = pInfo;
        mSkillChainInputKey = index;
		if( data != null )
		{
			Id = data.ID;
			mCdTimeDefault = (float)data.cd;
			mIcon = data.icon;
			mName = data.name;
            mNormalAttack = data.normalAttack;
            mLevel = data.level;
			mDamageFactor = data.skillAtk;
			mGrowUpFactor = data.levelAtk;
            mGoldFactor = (float)data.needGold;
            mIngoreNocd = data.ingoreNoCD;
            CheckUnlocked();

			List<int> ids = new List<int>();
			ids.Add(data.skill01);
			ids.Add(data.skill02);
			ids.Add(data.skill03);
			ids.Add(data.skill04);
			ids.Add(data.skill05);
			ids.Add(data.skill06);
			
			// Ids with no DataSkill are skipped, so mSkills may hold fewer than six skills.
			foreach( int id in ids )
			{
				DataSkill dSkill = DataCache.GetSkillById(id);
				if( dSkill != null )
				{
					Skill skill = new Skill(dSkill, this);
					mSkills.Add(skill);
				}
			}

            CheckUnlocked();

			// mSkillsAuto always gets six entries, in slot order.
			mSkillsAuto.Add(data.skillAuto1);
			mSkillsAuto.Add(data.skillAuto2);
			mSkillsAuto.Add(data.skillAuto3);
			mSkillsAuto.Add(data.skillAuto4);
			mSkillsAuto.Add(data.skillAuto5);
			mSkillsAuto.Add(data.skillAuto6);
		}
	}

    /// <summary>
    /// Restores a deserialized chain from its Id, and mLevel keeps its deserialized value. Skills
    /// and flags are rebuilt, so a repeat call, as after awakening, holds each once.
    /// </summary>
    public void InitById(int index, PartnerInfo pInfo=null)
    {
        mPInfo = pInfo;
        mSkillChainInputKey = index;
        DataSkillChain data = DataCache.GetSkillChainById(Id);
        if (data != null)
        {
            // Both lists are cleared first, so calling this again does not add duplicate skills.
            mSkills.Clear();
            mSkillsAuto.Clear();
            mCdTimeDefault = (float)data.cd;
            mIcon = data.icon;
            mName = data.name;
            mNormalAttack = data.normalAttack;
            mDamageFactor = data.skillAtk;
            mGrowUpFactor = data.levelAtk;
            mGoldFactor = (float)data.needGold;
            mIngoreNocd = data.ingoreNoCD;
            CheckUnlocked();

            List<int> ids = new List<int>();
            ids.Add(data.skill01);
            ids.Add(data.skill02);
            ids.Add(data.skill03);
            ids.Add(data.skill04);
            ids.Add(data.skill05);
            ids.Add(data.skill06);

            foreach (int id in ids)
            {
                DataSkill dSkill = DataCache.GetSkillById(id);
                if (dSkill != null)
                {
                    Skill skill = new Skill(dSkill, this);
                    mSkills.Add(skill);
                }
            }

            mSkillsAuto.Add(data.skillAuto1);
            mSkillsAuto.Add(data.skillAuto2);
            mSkillsAuto.Add(data.skillAuto3);
            mSkillsAuto.Add(data.skillAuto4);
            mSkillsAuto.Add(data.skillAuto5);
            mSkillsAuto.Add(data.skillAuto6);
        }
        
    }

    private void CheckUnlocked()
    {
        if (mPInfo != null)
        {
            // Example: a partner chain at key 5 stays locked until the partner's JueXing is true;
            // keys below and above 5 are unlocked.
            if (mSkillChainInputKey < 5)
            {
                mUnLocked = true;
            }
            else if (mSkillChainInputKey == 5)
            {
                mUnLocked = mPInfo.JueXing;
            }
            else
            {
                mUnLocked = true;
            }
        }
        else
            mUnLocked = true;
    }

	public void InitSkillChain(SkillBattleMgr owner)
	{
		mOwner = owner;
        // -1 makes the next input start from the first skill.
        mCurStage = -1;
        // A zero cooldown left means the chain is usable at once.
        mTimeLeft = 0;                   //目前还没加进去,还没进入cd状态,显示正常技能图标
        mTimeEllaps = 0;
	}

    public void UpdateSkillDamage()
    {
       
    }

	/// <summary>
	/// 返回输入消息
	/// 1. 技能链是否连接成功
	/// 2. 是否有技能要输入
	/// </summary>
	public bool InputTrigger(Direction dir = Direction.Null)
	{
		return OnSkillInputSucc(dir);
	}

	/// <summary>
	/// 技能链上的技能是否能触发
	/// 1. 在技能链上的技能触发要连接得上,或者是技能链上的第一个技能
	/// 2. 技能是处于no cd状态或者cd时间到了
	/// </summary>
	private bool OnSkillInputSucc(Direction attackDir = Direction.Null)
	{
		List<Skill> skillList = new List<Skill>();
		int index;
		// Gathers skills until a non-auto skill or the last one. Example: 3 skills with auto
		// [true, false, true] from stage -1: the first input casts skills 0 and 1, and the next
		// input casts skill 2.
		while ((index = GetNextSkillStage()) != -1)
		{
			skillList.Add(mSkills[index]);
			mCurStage = index;
			
			if (!mSkillsAuto[index] || this.IsLastSkillOfChain)
				break;
		}
		// Reached only for an empty chain, since GetNextSkillStage returns -1 only then.
		if (skillList.Count == 0)
			return false;
		
		SkillCast(attackDir, skillList);
		return true;
	}
	
	private void SkillCast(Direction attackDir = Direction.Null, List<Skill> skillList = null)
	{
		// Resets elapsed time, so the link window is measured from this cast.
		mTimeEllaps = 0;
		
		if( skillList != null )
		{
			mOwner.mOwner.MakeADirection(attackDir);
			
			mOwner.DoSkillCast(skillList);
			
			// Only the last skill starts a cooldown, and it is zero under the owner's no-CD mode
			// unless mIngoreNocd is set. Example: cd 8 gives 8 seconds left.
			if (IsLastSkillOfChain)
			{
				if (mOwner != null && mOwner.mNoCD && !mIngoreNocd)
				{
					mCdTimeTotal = 0;
				}
				else
				{
                    mCdTimeTotal = mCdTimeDefault;
				}
			}
			else
			{
				// Mid-chain casts leave no cooldown, so the next link can fire at once.
				mCdTimeTotal = 0;
			}
			
			mTimeLeft = mCdTimeTotal;
		}
	}

	/// <summary>
	/// 如果技能文件配置了技能受击打断的话，那么技能从攻击状态被击打会打断技能链
	/// 技能强制结束，什么都不做
	/// </summary>
	private void SkillForceEnd()
	{
		Skill curSkill = CurSkill;
		if( curSkill != null )
		{
			if (mOwner != null && mOwner.mNoCD && !mIngoreNocd)
			{
				mCdTimeTotal = 0;
			}
			else
			{
                mCdTimeTotal = mCdTimeDefault;
			}
			
			mTimeLeft = mCdTimeTotal;
			// Breaking the chain resets it, so the next input starts from the first skill.
			mCurStage = -1;
			mTimeEllaps = 0;
			
			// The owner is told only after the cooldown and stage are reset.
			mOwner.OnSkillForceEnd(this, curSkill);
		}
	}

	public void Update()
	{
		if( IsValid )
		{
			mTimeEllaps += Time.deltaTime;
			
			mTimeLeft -= Time.deltaTime;
			// Clamped so the remaining cooldown never goes below 0.
			mTimeLeft = Mathf.Max(mTimeLeft, 0);
			
			Skill curSkill = CurSkill;
			// A LinkTimeOut of 0 or less never expires. Example: with LinkTimeOut 1.5 at stage 0
			// of 3, no input for over 1.5 s breaks the chain and starts the full cooldown.
			if (curSkill != null && !IsLastSkillOfChain && curSkill.LinkTimeOut > 0 && mTimeEllaps > curSkill.LinkTimeOut)
			{
				SkillForceEnd();
			}
		}
	}
	
	/// <summary>
	/// 通过攻击结束 CD
	/// </summary>
	public void EndCD(bool enable)
	{
		if (enable)
		{
			// Only true clears the remaining cooldown; mCdTimeTotal is left as it was.
			mTimeLeft = 0;
		}
	}
	
	#region 状态查询
	/// <summary>
	/// 技能链是否有效
	/// </summary>
	public bool IsValid
	{
		get
		{
			// A chain whose skill ids all failed to load is invalid, and Update skips it.
			return mSkills.Count > 0;
		}
	}

	/// <summary>
	/// 返回当前技能
	/// </summary>
	public Skill CurSkill
	{
		get
		{
			if( mCurStage >= 0 && mCurStage < mSkills.Count )
			{
				return mSkills[mCurStage];
			}
			
			return null;
		}
	}

	/// <summary>
	/// 是否是最后的技能
	/// </summary>
	public bool IsLastSkillOfChain
	{
		get
		{
			// Example: with 3 skills this is true at stage 2; with no skills it is true even at
			// stage -1.
			return mCurStage >= mSkills.Count - 1;
		}
	}

	/// <summary>
	/// 是否处于CD中
	/// </summary>
	public bool IsInCD
	{
		get
		{
			// Input is not blocked here; callers decide what to do with this flag.
			return mTimeLeft > 0;
		}
	}
	/// <summary>
	/// 获取技能链的CD剩余
	/// </summary>
	/// <returns></returns>
	public float GetChainCDTimeLeft()
	{
		return mTimeLeft;
	}
	
	/// <summary>
	/// 获取技能链总CD时间
	/// </summary>
	/// <returns></returns>
	public float GetChainCDTotal()
	{
		return mCdTimeTotal;
	}

	//---------------------
	
	/// <summary>
	/// 返回下一个技能
	/// </summary>
	public Skill GetNextSkill()
	{
		int stage = GetNextSkillStage();
		if (stage == -1)
			return null;
		return mSkills[stage];
	}
	
	public int GetNextSkillStage()
	{
		// Falls through to 0 both from -1 and after the last skill, so a finished chain restarts.
		// Example: 3 skills, stage 1 gives 2, stage 2 gives 0.
		int serial = 0;
		if( mSkills.Count <= 0 )
		{
			serial = -1;
		}
		else if( mCurStage != -1 && mCurStage < mSkills.Count - 1)
		{
			serial = mCurStage + 1;
		}
		
		return serial;
	}
	
	#endregion
}

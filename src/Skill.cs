using UnityEngine;
/// <summary>
/// 技能对象
/// </summary>
public class Skill 
{
	

	//持有技能
	private SkillChain mBelongTo;
	
	/// <summary>
	/// 名字
	/// </summary>
	private string mName=null;
	/// <summary>
	/// id
	/// </summary>
	private int mId;
	/// <summary>
	/// 技能等级
	/// </summary>
	private int mLevel=0;
	/// <summary>
	/// 第几段攻击
	/// </summary>
	private int mStage = 0;
	/// <summary>
	/// 连招的间隔时间
	/// </summary>
	private float mLinkTimeOut=0f;
	/// <summary>
	/// 图标
	/// </summary>
	private string mIcon = "skill01";
	/// <summary>
	/// 伤害系数
	/// </summary>
	private float mDPercent;
	/// <summary>
	/// 打击倍率
	/// </summary>
	private float mToughRate;
	/// <summary>
	/// 类型
	/// </summary>
	private SkillType mType;
	    // 技能的攻击动画
	private string mAnimaitonName;
		// 技能的释放特效
	private string mEffectName1;
	//2 type
	private string mEffectName2;
	
	//1 type
		// 技能的攻击飞行物特效
	private string mShootObj;
		// 技能的Hit Box动画
	private string mHitBoxAniName;
		// 技能的攻击效果信息
	private string mAttBackAniName;
	//1 type
	    // 被打到的特效
	private string mBeHitEffName;
	    //击飞方向类型 
	private int mHitDirectionType;

	    // 攻击所发出的音效
	private string mPlayAudio;
	//技能攻击距离
	private  float mAttackRange; 

	/// <summary>
	/// Backing field of Flag; its meaning is given in the Flag property's summary.
	/// </summary>
	private int mFlag;
	//next technic id if this tech level is maxed out.
	private int mNextLevelId;
	/// <summary>
	/// 技能组id，对应学习指定技能，学习其他技能后该技能的开启情况
	/// </summary>
	private int mGroupId;
	/// <summary>
	/// 技能开启需要的等级
	/// </summary>
	private int mOpenLevel;
    /// <summary>
    /// 技能等级开启描述
    /// </summary>
    private string mBrief;
    /// <summary>
    /// 技能冷却时间
    /// </summary>
    private float mCdTimeTotal;
    /// <summary>
    /// 技能冷却 剩余时间
    /// </summary>
    private float mTimeLeft;
	/// <summary>
	/// 是否开启
	/// </summary>
	private bool mHasOpen;
	
	/// <summary>
	/// Backing field of IsNormalAttack, not an attack-type enum.
	/// </summary>
	private bool mIsNormalAttack=false;
	/// <summary>
	/// 击中特效
	/// </summary>
	private BattleHitEffectType mHitEType;
	/// <summary>
	/// 长按持续时间
	/// </summary>
	private float mDuration;
    /// <summary>
    /// 空技能构造函数
    /// </summary>
    public Skill()
    {
    }
    /// <summary>
    /// 技能构造函数
    /// </summary>
    /// <param name="data"></param>
    /// <param name="sc"></param>
    public Skill(DataSkill data, SkillChain sc)
    {
        // Only combat fields are filled here. Name, Level, Flag, NextLevelId, GroupId, OpenLevel,
        // Brief, cooldowns and HasOpen keep their defaults until set elsewhere.
        mBelongTo = sc;
        Id = data.id;	
        Icon = data.icon;
        Stage = data.stage;
        LinkTimeOut = data.linkTimeOut;
        // A full-screen skill ends its chain, where no link follows, so its link time is how long
        // it lasts.
        Duration = data.linkTimeOut;
        DPercent  = data.damage;	
        // ToughRate is read from the table column k.
        ToughRate  = data.k;
        Type = (SkillType)data.skillType;	
        IsNormalAttack =data.normalAttack;	
        mAnimaitonName = data.anim;	
        mEffectName1 = data.effect1;	
        mEffectName2 = data.effect2;
        // The projectile name comes from column effect3, not from a dedicated shoot column.
        mShootObj = data.effect3;	
        mHitBoxAniName = data.hitBoxAni;	
        // AttBackAniName exposes this value.
        mAttBackAniName = data.backAni;	
        mBeHitEffName = data.beHitEffect;	
        mHitDirectionType = data.hitDir;    
        mHitEType =(BattleHitEffectType )data.hitEffect;	
        mPlayAudio =data.playAudio;
        mAttackRange=data.range;	
    }
    /// <summary>
    /// 持有技能
    /// </summary>
    public SkillChain GetBelongTo()
    {
        return mBelongTo;
    }
    /// <summary>
    /// 技能攻击距离
    /// </summary>
    /// <returns></returns>
    public float AttackRange
    {
        get
        {
            return mAttackRange;
        }
        set
        {
            mAttackRange = value;
        }

    }
    /// <summary>
    /// 动画名字
    /// </summary>
    /// <returns></returns>
    public string AnimationName
    {
        get
        {
            return mAnimaitonName;
        }
        set
        { 
            mAnimaitonName=value;
        }
    }
    /// <summary>
    /// 2type 技能名字
    /// </summary>
    /// <returns></returns>
    public string EffectName1
    {
        get 
        {
            return mEffectName1;
        }
        set
        {
            mEffectName1 = value;
        }
    }
    /// <summary>
    /// 1type 技能名字 飞行物名字
    /// </summary>
    /// <returns></returns>
    public string EffectName2
    {
        get 
        {
            return mEffectName2;
        }
        set
        {
            mEffectName2 = value;
        }
    }
    /// <summary>
    /// 发射物对象
    /// </summary>
    /// <returns></returns>
    public string ShootObj
    {
        set 
        {
            mShootObj = value;
        }
        get 
        {
            return mShootObj;
        }
    }
    /// <summary>
    /// 包围盒动画
    /// </summary>
    /// <returns></returns>
    public string HitBoxAniName
    {
        get 
        {
            return mHitBoxAniName;
        }
        set 
        {
            mHitBoxAniName = value;
        }
    }
    /// <summary>
    /// 攻击效果名字
    /// </summary>
    /// <returns></returns>
    public string AttBackAniName
    {
        get 
        {
            return mAttBackAniName;
        }
        set 
        {
            mAttBackAniName = value;
        }
    }
    /// <summary>
    /// 1type 攻击效果名字
    /// </summary>
    /// <returns></returns>
    public string BeHitEffName
    {
        get 
        {
            return mBeHitEffName;
        }
        set 
        {
            mBeHitEffName = value;
        }
    }
    /// <summary>
    /// 持续时间
    /// </summary>
    /// <returns></returns>
    public float Duration
    {
        get
        {
            return mDuration;
        }
        set
        {
            mDuration = value;
        }
    }
    /// <summary>
    /// 技能类型
    /// </summary>
    /// <returns></returns>
    public SkillType Type
    {
        get 
        {
            return mType;
        }
        set 
        {
            mType = value;
        }
    }
    /// <summary>
    /// 攻击受击特效类型
    /// </summary>
    /// <returns></returns>
    public BattleHitEffectType HitEType
    {
        get 
        {
            return mHitEType;
        }
        set 
        {
            mHitEType = value;
        }
    }
    /// <summary>
    /// True when the table marks this as a normal attack, as read from normalAttack.
    /// </summary>
    public bool IsNormalAttack
    {
        get
        {
            return mIsNormalAttack;
        }
        set
        { 
            mIsNormalAttack=value;
        }
    }
    /// <summary>
    /// 连招的间隔时间
    /// </summary>
    public float LinkTimeOut
    {
        get
        {
			return mLinkTimeOut;
        }
        set
        {
            mLinkTimeOut = value;
        }
    }
	public bool HasOpen
	{
		get{ return mHasOpen; }
		set{mHasOpen=value;}
	}
	/// <summary>
	/// 名字
	/// </summary>
	public string Name
	{
		get{ return mName; }
		set{mName=value;}
	}
	/// <summary>
	/// 图标
	/// </summary>
	public string Icon 
	{
		
		// Defaults to "skill01" until the table or a caller sets it.
		get{ return mIcon; }
		set{mIcon=value;}
	}
	/// <summary>
	/// 升级id 数据库里该技能的id
	/// </summary>
	public int Id
	{
		get{ return mId; }
		set{mId=value;}
	}
	/// <summary>
	/// 绑定静态表里技能效果index，0为非战斗被动，1为战斗主动，2战斗被动
	/// </summary>
	public int Flag
	{
		get{ return mFlag; }
		set{mFlag=value;}
	}
	/// <summary>
	/// 等级
	/// </summary>
	public int Level 
	{
		
		get{ return mLevel; }
		set{mLevel=value;}
	}
/// <summary>
	/// 下一技能id
	/// </summary>
	
	public int NextLevelId 
	{
		
		get{ return mNextLevelId; }
		set{mNextLevelId=value;}
	}
	/// <summary>
	/// 技能组id
	/// </summary>
	
	public int GroupId 
	{
		
		get{ return mGroupId; }
		set{mGroupId=value;}
	}
	/// <summary>
	/// 第几段攻击
	/// </summary>
	public int Stage
	{
		
		get{ return mStage; }
		set{mStage=value;}
	}
	/// <summary>
	/// 开启等级
	/// </summary>
	public int OpenLevel 
	{
		
		get{ return mOpenLevel; }
		set{mOpenLevel=value;}
	}
    /// <summary>
    /// 技能等级开启描述
    /// </summary>
    public string Brief
    {
        get { return mBrief; }
        set { mBrief=value; }
    }
    /// <summary>
    /// 技能冷却时间
    /// </summary>
    public float CdTimeTotal
    {
        get { return mCdTimeTotal; }
        set { mCdTimeTotal = value; }
    }
    /// <summary>
    /// 技能剩余冷却时间
    /// </summary>
    public float TimeLeft
    {
        get { return mTimeLeft; }
        set { mTimeLeft = value; }
    }
    /// <summary>
    /// 击飞方向类型
    /// </summary>
    public int HitDir
    {
        get { return mHitDirectionType; }
        set { mHitDirectionType = value; }
    }
    /// <summary>
    /// 伤害系数
    /// </summary>
    public float DPercent
    {
        get
        {
            return mDPercent;
        }
        set
        {
            mDPercent = value;
        }
    }
    /// <summary>
    /// 打击倍率
    /// </summary>
    public float ToughRate
    {
        get
        {
            return mToughRate;
        }
        set
        {
            mToughRate = value;
        }
    }
	/// <summary>
	/// Read-only; it is set only by the constructor from playAudio, so it is null for skills built
	/// with the empty constructor.
	/// </summary>
	public string Audio
	{
		get{ return mPlayAudio; }
	}
		
}

/*
 * Models one combat character and the stat containers it uses. The Role constructor copies
 * creation data, builds the attribute objects and managers, instantiates the model under the role
 * layer, and starts a state machine in the born state. Each frame, Update drives the control
 * component, skills, buffs and hit lag, then advances the state machine. Time lock skips that last
 * step, and hurt lag feeds it a zero delta. Move and spurt commands set targets or switch states,
 * and the state predicates read the current state Id as a RoleState. RoleBattleAttr combines
 * RoleBase values with RoleBuffAttr fractions as base * (1 + fraction).
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 阵营
/// </summary>
public enum RoleCamp {
    /// <summary>
    /// Null is the first member and so the zero value; a RoleCamp that was never assigned reads as
    /// Null.
    /// </summary>
    Null,
    /// <summary>
    /// 敌人
    /// </summary>
    CampTwo,
    /// <summary>
    /// 我方
    /// </summary>
    CampOne,
}

/// <summary>
/// Role has no base class, so Unity does not call its Update, LateUpdate or OnDisable; the owner
/// must call them. The scene object is held separately in mRoleGO.
/// </summary>
public class Role
{
    /// <summary>
    /// Copied from the creation data in the constructor and exposed read-only through ID.
    /// </summary>
    public int uniqueId = 0;
    private int editId;
    private EntityType eType;

    public GameObject mRoleGO;       //游戏物体
    public RoleControl mRoleControl;
    public FSMSystem<Role> fsm;
    public SkillList mSkillList;       //技能列表
    public SkillBattleMgr mSkillBattleMgr;
    public BuffManager mBuffManager;
    /// <summary>
    /// Assigned only in the constructor, from mData.mCamp.
    /// </summary>
    public RoleCamp Camp { get; private set; }       //阵营

    public TargetMgr mTargetMgr;       //目标管理器
    public RoleSkillInput mSkillInput;    //输入数据
    public BattleHitLag mBattleHitLag;    //命中顿帧

    public Vector3 mOrigPos;             //初始位置
    /// <summary>
    /// OnDeadOver sets this to true as its last step; nothing in this class sets it back to false.
    /// </summary>
    public bool mRemoveFromMainLogic { get; set; }

    /// <summary>
    /// Taken from the y of the spawn position. It is used as the fixed y of every walk and spurt
    /// target vector that this class builds.
    /// </summary>
    private float mGroundLineY;

    /// <summary>
    /// Taken from the x of the spawn position. It is used as the fixed x of every walk and spurt
    /// target vector, so only the z component of those targets changes.
    /// </summary>
    private float mPosX;
    // 位移相关
    public float mDangerousRange { get; private set; }
    public int mHpLines { get; private set; }
    /// <summary>
    /// Holds either a raw axis value from SetMoveAxis or a sign of -1, 0 or 1 from SetMovePos and
    /// SetSpurtPos. GetNewDirection and the parameterless Move read it.
    /// </summary>
    public float mAxisZ { get; private set; }
    public float mAxisY { get; private set; }
    /// <summary>
    /// Reads mRoleControl without a null check, so it needs Build to have found a RoleControl on
    /// the model.
    /// </summary>
    public Direction curDir { get { return mRoleControl.CurDir; } }
    /// <summary>
    /// Target written by SetMovePos and SetSpurtPos and consumed by the parameterless Move.
    /// </summary>
    public float mTargetPosZ { get; private set; }
    public float mTargetPosY { get; private set; }
    /// <summary>
    /// Set through SetHurtLag. While it is true, Update advances the state machine with a delta of
    /// 0.
    /// </summary>
    private bool mIsInHurtLag = false;
    /// <summary>
    /// Set through TimeLock. While it is true, Update returns before the state machine is updated.
    /// </summary>
    private bool mTimeLocked = false;

    public RoleCreateData mData;

    public int ID { get { return uniqueId; } }

    public int EId { get { return editId; } private set { editId = value; } }

    /// <summary>
    /// Reads the battle Hp, not the RoleBase Hp, so ChangeHp is what moves a role into or out of
    /// the dead condition.
    /// </summary>
    public bool IsDead { get { return mRoleBattleAttr.Hp <= 0;  } }
    public EntityType EType { get { return eType; } }

    #region 核心
    //基础数据
    public RoleBase mRoleBase;    
    //buffer 战斗属性
    public RoleBuffAttr mRoleBuffAttr;
    public RoleBattleAttr mRoleBattleAttr;
    #endregion

    /// <summary>
    /// The order of the three calls matters. InitData fills the stats and managers, Build then
    /// creates the model and hands this role to RoleControl.Init, and InitFSM runs last so the born
    /// state starts with both in place. InitRoleData, InitSkillBattleMgr and Build are virtual, so
    /// a subclass override runs from here before the subclass constructor body.
    /// </summary>
    public Role( RoleCreateData data ) {
        mData = data;
        EId = mData.mEditId;
        uniqueId = mData.mUniqueId;
        mPosX = mData.mPos.x;
        mGroundLineY = mData.mPos.y;
        Camp = mData.mCamp;
        mDangerousRange = mData.mDangerousRange;
        // mIsShortRange is declared further down with an initializer of true. Field initializers
        // run before this body, so the value from the creation data is the one that stays.
        mIsShortRange = mData.mIsShortRange;
        mHpLines = mData.mHpLines;

        InitData();

        Build();

        InitFSM();
    }
    /// <summary>
    /// mRoleBuffAttr and mRoleBattleAttr receive this role as their owner. InitRoleData must fill
    /// mRoleBase before UpdateAttr copies it into the battle attributes; otherwise the battle Hp
    /// and HpMax would be copied as 0.
    /// </summary>
    private void InitData() {
        mIsInHurtLag = false;
        mTimeLocked = false;
        mRoleBase = new RoleBase();
        mRoleBuffAttr = new RoleBuffAttr(this);
        mRoleBattleAttr = new RoleBattleAttr(this);

        mSkillInput = new RoleSkillInput();
        mSkillList = new SkillList();
        mSkillBattleMgr = new SkillBattleMgr(this);
        mBuffManager = new BuffManager(this);
        mTargetMgr = new TargetMgr(this);

        // On the first construction the field is still null, so a hit lag object is created here.
        if( mBattleHitLag == null ) {
            mBattleHitLag = new BattleHitLag(this);
        }

        InitRoleData();
        // Copies the base values without buff fractions and initialises the battle Hp that IsDead
        // and ChangeHp work on.
        mRoleBattleAttr.UpdateAttr();
        InitSkillBattleMgr();
        mTargetMgr.Init();
    }

    /// <summary>
    /// 创建角色数据
    /// </summary>
    public virtual void InitRoleData() {
        // HpMax is assigned before Hp because the RoleBase Hp setter clamps to the current mHpMax.
        // With the order reversed, Hp 100 would be clamped to the range 0 to 0 and stored as 0.
        // SpurtSpeed is not copied here, so it keeps its initializer of 4.
        mRoleBase.Name = mData.mName;
        mRoleBase.Level = mData.mLevel;
        mRoleBase.HpMax = mData.mHpMax;
        mRoleBase.Hp = mData.mHp;
        mRoleBase.ExpMax = mData.mExpMax;
        mRoleBase.Exp = mData.mExp;
        mRoleBase.MoveSpeed = mData.mMoveSpeed;
        mRoleBase.Attack = mData.mAttack;
        mRoleBase.Defense = mData.mDefense;
        mRoleBase.Crit = mData.mCrit;
        mRoleBase.Tough = mData.mTough;
        mRoleBase.EquipAttack = mData.mEquipAttack;
        mRoleBase.FightPoint = mData.mFightPoint;
        mRoleBase.KillExp = mData.mKillExp;
        mRoleBase.KillGold = mData.mKillGold;
        mRoleBase.KillGoods = mData.mKillGoods;
        mRoleBase.DeathEffect = mData.mDeathEffect;
        mRoleBase.BornEffect = mData.mBornEffect;
        mRoleBase.SpurtAni = mData.mSpurtAni;
        mRoleBase.SpurtEffect1 = mData.mSpurtEffect1;
        mRoleBase.SpurtEffect2 = mData.mSpurtEffect2;
    }

    public virtual void InitSkillList() {

    }

    public virtual void InitEquipment() {

    }

    /// <summary>
    /// Runs from InitData, which is before Build, so the model object does not exist yet when the
    /// skill chains are handed over.
    /// </summary>
    public virtual void InitSkillBattleMgr() {
        mSkillBattleMgr.InitForBattle(mData.mSkillChains);
    }

    /// <summary>
    /// If the model fails to load, this logs an error and returns, leaving mRoleGO and mRoleControl
    /// null. The null checks on mRoleControl elsewhere in the class cover that case.
    /// </summary>
    public virtual void Build() {
        GameObject resGO = BattleResMgr.Instance.GetRoleModel( mData.mRes );
        if( resGO == null ) {
            Debug.LogError( mData.mRes + " Load Error !" );
            return;
        }

        mRoleGO = GameObject.Instantiate( resGO );
        // The zero value of EntityType gets the enemy tag and layer, and Player gets the player
        // ones. Any other value keeps the tag and layer stored on the prefab.
        if( mData.mType == default( EntityType ) ) {
            mRoleGO.tag = Global.EnemyTag;
            mRoleGO.layer = LayerMask.NameToLayer( Global.EnemyLayer );
        }
        else if( mData.mType == EntityType.Player ) {
            mRoleGO.tag = Global.PlayerTag;
            mRoleGO.layer = LayerMask.NameToLayer( Global.PlayerLayer );
        }
        
        // The parent is set before localPosition, so mData.mPos is interpreted relative to the
        // role layer transform.
        mRoleGO.transform.parent = ToolUtility.GetRoleLayerTrs();
        mRoleGO.transform.localPosition = mData.mPos;
        mRoleGO.name = mData.mName;

        //---------------------------角色脚本---------------------
        mRoleControl = mRoleGO.GetComponent<RoleControl>();
        // RoleControl is optional here. Move, OnDead, OnBeHit and curDir use it without a check,
        // so they need the prefab to carry one.
        if( mRoleControl != null ) {
            mRoleControl.Init( this );
            mRoleControl.SetModelScale( mData.mScale );
        }
    }

    /// <summary>
    /// Every state predicate below reads fsm.CurrentState, so they can only be used after this has
    /// entered the born state.
    /// </summary>
    private void InitFSM() {
        fsm = new FSMSystem<Role>( this );

        fsm.ChangeSingleState( new RoleStateBorn( fsm ) );
    }

    /// <summary>
    /// The flag is stored first, so the IsWudi passed to the display already reflects the new
    /// value.
    /// </summary>
    public void SetWudiByBuff(bool enable, string effectName) {
        mRoleBuffAttr.Wudi = enable;

        if (mRoleControl != null) {
            mRoleControl.BuffDisplay(IsWudi, effectName);
        }
    }

    /// <summary>
    /// Mirrors mRoleBuffAttr.Wudi; no other source is consulted.
    /// </summary>
    public bool IsWudi {
        get {
            bool wudi = false;

            if( mRoleBuffAttr.Wudi ) {
                wudi = true;
            }

            return wudi;
        }
    }

    public void SetAttrUpBuffEffect(bool enable, string effectName) {
        if (mRoleControl != null) {
            mRoleControl.BuffDisplay(enable, effectName);
        }
    }

    /// <summary>
    /// The state is pushed to three places: the buff flag, the skill battle manager and the
    /// display. Toggling only one of them would leave the others out of step.
    /// </summary>
    public void SetNoCDByBuff( bool enable, string effectName ) {
        mRoleBuffAttr.NoCD = enable;

        if( mSkillBattleMgr != null ) {
            mSkillBattleMgr.SetNoCDState( enable );
        }

        if( mRoleControl != null ) {
            mRoleControl.BuffDisplay( NoCD, effectName );
        }
    }

    public bool NoCD {
        get {
            bool nocd = false;

            if( mRoleBuffAttr.NoCD ) {
                nocd = true;
            }

            return nocd;
        }
    }

    public void SetHpVisible( bool visible ) {
        if( mRoleControl != null ) {
            mRoleControl.SetHpVisible( visible );
        }
    }

	/// <summary>
	/// Returns null when the current state is not a RoleStateBase, for example a state that carries
	/// no animation control.
	/// </summary>
	public AnimationState getCurAnimationState() {
		RoleStateBase roleStateBase = (fsm.CurrentState) as RoleStateBase;
		if( roleStateBase == null ) {
			return null;
		}
		return roleStateBase.mAniControl.GetCurrentAniState();
	}

	/// <summary>
	/// 残影复制
	/// </summary>
	public void CloneGhost( float alpha = 0.8f ) {
		// Creates a second copy of the same model, tags it as a ghost and places it at the role's
		// position. It copies the live role's direction, scale and current animation state, then
		// lets GhostControl play it starting from the given alpha. If the model cannot be loaded,
		// nothing is created.
		GameObject resGO = BattleResMgr.Instance.GetRoleModel( mData.mRes );
		if( resGO == null ) {
			return;
		}

		var ghostGO = GameObject.Instantiate( resGO );
		ghostGO.tag = Global.GhostTag;
		ghostGO.transform.parent = ToolUtility.GetRoleLayerTrs();
		// mRoleControl sits on mRoleGO, and both objects are parented to the role layer, so
		// copying localPosition puts the copy exactly on the role.
		ghostGO.transform.localPosition = mRoleControl.transform.localPosition;
		var ghostRoleControl = ghostGO.GetComponent<RoleControl>();
		ghostRoleControl.ForbidBoxTrigger();
		Direction dir = mRoleControl.CurDir;
		float scale = mRoleControl.mScale;

		RoleStateBase roleStateBase = (fsm.CurrentState) as RoleStateBase;
		if( roleStateBase == null ) {
			return;
		}
		var curState = roleStateBase.mAniControl.GetCurrentAniState();
			
		GhostControl ghost = ghostGO.AddComponent<GhostControl>();
		ghost.SetBase( scale, dir );
		ghost.SetCurrentState( curState );
		ghost.StartGhost(alpha);
	}

    /// <summary>
    /// 获取 角色动作
    /// </summary>
    public Animation GetRoleAnimation() {
        if (mRoleControl == null)
        {
			return null;
		}
        // Reads the Animation component from the control's animation node rather than from the
        // root object.
        return mRoleControl.mAnimationNode.GetComponent<Animation>();
	}

    /// <summary>
    /// 获取 角色特效
    /// </summary>
    public Animation GetEffectAnimation1() {
        if( mRoleControl == null ) {
            return null;
        }
        return mRoleControl.effAnim; 
    }

    public Animation GetEffectAnimation2() {
        if( mRoleControl == null ) {
            return null;
        }
        return mRoleControl.effAnim1;
    }

    public Animation GetHitBoxAnimation() {
        if( mRoleControl == null ) {
            return null;
        }
        return mRoleControl.hitBoxAni;
    }

    /// <summary>
    /// 角色死亡
    /// </summary>
    public virtual void OnDeadOver() {
        // The death effect and drops are produced first; after that the role is flagged for
        // removal from the main logic.
        PlayDeathEffect();
        DropProps();
        mRemoveFromMainLogic = true;
    }

    //死亡处理
    public virtual void OnDead() {
        // StopMove changes state only when walking. Buffs are cleared before RoleControl.OnDead
        // runs, and this needs mRoleControl to be present.
        StopMove();
        if( mBuffManager != null ) {
            mBuffManager.CleanAllBuff();
        }

        mRoleControl.OnDead();
    }

	/// <summary>
	/// 被击效果
	/// </summary>
	/// <param name="hitTarget">被击的人</param>
	/// <param name="skill">技能对象</param>
	public void OnBeHit( Role hitTarget, Skill skill ) {
        // Plays the hit effect named by the skill on this role's own control.
        mRoleControl.BeHitEffectPlay( skill.BeHitEffName );
	}

    /// <summary>
    /// 设置打击顿帧
    /// </summary>
    public void SetHurtLag(bool isLag) {
        // Pausing covers both the current state and its animation control. Together with Update,
        // the state machine then receives a delta of 0 until SetHurtLag(false) resumes it.
        mIsInHurtLag = isLag;
        SetAnimationPause(isLag);
    }

	/// <summary>
	/// 获取摇杆方向
	/// </summary>
	public Direction GetNewDirection() {
		// Maps the sign of mAxisZ to a facing. For example, -0.3 gives Left and 0.7 gives Right. A
		// value of exactly 0 keeps the current facing. If mAxisZ is NaN, every comparison fails
		// and the default Right is returned.
		Direction dir = Direction.Right;
		if( mAxisZ > 0 ) {
			dir =  Direction.Right;
		} else if( mAxisZ == 0 ) {
			dir = curDir;
		} else if( mAxisZ < 0 ) {
			dir = Direction.Left;
		}
		return dir;
	}

    public void MakeADirection( Direction dir ) {
        mRoleControl.MakeADirection( dir );
    }

	public void MakeADirectionByAxis() {
		Direction dir = GetNewDirection();
        MakeADirection(dir);
	}

	/// <summary>
	/// 设置移动
	/// </summary>
	/// <param name="x">轴向x.</param>
	/// <param name="y">轴向y.</param>
	public void SetMoveAxis( float x, float y ) {
		// The horizontal input x is stored as mAxisZ, the axis that facing and movement read.
		mAxisZ = x;
		mAxisY = y;
	}

    /// <summary>
    /// Sets the target and turns the comparison against the current world x into a sign. For
    /// example, a target of 5 at x = 2 gives mAxisZ = 1, and an equal value gives 0.
    /// </summary>
    public void SetMovePos( float x, float y = 0 ) {
        mTargetPosZ = x;
		float posZ = mRoleGO.transform.position.x;
		if( mTargetPosZ > posZ ) {
			mAxisZ = 1;
		} else if( mTargetPosZ < posZ ) {
			mAxisZ = -1;
		} else {
			mAxisZ = 0;
		}
    }

	/// <summary>
	/// Returns 0 when there is no control component, so a missing model looks like a role standing
	/// at z = 0.
	/// </summary>
	public float GetPositionZ() {
		if( mRoleControl == null ) {
			return 0;
		}
		return mRoleControl.transform.position.z;
	}

	/// <summary>
	/// 冲刺
	/// </summary>
	/// <param name="z">冲刺终点 为 屏幕中的点击位置</param>
	/// <param name="y">Y.</param>
	public void SetSpurtPos( float z, float y = 0 ) {
		// Only the direction of z is used: the target becomes the current z plus or minus
		// Global.PlayerSpurtDistance. When z equals the current position, the sign is 0 and the
		// target is the current position.
		float posZ = mRoleGO.transform.position.z;
		if( z > posZ ) {
			mAxisZ = 1;
		} else if( z < posZ ) {
			mAxisZ = -1;
		} else {
			mAxisZ = 0;
		}
		mTargetPosZ = posZ + mAxisZ * Global.PlayerSpurtDistance;
	}

	/// <summary>
	/// 冲刺
	/// </summary>
	public void Spurt() {
	}

    //移动
    public int Move() {
        // Returns -1 when already exactly at the target, 1 when the remaining gap is smaller than
        // this frame's step, and 0 otherwise. On a return of 1 the final partial step is taken.
        // For example, speed 2 and delta 0.05 give a step of 0.1; a gap of 0.08 moves 0.08 and
        // returns 1. Translate works in local space along (mAxisZ, mAxisY, 0).
        float current = mRoleControl.transform.position.x;
        if( current != mTargetPosZ ) {
            float dis = Mathf.Abs( current - mTargetPosZ );
            float len = mRoleBase.MoveSpeed * Time.deltaTime;
            if( dis < len ) {
                mRoleControl.transform.Translate( new Vector3( mAxisZ, mAxisY, 0 ) * dis );
                return 1;
            }

            mRoleControl.transform.Translate( new Vector3( mAxisZ, mAxisY, 0 ) * len );
            return 0;
        } else {
            return -1;
        }
    }



	/// <summary>
	/// Advances toward tz by at most SpurtSpeed * deltaTime per call, with axisZ scaling the local
	/// z direction. Only the final step sets mIsSpurtOver to true; nothing in this class sets it to
	/// false. SpurtSpeed stays at its initializer of 4 unless something assigns it.
	/// </summary>
	public void Spurt( float tz, float axisZ ) {
		float current = mRoleControl.transform.position.z;
		if( !Mathf.Approximately( current, tz ) ) {
			float dis = Mathf.Abs( current - tz );
			float len = mRoleBase.SpurtSpeed * Time.deltaTime;
			if( dis < len ) {
				mRoleControl.transform.Translate( new Vector3( 0, 0, axisZ ) * dis );
				mIsSpurtOver = true;
			} else {
				mRoleControl.transform.Translate( new Vector3( 0, 0, axisZ ) * len );
			}
		}
	}



    /// <summary>
    /// 移动到达目标位置时 返回 1 否则 返回 0
    /// </summary>
    /// <param name="tz">Tz.</param>
    /// <param name="axisZ">轴向Z</param>
    public int Move( float tz, float axisZ ) {
        // The target is first clamped through GetValidPosZ with half the model width. Then it
        // works like the parameterless Move but on z, using Mathf.Approximately for the arrival
        // test: -1 means already there, 1 means it arrived this frame, 0 means still moving. axisZ
        // multiplies the step, so pass -1 or 1 to move exactly one step length.
        tz = ToolUtility.GetValidPosZ( tz, mRoleControl.GetModelWidth() / 2 );

        float current = mRoleControl.transform.position.z;
        if( !Mathf.Approximately( current, tz ) ) {
            float dis = Mathf.Abs( current - tz );
            float len = mRoleBase.MoveSpeed * Time.deltaTime;
			if( dis < len ) {
				mRoleControl.transform.Translate( new Vector3( 0, 0, axisZ ) * dis );
                return 1;
			}

            mRoleControl.transform.Translate( new Vector3( 0, 0, axisZ ) * len );
            return 0;
        } else {
            return -1;
        }
    }


    /// <summary>
    /// Only a walking role is switched to standing; in any other state the call does nothing.
    /// </summary>
    public void StopMove() {
        if (IsInWalkState())
        {
            fsm.ChangeSingleState( new RoleStateStand( fsm ) );
        }
    }


	public void SetPreDir( Direction dir ) {
        if( mRoleControl != null ) {
            mRoleControl.SetPreDirection( dir );
        }
	}
	/// <summary>
	/// The true here is only the initial value; the constructor overwrites it from the creation
	/// data.
	/// </summary>
	public bool mIsShortRange = true;
    /// <summary>
    /// Starts as true and is set to true again when Spurt(tz, axisZ) finishes its last step.
    /// </summary>
    public bool mIsSpurtOver = true;
    public bool hurtA;
    public float attackTimeRecord;

    /// <summary>
    /// 通过触控进行移动
    /// </summary>
    public void CommandMoveTo( float targetZ ) {
		// Clamps the touch target. When the role is already there, it stops a walk. While walking,
		// it updates the current walk state's enter data instead of re-entering the state.
		// Otherwise it starts a new walk only if Moveable allows it, so commands given while
		// attacking, in a passive state or dead are dropped.
		if( mRoleControl == null ) {
			return;
		}
		float posZ = mRoleControl.transform.position.z;
        targetZ = ToolUtility.GetValidPosZ( targetZ, mRoleControl.GetModelWidth() / 2 );

        if( Mathf.Approximately( posZ, targetZ ) ) {
            StopMove();
            return;
        }

        if( IsInWalkState() ) {
            RoleStateBase roleStateBase = fsm.CurrentState as RoleStateBase;
            if( roleStateBase != null ) {
                RoleWalkEnterData enterData = new RoleWalkEnterData( new Vector3( mPosX, mGroundLineY, targetZ ) );
                roleStateBase.UpdateEnterData( enterData );
            }
        } else if( Moveable ) {
            RoleWalkEnterData enterData = new RoleWalkEnterData( new Vector3( mPosX, mGroundLineY, targetZ ) );
            fsm.ChangeSingleState( new RoleStateWalk( enterData, fsm ) );
        }
    }

	/// <summary>
	/// 获取有效的冲刺位置
	/// </summary>
	public float GetValidSpurtPos( float tz ) {
		// The tap position only sets the direction. The spurt covers the fixed
		// Global.PlayerSpurtDistance and the result is then clamped. For example, z = 2 and tz =
		// -5 give 2 minus the distance before clamping. A tz equal to the current z gives the
		// current z.
		float posZ = mRoleGO.transform.position.z;
		float axisZ = 0;
		if( tz > posZ ) {
			axisZ = 1;
		} else if( tz < posZ ) {
			axisZ = -1;
		}
		float dist = Global.PlayerSpurtDistance;
		float spurtPosZ = posZ + axisZ * dist;

		spurtPosZ = ToolUtility.GetValidPosZ( spurtPosZ, mRoleControl.GetModelWidth() / 2 );
		return spurtPosZ;
	}

	/// <summary>
	/// 冲刺
	/// </summary>
	public void TouchCommandSpurtTo( float targetZ ) {
		// Ignored unless Spurtable is true. The target is replaced by the clamped fixed-length
		// spurt position before the spurt state is entered.
		if( Spurtable ) {
			//计算有效的冲刺位置
			targetZ = GetValidSpurtPos( targetZ );

			RoleSpurtEnterData spurtData = new RoleSpurtEnterData( new Vector3( mPosX, mGroundLineY, targetZ ) );
			fsm.ChangeSingleState( new RoleStateSpurt( spurtData, fsm ) );
		}
	}

    public void BaPingTouchCommand( float z, float y, bool isDown ) {
        // The input is forwarded only while the current state is RoleStateBaPingSkill; in any
        // other state it is ignored.
        RoleStateBaPingSkill baPingState = fsm.CurrentState as RoleStateBaPingSkill;
        if( baPingState != null ) {
            baPingState.UpdatePosition( z, isDown );
        }
    }

    public void PlayDeathEffect() {
        // The effect is placed at mDieEffectRoot, the same point PlayBornEffect uses, and takes
        // the current facing.
        BattleScene battleScene = ToolUtility.GetBattleScene();
        if( battleScene != null ) {
            battleScene.PlayDeathEffect( mRoleControl.mDieEffectRoot.transform.position, mRoleBase.DeathEffect, curDir );
        }
    }

    public void PlayBornEffect() {
        BattleScene battleScene = ToolUtility.GetBattleScene();
        if( battleScene != null ) {
            battleScene.PlayBornEffect( mRoleControl.mDieEffectRoot.transform.position, mRoleBase.BornEffect );
        }
    }

    public void DropProps() {
        // The item string is parsed before the scene and control checks. Nothing drops when there
        // is no battle scene or no control.
        List<Item> itemList = ToolUtility.GetItemsByString(mRoleBase.KillGoods);
        BattleScene battleScene = ToolUtility.GetBattleScene();
        if( battleScene != null ) {
            if( mRoleControl == null ) {
                return;
            }
            battleScene.DropProps(mRoleBase.KillGold, itemList, mRoleControl.transform.position);
        }
    }


    /// <summary>
    /// GameObject.Destroy removes the object at the end of the frame. The mRoleControl reference is
    /// not cleared here.
    /// </summary>
    public void Release() {
        if( mRoleGO != null ) {
            GameObject.Destroy(mRoleGO);
            mRoleGO = null;
        }
    }

    public void TimeLock(bool isLock) {
        mTimeLocked = isLock;
    }

    /// <summary>
    /// Does nothing when the current state is not a RoleStateBase. Otherwise the state and its
    /// animation control are paused or resumed together.
    /// </summary>
    private void SetAnimationPause(bool isPause) {
        RoleStateBase roleStateBase = (fsm.CurrentState) as RoleStateBase;
        if (roleStateBase != null)
        {
            if (isPause)
            {
                roleStateBase.Pause();
                roleStateBase.mAniControl.Pause();
            }
            else
            {
                roleStateBase.Resume();
                roleStateBase.mAniControl.Resume();
            }
        }
    }

    /// <summary>
    /// Control, skills, buffs and hit lag advance every frame, even under time lock; the lock stops
    /// only the state machine. Under hurt lag the state machine is still called but receives 0. For
    /// example, a delta of 0.016 still reaches the skill manager while the state machine sees 0.
    /// </summary>
    public virtual void Update() {
        float deltaTime = Time.deltaTime;
        if (mRoleControl != null) {
            mRoleControl.OnUpdate( deltaTime );
        }

        // 技能管理
        if( mSkillBattleMgr != null ) {
            mSkillBattleMgr.Update( deltaTime );
        }

        if( mBuffManager != null ) {
            mBuffManager.Update(deltaTime);
        }

        //命中顿帧
        if( mBattleHitLag != null ) {
            mBattleHitLag.Update( deltaTime );
        }

        //计时锁
        if( mTimeLocked ) {
            return;
        }

        if( fsm != null ) {
            //打击中反馈
            if( mIsInHurtLag ) {
                deltaTime = 0;
            }
            fsm.Update( deltaTime );
        }
    }

	public virtual void LateUpdate() {
		
	}

    private void OnDisable() {

    }

    /// <summary>
    /// Messages are routed to the current state through the state machine; fsm must exist.
    /// </summary>
    public virtual bool HandleMessage( Telegram telegram ) {
        return fsm.HandleMessage( telegram );
    }

    /// <summary>
    /// A positive value heals and a negative value damages, clamped to the battle HpMax. For
    /// example, Hp 30 with value -50 gives -20, which is stored as 0, so IsDead becomes true.
    /// mRoleBase.Hp is left unchanged.
    /// </summary>
    public void ChangeHp(int value)
    {
        int newHp = mRoleBattleAttr.Hp + value;
        mRoleBattleAttr.Hp = Mathf.Clamp(newHp, 0, mRoleBattleAttr.HpMax);
        if( mRoleControl != null ) {
            mRoleControl.SetHpValue(mRoleBattleAttr.Hp);
        }
    }

    /// <summary>
    /// 判断是否能使用buff道具
    /// </summary>
    public bool CanUseBuffProps() {
        // Returns true unconditionally.
        return true;
    }

    /// <summary>
    /// Virtual; here it is true only in RoleStateAttack, the same test that IsInAttackState makes.
    /// </summary>
    public virtual bool IsInBati() {
        bool isInBati = false;

        // Enum.ToObject accepts any integer Id, so an Id with no matching RoleState member simply
        // fails the comparison.
        RoleState rs = (RoleState)Enum.ToObject(typeof(RoleState), fsm.CurrentState.Id);
        if (rs == RoleState.RoleStateAttack) {
            isInBati = true;
        }

        return isInBati;
    }

    public bool checkInState(RoleState rs)
    {
        bool isInState = false;

        RoleState current = (RoleState)Enum.ToObject(typeof(RoleState), fsm.CurrentState.Id);
        if (current == rs)
        {
            isInState = true;
        }

        return isInState;
    }

    public bool IsInBeHitFly()
    {
        bool isInHitFlyState = false;

        RoleState rs = (RoleState)Enum.ToObject(typeof(RoleState), fsm.CurrentState.Id);
        if (rs == RoleState.RoleStateHurtFly)
        {
            isInHitFlyState = true;
        }

        return isInHitFlyState;
    }

    public bool IsInAttackState()
    {
        bool isInState = false;

        RoleState rs = (RoleState)Enum.ToObject(typeof(RoleState), fsm.CurrentState.Id);
        if (rs == RoleState.RoleStateAttack)
        {
            isInState = true;
        }

        return isInState;
    }

    public bool IsInWalkState()
    {
        bool isInState = false;

        RoleState rs = (RoleState)Enum.ToObject(typeof(RoleState), fsm.CurrentState.Id);
        if (rs == RoleState.RoleStateWalk)
        {
            isInState = true;
        }

        return isInState;
    }

    /// <summary>
    /// 处于不可被击状态
    /// </summary>
    public bool IsInCantBeHitState()
    {
        // Two conditions count as not hittable: the Wudi flag, which is checked first, or being in
        // the die state.
        bool isInState = false;

        if (IsWudi)
        {
            return true;
        }

        RoleState rs = (RoleState)Enum.ToObject(typeof(RoleState), fsm.CurrentState.Id);
        switch (rs)
        {
            case RoleState.RoleStateDie:
                isInState = true;
                break;
        }

        return isInState;
    }

    /// <summary>
    /// 角色处于被动状态
    /// </summary>
    public bool IsInPassiveState() {
        // Born, spurt, BaPing skill, the hurt and lie states, stand up and die all count as
        // passive. Any of them blocks Moveable, Spurtable and CanCastSkill.
        bool isInState = false;

        RoleState rs = (RoleState)Enum.ToObject( typeof( RoleState ), fsm.CurrentState.Id );
        switch( rs ) {
            //------------------ pasive power start --------------------
         
            case RoleState.RoleStateBorn:
            case RoleState.RoleStateSpurt:
            
            case RoleState.RoleStateBaPingSkill:
            case RoleState.RoleStateHurtBack:
            case RoleState.RoleStateHurtFly:
            case RoleState.RoleStateHurtLie:
            case RoleState.RoleStateGroundLie:

            case RoleState.RoleStateStandUp:

            case RoleState.RoleStateDie:
                //------------------ pasive power end --------------------
                isInState = true;
                break;
        }

        return isInState;
    }

    /// <summary>
    /// 移动状态
    /// </summary>
    public bool Moveable {
        // Blocked when dead, attacking or in a passive state. Spurtable and CanCastSkill run the
        // same three checks, but each is a separate copy, so changing one does not change the
        // others.
        get {

            if (IsDead)
            {
                return false;
            }

			if( IsInAttackState() ) {
				return false;
			}
			if( IsInPassiveState() ) {
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// 冲刺状态
	/// </summary>
	public bool Spurtable {
		get {
            if (IsDead)
            {
                return false;
            }

			if( IsInAttackState() ) {
				return false;
			}
			if( IsInPassiveState() ) {
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// 普通攻击状态
	/// </summary>
	public bool CanCastSkill {
		get {
            if (IsDead)
            {
                return false;
            }
			if( IsInAttackState() ) {
				return false;
			}
			if( IsInPassiveState() ) {
				return false;
			}
			return true;
		}
	}

    /// <summary>
    /// Casts the Id directly instead of going through Enum.ToObject. Hurt fly, hurt lie, die and
    /// born return false. Unlike IsInCantBeHitState, this does not look at the Wudi flag.
    /// </summary>
    public bool canBeAttack()
    {
        RoleState roleState = (RoleState)fsm.CurrentState.Id;
        switch (roleState)
        {
            case RoleState.RoleStateHurtFly:
            case RoleState.RoleStateHurtLie:
            case RoleState.RoleStateDie:
            case RoleState.RoleStateBorn:
                return false;
            default:
                return true;
        }
    }
}
//角色属性
public class RoleAttr
{
    //攻击力
    private float mAttackPoint = 100;
    //防御
    private float mDefense = 50;
    //血量
    private float mHpMax = 100;
    //魔法值
    private float mMpMax = 100;
    //暴击率
    private float mCrit = 0.1f;
    //反暴击率
    private float mCritAnti = 0.05f;
    //暴击伤害
    private float mCritDamage = 1.5f;
    //闪避率
    private float mShanBi = 0.1f;
    //移动速度
    private float mMoveSpeed = 1;
    //移动加速
    private float mMoveSpeedRatio = 1;
    //冲刺速度
    private float mSpurtSpeed = 4;
    //冲刺距离
    private float mSpurtDist = 1.5f;

    /// <summary>
    /// The field initializers provide the defaults, for example an attack point of 100 and a crit
    /// damage of 1.5.
    /// </summary>
    public RoleAttr()
    {
    }

    public float CritDamage
    {
        get { return mCritDamage; }
        set { mCritDamage = value;  }
    }

    public float SpurtSpeed {
        get { return mSpurtSpeed; }
        set { mSpurtSpeed = value; }
    }

    //实际移动速度
    public float RealMoveSpeed {
        // The base speed scaled by the ratio, for example 1 * 1.5 = 1.5. Setting either value
        // changes the result.
        get {
            return mMoveSpeed * mMoveSpeedRatio;
        }
    }

    public float MoveSpeed {
        get { return mMoveSpeed; }
        set { mMoveSpeed = value; }
    }

    public float MoveSpeedRatio {
        get { return mMoveSpeedRatio; }
        set { mMoveSpeedRatio = value; }
    }

    public float AttackPoint
    {
        get { return mAttackPoint; }
        set { mAttackPoint = value; }
    }

    public float Defense
    {
        get { return mDefense; }
        set { mDefense = value; }
    }

    public float HpMax
    {
        get { return mHpMax; }
        set { mHpMax = value; }
    }

    public float MpMax
    {
        get { return mMpMax; }
        set { mMpMax = value; }
    }

    public float Crit
    {
        get { return mCrit; }
        set { mCrit = value; }
    }

    public float CritAnti
    {
        get { return mCritAnti; }
        set { mCritAnti = value; }
    }

    public float ShanBi
    {
        get { return mShanBi; }
        set { mShanBi = value; }
    }
}

/// <summary>
/// 角色基础属性
/// </summary>
public class RoleBase
{
    /// <summary>
    /// 角色名称
    /// </summary>
    private string mName;

    /// <summary>
    /// 角色等级
    /// </summary>
    private int mLevel;

    /// <summary>
    /// 角色血量
    /// </summary>
    private int mHp;

    /// <summary>
    /// The maximum that the Hp setter clamps against, so it has to be set before Hp.
    /// </summary>
    private int mHpMax;

    /// <summary>
    /// 角色当前经验
    /// </summary>
    private int mExp;

    /// <summary>
    /// 角色最大经验
    /// </summary>
    private int mExpMax;

    /// <summary>
    /// 移动速度
    /// </summary>
    private float mMoveSpeed;

	/// <summary>
	/// 冲刺速度
	/// </summary>
	private float mSpurtSpeed = 4;

    /// <summary>
    /// 攻击
    /// </summary>
    private float mAttack;

    /// <summary>
    /// 护甲
    /// </summary>
    private float mDefense;

    /// <summary>
    /// 暴击
    /// </summary>
    private float mCrit;

    /// <summary>
    /// 韧性
    /// </summary>
    private float mTough;

    /// <summary>
    /// 装备攻击力
    /// </summary>
    private int mEquipAttack;

    /// <summary>
    /// 总战力
    /// </summary>
    private int mFightPoint;

    /// <summary>
    /// 击杀经验
    /// </summary>
    private int mKillExp;

    /// <summary>
    /// 击杀金币数
    /// </summary>
    private int mKillGold;

    /// <summary>
    /// 击杀掉落物品
    /// </summary>
    private string mKillGoods;

	/// <summary>
	/// 死亡特效
	/// </summary>
	private string mDeathEffect;

    /// <summary>
    /// 出生特效
    /// </summary>
    private string mBornEffect;

	/// <summary>
	/// 冲刺动作
	/// </summary>
	private string mSpurtAni;

	/// <summary>
	/// 冲刺特效 其它
	/// </summary>
	private string mSpurtEffect1;

	/// <summary>
	/// 冲刺特效 地上
	/// </summary>
	private string mSpurtEffect2;

    /// <summary>
    /// Every field starts at its type's default, 0 or null, except mSpurtSpeed, which starts at 4.
    /// </summary>
    public RoleBase() { }


    //角色名称
    public string Name {
        get { return mName; }
        set { mName = value; }
    }

    //角色等级
    public int Level {
        get { return mLevel; }
        set { mLevel = value; }
    }

    //角色最大血量
    public int HpMax {
        get { return mHpMax; }
        set { mHpMax = value; }
    }

    //角色血量
    public int Hp {
        get { return mHp; }
        // Clamps to 0 through the current mHpMax; while mHpMax is still 0, any value is stored as
        // 0.
        set { mHp = Mathf.Clamp(value, 0, mHpMax); }
    }

    //角色经验最大值
    public int ExpMax {
        get { return mExpMax; }
        set { mExpMax = value; }
    }

    //角色经验值
    public int Exp {
        get { return mExp; }
        set { mExp = value; }
    }

    // 角色移动速度
    public float MoveSpeed {
        get { return mMoveSpeed; }
        set { mMoveSpeed = value; }
    }

	/// <summary>
	/// 角色冲刺速度
	/// </summary>
	public float SpurtSpeed {
		get { return mSpurtSpeed; }
		set { mSpurtSpeed = value; }
	}

    //角色攻击力
    public float Attack {
        get { return mAttack; }
        set { mAttack = value; }
    }

    //角色防御
    public float Defense {
        get { return mDefense; }
        set { mDefense = value; }
    }

    //角色暴击
    public float Crit {
        get { return mCrit; }
        set { mCrit = value; }
    }

    //角色韧性
    public float Tough {
        get { return mTough; }
        set { mTough = value; }
    }

    //装备攻击力
    public int EquipAttack {
        get { return mEquipAttack; }
        set { mEquipAttack = value; }
    }

    //战力
    public int FightPoint {
        get { return mFightPoint; }
        set { mFightPoint = value; }
    }

    //击杀经验
    public int KillExp {
        get { return mKillExp; }
        set { mKillExp = value; }
    }

    //击杀金币数
    public int KillGold {
        get { return mKillGold; }
        set { mKillGold = value; }
    }

    //击杀掉落物品
    public string KillGoods {
        get { return mKillGoods; }
        set { mKillGoods = value; }
    }


	/// <summary>
	/// 死亡特效
	/// </summary>
	public string DeathEffect {
		get { return mDeathEffect; }
		set { mDeathEffect = value; }
	}

	/// <summary>
	/// 出生特效
	/// </summary>
	public string BornEffect {
		get { return mBornEffect; }
		set { mBornEffect = value; }
	}

	/// <summary>
	/// 冲刺动作
	/// </summary>
	public string SpurtAni {
		get { return mSpurtAni; }
		set { mSpurtAni = value; }
	}

	/// <summary>
	/// 冲刺特效 其它
	/// </summary>
	public string SpurtEffect1 {
		get { return mSpurtEffect1; }
		set { mSpurtEffect1 = value; }
	}

	/// <summary>
	/// 冲刺特效 地上
	/// </summary>
	public string SpurtEffect2 {
		get { return mSpurtEffect2; }
		set { mSpurtEffect2 = value; }
	}
}

/// <summary>
/// buff 战斗属性
/// </summary>
public class RoleBattleAttr
{
    /// <summary>
    /// The owner supplies both the base stats and the buff fractions used in every recalculation.
    /// </summary>
    private Role mOwner;
    private int mHp;
    private int mHpMax;
    private float mAttack;
    private float mDefense;
    private float mCrit;
    private float mTough;

    public RoleBattleAttr(Role owner) {
        mOwner = owner;
    }

    /// <summary>
    /// Copies the base values without applying buffs. Role.InitData uses it once to seed the battle
    /// values.
    /// </summary>
    public void UpdateAttr() {
        if( mOwner == null ) {
            return;
        }

        mHp = mOwner.mRoleBase.Hp;
        mHpMax = mOwner.mRoleBase.HpMax;
        mAttack = mOwner.mRoleBase.Attack;
        mDefense = mOwner.mRoleBase.Defense;
        mCrit = mOwner.mRoleBase.Crit;
        mTough = mOwner.mRoleBase.Tough;
    }

    /// <summary>
    /// Each stat becomes base * (1 + fraction), and HpMax is truncated to an int. When HpMax rises,
    /// the gain is added to Hp. For example, 1000 with a fraction of 0.25 gives 1250, so Hp 600
    /// becomes 850. When HpMax falls, Hp is only clamped. For example, with a fraction of -0.1,
    /// HpMax is 900, and Hp 950 becomes 900.
    /// </summary>
    public void UpdateBattleAttr() {
        if( mOwner == null ) {
            return;
        }
        int oldHpMax = mHpMax;
        mHpMax = ( int )( mOwner.mRoleBase.HpMax * ( 1 + mOwner.mRoleBuffAttr.HpMaxPer ) );
        mAttack = mOwner.mRoleBase.Attack * ( 1 + mOwner.mRoleBuffAttr.AttackPer );
        mDefense = mOwner.mRoleBase.Defense * ( 1 + mOwner.mRoleBuffAttr.DefensePer );
        mCrit = mOwner.mRoleBase.Crit * ( 1 + mOwner.mRoleBuffAttr.CritPer );
        mTough = mOwner.mRoleBase.Tough * ( 1 + mOwner.mRoleBuffAttr.ToughPer );

        //若buff或者debuff增加了最大血量 则当前血量增加
        int addHpValue = mHpMax - oldHpMax;
        if( addHpValue >= 0 ) {
            Hp += addHpValue;
        }

        //若buff或者debuff减少了最大血量 则当前血量减少
        if( Hp > mHpMax ) {
            Hp = mHpMax;
        }
    }

    /// <summary>
    /// Uses the same formulas as UpdateBattleAttr but writes mHp directly, which refills the role
    /// to the new HpMax.
    /// </summary>
    public void UpdateInBattle() {
        if( mOwner == null ) {
            return;
        }
        int oldHpMax = mHpMax;
        mHpMax = ( int )( mOwner.mRoleBase.HpMax * ( 1 + mOwner.mRoleBuffAttr.HpMaxPer ) );
        mAttack = mOwner.mRoleBase.Attack * ( 1 + mOwner.mRoleBuffAttr.AttackPer );
        mDefense = mOwner.mRoleBase.Defense * ( 1 + mOwner.mRoleBuffAttr.DefensePer );
        mCrit = mOwner.mRoleBase.Crit * ( 1 + mOwner.mRoleBuffAttr.CritPer );
        mTough = mOwner.mRoleBase.Tough * ( 1 + mOwner.mRoleBuffAttr.ToughPer );

        mHp = mHpMax;
    }

    /// <summary>
    /// Setting HpMax does not clamp the current Hp; only the Hp setter clamps.
    /// </summary>
    public int HpMax {
        get { return mHpMax; }
        set { mHpMax = value; }
    }

    public int Hp {
        get { return mHp; }
        // Clamps to the range 0 to mHpMax, so updating mHpMax before Hp matters whenever both
        // change.
        set { mHp = Mathf.Clamp( value, 0, mHpMax ); }
    }

    public float Attack {
        get { return mAttack; }
        set { mAttack = value; }
    }

    public float Defense {
        get { return mDefense; }
        set { mDefense = value; }
    }

    public float Crit {
        get { return mCrit; }
        set { mCrit = value; }
    }

    public float Tough {
        get { return mTough; }
        set { mTough = value; }
    }
}

// buff 属性
public class RoleBuffAttr
{
    /// <summary>
    /// Stored by the constructor for this role's buff state.
    /// </summary>
    private Role mOwner;
    /// <summary>
    /// The fractions are applied as 1 + fraction, so 0.2 means +20% and -0.1 means -10%.
    /// </summary>
    private float mHpMaxPer;
    private float mAttackPer;
    private float mDefensePer;
    private float mCritPer;
    private float mToughPer;
    private bool mWudi;
    private bool mNoCd;
    private bool mBaTi;

    public RoleBuffAttr(Role owner) {
        mOwner = owner;
    }

    /// <summary>
    /// 清零 有待传递 每次 战斗中属性 用此接口
    /// </summary>
    public void Reset() {
        // Clears only the five fractions; the Wudi and NoCD flags keep their values.
        mHpMaxPer = 0;
        mAttackPer = 0;
        mDefensePer = 0;
        mCritPer = 0;
        mToughPer = 0;
    }

    public bool NoCD {
        get { return mNoCd; }
        set { mNoCd = value; }
    }
    public bool Wudi {
        get { return mWudi; }
        set { mWudi = value; }
    }

    public float HpMaxPer {
        get { return mHpMaxPer; }
        set { mHpMaxPer = value; }
    }

    public float AttackPer {
        get { return mAttackPer; }
        set { mAttackPer = value; }
    }

    public float DefensePer {
        get { return mDefensePer; }
        set { mDefensePer = value; }
    }

    public float CritPer {
        get { return mCritPer; }
        set { mCritPer = value; }
    }

    public float ToughPer {
        get { return mToughPer; }
        set { mToughPer = value; }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Runs a battle stage. Init builds the BattleScene and reads its time limit, UiInitFirst binds the
/// UIBattle and subscribes to partner events, and OnSceneComplete creates the roles and registers
/// input listeners that steer the controlled partner. Update moves the state from Waiting to Run,
/// counts the time limit down and fails the fight when it reaches zero. RoleDead hands control to a
/// living partner or decides defeat, and a boss's death kills the remaining enemies. Release
/// removes the subscriptions, and most other methods forward to mUIBattle only when it exists.
/// </summary>
public class BattleMode : GameMode
{
	/// <summary>
	/// Waiting moves to Run after more than 1 s. End is set on victory or when the time runs out,
	/// and stops stage logic and the countdown.
	/// </summary>
	public enum State
	{
		Waiting,
		Run,
		End
	}
	/// <summary>
	/// Created in Init, reset in OnSceneComplete and updated each frame in Run and End. It also
	/// holds the combo count that HitNotify changes.
	/// </summary>
	public BattleStatistic mStatistic;
	public BattleMode.State mState;
	/// <summary>
	/// Seconds left, copied from the scene in Init. Update lowers it during Run and clamps it to 0
	/// on timeout.
	/// </summary>
	public float mTimeOut;

	/// <summary>
	/// Only read during Waiting. It is reset when the battle starts and keeps growing afterwards
	/// without further use.
	/// </summary>
	public float mTimeEllaps;

	public UIBattle mUIBattle;

	/// <summary>
	/// Set by RoleDead for each death. FightVictory reads its transform, so a death must be
	/// recorded before victory is declared.
	/// </summary>
	private Role mCurKiller;

	public BattleMode(int sceneId):base(sceneId)
	{
	}
	public override void Init()
	{
		// The scene must exist before the time limit is read from it a few lines below.
		this.mGameScene = new BattleScene(this.mSceneId);
		base.Init();
		this.mState = BattleMode.State.Waiting;
		this.mStatistic = new BattleStatistic(this);
		this.mTimeOut = this.mGameScene.mTimeOut;
		this.mTimeEllaps = 0f;
		TDController.Instance.missionBegin(this.mSceneId.ToString());
	}
	public override void UiInitFirst()
	{
		this.mTimeEllaps = 0f;
		// Reuses a UIBattle that is already bound. Otherwise it finds the object by name, creates
		// it if it is missing and adds the component if needed.
		if (this.mUIBattle == null)
		{
			GameObject gameObject = GameObject.Find("UIBattle");
			if (gameObject == null)
			{
				gameObject = new GameObject("UIBattle");
			}
			this.mUIBattle = gameObject.GetComponent<UIBattle>();
			if (this.mUIBattle == null)
			{
				this.mUIBattle = gameObject.AddComponent<UIBattle>();
			}
		}
		this.mUIBattle.Init();
		// Each call adds these handlers again, and Release removes one of each, so every call
		// needs a matching Release.
		DelegateEventHandle.OnExpUpdate += new DelegateEventHandle.Action<PartnerInfo>(this.ExpChange);
		DelegateEventHandle.OnLevelUpdate += new DelegateEventHandle.Action<PartnerInfo>(this.LevelUpEffect);
		DelegateEventHandle.OnHitBreakTest += new DelegateEventHandle.Action(this.HitBreakTest);
	}
	public override void OnSceneComplete()
	{
		this.mStatistic.Init();
		JiFeiDianAbout.InitEnterBattle();
		BattleScene battleScene = this.mGameScene as BattleScene;
		if (battleScene != null)
		{
			battleScene.CreateRoles();
		}
		// These listeners are removed by event key in Release.
		NotificationDelegCenter.getInstance().addEventListener(Global.DoubleClick, new OnNotificationDelegate(this.DoubleClickCallback));
		NotificationDelegCenter.getInstance().addEventListener(Global.TouchPosition, new OnNotificationDelegate(this.TouchMoveCallback));
        NotificationDelegCenter.getInstance().addEventListener(Global.BaPingTouch, new OnNotificationDelegate(this.BaPingTouchCallback));
        NotificationDelegCenter.getInstance().addEventListener(Global.JoystickMove, new OnNotificationDelegate(this.JoyStickMoveCallback));
	}
	/// <summary>
	/// Only the partner the player controls starts the stage music and notifies the UI. A boss gets
	/// boss AI and a boss HP bar, and every other non-partner role gets normal AI, started
	/// immediately.
	/// </summary>
	public override void OnRoleCreateComplete(Role role)
	{
		if (role is Partner)
		{
			if (role.EId == PlayerSelf.Instance.CtrlEId)
			{
				DataFuben fuben = DataCache.GetFubenById(this.mSceneId);
				if (fuben != null)
				{
					string bgm = fuben.bgm;
					AudioClip audio = AudioResMgr.Instance.GetAudio(bgm);
					if (audio != null)
					{
						AudioManager.Instance.PlayBgMusic(audio);
					}
				}
				if (this.mUIBattle != null)
				{
					this.mUIBattle.OnMainRoleComplete();
				}
			}
		}
		else if (role is Boss)
		{
			AIBossControl aiBossControl = role.mRoleGO.GetComponent<AIBossControl>();
			if (aiBossControl == null)
			{
				aiBossControl = role.mRoleGO.AddComponent<AIBossControl>();
			}
			aiBossControl.AIInit();
			aiBossControl.SetAIStart(true);
			if (this.mUIBattle != null)
			{
				this.mUIBattle.OnBossBuildComplete(role);
			}
		}
		else
		{
			AIControl aiControl = role.mRoleGO.GetComponent<AIControl>();
			if (aiControl == null)
			{
				aiControl = role.mRoleGO.AddComponent<AIControl>();
			}
			aiControl.AIInit();
			aiControl.SetAIStart(true);
		}
		base.OnRoleCreateComplete(role);
	}
	/// <summary>
	/// Shows guide prompts for a first fight, and for a first buff use when the backpack holds that
	/// buff item.
	/// </summary>
	public virtual void FirstFucusCompleteInBattle()
	{
		if (PlayerSelf.Instance.FirstFight)
		{
			GuideManager.Instance.FirstFight();
		}
		int buffItemCount = PlayerSelf.Instance.mBackPack.GetTotalNumById(Global.AttrBuffPropId);
		if (PlayerSelf.Instance.FirstUseBuff && buffItemCount > 0)
		{
			GuideManager.Instance.HasBuffItem(Global.AttrBuffPropId);
		}
	}
	/// <summary>
	/// Moves the camera to the new partner and updates the HP bars: the partner matching CtrlEId
	/// has its overhead HP bar hidden, and all others show theirs.
	/// </summary>
	public void ChangeControlPartnerNotify(Partner newControlTarget)
	{
		FollowTarget followTarget = Camera.main.GetComponent<FollowTarget>();
		if (followTarget)
		{
			followTarget.SetFollowTarget(newControlTarget.mRoleGO.transform, true, false);
			followTarget.SetFollowState(true);
		}
		List<Partner> partners = GameSystem.Instance.mClient.mRoleManager.mPartners;
		using (List<Partner>.Enumerator enumerator = partners.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Partner current = enumerator.Current;
				if (current.EId == PlayerSelf.Instance.CtrlEId)
				{
					current.SetHpVisible(false);
				}
				else
				{
					current.SetHpVisible(true);
				}
			}
		}
		if (this.mUIBattle != null)
		{
			this.mUIBattle.OnMainRoleComplete();
		}
	}
	public void BattleStart()
	{
		this.mState = BattleMode.State.Run;
	}
	/// <summary>
	/// Counts the combo. A hit by the controlled partner adds one, and a hit on the controlled
	/// partner resets it, so a combo of 5 becomes 6 after landing a hit and 0 after taking one.
	/// </summary>
	public void HitNotify(Role attacker, Role beAttacker)
	{
		if (attacker != null && RoleUtility.IsCurControlPartner(attacker))
		{
			this.mStatistic.Combe++;
		}
		if (beAttacker != null && RoleUtility.IsCurControlPartner(beAttacker))
		{
			this.mStatistic.Combe = 0;
		}
	}
	public void CombeChange(int combeCount)
	{
		if (this.mUIBattle == null)
		{
			return;
		}
		this.mUIBattle.CombeChange(combeCount);
	}
	public void SetGoFlag(bool visible)
	{
		if (this.mUIBattle != null)
		{
			this.mUIBattle.SetGoFlag(visible);
		}
	}
	public void BuffChange(Role target)
	{
		if (RoleUtility.IsCurControlPartner(target))
		{
			this.mUIBattle.OnBuffChanged(target);
		}
	}
	public void BuffEffectTip(DataBuff buff)
	{
		if (buff != null)
		{
			EffectTip.Instance.Display(buff.tipIcon);
		}
	}
	public void RoleHpChange(Role target)
	{
		if (this.mUIBattle != null)
		{
			if (RoleUtility.IsCurControlPartner(target))
			{
				this.mUIBattle.OnCtrPartnerHpChange(target);
				// Example: 150 of 1000 HP gives 0.15, which turns the danger tip on. Exactly 20%
				// also turns it on.
				float hpRate = (float)target.mRoleBattleAttr.Hp * 1f / (float)target.mRoleBattleAttr.HpMax;
				if (hpRate > 0.2f)
				{
					this.mUIBattle.StartDangerousTip(false);
				}
				else
				{
					this.mUIBattle.StartDangerousTip(true);
				}
			}
			if (target is Boss)
			{
				this.mUIBattle.OnBossHpChange(target);
			}
		}
	}
	public void SkillEffectWithNocd(bool enable)
	{
		if (this.mUIBattle != null)
		{
			this.mUIBattle.SetNocdEffect(enable);
		}
	}
	public Role CurKiller
	{
		get
		{
			return this.mCurKiller;
		}
		set
		{
			this.mCurKiller = value;
		}
	}
	/// <summary>
	/// When the controlled partner dies, the respawn z is stored and control passes to a living
	/// partner, then the method returns early. Defeat is checked only when no partner is alive. An
	/// enemy's death is reported to the scene, and a boss's death also kills every remaining enemy,
	/// credited to the same killer.
	/// </summary>
	public void RoleDead(Role killer, Role target)
	{
		this.CurKiller = killer;
		Partner partner = target as Partner;
		if (partner != null)
		{
			if (RoleUtility.IsCurControlPartner(target))
			{
				JiFeiDianAbout.DieInThisBattle = true;
				BattleScene battleScene = this.mGameScene as BattleScene;
				if (battleScene != null)
				{
					battleScene.SetCurBornPositionZ(target.GetPositionZ());
				}
				Partner alivePartner = GameSystem.Instance.mClient.mRoleManager.GetAPartnerAlive();
				if (alivePartner != null)
				{
					PlayerSelf.Instance.CtrlEId = alivePartner.EId;
					this.ChangeControlPartnerNotify(alivePartner);
					return;
				}
			}
			// Also reached when a partner that is not controlled dies, or when the controlled
			// partner dies with no one left to take over.
			int partnerAliveCount = GameSystem.Instance.mClient.mRoleManager.GetPartnerAliveCount();
			if (partnerAliveCount <= 0)
			{
				this.FightFailedDie();
			}
		}
		else
		{
			BattleScene battleScene = this.mGameScene as BattleScene;
			if (battleScene != null)
			{
				battleScene.EnemyDie();
			}
			if (target is Boss)
			{
				if (this.mUIBattle != null)
				{
					this.mUIBattle.OnBossDie();
				}
				List<Role> allAliveEnemy = GameSystem.Instance.mClient.mRoleManager.GetAllAliveEnemy();
				foreach (Role current in allAliveEnemy)
				{
					current.ChangeHp(-current.mRoleBattleAttr.Hp);
					current.OnDead();
					current.fsm.ChangeSingleState(new RoleStateDie(current.fsm));
					GameBrain.Instance.KilledTarget(killer, current, true);
				}
			}
		}
	}
	/// <summary>
	/// Expiry changes update the UI only for the controlled partner.
	/// </summary>
	public void ExpChange(PartnerInfo pInfo)
	{
		if (pInfo != null && pInfo.EditId == PlayerSelf.Instance.CtrlEId)
		{
			if (this.mUIBattle != null)
			{
				this.mUIBattle.OnCtrlPartnerExpChange(pInfo);
			}
		}
	}
	public void LevelUpEffect(PartnerInfo pInfo)
	{
		if (pInfo != null)
		{
			Partner partner = GameSystem.Instance.mClient.mRoleManager.GetPartnerById(pInfo.EditId);
			if (partner != null && partner.mRoleControl != null)
			{
				partner.mRoleControl.PlayLevelUpEffect();
			}
			if (this.mUIBattle != null)
			{
				this.mUIBattle.OnLevelUpEffect(pInfo);
			}
		}
	}
	/// <summary>
	/// Recomputes the partner's battle attributes for the new level. The UI is refreshed only when
	/// that partner is the controlled one.
	/// </summary>
	public void LevelChangeInBattle(PartnerInfo pInfo)
	{
		if (pInfo != null)
		{
			Partner partner = GameSystem.Instance.mClient.mRoleManager.GetPartnerById(pInfo.EditId);
			if (partner != null)
			{
				partner.UpdateAttrInBattle(pInfo);
			}
			if (partner != null && partner.EId == PlayerSelf.Instance.CtrlEId && this.mUIBattle != null)
			{
				this.mUIBattle.OnCtrlPartnerLevelChange(partner);
			}
		}
	}
	/// <summary>
	/// The defeat flag is set even without a UI, but the failure report and the defeat screen both
	/// need mUIBattle.
	/// </summary>
	public virtual void FightFailedDie()
	{
		JiFeiDianAbout.LastFailed = true;
		if (this.mUIBattle != null)
		{
			TDController.Instance.missionFail(this.mSceneId.ToString(), "dead");
			this.mUIBattle.FightFailedDie();
		}
	}
	public virtual void FightFailedNotime()
	{
		if (this.mUIBattle != null)
		{
			TDController.Instance.missionFail(this.mSceneId.ToString(), "timeout");
			this.mUIBattle.FightFailedNotime();
		}
	}
	/// <summary>
	/// Setting End stops the countdown and the stage logic. The camera focuses on the killer at a
	/// validated z, and the same 1.5 s duration goes to both the camera delay and the victory UI.
	/// </summary>
	public virtual void FightVictory()
	{
		this.mState = BattleMode.State.End;
		TDController.Instance.missionSuccess(this.mSceneId.ToString());
		GameBrain.Instance.PassedFuben(this.mSceneId);
		float duration = 1.5f;
		float validPosZ = ToolUtility.GetValidPosZ(this.CurKiller.mRoleControl.transform.position.z, 0f);
		CameraDelay.Instance.OpenCameraDelay(0.2f, duration, new Vector3(this.CurKiller.mRoleControl.transform.position.x, this.CurKiller.mRoleControl.transform.position.y, validPosZ));
		if (this.mUIBattle != null)
		{
			this.mUIBattle.FightVictory(this.mStatistic, duration);
		}
	}
	/// <summary>
	/// While the skill runs, every role except the owner is time-locked; calling with isStart false
	/// releases them.
	/// </summary>
	public override void BaPingSkill(Role owner, bool isStart)
	{
		this.mUIBattle.BaPingSkillPanel(isStart);
		List<Role> allPlayerExceptTarget = GameSystem.Instance.mClient.mRoleManager.GetAllPlayerExceptTarget(owner);
		foreach (Role current in allPlayerExceptTarget)
		{
			current.TimeLock(isStart);
		}
	}
	/// <summary>
	/// Waiting switches to Run after more than 1 s. Run updates the statistics and enemy triggers
	/// and counts the time limit down. End keeps updating the statistics but returns before the
	/// countdown display, so the timer shown stays frozen.
	/// </summary>
	public override void Update()
	{
		base.Update();
		this.mTimeEllaps += Time.deltaTime;
		if (this.mState == BattleMode.State.Waiting)
		{
			if (this.mTimeEllaps > 1f)
			{
				this.mTimeEllaps = 0f;
				this.BattleStart();
			}
		}
		else if (this.mState == BattleMode.State.Run)
		{
			if (this.mStatistic != null)
			{
				this.mStatistic.Update(Time.deltaTime);
			}
			BattleScene battleScene = this.mGameScene as BattleScene;
			if (battleScene != null)
			{
				battleScene.CheckEnemyTrigger();
			}
			// The clock stands while every hero is dead (the defeat dialog is up) and goes on after a revive.
			if (GameSystem.Instance.mClient.mRoleManager.GetPartnerAliveCount() > 0)
				this.mTimeOut -= Time.deltaTime;
			// On timeout the state becomes End before the failure is reported, so this runs only
			// once. The countdown still shows 0 for that frame.
			if (this.mTimeOut <= 0f)
			{
				this.mTimeOut = 0f;
				this.mState = BattleMode.State.End;
				this.FightFailedNotime();
			}
		}
		else
		{
			if (this.mState == BattleMode.State.End)
			{
				if (this.mStatistic != null)
				{
					this.mStatistic.Update(Time.deltaTime);
				}
				return;
			}
		}
		if (this.mUIBattle != null)
		{
			this.mUIBattle.ShowCountDown(this.mTimeOut);
		}
	}
	public override void LateUpdate()
	{
		base.LateUpdate();
	}
	/// <summary>
	/// Undoes the subscriptions made in UiInitFirst and the listeners added in OnSceneComplete
	/// before releasing the base mode.
	/// </summary>
	public override void Release()
	{
		DelegateEventHandle.OnHitBreakTest -= new DelegateEventHandle.Action(this.HitBreakTest);
		DelegateEventHandle.OnLevelUpdate -= new DelegateEventHandle.Action<PartnerInfo>(this.LevelUpEffect);
		DelegateEventHandle.OnExpUpdate -= new DelegateEventHandle.Action<PartnerInfo>(this.ExpChange);
		NotificationDelegCenter.getInstance().removeEventListener(Global.DoubleClick);
		NotificationDelegCenter.getInstance().removeEventListener(Global.TouchPosition);
        NotificationDelegCenter.getInstance().removeEventListener(Global.BaPingTouch);
        NotificationDelegCenter.getInstance().removeEventListener(Global.JoystickMove);
		base.Release();
	}
	/// <summary>
	/// Raised by the OnHitBreakTest event. It launches the controlled partner into a hurt-fly state
	/// with zero speeds.
	/// </summary>
	private void HitBreakTest()
	{
		Partner curControlPartner = RoleUtility.GetCurControlPartner();
		if (curControlPartner != null)
		{
			RoleHurtFlyEnterData enterData = new RoleHurtFlyEnterData(0f, 0f, Direction.Right, 0.5f);
			curControlPartner.fsm.ChangeSingleState(new RoleStateHurtFly(enterData, curControlPartner.fsm));
		}
	}
	public void BaPingTouchCallback(Notification notification)
	{
		BaPingTouchData touchData = notification as BaPingTouchData;
        float posZ = touchData.posZ;
        float posY = touchData.posY;
        bool isDown = touchData.isDown;
		Partner curControlPartner = RoleUtility.GetCurControlPartner();
		if (curControlPartner != null)
		{
            curControlPartner.BaPingTouchCommand(posZ, posY, isDown);
		}
	}
    public void TouchMoveCallback(Notification notification)
    {
        TouchPositionData touchData = notification as TouchPositionData;
        float posZ = touchData.posZ;
        Partner curControlPartner = RoleUtility.GetCurControlPartner();
        if (curControlPartner != null)
        {
            curControlPartner.CommandMoveTo(posZ);
        }
    }
	/// <summary>
	/// Sprints 10 units along z in the direction of the click's axis, with 0 counting as positive.
	/// From z 4, an axisZ of -0.3 sprints to -6.
	/// </summary>
	public void DoubleClickCallback(Notification notification)
	{
		DoubleClickData doubleClickData = notification as DoubleClickData;
		float axisZ = doubleClickData.axisZ;
		Partner curControlPartner = RoleUtility.GetCurControlPartner();
		if (curControlPartner != null)
		{
			float positionZ = curControlPartner.GetPositionZ();
			float targetPosZ = 0f;
			if (axisZ >= 0f)
			{
				targetPosZ = positionZ + 10f;
			}
			else
			{
				targetPosZ = positionZ - 10f;
			}
			curControlPartner.TouchCommandSpurtTo(targetPosZ);
		}
	}
	/// <summary>
	/// A positive axis faces the partner right and moves it toward a point 10 units ahead, and a
	/// negative axis does the same to the left. Each event re-issues the target, and an axis of
	/// exactly 0 clears the facing and stops the partner.
	/// </summary>
	public void JoyStickMoveCallback(Notification notification)
	{
		JoystickEventData joystickEventData = notification as JoystickEventData;
		float axisZ = joystickEventData.axisZ;
		Partner curControlPartner = RoleUtility.GetCurControlPartner();
		if (curControlPartner != null)
		{
			float positionZ = curControlPartner.GetPositionZ();
			if (axisZ > 0f)
			{
				curControlPartner.SetPreDir(Direction.Right);
				float targetPosZ = positionZ + 10f;
				curControlPartner.CommandMoveTo(targetPosZ);
			}
			else
			{
				if (axisZ < 0f)
				{
					curControlPartner.SetPreDir(Direction.Left);
					float targetPosZ = positionZ - 10f;
					curControlPartner.CommandMoveTo(targetPosZ);
				}
				else
				{
					if (axisZ == 0f)
					{
						curControlPartner.SetPreDir(Direction.Null);
						curControlPartner.StopMove();
					}
				}
			}
		}
	}
}

/*
 * Holds the in-battle HUD and routes battle events to its panels. Init puts every optional panel
 * back in its starting state, and finds the damage-number Hud and the danger tip by scene object
 * name when they are not assigned. OnMainRoleComplete then binds the skill, buff, head and
 * experience panels to the controlled partner and, at the end of the frame, tells the BattleMode
 * that the first focus is complete. Later calls update HP, experience, level, buffs and boss HP,
 * show combo counts and countdowns, and end the fight through the victory or failure views. Pause
 * stops the game by setting Global.TimeScale and Time.timeScale to zero.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIBattle : MonoBehaviour
{
    public GameObject mSkillPanelLeft;
    public GameObject mSkillPanelRight;
    

    public BuffPanel mBuffPanel;

    #region 角色控制
    public GameObject mJoysticTouch;
    public GameObject mJoystick;
    public GameObject mDirectionkey;
    #endregion
    #region 伤害飘字
    // 飘字
    public GameObject mHud;
    public DangerousTip mDangerTip;
    /// <summary>
    /// Taken from mHud in Init; ShowDamageNumber does nothing until Init has run.
    /// </summary>
    private Hud mHudScript;

    #endregion

    #region 霸屏技能面板
    // 霸屏技能面板
    public GameObject mBaPingTouch;
    #endregion

    #region Boss昆虫血条
    // Boss昆虫血条
    public BossHp mBossHp;
    #endregion

    #region 伙伴血条,经验,等级
    // 伙伴血条
    public PartnerHeadPanel mPartnerHead;
    #endregion

    #region Pause

    // Pause
    public Button mPauseBtn;
    public PauseMenu mPauseMenu;



    #endregion Pause

    // 倒计时
    public CountDown mCountDown;
    // 连击
    public Combe mCombe;
    // go
    public GameObject mGoFlag;

    // 伙伴经验条
    public PartnerExp mPartnerExp;
    //block
    public GameObject mOptionBlock;
    //胜利特效
    public GameObject mVictoryEffect;
    // 胜利
    public VictoryDialog mVictoryDlg;
    //失败
    public FightFailed mFightFailed;
    public FailedWithoutTime mFailedWithoutTime;
    //先知放到屏幕上，效果
    public BattleUIEffect mBattleUIEffect;

    //购买成功的提示
    public GameObject mBuySuccess;

    /// <summary>
    /// Only the pause button is wired here; every other panel is driven by calls from battle code.
    /// </summary>
    void Awake()
    {
        EventTriggerListener.Get(mPauseBtn.gameObject).onClick = OnPauseClick;
    }

    /// <summary>
    /// Puts each panel back in its starting state and must run before OnMainRoleComplete binds them
    /// to a partner.
    /// </summary>
    public void Init()
    {
        if(mSkillPanelLeft != null)
        {
            // The left skill panel is shown only when joystick control is off.
            mSkillPanelLeft.SetActive(!Global.ControlWithJoyStick);
        }

        if (mSkillPanelRight != null)
        {
            // Clears the no-cooldown effect on the right skill panel before the panel is shown.
            SetNocdEffect(false);
            mSkillPanelRight.SetActive(true);
        }

        if (mJoysticTouch != null)
            mJoysticTouch.SetActive(false);

        if (mJoystick != null)
            mJoystick.SetActive(false);

        if (mDirectionkey != null)
            mDirectionkey.SetActive(true);

        if (mBuffPanel != null)
        {
            mBuffPanel.gameObject.SetActive(false);
        }

        // When not assigned in the inspector, the Hud and the danger tip are found by scene object
        // name, so renaming those objects breaks Init.
        if (mHud == null)
            mHud = GameObject.Find("Hud");
        mHudScript = mHud.GetComponent<Hud>();

        if (mDangerTip == null)
        {
            GameObject screenFade = GameObject.Find("ScreenFade");
            mDangerTip = screenFade.GetComponent<DangerousTip>();
        }

        if (mBaPingTouch != null)
        {
            mBaPingTouch.SetActive(false);
        }

        if (mBossHp != null)
        {
            mBossHp.gameObject.SetActive(false);
        }

        if (mPartnerHead != null)
        {
            mPartnerHead.gameObject.SetActive(false);
        }

        if (mPauseMenu != null)
        {
            mPauseMenu.gameObject.SetActive(false);
        }

        if (mCombe != null)
        {
            mCombe.FadeOut(true);
        }

        if (mGoFlag != null)
        {
            mGoFlag.SetActive(false);
        }

        if (mOptionBlock != null)
        {
            mOptionBlock.SetActive(false);
        }

        if (mVictoryEffect != null)
        {
            mVictoryEffect.gameObject.SetActive(false);
        }

        if (mVictoryDlg != null)
        {
            mVictoryDlg.gameObject.SetActive(false);
        }

        if (mFightFailed != null)
        {
            mFightFailed.gameObject.SetActive(false);
        }

        if (mFailedWithoutTime != null)
        {
            mFailedWithoutTime.gameObject.SetActive(false);
        }

        mBuySuccess.SetActive(false);
    }


    void OnEnable()
    {
        // Subscribed only while enabled, matched by the removal in OnDisable.
        DelegateEventHandle.OnRechargeActivityResult += OnRActivityUpdate;
    }

    void OnDisable()
    {
        DelegateEventHandle.OnRechargeActivityResult -= OnRActivityUpdate;
    }

    void OnRActivityUpdate(RActivityType type, bool success)
    {
        // Failed purchases are ignored, and the activity type is not used.
        if (!success)
            return;

        if (mBuySuccess != null)
        {
            mBuySuccess.SetActive(true);
            Animation anim = mBuySuccess.GetComponent<Animation>();
            if (anim != null)
            {
                // Rewinding before Play restarts the banner animation even if an earlier purchase
                // left it mid-play.
                anim.Rewind();
                anim.Play();
            }

            ObjActiver activer = mBuySuccess.GetComponent<ObjActiver>();
            if (activer == null)
            {
                // Adds the component on first use so no prefab setup is needed; the 2-second
                // lifetime is set before Reset restarts it.
                activer = mBuySuccess.AddComponent<ObjActiver>();
            }
            activer.mAliveTime = 2f;
            activer.Reset();
        }
    }

    public void OnMainRoleComplete()
    {
        // Without a controlled partner no panel is bound, but the delayed focus notification below
        // still runs.
        Partner partner = RoleUtility.GetCurControlPartner();
        if (partner != null)
        {
            //技能
            BattleScene battleScene = ToolUtility.GetBattleScene();
            BattleUISkill rightSkillPanel = mSkillPanelRight.GetComponent<BattleUISkill>();
            rightSkillPanel.Init(partner);

            //增益
            if (mBuffPanel != null)
            {
                // 屏蔽试玩的情况
                if (battleScene != null && battleScene.ShiWan)
                    mBuffPanel.gameObject.SetActive(false);
                else
                    mBuffPanel.gameObject.SetActive(true);
                // In a trial battle (ShiWan) the buff panel is hidden, yet it is still initialised
                // with the partner here.
                mBuffPanel.Init(partner);
            }

            //血条
            if (mPartnerHead != null)
            {
                mPartnerHead.gameObject.SetActive(true);
                mPartnerHead.SetBaseInfo(partner);
                mPartnerHead.SetHpRange(partner.mRoleBattleAttr.HpMax);
                mPartnerHead.SetHpValue(partner.mRoleBattleAttr.Hp);
                mPartnerHead.DisplayBuff(partner);
            }

            //经验条
            if (battleScene != null && battleScene.ShiWan)
                mPartnerExp.gameObject.SetActive(false);
            else
                mPartnerExp.gameObject.SetActive(true);
           
            // The experience bar is hidden in trial battles but still receives the partner's
            // current and maximum experience.
            mPartnerExp.SetInitData(partner.mRoleBase.ExpMax, partner.mRoleBase.Exp);
        }

        StartCoroutine(FightEnterCompleteDelay());
    }

    IEnumerator FightEnterCompleteDelay()
    {   
        // Defers the notification to the end of the current frame, after the panel setup above has
        // run.
        yield return new WaitForEndOfFrame();

        BattleMode battle = ToolUtility.GetBattleMode();
        if(battle != null)
        {
            battle.FirstFucusCompleteInBattle();
        }
    }

    public void OnControlPartnerChanged()
    {
        // Switching partner reruns the full binding, including another delayed focus notification.
        OnMainRoleComplete();
    }

    /// <summary>
    /// 主角HP变化
    /// </summary>
    public void OnCtrPartnerHpChange(Role target)
    {
        if(target != null)
        {
            mPartnerHead.SetHpRange(target.mRoleBattleAttr.HpMax);
            mPartnerHead.SetHpValue(target.mRoleBattleAttr.Hp);
        }
    }

    /// <summary>
    /// 主角经验
    /// </summary>
    public void OnCtrlPartnerExpChange(PartnerInfo pInfo)
    {
        if(pInfo != null)
        {
            // Here the range always starts at 0; OnMainRoleComplete and OnCtrlPartnerLevelChange
            // use SetInitData instead.
            mPartnerExp.SetRange(0, pInfo.ExpMax);
            mPartnerExp.SetValue(pInfo.Exp);
        }
    }

    public void OnLevelUpEffect(PartnerInfo pInfo)
    {
        if (mBattleUIEffect != null)
        {
            mBattleUIEffect.LevelUpEffect(pInfo);
        }
    }

    public void OnBuffChanged(Role target)
    {
        if(mPartnerHead!=null)
        {
            mPartnerHead.DisplayBuff(target);
        }
    }

    /// <summary>
    /// 主角Level
    /// </summary>
    public void OnCtrlPartnerLevelChange(Partner partner)
    {
        mPartnerHead.SetBaseInfo(partner);

        mPartnerHead.SetHpRange(partner.mRoleBattleAttr.HpMax);
        mPartnerHead.SetHpValue(partner.mRoleBattleAttr.Hp);

        mPartnerExp.SetInitData(partner.mRoleBase.ExpMax, partner.mRoleBase.Exp);
    }

    /// <summary>
    /// BOSS出现的时候调用
    /// </summary>
    /// <param name="target"></param>
    public void OnBossBuildComplete(Role target)
    {
        if (mBossHp != null)
        {
            mBossHp.gameObject.SetActive(true);
            // The HP bar runs from 0 to HpMax and is split into target.mHpLines bars.
            mBossHp.SetRangeAndLineCount(0, target.mRoleBattleAttr.HpMax, target.mHpLines);
            mBossHp.SetBossHp(target.mRoleBattleAttr.Hp);
        }
    }

    /// <summary>
    /// BOSS死亡的时候，将UI隐藏
    /// </summary>
    public void OnBossDie()
    {
        if(mBossHp!=null)
        {
            mBossHp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 战斗过程Boss HP变化
    /// </summary>
    /// <param name="target"></param>
    public void OnBossHpChange(Role target)
    {
        if (mBossHp != null)
        {
            mBossHp.SetBossHp(target.mRoleBattleAttr.Hp);
        }
    }

    public void SetNocdEffect(bool enable)
    {
        // Uses GetComponent, so mSkillPanelRight must be assigned; a missing BattleUISkill
        // component is just skipped.
        BattleUISkill rightSkillPanel = mSkillPanelRight.GetComponent<BattleUISkill>();
        if (rightSkillPanel != null)
        {
            rightSkillPanel.SetNocdEffect(enable);
        }
    }

    public void ShowDamageNumber(string text, ActionType type, Vector3 pos, bool isPartner)
    {
        if (mHudScript != null)
        {
            mHudScript.Display(text, type, pos, isPartner);
        }
    }

    public void ShowCountDown(float time)
    {
        if (mCountDown != null)
        {
            mCountDown.Display(time);
        }
    }

    public void CombeChange(int count)
    {
        if(mCombe == null)
            return;
        // A count of zero or less still updates the text before the combo fades out.
        if (count > 0)
        {
            mCombe.Display(count);
            mCombe.FadeIn(true);
        }
        else
        {
            mCombe.Display(count);
            mCombe.FadeOut(false);
        }
    }

    public void SetGoFlag(bool visible)
    {
        if(mGoFlag != null)
        {
            mGoFlag.SetActive(visible);
        }
    }

    public void FightFailedDie()
    {
        if(mFightFailed != null)
        {
            mFightFailed.gameObject.SetActive(true);
            mFightFailed.Display();
        }
    }

    public void FightFailedNotime()
    {
        if (mFailedWithoutTime != null)
        {
            mFailedWithoutTime.gameObject.SetActive(true);
        }
    }

    void ShowRActivityBuffInBattle()
    {
        FunctionUtility.OpenUIActivity(RActivityCallback, RActivityType.BuffGift);
    }

    void ShowRActivityEquipInBattle()
    {
        FunctionUtility.OpenUIActivity(RActivityCallback, RActivityType.EquipGift);
    }
    void ShowRActivityJueXInBattle()
    {
        FunctionUtility.OpenUIActivity(RActivityCallback, RActivityType.JSJueXing);
    }

    void RActivityCallback(UIWindowManager.CallbackData data)
    {
        Debug.Log("Show Victory");
        ShowVictoryDlg();
    }

    public void FightVictory(BattleStatistic stat, float delayTime)
    {
        if(mOptionBlock != null)
        {
            mOptionBlock.SetActive(true);
        }
        if (mVictoryEffect != null)
        {
            mVictoryEffect.SetActive(true);
            ObjActiver activer = mVictoryEffect.GetComponent<ObjActiver>();
            // The effect's lifetime is set to the same delay used before the next step below.
            activer.mAliveTime = delayTime;
            Animator anim = mVictoryEffect.GetComponent<Animator>();
            // Unscaled time keeps the effect animating even when Time.timeScale is zero.
            anim.updateMode = AnimatorUpdateMode.UnscaledTime;
        }
        // Only one path runs: buff activity first, then equip activity, otherwise the victory
        // dialog directly. The activity windows get RActivityCallback, which shows the victory
        // dialog when called. Invoke finds methods by name, so renaming them breaks the call
        // without a compile error, and Invoke delays follow Time.timeScale.
        if(JiFeiDianAbout.ShowBuffActivity())
        {
            Invoke("ShowRActivityBuffInBattle", delayTime);
        }
        else if (JiFeiDianAbout.ShowEquipActivity())
        {
            Invoke("ShowRActivityEquipInBattle", delayTime);
        }
        else
        {
            Invoke("ShowVictoryDlg", delayTime);
        }
    }

    /// <summary>
    /// Reads the statistics from the current BattleMode, not from the stat passed to FightVictory.
    /// </summary>
    void ShowVictoryDlg()
    {
        BattleMode mode = ToolUtility.GetBattleMode();
        if (mode != null && mVictoryDlg != null)
        {
            mVictoryDlg.gameObject.SetActive(true);
            mVictoryDlg.Display(mode.mStatistic);
        }
    }

    IEnumerator ShowFightVictory(BattleStatistic stat, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if (mVictoryDlg != null)
        {
            mVictoryDlg.gameObject.SetActive(true);
            mVictoryDlg.Display(stat);
        }
    }

    public void StartDangerousTip(bool enable)
    {
        mDangerTip.StartDangerousTip(enable);
    }

    //霸屏技能面板
    public void BaPingSkillPanel(bool isShow)
    {
        mBaPingTouch.SetActive(isShow); 
    }

    public void Pause()
    {
        // Global.TimeScale is set first and then copied to Time.timeScale, so code reading either
        // one sees the paused value.
        Global.TimeScale = 0f;
        Time.timeScale = Global.TimeScale;
        AudioManager.Instance.PauseBGM();
        mPauseMenu.gameObject.SetActive(true);
    }

    public void PauseDelay(float time)
    {
        // The delay uses WaitForSeconds, so it counts scaled time.
        StartCoroutine(ShowPause(time));
    }

    IEnumerator ShowPause(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        Pause();
    }

    public void OnPauseClick(GameObject go)
    {
        Pause();
    }
}

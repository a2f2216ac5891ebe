/*
 * Skill button for one skill chain. It shows the chain's next skill icon and its cooldown, and it
 * turns taps into a short key-down pulse for the controlled partner. SetBtnIndex must run before
 * Init, because Init copies mIndex into the chain's input key. A tap on mTouch resets mPressEllaps
 * to zero; each frame, Update reports the key as down while that timer is at most 0.1 s, refreshes
 * the cooldown display and advances the timer. Icons are refreshed when the panel relays skill
 * start or change events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BattleUISkillBtn : MonoBehaviour
{
    protected int mIndex;
    protected Direction mDir;
    bool mIsCDForLastSkillInChain = false;
    public Image mBg;
    public Image mIcon;
    public Image mCdFrame;
    public Text mCdNum;
    public Image mTouch;
    SkillPanel mParentPanel;
    public SkillChain mSkillChain;
    protected Animation mBtnClickAni;
    /// <summary>
    /// Seconds since the last tap. Starting at 1 keeps the key up until the first press, since a
    /// press counts only at 0.1 s or less.
    /// </summary>
    protected float mPressEllaps = 1f;

    void Awake()
    {
        // The button must sit directly under a SkillPanel; under any other parent mParentPanel is
        // null.
        mParentPanel = (transform.parent).GetComponent<SkillPanel>();
    }

	// Use this for initialization
    void Start()
    {
        mBtnClickAni = GetComponent<Animation>();
    }


    public void SetBtnIndex(int index, Direction dir = Direction.Null)
    {
        mIndex = index;
        mDir = dir;
    }

    public virtual void Init(SkillChain sc)
    {
        mSkillChain = sc;
        // A missing, invalid or still-locked chain hides the whole button, and a hidden button
        // gets no Update calls.
        if (mSkillChain == null || !mSkillChain.IsValid || !mSkillChain.mUnLocked)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
            mSkillChain.mSkillChainInputKey = mIndex;
            var sk = mSkillChain.GetNextSkill();
            if (null != sk)
            {
                mIcon.sprite = BattleResMgr.Instance.GetUISprite(sk.Icon);
            }
        }
    }

    void AddAllListeners()
    {
        // The handler is assigned with = rather than added with +=, so each OnEnable sets it again
        // instead of adding a second one.
        EventTriggerListener.Get(mTouch.gameObject).onDown = OnPressed;
    }
    void RemoveAllListeners()
    {
    }

    void OnEnable()
    {
        AddAllListeners();     
    }

    void OnDisable()
    {
        RemoveAllListeners();
    }


    public virtual void OnSkillChanged()
    {
        if ( mSkillChain != null && mCdFrame != null )
        {
            Skill skill = mSkillChain.GetNextSkill();
            if (null != skill)
            {
                mIcon.sprite = BattleResMgr.Instance.GetUISprite(skill.Icon);
            }
        }
    }
    public virtual void OnSkillStarted()
    {
        if (mSkillChain != null && mCdFrame != null)
        {
            Skill skill = mSkillChain.GetNextSkill();
            if (null != skill)
            {
                mIcon.sprite = BattleResMgr.Instance.GetUISprite(skill.Icon);
            }
        }
    }

    void OnPressed(GameObject go)
    {
        mPressEllaps = 0f;
        if (mBtnClickAni != null)
        {
            mBtnClickAni.Play();
        }
    }
    void UpdateBtn()
    {
        // The cooldown shows only when the chain is back at stage 0 and has time left out of a
        // positive total; later stages in the chain show no cooldown.
        if (null != mSkillChain &&
            mSkillChain.GetNextSkillStage() == 0 &&
            mSkillChain.GetChainCDTimeLeft() > 0f &&
            mSkillChain.GetChainCDTotal() > 0f)
        {
            if (mCdFrame != null)
            {
                if (mSkillChain.GetChainCDTotal() == 0f)
                {
                    mCdFrame.fillAmount = 0f;
                    SetCDText(0f);
                }
                else
                {
                    if (mIndex == 0)
                    { 

                    }
                    // The fill is the fraction of cooldown left: 3 s left of a 10 s total gives
                    // 0.3, and it shrinks toward 0.
                    mCdFrame.fillAmount = mSkillChain.GetChainCDTimeLeft() / mSkillChain.GetChainCDTotal();
                    SetCDText(mSkillChain.GetChainCDTimeLeft());
                }
            }
            mIsCDForLastSkillInChain = true;
        }
        else
        {
            if (mCdFrame != null)
            {
                mCdFrame.fillAmount = 0f;
            }
            SetCDText(0f);

            if (mIsCDForLastSkillInChain)
            {
                mIsCDForLastSkillInChain = false;
            }
        }
    }
    void SetCDText(float time)
    {
        if (mCdNum == null)
        {
            return;
        }
        // Shows one decimal, so 2.46 becomes "2.5"; at 0.1 s or less the number is hidden instead.
        if (time > 0.1f)
        {
            mCdNum.gameObject.SetActive(true);
            mCdNum.text = time.ToString("0.0");
        }
        else
        {
            mCdNum.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (mSkillChain != null)
        {
            Partner role = RoleUtility.GetCurControlPartner();
            if (role != null && role.mSkillInput != null)
            {
                MainRoleSkillInput input = role.mSkillInput as MainRoleSkillInput;
                if (input != null)
                {
                    // A tap reads as key down for the frames within 0.1 s of the press and as up
                    // afterwards; holding the button does not extend it.
                    bool btn_state = (mPressEllaps <= 0.1f);
                    input.SetAttackKeyDown(mIndex, btn_state, mDir);
                }
                // The cooldown display and the press timer update only while a partner with skill
                // input is controlled.
                UpdateBtn();
                mPressEllaps += Time.deltaTime;
            }
        }

    }
}

/*
 * Attack-button variant of the skill button that keeps the key down for as long as the icon is
 * held. Presses and releases on the icon set mIsPress. Each frame, Update combines that flag with
 * the inherited press timer and feeds the result to the controlled partner's MainRoleSkillInput.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BattleUIAttackBtn : BattleUISkillBtn{
    bool mIsPress = false;

    /// <summary>
    /// Unlike the base Init, this never hides the button and does not check mUnLocked. It clears
    /// the cooldown fill and hides mTouch. For a valid chain, it binds the chain to this button's
    /// index and shows the next skill's icon.
    /// </summary>
    public override void Init(SkillChain sc)
    {
        mSkillChain = sc;
        mCdFrame.fillAmount = 0f;
        mTouch.gameObject.SetActive(false);
        if (mSkillChain != null && mSkillChain.IsValid )
        {
            mSkillChain.mSkillChainInputKey = mIndex;
            var sk = mSkillChain.GetNextSkill();
            if (sk != null)
            {
                mIcon.sprite = BattleResMgr.Instance.GetUISprite(sk.Icon);
            }
        }
    }

    void AddAllListeners()
    {
        EventTriggerListener.Get(mIcon.gameObject).onDown = OnPressed;
        EventTriggerListener.Get(mIcon.gameObject).onUp = OnUp;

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
        // A disabled button gets no release, so a press held into the disable ends here.
        mIsPress = false;
    }

    void OnPressed(GameObject go)
    {
        mIsPress = true;
        mPressEllaps = 0;
        if (mBtnClickAni != null)
        {
            mBtnClickAni.Play();
        }
    }

    void OnUp(GameObject go)
    {
        mIsPress = false;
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
                    // The key is down while pressed and for 0.1 s after each press, so a very
                    // short tap still registers.
                    bool btn_state = (mPressEllaps <= 0.1f || mIsPress);
                    input.SetAttackKeyDown(mIndex, btn_state, mDir);
                }
            }
            else
            {
                Debug.Log("Control role is null");
            }
            // The timer advances even when no partner is controlled.
            mPressEllaps += Time.deltaTime;
        }
    }
}

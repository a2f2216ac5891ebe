/*
 * Displays one skill chain row: icon, level, current damage, a next-level damage preview, the
 * upgrade cost, and either an upgrade or an awaken button. SetSkillUpItem draws everything from
 * the chain and the current partner from UIRole. SetGoldAbout redraws only the cost part and also
 * runs on every resource update while the row is enabled. Upgrade clicks reach GameBrain only for
 * unlocked chains. OnSkillUp plays the sound and the flash.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillUpItem : MonoBehaviour
{
    public Image mIcon;
    public Text mName;
    public Text mLevel;
    public Text mDamageValue;

    public Image mArrowIcon;
    public Text mDamageValueTarget;

    public Button mUpgrade;
    public Text mCost;
    public Text mCostValue;

    public GameObject mFlashObj;
    public Button mJueXing;  // 觉醒按钮

    private RoleSkillUpgrade mBelongTo;
    private SkillChain mSkillChain;

    void Awake()
    {
        EventTriggerListener.Get(mUpgrade.gameObject).onClick = this.OnUpgradeClick;
        EventTriggerListener.Get(mJueXing.gameObject).onClick = this.OnJueXingClick;
    }

    void OnEnable()
    {
        // Subscribing only while enabled keeps hidden rows from refreshing their cost when
        // resources change; OnDisable removes the handler.
        DelegateEventHandle.OnResUpdate += OnResUpdate;
    }

    void OnDisable()
    {
        DelegateEventHandle.OnResUpdate -= OnResUpdate; 
    }

    public void Init(RoleSkillUpgrade owner)
    {
        mBelongTo = owner;
    }

    public void SetSkillUpItem(SkillChain sc)
    {
        mSkillChain = sc;

        // Any flash left from an earlier upgrade is hidden whenever the row is redrawn.
        if (mFlashObj != null)
        {
            mFlashObj.SetActive(false);
        }

        if (mSkillChain != null)
        {
            mIcon.sprite = BattleResMgr.Instance.GetUISprite(sc.mIcon);
            mIcon.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

            mName.text = sc.mName;
            mLevel.text = sc.mLevel.ToString();
            // Damage is shown with one decimal and a percent sign.
            mDamageValue.text = GameCalculate.Instance.GetSkillChainDamage(UIRole.Instance.GetCurPartner(), sc).ToString("0.0") + "%";

            PartnerInfo curP = UIRole.Instance.GetCurPartner();
            if (curP != null)
            {   
                SetGoldAbout(curP);

                // The skill level is capped by the partner level, so the arrow and the next-level
                // damage appear only below it.
                mArrowIcon.gameObject.SetActive(sc.mLevel < curP.Level);
                mDamageValueTarget.gameObject.SetActive(sc.mLevel < curP.Level);
                if (sc.mLevel < curP.Level)
                {
                    mDamageValueTarget.text = GameCalculate.Instance.GetSkillChainDamageExt(UIRole.Instance.GetCurPartner(), sc, sc.mLevel + 1).ToString("0.0") + "%";
                }
            }

            // 已觉醒则显示升级按钮 ，未觉醒则显示觉醒按钮 
            mUpgrade.gameObject.SetActive(sc.mUnLocked);
            mJueXing.gameObject.SetActive(!sc.mUnLocked);
        }
    }

    private void OnResUpdate()
    {
        PartnerInfo curP = UIRole.Instance.GetCurPartner();
        SetGoldAbout(curP);
    }

    private void SetGoldAbout(PartnerInfo curP)
    {
        if (mSkillChain != null && curP != null)
        {
            int cost = GameCalculate.Instance.GetSkillChainUpCost(mSkillChain);
            
            // Upgrade is clickable only below the partner level and when gold is at least the
            // cost. Example: cost 500, gold 300, skill level 5, partner level 10 gives a disabled
            // button and red cost text.
            bool valid = (mSkillChain.mLevel < curP.Level) && !(PlayerSelf.Instance.Gold < cost);
            mUpgrade.interactable = valid;
           
            bool isMax = false;
            if (mSkillChain.mLevel < curP.Level)
            {
                mCostValue.text = cost.ToString();
            }
            else
            {
                // At the cap the cost shows 0 and stays white, even if gold is short.
                mCostValue.text = "0";
                isMax = true;
            }

            if (PlayerSelf.Instance.Gold >= cost || isMax)
            {
                mCostValue.color = Color.white;
            }
            else
            {
                mCostValue.color = Color.red;
            }
        }
    }

    public SkillChain GetSkillChain()
    {
        return mSkillChain;
    }

    public void OnSkillUp()
    { 
        // 播放技能升级音效
        AudioManager.Instance.PlayEffectAudio(Global.SkillUpAudio);

        if (mFlashObj != null)
        {
            mFlashObj.SetActive(true);

            Animator animator = mFlashObj.GetComponent<Animator>();
            // Requires an Animator on the flash object with a state named SkillUpgrade.
            animator.Play("SkillUpgrade");
        }
    }

    private void OnJueXingClick(GameObject go)
    {
        // Only a locked chain opens the activity UI; both arguments are passed as null.
        if(mSkillChain.mUnLocked == false)
        {
            FunctionUtility.OpenUIActivity(null, null);
        }
    }

    private void OnUpgradeClick(GameObject go)
    {
        if (mBelongTo != null)
        {
            if (mSkillChain != null)
            {
                // The unlock check repeats the button visibility rule, so a locked chain is never
                // sent for upgrade.
                if(mSkillChain.mUnLocked)
                {
                    GameBrain.Instance.UpgradeSkill(mSkillChain, UIRole.Instance.GetCurPartner());
                }
               
            }
        }
    }
}

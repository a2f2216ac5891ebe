/*
 * Drives an equipment strengthening panel without material slots. It shows the equipment's name,
 * level, main attribute and experience, plus the total experience still needed to reach the
 * current stage's cap. SetStrengthEquip stores the target before SetExp runs, because SetExp reads
 * mTargetEquip both for that total and for the breakthrough button. SetExp caches the total in
 * mTotalExp. The strengthen click passes it to the confirm dialog once CheckStrengthenValid has
 * passed. At the level cap the strengthen button gives way to the breakthrough button, which hands
 * the equipment to UIRole.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoleEquipStrengthNew : MonoBehaviour
{
    public Text mEquipName;
    public EquipGrid mEquipGrid;

    public Text mLevelValue;
    public Text mAttrName;
    public Text mAttrValue;

    public ProgressWithGradient mProgress;
    public Text mExpValue;
    public Image mExpMax;
    public GameObject mExpTotal;
    public Text mExpTotalNeed;

    public Button mStrengthen;
    public Button mJinjieBtn;

    private TabPanel mBelongTo;
    private Equipment mTargetEquip;

    /// <summary>
    /// Experience still needed to reach LevelMax. SetExp sets it only below the cap; at the cap it
    /// keeps its last value.
    /// </summary>
    private int mTotalExp;

    void Awake()
    {
        EventTriggerListener.Get(mStrengthen.gameObject).onClick = this.OnStrengthenClick;
        EventTriggerListener.Get(mJinjieBtn.gameObject).onClick = this.OnJinJieClick;
    }

    public void Init(TabPanel owner)
    {
        mBelongTo = owner;
    }

    public void SetStrengthEquip(Equipment equip)
    {
        mTargetEquip = equip;
        mEquipName.text = equip.Name;
        mEquipGrid.SetEquipment(equip);

        mLevelValue.text = string.Format("{0}/{1}", equip.Level, equip.LevelMax);

        switch (equip.SType)
        {
            case EPartType.Toukui:
                {
                    mAttrName.text = Global.HPName;
                    mAttrValue.text = equip.Hp.ToString();
                }
                break;
            case EPartType.Wuqi:
                {
                    mAttrName.text = Global.AttackName;
                    mAttrValue.text = equip.Attack.ToString();
                }
                break;
            case EPartType.Kaijia:
                {
                    mAttrName.text = Global.DefenseName;
                    mAttrValue.text = equip.Defense.ToString();
                }
                break;
            case EPartType.Jiezhi:
                {
                    mAttrName.text = Global.CritName;
                    mAttrValue.text = string.Format("{0}%", (equip.Crit * 100));
                }
                break;
        }

        SetExp(0, equip.ExpNeed, equip.ExpCur, equip.Level, equip.LevelMax);

        // Tells the guide system which part type was selected, after the display is complete.
        GuideManager.Instance.OnStrengthenEquipSelect(equip.SType);
    }

    /// <summary>
    /// True only when the equipment is at its cap and flagged CanJinjie. SetExp uses the same
    /// condition to show the breakthrough button.
    /// </summary>
    public bool GetCurCanJinJie()
    {
        if (mTargetEquip != null)
        {
            int curLevel = mTargetEquip.Level;
            int levelMax = mTargetEquip.LevelMax;
            if (curLevel >= levelMax && mTargetEquip.CanJinjie)
            {
                return true;
            }
        }

        return false;
    }

    // 获取到当前阶数满级的经验需求
    private int GetExpNeedTotalToMax(Equipment equip)
    {
        int needTotalExp = 0;
        int curLevel = equip.Level;
        int maxLevel = equip.LevelMax;
        int curId = equip.EditId;
        // Walks the equipment data chain by nextId, adding each record's expneed and taking level
        // and cap from the next record. It stops at the cap or at a missing record. Example: level
        // 3 of 5, where the current record has expneed 100 and leads to level 4 with expneed 150,
        // then to level 5. The sum is 250, and with ExpCur 40 the method returns 210.
        while (curLevel < maxLevel)
        {
            DataEquip curEquip = DataCache.GetEquipById(curId);
            if (curEquip == null)
            {
                break;
            }
            needTotalExp += curEquip.expneed;
            curId = curEquip.nextId;

            DataEquip nextEquip = DataCache.GetEquipById(curId);
            if (nextEquip == null)
            {
                break;
            }
            curLevel = nextEquip.level;
            maxLevel = nextEquip.levelMax;
        }

        // ExpCur is progress inside the current level, so it is subtracted once from the sum. The
        // result is clamped to 0 rather than going negative.
        if (equip.ExpCur > needTotalExp)
        {
            return 0;
        }

        return needTotalExp - equip.ExpCur;
    }

    private void SetExp(int min, int max, int cur, int curLevel, int maxLevel)
    {
        if (curLevel >= maxLevel)
        {
            // At the cap the bar uses a 0 to 1 range set to 1, so it draws full whatever ExpNeed
            // holds.
            mProgress.SetRange(0, 1);
            mProgress.SetValue(1);
            
            // 经验显示
            mExpValue.gameObject.SetActive(false);

            // 进阶显示
            mExpMax.gameObject.SetActive(true);
            mExpTotal.SetActive(false);
        }
        else
        {
            mProgress.SetRange(min, max);
            mProgress.SetValue(cur);

            // 经验显示
            mExpValue.gameObject.SetActive(true);
            mExpValue.text = string.Format("{0}/{1}", cur, max);

            // 进阶显示
            mExpMax.gameObject.SetActive(false);
            mExpTotal.SetActive(true);
            // mTargetEquip must already be set here; SetStrengthEquip assigns it before calling
            // SetExp.
            mTotalExp = GetExpNeedTotalToMax(mTargetEquip);
            mExpTotalNeed.text = mTotalExp.ToString();
        }

        // Below the cap only strengthen shows. At the cap only breakthrough shows, and only if
        // CanJinjie is set; otherwise both buttons are hidden.
        mStrengthen.gameObject.SetActive(curLevel < maxLevel);
        mJinjieBtn.gameObject.SetActive(curLevel >= maxLevel && mTargetEquip.CanJinjie);
    }

    /// <summary>
    /// Returns 0 when strengthening may proceed and 1 when the player owns no material items.
    /// Returns 2 when gold is below the cost computed from the experience of the last material in
    /// the list.
    /// </summary>
    private int CheckStrengthenValid()
    {
        int ret = 0;

        List<Item> cailiaos = ToolUtility.GetAllPropsByType(ItemBigType.Cailiao);
        int cailiaoCount = cailiaos.Count;
        if (cailiaoCount <= 0)
        {
            ret = 1;
        }
       else
        {
            int needGold = 0;
            Item item = cailiaos[cailiaos.Count - 1];
            if (item != null)
            {
                needGold = GameCalculate.Instance.GetGoldNeedByExp(item.Exp);
            }

            if (PlayerSelf.Instance.Gold < needGold)
            {
                ret = 2;
            }
        }

        return ret;
    }

    public void OnEquipmentStrengthen(Equipment oldEquip, Equipment newEquip, PartnerInfo belong)
    {
        // Only a result for the shown equipment, matched by EditId, redraws the panel with
        // newEquip.
        if (mTargetEquip.EditId == oldEquip.EditId)
        {
            SetStrengthEquip(newEquip);
        }
    }

    private void OnStrengthenClick(GameObject go)
    {
        // Clicks are ignored until Init has set the owner. The guide hears of the click before
        // validation.
        if (mBelongTo != null)
        {
            GuideManager.Instance.OnButtonClick(go);

            int valid = CheckStrengthenValid();
            if (valid == 0)
            {
                // The confirm dialog receives the total cached by the most recent SetExp.
                UIRole.Instance.ShowCailiaoConfirmDlg(mTargetEquip, mTotalExp);
            }
            else if (valid == 1)
            {
                SystemTip.Instance.Display(Global.StrengthenError1, 2.0f);
            }
            else if (valid == 2)
            {
                SystemTip.Instance.Display(Global.StrengthenError2, 2.0f);
            }
        }
    }

    private void OnJinJieClick(GameObject go)
    {
        // Unlike the strengthen click, this notifies the guide even when no owner is set.
        GuideManager.Instance.OnButtonClick(go);
        if (mBelongTo != null)
        {
            UIRole.Instance.CheckToEquipJinJie(mTargetEquip);
        }
    }

}

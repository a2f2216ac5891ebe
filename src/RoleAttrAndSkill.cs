/*
 * Shows a partner's stats, up to four of its skills and a skill upgrade button. Display stores the
 * partner and fills both the stats and the skills. The upgrade button hands the stored partner's
 * skill chains to UIRole, so Display must have run with a partner first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoleAttrAndSkill : MonoBehaviour
{
    public Text mAttrHp;
    public Text mAttrAttack;
    public Text mAttrDefense;
    public Text mAttrCrit;
    public SkillGrid[] mSkillGrids;
    public Button mUpdate;
    private PartnerInfo mPartnerInfo;
    private void Awake()
    {
        foreach (SkillGrid sg in mSkillGrids)
        {
            sg.SetSkill(null, true);
            sg.Init(this);
        }
        mUpdate.gameObject.SetActive(false);
        EventTriggerListener.Get(mUpdate.gameObject).onClick = OnSkillUpdateBtnClick;
        SetSkills(null);
    }

    public void Display(PartnerInfo pInfo)
    {
        // A null partner leaves the previous partner's stats and skills on screen.
        if (pInfo == null)
        {
            return;
        }
        mPartnerInfo = pInfo;
        SetAttr(pInfo);
        SetSkills(pInfo.SkillChains);
    }
    public void SetAttr(PartnerInfo pInfo)
    {
        if (pInfo == null)
        {
            return;
        }
        mAttrHp.text = pInfo.HpMax.ToString();
        mAttrAttack.text = pInfo.Attack.ToString();
        mAttrDefense.text = pInfo.Defense.ToString();
        // Crit is a fraction, so 0.1 is shown as 10%.
        mAttrCrit.text = (pInfo.Crit*100) + "%";
    }
    public void SetSkills(List<SkillChain> skillChains)
    {
        int gridCount = mSkillGrids.Length;
        // With fewer than four grids, the fixed four-slot indexing below would run past the array,
        // so nothing is changed.
        if (gridCount < 4)///加保护 目前我没有给新手提供滚动界面，每次显示4技能
        {
            Debug.LogError("Please check mEquipGrids counts");
            return;
        }
        int i = 0;
        bool showUpDate = false;
        if (skillChains != null)
        {
            foreach (SkillChain sc in skillChains)
            {
                // Normal attacks are not shown and do not use up one of the four slots.
                if (sc.mNormalAttack)
                {
                    continue;
                }
                if (i >= 4)
                {
                    break;
                }
                mSkillGrids[i].SetSkill(sc, true);
                // CheckCanUpdate returns true, so the button appears whenever at least one skill
                // is shown.
                bool canUp = CheckCanUpdate(sc);
                if (canUp)
                {
                    showUpDate = true;
                }
                ++i;
            }
        }
        // Grids past the partner's skills are emptied, so none keeps the previous partner's skill.
        for (; i < 4; ++i)
        {
            mSkillGrids[i].SetSkill(null, true);
        }
        mUpdate.gameObject.SetActive(showUpDate);
    }

    private bool CheckCanUpdate(SkillChain sc)
    {
        return true;
    }
    //事件

    public void OnSkillGridClick(SkillChain sc)
    {
    }
    public void OnSkillUpdateBtnClick(GameObject go)
    {
        UIRole.Instance.CheckToSkillUpdate(mPartnerInfo.SkillChains);
    }
    void Update()
    {
    }
}

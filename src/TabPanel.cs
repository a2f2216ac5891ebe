/*
 * Runs a role screen made of a column of partner tabs, a shared equipment view and a set of
 * function panels, with mCurFuncType choosing which panel is active. InitData clears the tabs and
 * initialises the child panels. AddPartner then builds tabs and partnerIds side by side, so tab i
 * always maps to partnerIds[i]. A mode method such as RoleFunc activates the matching panels and
 * shows a tab through ShowTargetTab, which sends that partner's data to the panel for the current
 * mode. While enabled, the panel listens for equipment and skill notifications and refreshes the
 * views for the partner on the current tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabPanel : MonoBehaviour, EquipUpdateNotify.Listener, SkillUpdateNotify.Listener
{
    public Image mPanel;
    public float mTopSpace;
    public float mLineSpace;
    /// <summary>
    /// The equipment view is switched on in every mode; the other panels are toggled per mode.
    /// </summary>
    public RoleEquipBase mEquipScript;
    public RoleAttrAndSkill mAttrAndSkillScript;
    public RoleEquipStrengthNew mEquipStrengthNewScript;
    public RoleSkillUpgrade mSkillUpgradeScript;
    public RoleEquipJinJie mEquipJinJieScript;
    public RoleEquipJinJieFull mEquipJinJieFullSpt;

    /// <summary>
    /// tabs and partnerIds are parallel lists indexed by tab position.
    /// </summary>
    private List<TabItem> tabs = new List<TabItem>();
    private List<int> partnerIds = new List<int>();
    /// <summary>
    /// Decides which panel ShowTargetTab, grid clicks and the refresh callbacks feed.
    /// </summary>
    private FunctionType mCurFuncType;
    /// <summary>
    /// Index of the shown tab into tabs and partnerIds; GetCurPartner reads it.
    /// </summary>
    private int mCurTab;

    #region Unity

    void Awake()
    {
    }

    /// <summary>
    /// Listeners are added on enable and removed on disable, so a hidden panel receives no update
    /// notifications.
    /// </summary>
    void OnEnable()
    {
        EquipUpdateNotify.Instance.AddListener(this);
        SkillUpdateNotify.Instance.AddListener(this);
    }

    void OnDisable()
    {
        EquipUpdateNotify.Instance.RemoveListener(this);
        SkillUpdateNotify.Instance.RemoveListener(this);
    }

    #endregion

    #region InitTabsAndData

    /// <summary>
    /// Destroys the old tabs in reverse order and clears both lists, so AddPartner can rebuild them
    /// from index 0 with tab and id positions kept aligned.
    /// </summary>
    public void InitData()
    {
        int count = tabs.Count;
        for (int i = count - 1; i >= 0; i--)
        {
            GameObject.DestroyImmediate(tabs[i].gameObject);
        }
        tabs.Clear();
        partnerIds.Clear();

        mEquipScript.Init(this);
        mEquipStrengthNewScript.Init(this);
        mSkillUpgradeScript.Init(this);
    }

    /// <summary>
    /// Throws if partnerIds is empty, because no tab index is valid then.
    /// </summary>
    public PartnerInfo GetCurPartner()
    {
        int id = partnerIds[mCurTab];
        PartnerInfo pInfo = PlayerSelf.Instance.GetPartnerInfo(id);
        return pInfo;
    }

    public GameObject GetTargetEquipGridObj(EPartType type)
    {
        return mEquipScript.GetTargetEquipGridObj(type);
    }

    /// <summary>
    /// A null list is ignored. After the tabs are created, mPanel is moved to the end of its
    /// parent's children, so it draws after its siblings.
    /// </summary>
    public void AddPartner(List<PartnerInfo> partners)
    {
        if (partners == null)
            return;
        for (int i = 0; i < partners.Count; i++)
        {
            AddPartnerTab(i, partners[i]);
            partnerIds.Add(partners[i].EditId);

        }
        mPanel.transform.SetAsLastSibling();
    }

    /// <summary>
    /// The prefab is loaded from Resources on every call, and a tab is only kept when the prefab
    /// carries a TabItem.
    /// </summary>
    public void AddPartnerTab(int index, PartnerInfo partner)
    {
        GameObject tabPrefab = Resources.Load(Global.UIPrefabPath + "RoleTabItem") as GameObject;
        if (tabPrefab != null)
        {
            GameObject tab = Instantiate(tabPrefab);
            TabItem item = tab.GetComponent<TabItem>();
            if (item != null)
            {
                AddChild(tab, index);
                item.Init(partner.Name, index, gameObject, true);
                tabs.Add(item);
            }
        }
    }

    void AddChild(GameObject tab, int index)
    {
        RectTransform tabTran = tab.GetComponent<RectTransform>();
        tabTran.SetParent(gameObject.GetComponent<RectTransform>());
        // Example: with mTopSpace 10, mLineSpace 5 and a tab height of 60, tab 0 sits at y -10 and
        // tab 2 at -10 - 2*65 = -140.
        tabTran.anchoredPosition = new Vector2(0, -mTopSpace - index * (mLineSpace + tabTran.rect.height));
        tabTran.localScale = Vector3.one;
        tabTran.localEulerAngles = Vector3.zero;
    }
    #endregion

    #region OnTabClick

    /// <summary>
    /// Selects the clicked tab through ShowTargetTab and deselects every other one; an out-of-range
    /// index deselects all tabs and shows nothing.
    /// </summary>
    public void OnTabClick(int index)
    {
        int tabCount = tabs.Count;
        for (int i = 0; i < tabCount; i++)
        {
            if (i == index)
            {
                ShowTargetTab(index);
            }
            else
            {
                tabs[i].SetSelectedState(false);
            }
        }

    }
    #endregion

    #region SetFunctionType

    /// <summary>
    /// The data argument is optional. If it is a RoleEnterData, the tab whose partner id equals eid
    /// is shown; otherwise, or when no id matches, tab 0 is shown.
    /// </summary>
    public void RoleFunc(System.Object data)
    {
        this.mCurFuncType = FunctionType.Role;
        mEquipScript.gameObject.SetActive(true);
        mAttrAndSkillScript.gameObject.SetActive(true);
        mEquipStrengthNewScript.gameObject.SetActive(false);
        mSkillUpgradeScript.gameObject.SetActive(false);
        mEquipJinJieScript.gameObject.SetActive(false);
        mEquipJinJieFullSpt.gameObject.SetActive(false);

        UIRole.RoleEnterData enterData = data as UIRole.RoleEnterData;
        int curShow = 0;
        if (enterData != null)
        {
            int eid = enterData.eid;
            int showIndex = 0;
            for (int i = 0; i < partnerIds.Count; i++)
            {
                int pid = partnerIds[i];
                if (eid == pid)
                {
                    showIndex = i;
                    break;
                }
            }
            curShow = showIndex;
        }
        ShowTargetTab(curShow);
    }

    public void EquipStrengthenFunc()
    {
        this.mCurFuncType = FunctionType.EquipStrength;
        mEquipScript.gameObject.SetActive(true);
        mAttrAndSkillScript.gameObject.SetActive(false);
        mEquipStrengthNewScript.gameObject.SetActive(true);
        mSkillUpgradeScript.gameObject.SetActive(false);
        mEquipJinJieScript.gameObject.SetActive(false);
        mEquipJinJieFullSpt.gameObject.SetActive(false);
        ShowTargetTab(0);
        // GuideManager is told the strengthen UI is open only after tab 0 has been shown.
        GuideManager.Instance.EquipStrengthenUiOpen();
    }

    public void SkillUpgradeFunc()
    {
        this.mCurFuncType = FunctionType.Skill;
        mEquipScript.gameObject.SetActive(true);
        mAttrAndSkillScript.gameObject.SetActive(false);
        mEquipStrengthNewScript.gameObject.SetActive(false);
        mSkillUpgradeScript.gameObject.SetActive(true);
        mEquipJinJieScript.gameObject.SetActive(false);
        mEquipJinJieFullSpt.gameObject.SetActive(false);
        ShowTargetTab(0);
    }

    public void EquipJinJieFunc()
    {
        this.mCurFuncType = FunctionType.EquipJinjie;
        mEquipScript.gameObject.SetActive(true);
        mAttrAndSkillScript.gameObject.SetActive(false);
        mEquipStrengthNewScript.gameObject.SetActive(false);
        mSkillUpgradeScript.gameObject.SetActive(false);
        mEquipJinJieScript.gameObject.SetActive(true);
        mEquipJinJieFullSpt.gameObject.SetActive(true);
        ShowTargetTab(0);
    }
    #endregion

    #region ShowTargetTab

    /// <summary>
    /// An out-of-range index does nothing, so with no tabs the mode methods only toggle panels. The
    /// previously selected tab is not cleared here; OnTabClick does that.
    /// </summary>
    public void ShowTargetTab(int index)
    {
        if (index >= 0 && index < tabs.Count)
        {
            mCurTab = index;
            //trigger tab state
            tabs[index].SetSelectedState(true);
            int eid = partnerIds[index];
            PartnerInfo pInfo = PlayerSelf.Instance.GetPartnerInfo(eid);
            mEquipScript.Display(pInfo);

            switch (mCurFuncType)
            {
                case FunctionType.Role:
                    mAttrAndSkillScript.Display(pInfo);
                    break;
                case FunctionType.EquipStrength:
                    // Shows the partner's default equipment for strengthening; if that is null,
                    // SetStrengthEquip leaves the panel unchanged.
                    SetStrengthEquip(pInfo.GetDefaultEquipForStrengthen());
                    break;
                case FunctionType.Skill:
                    mSkillUpgradeScript.SetSkills(pInfo.SkillChains);
                    break;
                case FunctionType.EquipJinjie:
                    SetJinJieEquip(pInfo.GetFirstEquip());
                    break;
            }
        }
    }
    #endregion

    #region CheckToFunction

    /// <summary>
    /// The CheckTo methods switch mode without changing the tab and hand the given equipment or
    /// skills straight to the panel.
    /// </summary>
    public void CheckToEquipStrengthen(Equipment equip)
    {
        this.mCurFuncType = FunctionType.EquipStrength;
        mEquipScript.gameObject.SetActive(true);
        mAttrAndSkillScript.gameObject.SetActive(false);
        mEquipStrengthNewScript.gameObject.SetActive(true);
        mSkillUpgradeScript.gameObject.SetActive(false);
        mEquipJinJieScript.gameObject.SetActive(false);
        mEquipJinJieFullSpt.gameObject.SetActive(false);
        SetStrengthEquip(equip);
    }

    public void CheckToSkillUpdate(List<SkillChain> sc)
    {
        this.mCurFuncType = FunctionType.Skill;
        mEquipScript.gameObject.SetActive(true);
        mAttrAndSkillScript.gameObject.SetActive(false);
        mEquipStrengthNewScript.gameObject.SetActive(false);
        mSkillUpgradeScript.gameObject.SetActive(true);
        mEquipJinJieScript.gameObject.SetActive(false);
        mEquipJinJieFullSpt.gameObject.SetActive(false);
        mSkillUpgradeScript.SetSkills(sc);
    }

    /// <summary>
    /// DisplayByType activates only the regular advancement panel for this mode, and SetJinJieEquip
    /// then picks between the two advancement panels by quality.
    /// </summary>
    public void CheckToEquipJinJie(Equipment equip)
    {
        this.mCurFuncType = FunctionType.EquipJinjie;
        DisplayByType(mCurFuncType);
        SetJinJieEquip(equip);
    }

    /// <summary>
    /// The equipment view is always active, and each other panel is active only for its own
    /// FunctionType.
    /// </summary>
    void DisplayByType(FunctionType type)
    {
        mEquipScript.gameObject.SetActive(true);
        mAttrAndSkillScript.gameObject.SetActive(type == FunctionType.Role);
        mEquipStrengthNewScript.gameObject.SetActive(type == FunctionType.EquipStrength);
        mSkillUpgradeScript.gameObject.SetActive(type == FunctionType.Skill);
        mEquipJinJieScript.gameObject.SetActive(type == FunctionType.EquipJinjie);
        mEquipJinJieFullSpt.gameObject.SetActive(type == FunctionType.EquipJinjieFull);
    }
    #endregion

    #region GridClick

    /// <summary>
    /// In Role or Skill mode a grid click opens the equipment info dialog; in strengthen or
    /// advancement mode it selects that equipment. Any other mode ignores the click.
    /// </summary>
    public void OnEquipGridClick(Equipment equip, EquipGrid grid)
    {
        if (mCurFuncType == FunctionType.Role || mCurFuncType == FunctionType.Skill)
        {
            UIRole.Instance.ShowEquipInfoDlg(equip);
        }
        else if (mCurFuncType == FunctionType.EquipStrength)
        {
            SetStrengthEquip(equip);
        }
        else if (mCurFuncType == FunctionType.EquipJinjie)
        {
            SetJinJieEquip(equip);
        }
    }

    /// <summary>
    /// Null equipment is ignored. Purple quality goes to the full advancement panel and anything
    /// else to the regular one; either way the equipment view highlights the item.
    /// </summary>
    void SetJinJieEquip(Equipment equip)
    {
        if (equip == null)
        {
            return;
        }
        if (equip.Quality == ItemQuality.Purple)
        {
            mEquipJinJieScript.gameObject.SetActive(false);
            mEquipJinJieFullSpt.gameObject.SetActive(true);
            mEquipJinJieFullSpt.SetCurEquip(equip);
        }
        else
        {
            mEquipJinJieScript.gameObject.SetActive(true);
            mEquipJinJieFullSpt.gameObject.SetActive(false);
            mEquipJinJieScript.SetJinJieEquip(equip);
        }
        mEquipScript.SetSelect(equip);
    }

    void SetStrengthEquip(Equipment equip)
    {
        if (equip == null)
        {
            return;
        }
        mEquipStrengthNewScript.SetStrengthEquip(equip);
        mEquipScript.SetSelect(equip);
    }

    /// <summary>
    /// True only when the strengthen panel is active and it reports that advancement is possible.
    /// </summary>
    public bool GetCurCanJinJie()
    {
        if (mEquipStrengthNewScript.gameObject.activeSelf && mEquipStrengthNewScript.GetCurCanJinJie())
        {
            return true;
        }
        return false;
    }
    #endregion

    #region OnButtonClick

    public void OnUpgradeClick(SkillChain sc)
    {
    }

    #endregion

    #region OnRefresh

    /// <summary>
    /// The equipment view is refreshed only when the item belongs to the current tab's partner, but
    /// the strengthen panel is always notified. The result dialog and sound play only when the
    /// level rose, so 5 to 6 shows them and 5 to 5 does not.
    /// </summary>
    public void OnEquipmentStrengthen(Equipment oldEquip, Equipment newEquip, PartnerInfo belong)
    {
        if (belong.EditId == this.GetCurPartner().EditId)
        {
            mEquipScript.OnEquipmentStrengthen(oldEquip, newEquip, belong);
            mEquipScript.SetSelect(newEquip);
        }
        mEquipStrengthNewScript.OnEquipmentStrengthen(oldEquip, newEquip, belong);
        if (newEquip.Level > oldEquip.Level)
        {
            UIRole.Instance.ShowStrengthenResult(oldEquip, newEquip);
            AudioManager.Instance.PlayEffectAudio(Global.StrengthenAudio);
        }
    }

    /// <summary>
    /// Reuses the equipment view's strengthen refresh for advancement. The advancement panel is
    /// refreshed only in EquipJinjie mode, but the result dialog is always shown.
    /// </summary>
    public void OnEquipmentJinJie(Equipment oldEquip, Equipment newEquip, PartnerInfo belong)
    {
        if (belong.EditId == this.GetCurPartner().EditId)
        {
            mEquipScript.OnEquipmentStrengthen(oldEquip, newEquip, belong);
        }

        if (mCurFuncType == FunctionType.EquipJinjie)
        {
            SetJinJieEquip(newEquip);
        }

        UIRole.Instance.ShowStrengthenResult(oldEquip, newEquip);
    }

    /// <summary>
    /// Only an upgrade for the current tab's partner reaches the skill panel, using the chain
    /// looked up by id from that partner.
    /// </summary>
    public void OnSkillUpgrade(int scId, PartnerInfo pInfo)
    {
        if (pInfo.EditId == this.GetCurPartner().EditId)
        {
            SkillChain sc = pInfo.GetSkillChain(scId);
            mSkillUpgradeScript.OnSkillUpgrade(sc);
        }
    }
    #endregion

    #region OnRelease
    public void OnRelease()
    {
    }
    #endregion

    void Update()
    {
    }
}

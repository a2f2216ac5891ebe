/*
 * Drives an equipment strengthening panel that shows one equipment's level, main attribute and
 * experience, and holds a fixed row of material slots. Awake numbers each CailiaoGrid and wires
 * the two buttons. SetStrengthEquip fills the display and then empties the slots. Materials arrive
 * through SetStrengthenCailiao from a list of GoodsGrid. The strengthen click collects whatever
 * items the slots hold and hands them to GameBrain, together with the equipment and the current
 * partner from UIRole. OnEquipmentStrengthen redraws the panel when the equipment just
 * strengthened is the one shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class RoleEquipStrength : MonoBehaviour
{
    public EquipGrid mEquipGrid;

    public Text mLevelValue;
    public Text mAttrName;
    public Text mAttrValue;

    public ProgressWithGradient mProgress;
    public Text mExpValue;
    public Text mCostValue;

    /// <summary>
    /// Material slots; each receives this panel and its array index in Awake.
    /// </summary>
    public CailiaoGrid[] mCLGrids;
    public Button mAddAll;
    public Button mStrengthen;

    private TabPanel mBelongTo;
    private Equipment mTargetEquip;

    void Awake()
    {   
        if (mCLGrids != null)
        {
            int i = 0;
            foreach(var grid in mCLGrids)
            {
                grid.Init(this, i);
                ++i;
            }
 
        }

        EventTriggerListener.Get(mAddAll.gameObject).onClick = this.OnAddAllClick;
        EventTriggerListener.Get(mStrengthen.gameObject).onClick = this.OnStrengthenClick;
    }
	
    /// <summary>
    /// Must run before slot clicks do anything, because OnCailiaoGridClick returns early while the
    /// owner is null.
    /// </summary>
    public void Init(TabPanel owner)
    {
        mBelongTo = owner;
    }

    public void SetStrengthEquip(Equipment equip)
    {
        mTargetEquip = equip;
        mEquipGrid.SetEquipment(equip);

        mLevelValue.text = string.Format("{0}/{1}", equip.Level, equip.LevelMax);

        // Picks the one attribute shown for the part type. Any other type leaves the previous name
        // and value text in place. Crit is multiplied by 100 before the percent sign is added.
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

        // The bar runs from 0 to ExpNeed. For example, ExpCur 50 of ExpNeed 200, below the level
        // cap, shows 50/200 with the bar a quarter full.
        SetExp(0, equip.ExpNeed, equip.ExpCur, equip.Level, equip.LevelMax);

        // A newly selected equipment starts with every material slot empty.
        SetStrengthenCailiao(null);
    }

    private void SetExp(int min, int max, int cur, int curLevel, int maxLevel)
    {
        // At or above the level cap the bar is pinned full and the text reads MAX, whatever cur
        // holds.
        if (curLevel >= maxLevel)
        {
            mProgress.SetRange(min, max);
            mProgress.SetValue(max);
            mExpValue.text = "MAX";
        }
        else
        {
            mProgress.SetRange(min, max);
            mProgress.SetValue(cur);
            mExpValue.text = string.Format("{0}/{1}", cur, max);
        }
    }

    public void SetStrengthenCailiao(List<GoodsGrid> grids)
    {
        int totalExp = 0;
        int needExp = 0;

        // 如果cailiao数据为null，清空所有进阶石显示
        if (grids != null)
        {
            // Slot i takes the item of grids[i]. With three slots and a list of two, slots 0 and 1
            // are filled and slot 2 is cleared; list entries beyond the slot count are ignored.
            for (int i = 0; i < mCLGrids.Length; ++i)
            {
                if (i < grids.Count)
                {
                    Item item = grids[i].GetItem();
                    mCLGrids[i].SetItem(item);

                    totalExp += item.Exp;
                }
                else
                {
                    mCLGrids[i].SetItem(null);   
                }
            }
        }
        else
        {
            for (int i = 0; i < mCLGrids.Length; ++i)
            {
                mCLGrids[i].SetItem(null);
            }
        }

        if (mTargetEquip != null)
        {
            totalExp += mTargetEquip.ExpCur;
            needExp = mTargetEquip.ExpNeed;
        }
       
    }

    public void OnAddAllClick(GameObject go)
    {
        
    }

    public void OnStrengthenClick(GameObject go)
    {
        // Only occupied slots are sent, so empty slots add no null items to the request.
        List<Item> cailiaos = new List<Item>();

        for (int i = 0; i < mCLGrids.Length; ++i)
        {
            Item item = mCLGrids[i].GetItem();
            if (item != null)
            {
                cailiaos.Add(item);
            }
        }

        GameBrain.Instance.StrengthenEquip(mTargetEquip, UIRole.Instance.GetCurPartner(), cailiaos);
    }

    public void OnCailiaoGridClick(int index)
    {
        if (mBelongTo == null)
        {
            return;
        }
        // The whole slot array goes to the selection dialog, so the clicked index is not used to
        // pick a slot here.
        UIRole.Instance.ShowCailiaoSelDlg(mCLGrids);
    }

    public void OnEquipmentStrengthen(Equipment oldEquip, Equipment newEquip, PartnerInfo belong)
    {
        // Slots are emptied after every strengthen result, whichever equipment it concerned.
        SetStrengthenCailiao(null);

        // EditId identifies the shown equipment. Only a match swaps in newEquip, so results for
        // other equipment leave the panel as it is.
        if (mTargetEquip.EditId == oldEquip.EditId)
        {
            SetStrengthEquip(newEquip);
        }
    }

    void Update()
    {

    }
}

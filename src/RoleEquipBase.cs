/*
 * Main role panel. It shows a partner's name, portrait, level, fight point and exp bar, and places
 * the partner's equipment into four fixed slots by part type. Slot taps pass through to the owning
 * TabPanel set by Init. OnEquipmentStrengthen redraws the panel when the strengthened equipment's
 * partner is the one shown, and SetSelect highlights the slot holding a given equipment.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoleEquipBase : MonoBehaviour
{
    public EquipGrid[] mEquipGrids;
    public Text mName;
    public Image mModel;
    public Text mLevelText;
    public Text mFightPointText;
    public ProgressWithGradient mExpProgress;
    public Text mExpValue;
    public Image mExpMax;

    private TabPanel mBelongTo;
    private PartnerInfo mPartnerInfo;
    private List<Equipment> mEquips = new List<Equipment>();
    private void Awake()
    {
        // Starts every slot empty and unselected, and points it back at this panel for taps.
        foreach (EquipGrid eg in mEquipGrids)
        {
            eg.SetEquipment(null);
            eg.SetSelect(false);
            eg.Init(this);
        }
    }
    public void Init(TabPanel owner)
    {
        mBelongTo = owner;
    }

    public void Display(PartnerInfo pInfo)
    {
        // The partner is stored before the null check, so a null call clears mPartnerInfo but
        // leaves the previous display.
        mPartnerInfo = pInfo;
        if (mPartnerInfo == null)
        {
            return;
        }
        mName.text = pInfo.Name;
        SetPartnerModel(pInfo);
        SetEquipments(pInfo.Equipments);
        SetBaseInfo(pInfo);
    }
	/// <summary>
	/// Returns the first slot whose equipment has the given part type, or null if no filled slot
	/// matches.
	/// </summary>
	public GameObject GetTargetEquipGridObj(EPartType type)
	{
		foreach (EquipGrid eg in mEquipGrids)
		{
			if(eg.GetEquipment() != null && eg.GetEquipment().SType == type)
			{
				return eg.gameObject;
			}
		}
		return null;
	}
    public void SetPartnerModel(PartnerInfo pInfo)
    {
        if (pInfo == null)
        {
            mModel.gameObject.SetActive(false);
            return;
        }
        mModel.gameObject.SetActive(true);
        mModel.sprite = BattleResMgr.Instance.GetUISprite(pInfo.ModelIcon);
        mModel.SetNativeSize();
    }
    public void SetEquipments(List<Equipment> equipList)
    {
        mEquips.Clear();
        // Null entries are dropped; equipList itself must not be null.
        foreach (Equipment e in equipList)
        {
            if (e != null)
            {
                mEquips.Add(e);
            }
        }
        int gridCount = mEquipGrids.Length;
        ///加保护 目前我没有给新手提供空界面。。。
        if (gridCount < Global.PartnersEquipNum)
        {
            return;
        }

        // Grids are emptied first, so a part missing from the new list shows nothing.
        foreach (EquipGrid eg in mEquipGrids)
        {
            eg.SetEquipment(null);
            eg.SetSelect(false);
        }
        foreach (Equipment e in mEquips)
        {
            // The slot index is fixed by part type: Toukui 0, Wuqi 1, Kaijia 2, Jiezhi 3. If two
            // items share a part, the later one in the list wins; other types are not shown.
            switch (e.SType)
            {
                case EPartType.Toukui:
                    mEquipGrids[0].SetEquipment(e);
                    mEquipGrids[0].SetSelect(false);
                    break;
                case EPartType.Wuqi:
                    mEquipGrids[1].SetEquipment(e);
                    mEquipGrids[1].SetSelect(false);
                    break;
                case EPartType.Kaijia:
                    mEquipGrids[2].SetEquipment(e);
                    mEquipGrids[2].SetSelect(false);
                    break;
                case EPartType.Jiezhi:
                    mEquipGrids[3].SetEquipment(e);
                    mEquipGrids[3].SetSelect(false);
                    break;
                default:
                    break;
            }
        }
    }
    public void SetSelect(Equipment equip)
    {
        foreach (EquipGrid eg in mEquipGrids)
        {
            // Matching is by reference, so passing null marks every empty slot.
            if (equip == eg.GetEquipment())
            {
                eg.SetSelect(true);
                continue;
            }
            eg.SetSelect(false);
        }
    }
    public void SetBaseInfo(PartnerInfo target)
    {
        mLevelText.text = target.Level.ToString();
        mFightPointText.text = target.FightPoint.ToString();

        int expCur = target.Exp;
        int expMax = target.ExpMax;
        // The exp text and bar are replaced by the max image only when both the level cap and the
        // exp cap are reached.
        if (target.Level >= target.MaxLevel && expCur >= expMax)
        {
            mExpValue.gameObject.SetActive(false);
            mExpMax.gameObject.SetActive(true);
        }
        else
        {
            mExpValue.gameObject.SetActive(true);
            mExpMax.gameObject.SetActive(false);
            // Rich text: 40 of 100 exp shows as 40 followed by a yellow /100.
            mExpValue.text = string.Format("{0}<color=#ffff00ff>/{1}</color>", expCur, expMax);
            mExpProgress.SetRange(0, expMax);
            mExpProgress.SetValue(expCur);
        }
    }

    //gridgrid -- callback
    public void OnEquipGridClick(Equipment item, EquipGrid grid)
    {
        if (mBelongTo != null)
        {
            mBelongTo.OnEquipGridClick(item, grid); 
        }
    }


    public void OnEquipmentStrengthen(Equipment oldEquip, Equipment newEquip, PartnerInfo belong)
    {
        // Partners are matched by EditId and the panel is redrawn from the passed partner; a
        // partner must already be displayed.
        if (belong.EditId == mPartnerInfo.EditId)
        {
            Display(belong);
        }
    }
    void Update()
    {
    }
}

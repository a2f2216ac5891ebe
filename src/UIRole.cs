/*
 * Acts as the role window and as a static entry point other components use to reach its tab panel
 * and popups. InitWindowOnAwake publishes the instance, so Instance is null until the window has
 * awoken. Showing the window hides every popup and rebuilds the tab panel from the player's sorted
 * partners. Hiding it releases the panel and tells the guide the lobby UI is back. Most other
 * methods forward to mTabPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIRole : UIWindow 
{
    public Button mCloseBtn;

    public TabPanel mTabPanel;

    public EquipPopupDlg mEquipPopupDlg;
    public SkillPopupDlg mSkillPopupDlg;
    public CailiaoSelectDlg mCailiaoSelDlg;
    public CailiaoConfirmDlg mCailiaoConfirmDlg;
    public StrengthenResult mStrengthenResult;

    public static UIRole Instance { get; private set; }

    public override void InitWindowOnAwake()
    {
        // Assigned on awake and not cleared by OnHide, so it stays set while the window is hidden.
        Instance = this;

        windowId = WindowID.WindowID_Role;
        windowType = WindowType.Normal;

        EventTriggerListener.Get(mCloseBtn.gameObject).onClick = this.OnCloseClick;
    }

    private void OnCloseClick(GameObject go)
    {
        GuideManager.Instance.OnButtonClick(go);
        UIWindowManager.Instance.HideUIWindow(WindowID.WindowID_Role);
    }

    public override void OnShow()
    {
        // Every popup starts closed each time the window opens.
        mEquipPopupDlg.gameObject.SetActive(false);
        mSkillPopupDlg.gameObject.SetActive(false);
        mCailiaoSelDlg.gameObject.SetActive(false);
        mCailiaoConfirmDlg.gameObject.SetActive(false);
        mStrengthenResult.gameObject.SetActive(false);

        // The panel is reset and refilled on every show, so partner order follows PlayerSelf's
        // sort at that moment.
        mTabPanel.InitData();
        mTabPanel.AddPartner(PlayerSelf.Instance.GetPartnersBySort());

    }

    public override void OnHide()
    {
        mTabPanel.OnRelease();
        GuideManager.Instance.LobbySceneUILoaded();
    }

    public PartnerInfo GetCurPartner()
    {
        return mTabPanel.GetCurPartner();
    }

    public GameObject GetTargetEquipGridObj(EPartType type)
    {
        return mTabPanel.GetTargetEquipGridObj(type);
    }

    public bool GetCurCanJinJie()
    {
        return mTabPanel.GetCurCanJinJie();
    }
     
    public void ShowEquipInfoDlg(Equipment item)
    {
        // Each Show method activates its dialog before filling it, so Unity runs the dialog's
        // Awake on first activation before any data arrives.
        mEquipPopupDlg.gameObject.SetActive(true);
        mEquipPopupDlg.SetItem(item);
    }

    public void ShowSkillInfoDlg()
    {
        mSkillPopupDlg.gameObject.SetActive(true);
    }

    public void ShowCailiaoSelDlg(CailiaoGrid[] grids)
    {
        mCailiaoSelDlg.gameObject.SetActive(true);
        mCailiaoSelDlg.SetSelItems(grids);
    }

    public void ShowCailiaoConfirmDlg(Equipment equipTarget, int totalExp)
    {
        mCailiaoConfirmDlg.gameObject.SetActive(true);
        mCailiaoConfirmDlg.Display(equipTarget, totalExp);
    }

    public void ShowStrengthenResult(Equipment oldEquip, Equipment newEquip)
    {
        mStrengthenResult.gameObject.SetActive(true);
        mStrengthenResult.Display(oldEquip, newEquip);
    }

    // 角色界面升阶命令
    public void CheckToEquipJinJie(Equipment equip)
    {
        mTabPanel.CheckToEquipJinJie(equip);
    }

    // 角色界面强化命令
    public void CheckToEquipStrengthen(Equipment equip)
    {
        mTabPanel.CheckToEquipStrengthen(equip);
    }

    public void CheckToSkillUpdate(List<SkillChain> sc)
    {
        mTabPanel.CheckToSkillUpdate(sc);
    }

    // 角色界面状态设置接口
    public void UIFuncSet(FunctionType funcType, object data)
    {
        // Routes a function request to the matching tab panel setup. Only Role passes data on, and
        // unlisted types do nothing.
        switch (funcType)
        {
            case FunctionType.Role:
                {
                    mTabPanel.RoleFunc(data);
                }
                break;
            case FunctionType.EquipStrength:
                {
                    mTabPanel.EquipStrengthenFunc();
                }
                break;
            case FunctionType.Skill:
                {
                    mTabPanel.SkillUpgradeFunc();
                }
                break;
            case FunctionType.EquipJinjie:
                {
                    mTabPanel.EquipJinJieFunc();
                }
                break;
        }
    }

    public class RoleEnterData
    {
        public int eid = 0;
    }
}

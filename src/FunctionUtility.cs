/*
 * Static entry points that open game windows through UIWindowManager.InvokeUIWindow and then work
 * with the window it returns, which may be null. Most openers pass only a WindowID. The
 * role-related ones go through OpenUIRole, so a single role window can show a chosen function
 * page. The message, detail and buy dialogs pass false to InvokeUIWindow, fill in their content
 * and then call ShowUI themselves, so the content is set before the window appears. The guide and
 * gain helpers use the default call and configure the window afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 各项功能的接口总和
/// </summary>
public class FunctionUtility
{
    //打开角色界面
    public static void OpenUIRole(FunctionType funcType, object data = null)
    {
        // The role window is shared by strengthen, skill and advance; funcType picks the page, and
        // data is handed on to it.
        UIWindow win = UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_Role);
        if (win != null)
        {
            UIRole role = win as UIRole;
            role.UIFuncSet(funcType, data);
        }
    }

    public static void OpenUIStrengthen()
    {
        // Opens the shared role window on its equipment-strength page.
        OpenUIRole(FunctionType.EquipStrength);
    }

    public static void OpenUISkill()
    {
        OpenUIRole(FunctionType.Skill);
    }

    public static void OpenUIJinJie()
    {
        OpenUIRole(FunctionType.EquipJinjie);
    }

    //抽奖界面
    public static void OpenUIChouJiang()
    {
        UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_ChouJiang);
    }

    public static void OpenUIMall()
    {
        UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_Mall);
    }

    public static void OpenUIBag()
    {
        UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_Bag);
    }

    public static void OpenUIJiuGuan()
    {
        UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_JiuGuan);
    }

    public static void OpenUIFubenSelect()
    {
        UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_FBSelect);
    }

    public static void OpenUIRecharge()
    {
        UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_Recharge);
    }

    public static void OpenUI7DayMark()
    {
        UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_7DaysMark);
    }

    public static void OpenUIActivity(UIWindowManager.Callback callback = null, object data = null)
    {
        // Set even when the window failed to open or data was null; set first, since hiding the
        // shown Normal window retries the automatic pop-up.
        PlayerSelf.Instance.TodayHasPopActivity = true;
        // Callback and data go to InvokeUIWindow. When data is given it must be a boxed
        // RActivityType, because the cast below throws on any other type.
        var win = UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_RActivity, true, callback,data);
        if (data != null)
        {
            UIRechargeActivity recharge = win as UIRechargeActivity;
            RActivityType type = (RActivityType)data;
            // The target is shown only when the returned window is a UIRechargeActivity.
            if (recharge != null)
            {
                recharge.ShowTarget(type);
            }
        }
    }

    public static void OpenUISetting()
    {
        UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_Setting);
    }

    public static void OpenUIKeFu()
    {
        UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_KeFu);
    }

    public static void OpenUIXianshi()
    {
        UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_Xianshi);
    }

    public static void ShowMessageBox(string context1, string context2, UIMessageBox.Callback callback, object data)
    {
        // The window is fetched without passing true, filled through InitContent, and only then
        // shown by ShowUI.
        UIWindow win = UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_MessageBox, false);
        UIMessageBox messageBox = win as UIMessageBox;
        // The check is on the window, not on the cast result, so a window of another type would
        // reach InitContent through a null messageBox.
        if (win != null)
        {
            UIMessageBox.Message message = new UIMessageBox.Message();
            message.mContent2 = context2;
            message.mContent1 = context1;
            message.mData = data;
            message.mCallback = callback;
            messageBox.InitContent(message);

            UIWindowManager.Instance.ShowUI(win);
        }
    }

    public static void ShowShiwanBox(string context1, string context2, UIShiWanBox.Callback callback, object data)
    {
        // Same steps as ShowMessageBox, using the UIShiWanBox message type.
        UIWindow win = UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_ShiWanBox, false);
        UIShiWanBox box = win as UIShiWanBox;
        if (win != null)
        {
            UIShiWanBox.Message message = new UIShiWanBox.Message();
            message.mContent1 = context1;
            message.mContent2 = context2;
            message.mData = data;
            message.mCallback = callback;
            box.InitContent(message);

            UIWindowManager.Instance.ShowUI(win);
        }
    }

    public static void ShowDetailDlg(Item item)
    {
        UIWindow win = UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_Detail, false);
        UIDetailDialog detail = win as UIDetailDialog;
        // Nothing is shown when the window is not a UIDetailDialog, because ShowUI sits inside
        // this check.
        if (detail != null)
        {
            detail.SetItemDetail(item);
            UIWindowManager.Instance.ShowUI(win);
        }
    }

    public static void ShowBuyDlg(int mallId)
    {
        UIWindow win = UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_BuyDlg, false);
        UIBuyDlg buy = win as UIBuyDlg;
        if (buy != null)
        {
            // The dialog receives only the mall id, from which it sets up the item to buy.
            buy.SetBuyItem(mallId);
            UIWindowManager.Instance.ShowUI(win);
        }
    }

    public static void ShowGuide(GameObject go)
    {
        var win = UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_Guide);
        UIGuide guide = win as UIGuide;
        if(guide != null)
        {
            // The mask is placed around the given GameObject; ShowGuideWithRect does the same with
            // a screen rectangle.
            guide.SetMask(go);
        }
    }

    public static void ShowGuideWithRect(Rect rect)
    {
        var win = UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_Guide);
        UIGuide guide = win as UIGuide;
        if (guide != null)
        {
            guide.SetMask(rect);
        }
    }

    //显示获得物品框
    public static void ShowGainDlg(List<Item> items, int gold, int diamond, bool isGain = true)
    {
        // isGain defaults to true; items, gold and diamond pass straight to Display.
        var win = UIWindowManager.Instance.InvokeUIWindow(WindowID.WindowID_GainPop, true);
        UIGainPopDlg itemGain = win as UIGainPopDlg;
        if (itemGain != null)
        {
            itemGain.Display(items, gold, diamond, isGain);
        }
    }
}

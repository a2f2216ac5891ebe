/*
 * Lazily created singleton that loads, parents, shows and hides UIWindow instances by WindowID.
 * InvokeUIWindow returns a registered window or instantiates its prefab from Resources under the
 * Fixed, Normal or Popup root chosen by the window's type. ShowUI then registers the window in
 * allWindows and shownWindows and calls DoShowUI. HideUIWindow removes the window only from
 * shownWindows, so allWindows keeps hidden windows for reuse. OnLevelWasLoaded clears both maps
 * and finds the roots again, so it has to run after a scene load before windows are invoked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWindowManager
{
	private static UIWindowManager instance;

    public GameObject UIRoot { get; private set; }

    // UI窗口挂载的父节点
    private GameObject FixedUIWindowRoot;

    private GameObject NormalUIWindowRoot;

    private GameObject PopupUIWindowRoot;

    // 所有UI窗口
    private Dictionary<WindowID, UIWindow> allWindows = new Dictionary<WindowID, UIWindow>();

    // 显示UI窗口
    private Dictionary<WindowID, UIWindow> shownWindows = new Dictionary<WindowID, UIWindow>();

    /// <summary>
    /// Maps each WindowID to a prefab name under Global.UIPrefabPath; an ID with no entry is never
    /// loaded and can only be returned if it is already registered.
    /// </summary>
    public static Dictionary<WindowID, string> windowPrefabName = new Dictionary<WindowID, string>()
    {
        {WindowID.WindowID_Bag, "UIBag"},
        {WindowID.WindowID_Role, "UIRole"},
        {WindowID.WindowID_ChouJiang, "UIChouJiang"},
		{WindowID.WindowID_JiuGuan, "UIJiuGuan"},
		{WindowID.WindowID_Recharge,"UIRecharge"},
		{WindowID.WindowID_FBSelect,"UIFBSelect"},
		{WindowID.WindowID_MessageBox,"UIMessageBox"},
		{WindowID.WindowID_Detail,"UIDetailDialog"},
		{WindowID.WindowID_Mall,"UIMall"},
		{WindowID.WindowID_BuyDlg,"UIBuyDlg"},
		{WindowID.WindowID_Guide,"UIGuide"},
		{WindowID.WindowID_7DaysMark,"UI7DaysMark"},
		{WindowID.WindowID_GainPop,"UIGainPopDlg"},
		{WindowID.WindowID_RActivity,"UIRechargeActivity"},
		{WindowID.WindowID_GainFly,"UIGainFly"},
        {WindowID.WindowID_ShiWanBox, "UIShiWanBox"},
        {WindowID.WindowID_Xianshi, "UIXianshiActivity"},
        {WindowID.WindowID_Setting, "UISetting"},
        {WindowID.WindowID_KeFu, "UIKeFu"},
    };

    private GameObject GetUIWindowRoot(UIWindow win)
    {
        WindowType type = win.WinType;

        // Normal is the root for any type that none of the cases below match.
        GameObject root = NormalUIWindowRoot;

        switch (type)
        {
            case WindowType.Fixed:
                root = FixedUIWindowRoot;
                break;

            case WindowType.Normal:
                root = NormalUIWindowRoot;
                break;

            case WindowType.Popup:
                root = PopupUIWindowRoot;
                break;
        }

        return root;
    }

    /// <summary>
    /// 触发显示窗口
    /// </summary>
    /// <param name="id">窗口ID</param>
    /// <param name="show">是否显示</param>
    public UIWindow InvokeUIWindow(WindowID id,  bool show = true, Callback callback = null,object data=null)
    {
        // These overwrite the manager-level callback and data on every invoke, and HideUIWindow
        // hands them to whichever window closes next.
        mCallback = callback;
        mData = data;

        UIWindow window = GetUIWindow(id);

        // A new instance is loaded only when nothing is registered for this ID and a prefab name
        // exists; registration in allWindows happens later, in ShowUI.
        if (window == null && windowPrefabName.ContainsKey(id))
        {
            string path = windowPrefabName[id];

            GameObject go = Resources.Load(Global.UIPrefabPath + path) as GameObject;

            if (go != null)
            {
                GameObject winObj = UnityEngine.Object.Instantiate(go);

                if (winObj != null)
                {
                    window = winObj.GetComponent<UIWindow>();

                    // A prefab without a UIWindow component makes the method return null.
                    if (window == null)
                    {
                        return null;
                    }

                    GameObject winRoot = GetUIWindowRoot(window);

                    // The root's rect is read so the window can be stretched to it; a root of
                    // 1280x720 sizes the window to 1280x720 along its current anchors.
                    Rect screenRect = winRoot.GetComponent<RectTransform>().rect;

                    RectTransform trans = winObj.GetComponent<RectTransform>();

                    trans.SetParent(winRoot.GetComponent<RectTransform>());

                    trans.anchoredPosition3D = Vector3.zero;

                    trans.localScale = Vector3.one;

                    trans.localEulerAngles = Vector3.zero;

                    trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, screenRect.width);

                    trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, screenRect.height);

                    // Being the last child makes the new window draw above its siblings under the
                    // same root.
                    trans.SetAsLastSibling();
                }
            }
        }

        if (window != null && show)
        {
            ShowUI(window, callback, data);
        }

        return window;
    }

    public void ShowUI(UIWindow window, Callback callback=null,object data=null)
    {


        // 如果这个界面属于Normal界面，那么需要隐藏同样性质的界面
        if (window.WinType == WindowType.Normal)
        {
            // Only the first shown window of Normal type is hidden, and the break also ends the
            // loop before HideUIWindow's removal from shownWindows is enumerated further.
            foreach (var show in shownWindows)
            {
				if (show.Value.WinType == window.WinType)
				{
                    HideUIWindow(show.Value.WinId);
					break;
				}
            }
        }
        // The message box and the guide move to the top of their root each time they show, so they
        // draw above siblings already there.
        if (window.WinId == WindowID.WindowID_MessageBox || window.WinId == WindowID.WindowID_Guide)
        {
            RectTransform trans = window.transform as RectTransform;
            if (trans != null)
            {
                trans.SetAsLastSibling();
            }
        }

        // Removing first prevents the duplicate-key exception that Dictionary.Add throws when the
        // ID is already present.
        if (allWindows.ContainsKey(window.WinId))
        {
            allWindows.Remove(window.WinId);
        }

        if (shownWindows.ContainsKey(window.WinId))
        {
            shownWindows.Remove(window.WinId);
        }

        allWindows.Add(window.WinId, window);

        shownWindows.Add(window.WinId, window);

        window.DoShowUI(callback, data);

        AudioManager.Instance.PlayEffectAudio("AuPopup");
    }

    /// <summary>
    /// 触发隐藏窗口
    /// </summary>
    /// <param name="id">窗口ID</param>
    public void HideUIWindow(WindowID id)
    {
        UIWindow window = GetShownUIWindow(id);

        if (window != null)
        {
            // DoHideUI runs first, so the window is already deactivated and its OnHide has run
            // before any listener is notified.
            window.DoHideUI();

            // 移除已经显示窗口
            shownWindows.Remove(window.WinId);

            AudioManager.Instance.PlayEffectAudio("AuBack");

            // 抛出窗口关闭事件
            if (this.OnWindowClose != null)
            {
                OnWindowClose(window.WinType, window.WinId);
            }

            // This fires the callback stored by the latest InvokeUIWindow with that call's data,
            // tagged with the ID of the window that just closed.
            if (mCallback != null)
            {
                CallbackData cdata = new CallbackData();

                cdata.mWinId = window.WinId;

                cdata.mData = mData;

                mCallback(cdata);
            }
        }
    }

    public event Action<WindowType, WindowID> OnWindowClose;

    public UIWindow GetUIWindow(WindowID id)
    {
        // 如果有创建了的，那么直接返回
        if (allWindows.ContainsKey(id))
        {
            return allWindows[id];
        }

        return null;
    }

    public UIWindow GetShownUIWindow(WindowID id)
    {
        // 如果有显示的，那么直接返回
        if (shownWindows.ContainsKey(id))
        {
            return shownWindows[id];
        }

        return null;
    }

    public bool CheckUIIsOpen(WindowID id)
    {
        if (shownWindows.ContainsKey(id))
            return true;
        else
            return false;
    }

    public class CallbackData
    {
        public WindowID mWinId;

        public object mData;
    }

	public delegate void Callback(CallbackData data);

    private Callback mCallback;

    private object mData;

    /// <summary>
    /// 场景资源加载成功，都会调用这个函数
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
        // Both maps are emptied so lookups stop returning windows from the previous scene.
        allWindows.Clear();

        shownWindows.Clear();

        InitWindowManager();
    }

    private void InitWindowManager()
    {
        UIRoot = GameObject.Find(Global.UIRoot);

        // Without a UIRoot the three per-type roots are not looked up and keep their earlier
        // values.
        if (UIRoot == null)
        {
            return;
        }

        FixedUIWindowRoot = GameObject.Find(Global.UIFixedRoot);

        NormalUIWindowRoot = GameObject.Find(Global.UINormalRoot);

        PopupUIWindowRoot = GameObject.Find(Global.UIPopupRoot);
    }

	public static UIWindowManager Instance
    {
		get {
				// The instance is created on first access with nothing but its field initializers,
				// so the roots stay null until OnLevelWasLoaded calls InitWindowManager.
				if (instance == null)
                {
					instance = new UIWindowManager();
                }
				
				return instance;
		}
	}
}

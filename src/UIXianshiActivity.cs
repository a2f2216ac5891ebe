/*
 * A window of Normal type with a close button and a recharge button. Close hides it through
 * UIWindowManager, and recharge calls GameBrain.Instance.XianshiActivity(6). The window listens to
 * DelegateEventHandle.OnXianshiUpdate only while it is enabled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIXianshiActivity : UIWindow
{
    public Button mCloseBtn;
    public Button mRechargeBtn;

    public override void InitWindowOnAwake()
    {
        windowId = WindowID.WindowID_Xianshi;

        windowType = WindowType.Normal;

        EventTriggerListener.Get(mRechargeBtn.gameObject).onClick = OnRechargeClick;
        EventTriggerListener.Get(mCloseBtn.gameObject).onClick = OnCloseClick;
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable ties the handler to the active state,
        // which DoShowUI and DoHideUI switch.
        DelegateEventHandle.OnXianshiUpdate += OnXianshiHandle;
    }

    void OnDisable()
    {
        DelegateEventHandle.OnXianshiUpdate -= OnXianshiHandle;
    }

    void OnXianshiHandle(bool success)
    {
    }

    void OnCloseClick(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);
    }

    void OnRechargeClick(GameObject go)
    {
        GameBrain.Instance.XianshiActivity(6);
    }
}

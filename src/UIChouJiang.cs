/*
 * Registers the window as the static Instance with a Normal window type. Of its five buttons, only
 * the close button gets a handler here, and it hides the window by its fixed WindowID.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIChouJiang : UIWindow {

    public Button mCloseBtn;
    public Button mGoldOne;
    public Button mGoldTen;
    public Button mJewelOne;
    public Button mJewelTen;
	

    public static UIChouJiang Instance { get; private set; }
    public override void InitWindowOnAwake()
    {
        Instance = this;
        windowId = WindowID.WindowID_ChouJiang;
        windowType = WindowType.Normal;

        EventTriggerListener.Get(mCloseBtn.gameObject).onClick = OnCloseClick; 

    }

    public override void OnShow()
    {
      
    }

    public override void OnHide()
    {
    }

    void OnCloseClick(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WindowID.WindowID_ChouJiang);
    }
}

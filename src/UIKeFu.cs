/*
 * Shows a Normal window that the lobby opens from mKeFuBtn; a click on its mTouch image hides it
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIKeFu : UIWindow
{
    public Image mTouch;

	//////////////////////////////////////////////////////////////////////////
	public override void InitWindowOnAwake()
	{
		windowId = WindowID.WindowID_KeFu;
        windowType = WindowType.Normal;

        EventTriggerListener.Get(mTouch.gameObject).onClick = OnTouchClick;
	}

    //////////////////////////////////////////////////////////////////////////
    private void OnTouchClick(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);
    }

}

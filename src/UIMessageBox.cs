/*
 * Shows a popup with two text lines and OK/Cancel buttons, and reports which button was pressed to
 * a callback the caller supplies. InitContent copies a Message's texts, callback and data object
 * into the window. Either button hides the window and then, if a callback was set, returns the
 * stored data with mResult set to OKString or CancelString.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMessageBox : UIWindow
{
    public delegate void Callback(CallbackData data);
    /// <summary>
    /// Callers tell the buttons apart by comparing CallbackData.mResult with these static strings.
    /// </summary>
    public static string OKString = "Ok";
    public static string CancelString = "Cancel";
    public class CallbackData
    {
        public object mData;
        public string mResult;
    }
    public class Message
    {
        public string mContent2;
        public string mContent1;
        public object mData;
        public Callback mCallback;
    }

    public Text mContent2;
    public Text mContent1;
    public Button mBtnOk;
    public Button mBtnCancel;
    Callback mCallback;
    object mData;

    public override void InitWindowOnAwake()
    {
        windowId = WindowID.WindowID_MessageBox;
        windowType = WindowType.Popup;
        EventTriggerListener.Get(mBtnOk.gameObject).onClick = OnButtonOk;
        EventTriggerListener.Get(mBtnCancel.gameObject).onClick = OnButtonCancel;
    }
    public void InitContent(Message msg)
    {
        // A null message leaves the previous texts, callback and data in place.
        if (msg != null)
        {
            mContent2.text = msg.mContent2;
            mContent1.text = msg.mContent1;
            mCallback = msg.mCallback;
            mData = msg.mData;
        }
    }
    public void OnButtonOk(GameObject go)
    {
        // The window is hidden before the callback runs, so the callback sees this box already
        // closed.
        UIWindowManager.Instance.HideUIWindow(WinId);
        if (mCallback != null)
        {
            CallbackData data = new CallbackData();
            data.mData = mData;
            data.mResult = OKString;
            mCallback(data);
        }
    }
    public void OnButtonCancel(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);
        if (mCallback != null)
        {
            CallbackData data = new CallbackData();
            data.mData = mData;
            data.mResult = CancelString;
            mCallback(data);
        }
    }
}

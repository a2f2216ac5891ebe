/*
 * A popup dialog with two text lines and three buttons (Ok, ShiWan, Cancel) that reports which
 * button was pressed. InitContent copies a Message's texts, callback and payload into the dialog.
 * Each button handler first hides the window through UIWindowManager. Then, if a callback was set,
 * it passes a CallbackData holding that button's result string and the stored payload. Callers
 * compare mResult against OKString, ShiWString or CancelString to tell the buttons apart.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShiWanBox : UIWindow
{
    public Text mContent1;

    public Text mContent2;

    public Button mBtnOk;

    public Button mShiWan;

    public Button mBtnCancel;

    public static string OKString = "Ok";

    public static string ShiWString = "ShiWan";

    public static string CancelString = "Cancel";

    private Callback mCallback;

    private object mData;

    public override void InitWindowOnAwake()
    {
        windowId = WindowID.WindowID_ShiWanBox;

        windowType = WindowType.Popup;

        EventTriggerListener.Get(mBtnOk.gameObject).onClick = OnButtonOk;

        EventTriggerListener.Get(mShiWan.gameObject).onClick = OnButtonSW;

        EventTriggerListener.Get(mBtnCancel.gameObject).onClick = OnButtonCancel;
    }

    /// <summary>
    /// A null message changes nothing, so the previous texts, callback and payload stay as they
    /// were; mTitle is not displayed.
    /// </summary>
    public void InitContent(Message msg)
    {
        if (msg != null)
        {
            mContent1.text = msg.mContent1;

            mContent2.text = msg.mContent2;

            mCallback = msg.mCallback;

            mData = msg.mData;
        }
    }

    public void OnButtonOk(GameObject go)
    {
        // Hiding comes before this dialog's callback, so the manager's close event and
        // manager-level callback for this window fire first.
        UIWindowManager.Instance.HideUIWindow(WinId);

        if (mCallback != null)
        {
            CallbackData data = new CallbackData();

            data.mResult = OKString;

            data.mData = mData;

            mCallback(data);
        }
    }

    public void OnButtonSW(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);

        if (mCallback != null)
        {
            CallbackData data = new CallbackData();

            data.mResult = ShiWString;

            data.mData = mData;

            mCallback(data);
        }
    }

    public void OnButtonCancel(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);

        if (mCallback != null)
        {
            CallbackData data = new CallbackData();

            data.mResult = CancelString;

            data.mData = mData;

            mCallback(data);
        }
    }

    /// <summary>
    /// The handler receives the result string of the pressed button together with the payload given
    /// in the Message.
    /// </summary>
    public delegate void Callback(CallbackData data);

    public class CallbackData
    {
        public string mResult;

        public object mData;
    }

    public class Message
    {
        public string mTitle;

        public string mContent1;

        public string mContent2;

        public object mData;

        public Callback mCallback;
    }
}

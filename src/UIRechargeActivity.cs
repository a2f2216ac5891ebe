/*
 * Pages through recharge activity panels one at a time, using left and right arrows. Reset runs on
 * show and after each successful activity result. It gives each panel its value from Values, hides
 * them all, and collects into mVisibleList the panels whose PlayerSelf flag is false. If none
 * remain, the window closes; otherwise the first one is shown. ShowTarget jumps to the visible
 * panel of a given type. The result event is only subscribed while the object is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RechargeActivityItem : MonoBehaviour
{
    public Button mRecharge;
    public RActivityType mType;
    int RMB;
    bool complete;

    void Awake()
    {
        EventTriggerListener.Get(mRecharge.gameObject).onClick = OnRechargeClick;
    }

    public void Init(int value)
    {
        RMB = value;
    }

    public void SetState(bool complete)
    {
        this.complete = complete;
        // A completed activity hides its recharge button; otherwise the button is shown.
        mRecharge.gameObject.SetActive(!this.complete);
    }

    void OnRechargeClick(GameObject go)
    {
        GameBrain.Instance.RechargeActivity(mType, RMB);
    }
}

public class UIRechargeActivity : UIWindow
{
    public Button mCloseBtn;
    public Button mArrowLeft;
    public Button mArrowRight;
    public List<RechargeActivityItem> mActivityList = new List<RechargeActivityItem>();

    private int mIndex;
    public List<RechargeActivityItem> mVisibleList = new List<RechargeActivityItem>();

    /// <summary>
    /// Entry i is passed to mActivityList[i].Init in Reset.
    /// </summary>
    int[] Values = { 5, 6, 20 };

    public override void InitWindowOnAwake()
    {
        windowId = WindowID.WindowID_RActivity;
        windowType = WindowType.Normal;
        EventTriggerListener.Get(mCloseBtn.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mArrowLeft.gameObject).onClick = OnArrowLeftClick;
        EventTriggerListener.Get(mArrowRight.gameObject).onClick = OnArrowRightClick;
    }

    void OnEnable()
    {
        DelegateEventHandle.OnRechargeActivityResult += OnRActivityUpdate;
    }

    void OnDisable()
    {
        DelegateEventHandle.OnRechargeActivityResult -= OnRActivityUpdate;
    }

    public void OnRActivityUpdate(RActivityType type, bool success)
    {
        if (success)
        {
            Reset();
        }
    }

    public override void OnShow()
    {
        Reset();
    }

    public override void OnHide()
    {
        base.OnHide();
    }

    public void ShowTarget(RActivityType type)
    {
        int index = 0;
        // Picks the first visible panel whose mType matches; with no match it shows index 0.
        for (int i = 0; i < mVisibleList.Count; i++)
        {
            if (mVisibleList[i].mType == type)
            {
                index = i;
                break;
            }
        }

        mIndex = index;
        ShowActivity(mIndex);
        SetArrowButton();
    }

    private void Reset()
    {
        mVisibleList.Clear();
        for (int i = 0; i < mActivityList.Count; i++)
        {
            int yuanbao = Values[i];
            mActivityList[i].Init(yuanbao);
            bool visible = false;
            // Panel 0 uses mRActivityJueXing, 1 uses mRActivityBuffGift and 2 uses
            // mRActivityEquipGift. A panel is kept when its flag is false, and any panel past
            // index 2 keeps visible false and is always kept.
            switch (i)
            {
                case 0:
                    visible = PlayerSelf.Instance.mRActivityJueXing;
                    break;
                case 1:
                    visible = PlayerSelf.Instance.mRActivityBuffGift;
                    break;
                case 2:
                    visible = PlayerSelf.Instance.mRActivityEquipGift;
                    break;
            }

            // Every panel is hidden here; ShowActivity then reactivates only the current one.
            mActivityList[i].gameObject.SetActive(false);
            if (!visible)
            {
                mVisibleList.Add(mActivityList[i]);
            }
        }

        // With nothing left to show, the window closes itself instead of opening empty.
        if (mVisibleList.Count <= 0)
        {
            UIWindowManager.Instance.HideUIWindow(WinId);
            return;
        }
        mIndex = 0;
        ShowActivity(mIndex);
        SetArrowButton();
        
    }


    void SetArrowButton()
    {
        // With 3 visible panels, mIndex 0 shows only the right arrow, 1 shows both, and 2 shows
        // only the left; with a single panel both are hidden.
        int total = mVisibleList.Count;
        mArrowLeft.gameObject.SetActive(mIndex > 0);
        mArrowRight.gameObject.SetActive(mIndex < total - 1);
    }

    void ShowActivity(int index)
    {
        for (int i = 0; i < mVisibleList.Count; i++)
        {
            // Activates only the panel at mIndex and deactivates the rest.
            mVisibleList[i].gameObject.SetActive(i == mIndex);
        }
    }

    void OnCloseClick(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);
    }

    void OnArrowLeftClick(GameObject go)
    {
        // The left arrow is only active while mIndex is above 0, so a click keeps it at 0 or more.
        mIndex--;
        ShowActivity(mIndex);
        SetArrowButton();
    }

    void OnArrowRightClick(GameObject go)
    {
        mIndex++;
        ShowActivity(mIndex);
        SetArrowButton();
    }
}

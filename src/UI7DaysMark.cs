/*
 * Shows the seven-day sign-in rewards. UI7DaysMark drives up to seven SDaysItem cells and gives
 * each one its zero-based day index and the gain state read from DailyTimer. Each cell picks its
 * title and state sprites by that index. A click on its button claims the reward through
 * GameBrain, but only in the CanGet state, and a click on its icon opens a reward preview from the
 * day's DataSign row. The window redraws every cell when shown, and again whenever
 * On7DayMarkUpdate fires while it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 7日标记
/// </summary>
public class SDaysItem : MonoBehaviour
{
    public Sprite[] mTitleSprites;
    public Sprite[] mGainStateSprites;
    public Sprite[] mGainStateBgSprites;

    public Image mTitle;
    public Image mBg;
    public Image mIcon;
    public Image mBtnIcon;
    public Button mBtn;
    public GoodsGrid mGrid;

    /// <summary>
    /// Cached by SetItemState so OnGainClick can check the state without asking DailyTimer again.
    /// </summary>
    SDayGainState mState;
    int mIndex;

    void Awake()
    {
        EventTriggerListener.Get(mBtn.gameObject).onClick = OnGainClick;
        EventTriggerListener.Get(mIcon.gameObject).onClick = OnItemClick;
    }

    /// <summary>
    /// Stores the zero-based day slot. When index is past the end of mTitleSprites, the title
    /// sprite is left as it was.
    /// </summary>
    public void SetItemDate(int index)
    {
        mIndex = index;
        if (index < mTitleSprites.Length)
        {
            mTitle.sprite = mTitleSprites[index];
        }
    }

    public void SetItemGrid(int eid, int num)
    {
        if (mGrid != null)
        {
            DataProps dp = DataCache.GetPropsById(eid);
            Item it = new Item(dp);
            it.Number = num;
            mGrid.SetItem(it, 0, null);
            mGrid.SetSelected(false);
        }
    }

    public void SetItemState(SDayGainState state)
    {
        mState = state;
        int s = 0;
        // Falls back to slot 0 when the state's integer value is outside mGainStateSprites, and
        // the same slot then picks the background sprite.
        if ((int)state < mGainStateSprites.Length)
        {
            s = (int)state;
        }
        mBg.sprite = mGainStateBgSprites[s];
        mBg.SetNativeSize();
        mBtnIcon.sprite = mGainStateSprites[s];
        mBtnIcon.SetNativeSize();
        // The button stays clickable for every state except HasGet, but OnGainClick acts only on
        // CanGet.
        mBtn.interactable = state != SDayGainState.HasGet;
    }

    void OnGainClick(GameObject go)
    {
        if (mState == SDayGainState.CanGet)
        {
            // With Global.is360 set, a claim also needs Global.isLogin; otherwise login() is
            // called and nothing is claimed on this click.
            if (Global.is360)
            {
                if (Global.isLogin)
                {
                    // Gift ids are one-based, so index 0 claims day 1.
                    GameBrain.Instance.Gain7DaysGift(mIndex + 1);
                }
                else
                {
                    ObvaVikSDK.Instance.login();
                }
            }
            else
            {
                GameBrain.Instance.Gain7DaysGift(mIndex + 1);
            }
        }
    }

    void OnItemClick(GameObject go)
    {
        // Uses the same one-based lookup; a missing row shows nothing.
        DataSign sign = DataCache.Get7DayItemById(mIndex + 1);
        if (sign != null)
        {
            List<Item> items = ToolUtility.GetItemsByString(sign.gain);
            FunctionUtility.ShowGainDlg(items, sign.gainGold, sign.gainDiamond);
        }
    }
}
/// <summary>
/// 7日领取标记界面
/// </summary>
public class UI7DaysMark : UIWindow ,DailyMarkHandleNotify.Listener
{
    const int DayCount = 7;

    public Button mClose;
    public SDaysItem[] mDayItems;

    public override void InitWindowOnAwake()
    {
        windowId = WindowID.WindowID_7DaysMark;
        windowType = WindowType.Normal;

        EventTriggerListener.Get(mClose.gameObject).onClick = OnCloseClick;
    }

    public override void OnShow()
    {
        Display();
    }

    void Display()
    {
        // Runs DayCount times but skips slots beyond mDayItems, so with fewer assigned cells the
        // later days are simply not drawn.
        for (int i = 0; i < DayCount; i++ )
        {
            if (i < mDayItems.Length)
            {
                mDayItems[i].SetItemDate(i);
                SDayGainState state = DailyTimer.Instance.Get7DayGainState(i);
                mDayItems[i].SetItemState(state);
            }
        }
    }

    public override void OnHide() { base.OnHide(); }

    #region 事件监听
    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled window stops redrawing on updates.
        DelegateEventHandle.On7DayMarkUpdate += On7DaysUpdate;
    }

    void OnDisable()
    {
        DelegateEventHandle.On7DayMarkUpdate -= On7DaysUpdate;
    }
    
    public void On7DaysUpdate()
    {
        Display();
    }
    #endregion

    void OnCloseClick(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);
    }
}

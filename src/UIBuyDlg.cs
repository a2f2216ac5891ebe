/*
 * Popup for buying a mall item in a chosen quantity. SetBuyItem must be called first: it loads the
 * DataMall row, fills in the icon, name, price and coin icons, and resets the quantity to 1. The
 * quantity changes when the plus or minus button is tapped or held; mKeys tracks the press and
 * Update steps it. Each change goes through SetSellNumber, which clamps the quantity and
 * recomputes the total. Buying checks the total against the player's gold or diamonds, then either
 * sends the purchase through GameBrain or offers the recharge screen, and finally hides the
 * window.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买Dialog
/// </summary>
public class UIBuyDlg : UIWindow
{
    private const int BuyMax = 99;

    public Button mClose;
    public Image mBlock;
    public Image mIcon;
    public Text mName;
    public Text mSellPrice;
    public Image mCoinIcon;
    public Image mCoinIcon2;

    public Button mMinus;
    public Button mAdd;
    public Text mSellNum;
    public Button mMaxBtn;
    public Text mTotalGain;
    public Button mBuyBtn;

    int mId;//商城Item的Id，不是物品Id
    int mCurBuyNum;
    int mCurTotalMoney;
    DataMall mDataMall;

    /// <summary>
    /// Press state per button, index 0 for minus and 1 for add: 0 is released, 1 is pressed but not
    /// yet held for mLongPressTime, and 2 is auto-repeating.
    /// </summary>
    int[] mKeys = new int[2];

    /// <summary>
    /// mActiveEllapsed counts toward the 0.5 s long press, and mEllapsed counts toward each 0.05 s
    /// repeat step.
    /// </summary>
    float mActiveEllapsed;
    float mLongPressTime = 0.5f;
    float mEllapsed;
    float mTimeVal = 0.05f;

    public static UIBuyDlg Instance
    {
        get;
        private set;
    }

    public override void InitWindowOnAwake()
    {
        Instance = this;
        windowId = WindowID.WindowID_BuyDlg;
        windowType = WindowType.Popup;

        EventTriggerListener.Get(mClose.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mBlock.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mAdd.gameObject).onClick = OnAddClick;
        EventTriggerListener.Get(mMinus.gameObject).onClick = OnMinusClick;
        EventTriggerListener.Get(mAdd.gameObject).onDown = OnAddEnter;
        EventTriggerListener.Get(mMinus.gameObject).onDown = OnMinusEnter;
        EventTriggerListener.Get(mAdd.gameObject).onUp = OnAddExit;
        EventTriggerListener.Get(mMinus.gameObject).onUp = OnMinusExit;
        EventTriggerListener.Get(mMaxBtn.gameObject).onClick = OnMaxNumberClick;
        EventTriggerListener.Get(mBuyBtn.gameObject).onClick = OnBuyClick;
    }

    public override void OnShow()
    {
       
    }

    public void SetBuyItem(int id)
    {
        mId = id;
        mDataMall = DataCache.GetMallItemById(id);
        // When the props row is missing, the display keeps its previous contents and the quantity
        // is not reset.
        DataProps dataProps = DataCache.GetPropsById(mDataMall.eid);
        if (dataProps == null)
        {
            return;
        }

        mIcon.sprite = AssetUtility.GetItemIcon(dataProps.icon);
        mIcon.color = new Color(1, 1, 1, 1);
        mName.text = dataProps.name;
        mSellPrice.text = mDataMall.price.ToString();
        // A coinType of 0 shows gold icons; any other value shows diamond icons.
        if (mDataMall.coinType == 0)
        {
            mCoinIcon.sprite = BattleResMgr.Instance.GetUISprite("gold");
            mCoinIcon2.sprite = BattleResMgr.Instance.GetUISprite("gold");
        }

        else
        {
            mCoinIcon.sprite = BattleResMgr.Instance.GetUISprite("diamond");
            mCoinIcon2.sprite = BattleResMgr.Instance.GetUISprite("diamond");
        }

        mCurBuyNum = 1;
        SetSellNumber();
    }

    public override void OnHide() { base.OnHide(); }

    void ChangeNum(bool add)
    {
        if (add)
            mCurBuyNum++;
        else
            mCurBuyNum--;
        SetSellNumber();
    }

    void SetSellNumber()
    {
        // Keeps the quantity within 1 to 99 whatever ChangeNum or the max button did, and disables
        // minus or add at each end.
        mCurBuyNum = Mathf.Clamp(mCurBuyNum, 1, BuyMax);
        mSellNum.text = mCurBuyNum.ToString();
        mMinus.interactable = mCurBuyNum > 1;
        mAdd.interactable = mCurBuyNum < BuyMax;
        int gain = mCurBuyNum * mDataMall.price;
        // The total turns red when it exceeds the matching balance. For example, price 30 and
        // quantity 4 give 120, which is shown red if the player has 100 gold.
        if (mDataMall.coinType == (int)CoinType.Gold && gain > PlayerSelf.Instance.Gold
            || mDataMall.coinType == (int)CoinType.Diamond && gain > PlayerSelf.Instance.Diamond)
        {
            mTotalGain.text = string.Format("<color=#ff0000ff>{0}</color>", gain);
        }
        else
        {
            mTotalGain.text = gain.ToString();
        }
        mCurTotalMoney = gain;
    }

    void OnMaxNumberClick(GameObject go)
    {
        mCurBuyNum = BuyMax;
        SetSellNumber();
    }

    void OnAddClick(GameObject go)
    {
    }

    void OnMinusClick(GameObject go)
    {
    }

    public override void Update()
    {
        if (mKeys[0] == 1 || mKeys[1] == 1)
        {
            mActiveEllapsed += Time.deltaTime;
            // Once a held button passes mLongPressTime it switches to state 2. mEllapsed has been
            // counting since the press as well, so the first repeat step fires in this same
            // Update.
            if (mActiveEllapsed >= mLongPressTime)
            {
                mActiveEllapsed = 0;
                if (mKeys[0] == 1)
                {
                    mKeys[0] = 2;
                }
                if (mKeys[1] == 1)
                {
                    mKeys[1] = 2;
                }
            }
        }

        mEllapsed += Time.deltaTime;
        // Applies at most one step per button per Update, so the rate is bounded by frame time.
        // Holding add for about 1 s at a high frame rate gives 1 step at 0.5 s plus about 10 more,
        // roughly 11.
        if (mEllapsed >= mTimeVal)
        {
            mEllapsed = 0;
            if (mKeys[0] == 2)
            {
                ChangeNum(false);
            }
            if (mKeys[1] == 2)
            {
                ChangeNum(true);
            }
        }
    }

    void OnAddEnter(GameObject go)
    {
        // Pressing one button cancels the other and restarts both timers.
        mKeys[1] = 1;
        mKeys[0] = 0;
        mActiveEllapsed = 0f;
        mEllapsed = 0f;
    }

    void OnMinusEnter(GameObject go)
    {
        mKeys[0] = 1;
        mKeys[1] = 0;
        mActiveEllapsed = 0f;
        mEllapsed = 0f;
    }

    void OnAddExit(GameObject go)
    {
        // A release while still in state 1 counts as a single tap; a release after repeating adds
        // nothing extra.
        if (mKeys[1] == 1)
        {
            ChangeNum(true);
        }

        mKeys[1] = 0;
    }

    void OnMinusExit(GameObject go)
    {
        if (mKeys[0] == 1)
        {
            ChangeNum(false);
        }

        mKeys[0] = 0;
    }

    void DealWithNoMoney(CoinType coinType)
    {
        string message = string.Empty;
        string title = string.Empty;
        if (coinType == CoinType.Gold) message = Global.GoldNotEnough;
        else if (coinType == CoinType.Diamond) message = Global.DiamondNotEnough;

        // Choosing OK in the message box opens the recharge screen through ConfirmCallback.
        FunctionUtility.ShowMessageBox(message, title, ConfirmCallback, null);
    }

    public void ConfirmCallback(UIMessageBox.CallbackData data)
    {
        if (data.mResult == UIMessageBox.OKString)
        {
            // 打开充值界面
            FunctionUtility.OpenUIRecharge();
        }
    }

    void OnBuyClick(GameObject go)
    {
        if (mDataMall == null)
            return;
        // Any coin type other than gold is paid from diamonds.
        if (mDataMall.coinType == (int)CoinType.Gold)
        {
            if (mCurTotalMoney <= PlayerSelf.Instance.Gold)
            {
                GameBrain.Instance.BuyMallItem(mDataMall.id, mCurBuyNum);
            }
            else
            {
                DealWithNoMoney(CoinType.Gold);
            }
        }
        else
        {
            if (mCurTotalMoney <= PlayerSelf.Instance.Diamond)
            {
                GameBrain.Instance.BuyMallItem(mDataMall.id, mCurBuyNum);
            }
            else
            {
                DealWithNoMoney(CoinType.Diamond);
            }
        }

        // Runs after either outcome, so the window also closes when the not-enough-money box was
        // opened.
        UIWindowManager.Instance.HideUIWindow(WinId);
    }


    void OnCloseClick(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);
    }
}

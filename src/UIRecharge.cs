/*
 * Shows the recharge window: gold and diamond packs from DataCache, plus two tabs that decide
 * whether a purchase is sent as normal or special. OnShow sets up the tabs from Global flags, then
 * calls Display(0). Display records the chosen tab in mCurRechargeType and rebuilds the ChargeItem
 * rows. Each ChargeItem stores its values and, when clicked, uses SendMessage to call OnBuyClick
 * on the owning window's object. That handler calls GameBrain.BuyCoin with the special flag for
 * the current tab.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;


public class ChargeItem : MonoBehaviour
{
    public Button mBuy;
    public Image mCoinIcon;
    public Image mGoldFlag;
    public Image mDiamondFlag;
    public Text mCoinNum;
    public Text mMoney;
    /// <summary>
    /// Object that receives the "OnBuyClick" message; while it is null, clicking the button does
    /// nothing.
    /// </summary>
    GameObject mBelong;

    public CoinType mCoinType { get; private set; }
    public int mCoinValue { get; private set; }
    public int mRMB{ get; private set; }

    void Awake()
    {
        EventTriggerListener.Get(mBuy.gameObject).onClick = OnBuyClick;
    }

    public void SetItem(int coinValue, CoinType type, int money, Sprite icon, GameObject belong)
    {
        mBelong = belong;
        mCoinType = type;
        mCoinValue = coinValue;
        mRMB = money;
        mGoldFlag.gameObject.SetActive(type == CoinType.Gold);
        mDiamondFlag.gameObject.SetActive(type == CoinType.Diamond);
        mCoinNum.text = GetValidString(coinValue);
        mMoney.text = money.ToString();
        mCoinIcon.sprite = icon;
        // SetNativeSize resizes the image to the pixel size of the sprite just assigned, since
        // pack icons can differ in size.
        mCoinIcon.SetNativeSize();
    }

    string GetValidString(int coinValue)
    {
        string result = coinValue.ToString();
        // Values of 10000 or more become whole ten-thousands plus Global.WanFlag, and integer
        // division drops the rest: 25000 gives "2" followed by WanFlag, while 9999 stays "9999".
        if (coinValue >= 10000)
        {
            int wan = coinValue / 10000;
            result = wan + Global.WanFlag;
        }
        return result;
    }

    void OnBuyClick(GameObject go)
    {
        if (mBelong != null)
        {
            // SendMessage calls a method named OnBuyClick on the components of mBelong, which
            // UIRecharge.OnBuyClick(ChargeItem) receives with this row.
            mBelong.SendMessage("OnBuyClick", this);
        }
    }
}

public class UIRecharge : UIWindow
{
    public enum RechargeType
    {
        Normal,
        Special,
    }
    public static UIRecharge Instance { get; private set; }
    public Button mClose;
    public GameObject mItemRoot;
    
    public Sprite[] mGoldIcons;
    public Sprite[] mDiamondIcons;
    public TabItem[] mTabItems;

    RechargeType mCurRechargeType;

    List<ChargeItem> mChargeItemList = new List<ChargeItem>();
    public override void InitWindowOnAwake()
    {
        Instance = this;
        windowId = WindowID.WindowID_Recharge;
        windowType = WindowType.Normal;
        EventTriggerListener.Get(mClose.gameObject).onClick = OnCloseClick;
    }

    public override void OnShow()
    {
        for (int i = 0; i < mTabItems.Length; i++)
        {
            if (mTabItems[i] != null)
            {
                // Tabs are active only when is360 or isAnZhi is set. Tab 1 gets ChongzhiTip2 under
                // is360 and ChongzhiTip3 under isAnZhi, and every other tab gets ChongzhiTip1.
                // is360 is checked first, so it wins when both flags are set.
                mTabItems[i].gameObject.SetActive(Global.is360 || Global.isAnZhi);
                string text = Global.ChongzhiTip1;
                bool visible = false;
                if (Global.is360)
                {
                    if (i == 1)
                    {
                        text = Global.ChongzhiTip2;
                    }
                    visible = true;
                }
                else if(Global.isAnZhi)
                {
                    if (i == 1)
                    {
                        text = Global.ChongzhiTip3;
                    }
                    visible = true;
                }
                mTabItems[i].Init(text, i, gameObject, visible);
            }
        }
        Display(0);
    }

    void Display(int tabIndex)
    {
        int index = 0;
        // Any index that is out of range or above 1 falls back to 0; for example, tabIndex 2 with
        // three tabs gives 0. The result maps to RechargeType: 0 is Normal, 1 is Special.
        if (tabIndex < 0 || tabIndex >= mTabItems.Length)
        {
            index = 0;
        }
        else
        {
            switch (tabIndex)
            {
                case 0:
                case 1:
                    index = tabIndex;
                    break;
                default:
                    index = 0;
                    break;
            }
        }

        mCurRechargeType = (RechargeType)index;

        // This only marks the chosen tab; OnTabClick is what deselects the others.
        mTabItems[index].SetSelectedState(true);

        // Rows are cleared first, so a null recharge table or a missing prefab leaves the list
        // empty rather than stale.
        ClearAllGrids();
        Dictionary<int, DataRecharge> recharges = DataCache.GetAllRecharge();
        if (recharges == null)
        {
            return;
        }

        List<DataRecharge> gold = new List<DataRecharge>();
        List<DataRecharge> diamond = new List<DataRecharge>();
        foreach (KeyValuePair<int, DataRecharge> kvp in recharges)
        {
            // coinType 0 counts as gold and any other value as diamond, in the dictionary's
            // enumeration order.
            if (kvp.Value.coinType == 0)
            {
                gold.Add(kvp.Value);
            }
            else
            {
                diamond.Add(kvp.Value);
            }
        }
        
        int maxCount = Mathf.Max(gold.Count, diamond.Count);
        GameObject chargeItemPrefab = BattleResMgr.Instance.GetUIGameobject("ChargeItem");
        if (chargeItemPrefab == null)
        {
            return;
        }
        
        // Rows are created alternately. With 3 gold and 2 diamond packs, maxCount is 3 and the
        // order is gold0, diamond0, gold1, diamond1, gold2.
        for (int i = 0; i < maxCount; i++)
        {
            if (i < gold.Count)
            {
                AddChargeItem(chargeItemPrefab, gold[i].coinNum, CoinType.Gold, gold[i].price, GetCoinSprite(CoinType.Gold, gold[i].icon), i * 2);
            }
            if (i < diamond.Count)
            {
                AddChargeItem(chargeItemPrefab, diamond[i].coinNum, CoinType.Diamond, diamond[i].price, GetCoinSprite(CoinType.Diamond, diamond[i].icon), i * 2 + 1);
            }
        }
    }

    void AddChargeItem(GameObject chargeItemPrefab, int coinValue, CoinType type, int RMB, Sprite icon, int index)
    {
        GameObject chargeObj = Instantiate(chargeItemPrefab);
        AddChild(chargeObj, index);
        ChargeItem charge = chargeObj.GetComponent<ChargeItem>();
        // Only rows that carry a ChargeItem are tracked and given data.
        if (charge != null)
        {
            mChargeItemList.Add(charge);
            charge.SetItem(coinValue, type, RMB, icon, gameObject);
        }
    }

    void AddChild(GameObject item, int index)
    {
        RectTransform tr = item.GetComponent<RectTransform>();
        tr.SetParent(mItemRoot.GetComponent<RectTransform>());
        tr.localScale = Vector3.one;
        tr.localEulerAngles = Vector3.zero;
       
        tr.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// The data's icon field is used directly as an index into the inspector-assigned sprite array
    /// for that coin type.
    /// </summary>
    Sprite GetCoinSprite(CoinType type, int iconIndex)
    {
        if (type == CoinType.Gold)
        {
            return mGoldIcons[iconIndex];
        }
        else
        {
            return mDiamondIcons[iconIndex];
        }
    }

    void ClearAllGrids()
    {
        foreach (ChargeItem item in mChargeItemList)
        {
            DestroyImmediate(item.gameObject);
        }
        mChargeItemList.Clear();
    }

    public override void OnHide()
    {
        ClearAllGrids();        
    }

    void OnCloseClick(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);
    }

    /// <summary>
    /// Display runs for the matching tab and every other tab is deselected; an index outside the
    /// tabs only deselects all of them.
    /// </summary>
    public void OnTabClick(int index)
    {
        int count = mTabItems.Length;
        for (int i = 0; i < count; i++)
        {
            if (i == index)
            {
                Display(index);
            }
            else
            {
                mTabItems[i].SetSelectedState(false);
            }
        }
    }

    public void OnBuyClick(ChargeItem item)
    {
        if (item != null)
        {
            // The last BuyCoin argument is false for the Normal tab and true for the Special tab.
            if (mCurRechargeType == RechargeType.Normal)
            {
                GameBrain.Instance.BuyCoin(item.mCoinValue, item.mCoinType, item.mRMB, false);
            }
            else if (mCurRechargeType == RechargeType.Special)
            {
                GameBrain.Instance.BuyCoin(item.mCoinValue, item.mCoinType, item.mRMB, true);
            }
        }
    }
}

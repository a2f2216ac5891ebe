/*
 * Sell-quantity dialog. SetGridItem fills in icon, name, owned count and unit price, and resets
 * the chosen quantity to 1. The minus, plus and max buttons change that quantity through
 * SetSellNumber, which clamps it and refreshes the total. The sell button passes item and quantity
 * to GameBrain.SellProps and hides the dialog, while the close button and background panel only
 * hide it. SetGridItem must run before any button is used, because every handler reads the stored
 * item.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellDialog : MonoBehaviour
{
    public Image mClosePanel;
    public Button mCloseBtn;
    public Image mIcon;
    public Text mName;
    public Text mNumber;
    public Text mSellPrice;
    public Button mMinus;
    public Button mAdd;
    public Text mSellNum;
    public Button mMaxBtn;
    public Text mTotalGain;
    public Button mSellBtn;
    private Item mItem;
    private int mCurSellNum;
    void Awake()
    {
        EventTriggerListener.Get(mCloseBtn.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mClosePanel.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mMinus.gameObject).onClick = OnMinusClick;
        EventTriggerListener.Get(mAdd.gameObject).onClick = OnAddClick;
        EventTriggerListener.Get(mMaxBtn.gameObject).onClick = OnMaxNumberClick;
        EventTriggerListener.Get(mSellBtn.gameObject).onClick = OnSellClick;
    }
	
    public void SetGridItem(Item item, int index)
    {
        mItem = item;
        mIcon.sprite = AssetUtility.GetItemIcon(mItem.Icon);
        mIcon.color = new Color(1, 1, 1, 1);
        mName.text = mItem.Name;
        mNumber.text = mItem.Number.ToString();
        mSellPrice.text = mItem.Price.ToString();
        mCurSellNum = 1;
        SetSellNumber();
    }

    void ChangeNum(bool add)
    {
        if (add)
            mCurSellNum += 1;
        else
            mCurSellNum -= 1;
        SetSellNumber();
    }

    void SetSellNumber()
    {
        //这里负责直接把数值钳在区间中
        mCurSellNum = Mathf.Clamp(mCurSellNum, 1, mItem.Number);
        mSellNum.text = mCurSellNum.ToString();
        mMinus.interactable = mCurSellNum > 1;
        mAdd.interactable = mCurSellNum < mItem.Number;
        mTotalGain.text = (mCurSellNum * mItem.Price).ToString();
    }

    void OnMaxNumberClick(GameObject go)
    {
        mCurSellNum = mItem.Number;
        SetSellNumber();
    }

    void OnAddClick(GameObject go)
    {
        ChangeNum(true);
    }

    void OnMinusClick(GameObject go)
    {
        ChangeNum(false);
    }

    void OnCloseClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    void OnEnable()
    { }

    void OnDisable()
    { }

    void OnSellClick(GameObject go)
    {
        GameBrain.Instance.SellProps(mItem, mCurSellNum);
        gameObject.SetActive(false);
    }

}

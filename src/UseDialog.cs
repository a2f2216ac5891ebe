/*
 * Item-use dialog that lets the player pick a quantity between 1 and the stack size, then hands
 * the item and quantity to GameBrain. SetGridItem must be called before any button, because every
 * handler reads mItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseDialog : MonoBehaviour
{
    public Image mClosePanel;
    public Button mCloseBtn;
    public Image mIcon;
    public Text mName;
    public Text mNumber;
    public Button mMinus;
    public Button mAdd;
    public Text mUseNum;
    public Button mMaxBtn;
    public Button mUseBtn;

    private Item mItem;
    private int mCurUseNum;

    void Awake()
    {
        EventTriggerListener.Get(mCloseBtn.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mClosePanel.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mMinus.gameObject).onClick = OnMinusClick;
        EventTriggerListener.Get(mAdd.gameObject).onClick = OnAddClick;
        EventTriggerListener.Get(mMaxBtn.gameObject).onClick = OnMaxNumberClick;
        EventTriggerListener.Get(mUseBtn.gameObject).onClick = OnUseClick;
    }

    /// <summary>
    /// The index argument is not read. The chosen quantity starts at 1, and the guide is told that
    /// the use dialog opened.
    /// </summary>
    public void SetGridItem(Item item, int index)
    {
        this.mItem = item;
        mIcon.sprite = AssetUtility.GetItemIcon(mItem.Icon);
        mIcon.color = new Color(1, 1, 1, 1);
        mName.text = mItem.Name;
        mNumber.text = mItem.Number.ToString();
        mCurUseNum = 1;
        SetUseNumber();
		//指引通知
		GuideManager.Instance.UseUIOpen ();
    }

    /// <summary>
    /// The step is made without bounds, and SetUseNumber then clamps it into range.
    /// </summary>
    void ChangeNum(bool add)
    {
        if (add)
        {
            mCurUseNum++;
        }
        else
        {
            mCurUseNum--;
        }

        SetUseNumber();
    }

    void SetUseNumber()
    {
        // All changes to the quantity pass through here. For example, with a stack of 5, pressing
        // Add at 5 stays at 5 and disables Add, while Minus is disabled only at 1.
        mCurUseNum = Mathf.Clamp(mCurUseNum, 1, mItem.Number);
        mUseNum.text = mCurUseNum.ToString();
        mMinus.interactable = (mCurUseNum > 1);
        mAdd.interactable = (mCurUseNum < mItem.Number);
    }


    void OnMaxNumberClick(GameObject go)
    {
        // Max jumps straight to the whole stack.
        mCurUseNum = mItem.Number;
        SetUseNumber();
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
        this.gameObject.SetActive(false);
    }

    void OnUseClick(GameObject go)
    {
		//指引事件
		GuideManager.Instance.OnButtonClick(go);
        GameBrain.Instance.UseProps(mItem, mCurUseNum);
        // The dialog closes right after the use request is sent, without waiting for a result.
        this.gameObject.SetActive(false);
    }


}

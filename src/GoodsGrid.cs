/*
 * One bag slot. SetItem stores an item, its index and an owner object, then draws the icon and
 * count. A click is forwarded to the owner by SendMessage as "OnGoodsGridClick", with this grid as
 * the argument. The owner uses GetItem, GetIndex and SetSelected to track the highlighted slot,
 * and CheckInGrid to find a slot by EditId. Each SetItem call clears the highlight, so the owner
 * must reselect after refilling.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodsGrid : MonoBehaviour
{
    public Image mIcon;
    public Text mNumText;
    public Image mQuality;
    public Image mTouch;
    public Image mSelect;

    private GameObject mBelongTo;           //所属对象
    private int mIndex;
    private Item mItem;
    private bool mCanTouch;
    public bool mSelected { get; private set; }
    void Awake()
    {
        EventTriggerListener.Get(mTouch.gameObject).onClick = OnClick;
    }

    public void SetItem(Item item, int index, GameObject owner)
    {
        mIndex = index;
        mItem = item;
        mBelongTo = owner;
        SetSelected(false);
        if (item != null)
        {
            mIcon.sprite = AssetUtility.GetItemIcon(item.Icon);
            mIcon.color = new Color(1, 1, 1, 1);
			mIcon.SetNativeSize();
            // A count of 1 shows the icon with no number, and a count above 1 shows the number. A
            // count of 0 or less hides the icon with alpha 0, the same as an empty slot.
            if (item.Number > 1)
            {
                mNumText.text = item.Number.ToString();
            }
            else if (item.Number <= 0)
            {
                mIcon.color = new Color(1, 1, 1, 0);
                mNumText.text = string.Empty;
            }
            else
            {
                mNumText.text = string.Empty;
            }
            mQuality.gameObject.SetActive(false);
        }
        else
        {
            mIcon.color = new Color(1, 1, 1, 0);
            mNumText.text = string.Empty;
            mQuality.gameObject.SetActive(false);
        }
    }


    public void SetSelected(bool isSelect)
    {
        mSelected = isSelect;
        mSelect.gameObject.SetActive(isSelect);
    }

    public Item GetItem()
    {
        return mItem;
    }

    public bool CheckInGrid(int id)
    {
        if (mItem == null)
            return false;
        // An id of 0 never matches, even when the item's EditId is 0.
        if (mItem.EditId == id && id != 0)
            return true;
        return false;
    }

    public int GetIndex()
    {
        return mIndex;
    }
    void OnClick(GameObject go)
    {
        // Without an owner, clicks go nowhere.
        if (mBelongTo != null)
            mBelongTo.SendMessage("OnGoodsGridClick", this);
    }
}

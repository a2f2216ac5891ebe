/*
 * Detail panel for the slot chosen in the bag. ShowInfo copies the grid's item and index and
 * switches between an empty state (mState0) and a filled state (mState1). The filled state shows
 * icon, name, count, description and price. The use, sell and detail buttons appear only when the
 * item allows them. Their handlers pass the stored item and index to UIBag's dialogs or to
 * FunctionUtility, so they act on whatever the last ShowInfo call stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodsInfoInBag : MonoBehaviour
{
    public GameObject mState0;
    public GameObject mState1;
    public Image mItemIcon;
    public Image mQualityIcon;
    public Text mNameText;
    public Text mNumberText;
    public Text mDescribe;
    public Text mPrice;
    public Button mSellBtn;
    public Button mUseBtn;
    public Button mDetailBtn;
    private Item mItem;
    private int mIndex;
    void Awake()
    {
        EventTriggerListener.Get(mSellBtn.gameObject).onClick = OnSellClick;
        EventTriggerListener.Get(mUseBtn.gameObject).onClick = OnUseClick;
        EventTriggerListener.Get(mDetailBtn.gameObject).onClick = OnDetailClick;
    }

    public void OnShow()
    { }

    public void OnHide()
    { }

    public void ShowInfo(GoodsGrid grid)
    {
        // A null grid leaves the previous item and panel state on screen.
        if (grid == null)
            return;
        mItem = grid.GetItem();
        mIndex = grid.GetIndex();
        if (mItem == null)
        {
            mState0.SetActive(true);
            mState1.SetActive(false);
        }
        else
        {
            mState0.SetActive(false);
            mState1.SetActive(true);
            mItemIcon.sprite = AssetUtility.GetItemIcon(mItem.Icon);
            mItemIcon.color = new Color(1, 1, 1, 1);
			mItemIcon.SetNativeSize();
            mQualityIcon.gameObject.SetActive(false);
            mNameText.text = mItem.Name;
            mNumberText.text = mItem.Number.ToString();
            mDescribe.text = mItem.Des;
            mPrice.text = mItem.Price.ToString();
            mUseBtn.gameObject.SetActive(mItem.CanUse);
            mSellBtn.gameObject.SetActive(mItem.CanSell);
            mDetailBtn.gameObject.SetActive(mItem.HasDetail);
            // GuideManager hears about the selected item's id only on the filled branch, never for
            // an empty slot.
            GuideManager.Instance.OnPropsSelected(mItem.EditId);
        }
    }

    void OnSellClick(GameObject go)
    {
        if (mItem == null)
            return;
        if (mItem.CanSell)
        {
            UIBag.Instance.ShowSellDialog(mItem, mIndex);
        }
        else
        {
        }
    }

    void OnUseClick(GameObject go)
    {
        GuideManager.Instance.OnButtonClick(go);
        // The level check uses the highest partner level from RoleUtility. For example, with a top
        // level of 12 and an item UseLevel of 15, the use dialog stays closed and the tip is shown
        // for 2 seconds instead.
        int playerLevel = RoleUtility.GetPartnersMaxLevel();
        if (playerLevel >= mItem.UseLevel)
        {
            UIBag.Instance.ShowUseDialog(mItem, mIndex);
        }
        else
        {
            SystemTip.Instance.Display(Global.LevelNotEnoughToUse, 2f, 0);
        }
    }

    void OnDetailClick(GameObject go)
    {
        FunctionUtility.ShowDetailDlg(mItem);
    }
}

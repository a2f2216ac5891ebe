/*
 * A single material slot in the strengthen view: Init ties it to a RoleEquipStrength owner and a
 * slot index, SetItem shows or blanks the icon, and a tap on mTouch reports the index back to the
 * owner.
 */
using UnityEngine;
using UnityEngine.UI;

public class CailiaoGrid : MonoBehaviour
{
    public Image mIcon;
    public Image mAddIcon;
    public Image mTouch;

    private RoleEquipStrength mBelongTo;
    private int mIndex;
    private Item mItem;

    private void Awake()
    {
        EventTriggerListener.Get(mTouch.gameObject).onClick = OnCailiaoGridClick;
    }

    public void Init(RoleEquipStrength owner, int index)
    {
        mBelongTo = owner;
        mIndex = index;
    }
    public void SetItem(Item item)
    {
        mItem = item;
        if (mItem != null)
        {
            mIcon.sprite = AssetUtility.GetItemIcon(mItem.Icon);
            mIcon.color = new Color(1, 1, 1, 1);
            mIcon.SetNativeSize();
        }
        else
        {
            // An empty slot hides the icon through alpha only; the old sprite stays assigned.
            mIcon.color = new Color(1, 1, 1, 0);
        }
    }
    public Item GetItem()
    {
        return mItem;
    }
    private void OnCailiaoGridClick(GameObject go)
    {
        if (mBelongTo != null)
        {
            mBelongTo.OnCailiaoGridClick(mIndex);
        }
    }

    void Update()
    {
    }
}

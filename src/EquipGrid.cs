/*
 * An equipment slot in the role panel: it shows one Equipment's icon and a selection mark, and
 * forwards taps, together with itself, to its RoleEquipBase owner.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipGrid : MonoBehaviour
{
    public RoleEquipBase mBelongTo;
    public Image mTouchPanel;
    public Image mIcon;
    public Image mQuality;///品质
    public Image mSelect;
    
    private Equipment mEquipItem;
    private void Awake()
    {
        EventTriggerListener.Get(mTouchPanel.gameObject).onClick = OnClick;
    }

    public void Init(RoleEquipBase owner)
    {
        mBelongTo = owner;
    }

    public Equipment GetEquipment()
    {
        return mEquipItem;
    }
    public void SetEquipment(Equipment equip)
    {
        mEquipItem = equip;
        Display();
    }
    public void SetSelect(bool select)
    {
        mSelect.gameObject.SetActive(select);
    }
    void Display()
    {
        // The quality image is hidden in both branches.
        if (mEquipItem != null)
        {
            mIcon.sprite = AssetUtility.GetEquipIcon(mEquipItem.Icon);
            mIcon.color = new Color(1, 1, 1, 1);
            mIcon.SetNativeSize();
            mQuality.gameObject.SetActive(false);
        }
        else
        {
            // An empty slot clears the sprite and makes the icon transparent.
            mIcon.sprite = null;
            mIcon.color = new Color(1, 1, 1, 0);
            mQuality.gameObject.SetActive(false);
        }
    }
    private void OnClick(GameObject go)
    {
        // Taps on an empty slot, or with no owner set through Init or the inspector, do nothing.
        if (mBelongTo != null && mEquipItem != null)
        {
            mBelongTo.OnEquipGridClick(mEquipItem, this);
        }
    }
    void Update()
    {
    }
}

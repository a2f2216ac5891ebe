/*
 * Popup showing one equipment's icon, name, level over max level and its single main stat, chosen
 * by part type. Tapping the backdrop closes it. The strengthen button, shown only below max level,
 * hands the equipment to UIRole and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipPopupDlg : MonoBehaviour
{
    public Image mBlock;
    public Button mStrengthenBtn;
    public Image mIcon;
    public Text mName;
    public Text mLevel;
    public Text mAttrName;
    public Text mAttrValue;
    
    private Equipment mEquip;
    private void Awake()
    {
        EventTriggerListener.Get(mBlock.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mStrengthenBtn.gameObject).onClick = OnStrengthenClick;
    }

    public void SetItem(Equipment equip)
    {
        mEquip = equip;
        // A null equipment closes the popup and leaves the old texts in place.
        if (equip == null)
        {
            gameObject.SetActive(false);
            return;
        }
        mIcon.sprite = AssetUtility.GetEquipIcon(mEquip.Icon);
        mIcon.color = new Color(1, 1, 1, 1);
        mIcon.SetNativeSize();

        mName.text = mEquip.Name;
        mLevel.text = string.Format("{0}/{1}", mEquip.Level, mEquip.LevelMax);

        switch (equip.SType)
        {
            case EPartType.Toukui:
                mAttrName.text = Global.HPName;
                mAttrValue.text = equip.Hp.ToString();
                break;
            case EPartType.Wuqi:
                mAttrName.text = Global.AttackName;
                mAttrValue.text = equip.Attack.ToString();
                break;
            case EPartType.Kaijia:
                mAttrName.text = Global.DefenseName;
                mAttrValue.text = equip.Defense.ToString();
                break;
            case EPartType.Jiezhi:
                mAttrName.text = Global.CritName;
                // Crit is stored as a fraction and shown as a percentage, so 0.25 shows as 25%.
                mAttrValue.text = string.Format("{0}%", equip.Crit * 100);
                break;
            // Other part types keep the stat texts of the previous equipment.
            default:
                break;
        }
        // Equipment at max level cannot be strengthened, so the button is hidden.
        mStrengthenBtn.gameObject.SetActive(mEquip.Level < mEquip.LevelMax);
    }
    //事件
    private void OnStrengthenClick(GameObject go)
    {
        UIRole.Instance.CheckToEquipStrengthen(mEquip);
        gameObject.SetActive(false);
    }
    private void OnCloseClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
}

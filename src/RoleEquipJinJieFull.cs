/*
 * Shows an equipment that has no further advancement: icon, name, level over max level and its
 * main stat, chosen by part type. A null equipment leaves the current display unchanged. Unlike
 * the other equipment views, it neither resizes the icon nor resets its color.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleEquipJinJieFull : MonoBehaviour
{
    public Image mEquipIcon;
    public Text mEquipName;
	public Text mEquipLevel;
    public Text mEquipAttrName;
    public Text mEquipAttrValue;

    public void SetCurEquip(Equipment equip)
    {
        if (equip != null)
        {
            mEquipIcon.sprite = AssetUtility.GetEquipIcon(equip.Icon);
			mEquipName.text = equip.Name;
			mEquipLevel.text = string.Format("{0}/{1}", equip.Level, equip.LevelMax);
			switch (equip.SType)
			{
			    case EPartType.Toukui:
			        mEquipAttrName.text = Global.HPName;
			        mEquipAttrValue.text = equip.Hp.ToString();
			        break;
			    case EPartType.Wuqi:
			        mEquipAttrName.text = Global.AttackName;
			        mEquipAttrValue.text = equip.Attack.ToString();
			        break;
			    case EPartType.Kaijia:
			        mEquipAttrName.text = Global.DefenseName;
			        mEquipAttrValue.text = equip.Defense.ToString();
			        break;
			    case EPartType.Jiezhi:
			        mEquipAttrName.text = Global.CritName;
			        // Crit is a fraction shown as a percentage, so 0.2 shows as 20%.
			        mEquipAttrValue.text = string.Format("{0}%", equip.Crit * 100);
			        break;
			    default:
			        break;
			}
        }
    }
}

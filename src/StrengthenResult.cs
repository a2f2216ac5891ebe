/*
 * Shows the before and after of a strengthening: the level as Level/LevelMax and the single
 * attribute that matches the part type. On confirm it closes itself and may start a breakthrough
 * guide step. Display hides the panel instead when either equipment is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class StrengthenResult : MonoBehaviour
{
    public Button mConfirm;

    public Text mLevel1;
    public Text mLevel2;
    public Text mAttrName;
    public Text mAttrValue1;
    public Text mAttrValue2;

    void Awake()
    {
        EventTriggerListener.Get(mConfirm.gameObject).onClick = this.OnConfirmClick;
    }

    public void Display(Equipment oldEquip, Equipment newEquip)
    {
        if (oldEquip == null || newEquip == null)
        {
            gameObject.SetActive(false);
            return;
        }

        mLevel1.text = oldEquip.Level + "/" + oldEquip.LevelMax;
        mLevel2.text = newEquip.Level + "/" + newEquip.LevelMax;

        // The attribute comes from the old equipment's part type, and crit values are multiplied
        // by 100 and shown as percentages. Other types leave the attribute texts unchanged.
        switch (oldEquip.SType)
        {
            case EPartType.Toukui:
                {
                    mAttrName.text = Global.HPName;
                    mAttrValue1.text = oldEquip.Hp.ToString();
                    mAttrValue2.text = newEquip.Hp.ToString();
                }
                break;
            case EPartType.Wuqi:
                {
                    mAttrName.text = Global.AttackName;
                    mAttrValue1.text = oldEquip.Attack.ToString();
                    mAttrValue2.text = newEquip.Attack.ToString();
                }
                break;
            case EPartType.Kaijia:
                {
                    mAttrName.text = Global.DefenseName;
                    mAttrValue1.text = oldEquip.Defense.ToString();
                    mAttrValue2.text = newEquip.Defense.ToString();
                }
                break;
            case EPartType.Jiezhi:
                {
                    mAttrName.text = Global.CritName;
                    mAttrValue1.text = (oldEquip.Crit * 100) + "%";
                    mAttrValue2.text = (newEquip.Crit * 100) + "%";
                }
                break;
        }

        // The guide is notified only after a full draw, never on the null path.
        GuideManager.Instance.EquipStrengthenResultUIOpen();
    }

    private void OnConfirmClick(GameObject go)
    {
        GuideManager.Instance.OnButtonClick(go);
        gameObject.SetActive(false);

        // The guide step runs only when PlayerSelf's FirstJinJie flag is set and the current
        // selection can break through. UIRole.Instance is checked for null before use.
        if (PlayerSelf.Instance.FirstJinJie && UIRole.Instance != null && UIRole.Instance.GetCurCanJinJie())
        {
            GuideManager.Instance.CurSelCanJinjie();
        }
    }
}

/*
 * Shows a buff's icon tip above the centre of this panel through a static Instance. It keeps at
 * most one EffectTipItem alive, because each new Display removes the previous one before spawning
 * the next.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BUFF特效ICON Display
/// </summary>
public class EffectTip : MonoBehaviour 
{
    private static EffectTip instance;
    /// <summary>
    /// This list holds the live tips. EffectTipItem removes itself from it through RemoveItem when
    /// its fade ends.
    /// </summary>
    private List<EffectTipItem> itemList = new List<EffectTipItem>();

    public static EffectTip Instance
    {
        get
        {
            return instance;
        }
    }

	void Awake()
	{
        instance = this;
        itemList.Clear();
	}

    public void Display(string iconName)
    {
        if (itemList.Count > 0)
        {
            // The oldest tip is cleared first, so a fast run of buffs shows only the latest one.
            RemoveItem(itemList[0]);
        }

        GameObject prefab = BattleResMgr.Instance.GetUIGameobject("EffectTipItem");
        if (prefab != null)
        {
            GameObject tipObj = GameObject.Instantiate(prefab);
            RectTransform rTran = tipObj.GetComponent<RectTransform>();
            rTran.SetParent(this.GetComponent<RectTransform>());
            // The tip is placed 120 units above this panel's anchor.
            rTran.anchoredPosition = new Vector2(0, 120);
            rTran.localScale = Vector3.one;
            rTran.localEulerAngles = Vector3.zero;

            EffectTipItem eff = tipObj.GetComponent<EffectTipItem>();
            if (eff != null)
            {
                itemList.Add(eff);
                // The item is registered before Init, because Init lets it call RemoveItem back on
                // this panel.
                eff.Init(BattleResMgr.Instance.GetUISprite(iconName), this);
            }
        }
    }

    /// <summary>
    /// 移除某个对象
    /// </summary>
    /// <param name="item"></param>
    public void RemoveItem(EffectTipItem item)
    {
        // RemoveItem both unregisters and destroys the tip, so a tip must not be destroyed any
        // other way while it is still listed.
        if (item != null)
        {
            itemList.Remove(item);
            Destroy(item.gameObject);
        }
    }

    void Update()
    {

    }
}

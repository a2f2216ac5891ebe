/*
 * Shows short on-screen tips, keeping at most one visible. Display removes the current tip, builds
 * a new SystemTipItem from the SystemTipItem UI prefab under this rect, and gives it the text and
 * a back reference. Items fade out on their own and then call RemoveItem, which drops them from
 * the list and destroys them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemTip : MonoBehaviour
{
    private static SystemTip instance;
    public static SystemTip Instance
    {
        get
        {
            return instance;
        }
    }

    private const float ItemMoveUpVal = 70f;

    List<SystemTipItem> itemList = new List<SystemTipItem>();

    void Awake()
    {
        // The last instance to wake becomes the shared one.
        instance = this;
        itemList.Clear();
    }

    /// <summary>
    /// vVal is the new tip's vertical offset within this rect; time is passed on to the item.
    /// </summary>
    public void Display(string words, float time = 2f , float vVal = 0)
    {
        if (itemList.Count > 0)
        {
            RemoveItem(itemList[0]);
        }

        // If the prefab lookup fails, nothing is shown, and the old tip has already been removed.
        GameObject obj = BattleResMgr.Instance.GetUIGameobject("SystemTipItem");
        if (obj != null)
        {
            GameObject newObj = GameObject.Instantiate(obj);
            RectTransform rt = newObj.GetComponent<RectTransform>();
            rt.SetParent(this.GetComponent<RectTransform>());
            rt.anchoredPosition = new Vector2(0f, vVal);
            rt.localScale = Vector3.one;
            rt.localEulerAngles = Vector3.zero;
            SystemTipItem item = newObj.GetComponent<SystemTipItem>();
            if (item != null)
            {
                itemList.Add(item);
                item.Init(words, time, this);
            }
        }
    }

    public void RemoveItem(SystemTipItem item)
    {
        if (item != null)
        {
            itemList.Remove(item);
            GameObject.Destroy(item.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

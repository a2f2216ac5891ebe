/*
 * Holds the battle's buff item slots and fills them from three fixed prop ids. It forwards use
 * events and backpack changes to them, and exposes itself as a static Instance set in Awake.
 */
using UnityEngine;

/// <summary>
/// 放buffitem
/// </summary>
public class BuffPanel : MonoBehaviour , BackPackUpdateNotify.Listener
{
    public BuffItem[] mBuffItems;
    /// <summary>
    /// The order here decides which slot gets which prop: index i goes to mBuffItems[i].
    /// </summary>
    private int[] mIds = new int[] { Global.AttrBuffPropId, Global.WudiBuffPropId, Global.NoCdBuffPropId };

    public static BuffPanel Instance
    {
        get;
        private set;
    }

    void Awake()
    {
        Instance = this;
    }

    public void Init(Role mainRole)
    {
        // Slots beyond the three ids are hidden. If there are fewer slots than ids, the extra ids
        // are skipped.
        for (int i = 0; i < mBuffItems.Length; ++i)
        {
            if (i < mIds.Length)
            {
                mBuffItems[i].gameObject.SetActive(true);
                mBuffItems[i].SetItem(mIds[i]);
            }
            else
            {
                mBuffItems[i].gameObject.SetActive(false);
            }
        }
    }
    //获取当前buff的obj
    public GameObject GetBuffItemObj(int eid)
    {
        // Returns the first slot whose prop id matches, or null if none matches.
        for (int i = 0; i < mBuffItems.Length; ++i)
        {
            if(mBuffItems[i].GetEId() == eid)
            {
                return mBuffItems[i].gameObject;
            }
        }
        return null;
    }


    void OnEnable()
    {
        // The panel receives backpack updates only while enabled.
        BackPackUpdateNotify.Instance.AddListener(this);
    }

    void OnDisable()
    {
        BackPackUpdateNotify.Instance.RemoveListener(this);
    }

    /// <summary>
    /// 当道具使用时所触发
    /// </summary>
    /// <param name="eid"></param>
    public void OnPropsUsed(int eid)
    {
        // Every slot holding this prop id starts its cooldown, not just the first one found.
        foreach (BuffItem item in mBuffItems)
        {
            if (item.GetEId() == eid)
            {
                item.OnUsed();
            }
        }
    }

    public void OnBackPackUpdate()
    {
        for (int i = 0; i < mBuffItems.Length; ++i)
        {
            // Refreshes the owned counts shown in all slots.
            mBuffItems[i].UpdateItem();
        }
    }

    public void OnPropsGainNotify(System.Collections.Generic.List<Item> itemList, int gold, int diamond)
    {
        
    }
}

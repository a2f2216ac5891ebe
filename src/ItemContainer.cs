/*
 * Ordered list of items identified by UniqueId, with virtual hooks for add, delete and update.
 * ItemAdd either replaces an item with the same UniqueId in place or appends. When asked to
 * notify, it picks one hook by comparing the old and new counts. InitialItem fills the list
 * without a lookup or any hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 道具容器类
/// </summary>
public class ItemContainer
{
    /// <summary>
    /// 道具列表
    /// </summary>
    public List<Item> itemList = new List<Item>();

    public ItemContainer()
    {
    }

    public virtual void OnItemAdd(Item item)
    {
    }

    public virtual void OnItemDelete(Item item)
    {
    }

    public virtual void OnItemUpdate(Item oldItem, Item newItem)
    {
    }

    public void InitialItem(Item item)
    {
        itemList.Add(item);
    }

    public virtual void ItemAdd(Item item, bool notify)
    {
        //寻找列表里面的同唯一id道具
        bool isAdd = true;
        // A replacement keeps the old item's index, so the order callers see does not change.
        Item targetItem = this.FindById(item.UniqueId);
        if (targetItem != null)
        {
            //同样道具，替换
            int removeIndex = itemList.IndexOf(targetItem);
            itemList.Remove(targetItem);

            //add
            this.itemList.Insert(removeIndex, item);

            isAdd = false;
        }
        else
        {
            //不同道具，添加
            this.itemList.Add(item);

        }
        if (notify)
        {
            if (isAdd)
            {
                OnItemAdd(item);
            }
            else
            {
                // Example: an old count of 3 and a new count of 0 call OnItemDelete with the old
                // item, though the new one stays in the list; old 3 with new 5, or old 0 with new
                // 0, call OnItemUpdate.
                if (targetItem.Number > 0 && item.Number <= 0)
                {
                    //需要删除
                    OnItemDelete(targetItem);
                }
                else
                {
                    OnItemUpdate(targetItem, item);
                }
            }
        }
    }

    /// <summary>
    /// OnItemDelete runs whether or not the item was in the list; only null is refused.
    /// </summary>
    public virtual bool DeleteItem(Item item)
    {
        if (item == null)
        {
            return false;
        }
        this.itemList.Remove(item);
        OnItemDelete(item);
        return true;
    }

    public void ClearItem()
    {
        itemList.Clear();
    }

    /// <summary>
    /// 通过唯一id查找
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Item FindById(int id)
    {
        foreach (Item cur in this.itemList)
        {
            if (cur.UniqueId == id)
            {
                return cur;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a new array, so callers can iterate over it while the list changes; the items
    /// themselves are shared.
    /// </summary>
    public Item[] GetItemArray()
    {
        return this.itemList.ToArray();
    }
}

/*
 * Item container for equipped items that also keeps a list of Listener objects; its add, delete
 * and update hooks pass straight through to ItemContainer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// 装备列表
/// </summary>
public class EquipmentList : ItemContainer
{
    /// <summary>
    /// Observer contract that receives the old and the new item.
    /// </summary>
    public interface Listener
    {
        void OnEquipmentUpdate(Item old, Item cur);
    }

    /// <summary>
    /// Registered observers; AddListener skips one already present, and RemoveListener does nothing
    /// for one not present.
    /// </summary>
    private List<Listener> listeners = new List<Listener>();

    public EquipmentList()
    {
    }

    public void AddListener(Listener listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }

    public void RemoveListener(Listener listener)
    {
        listeners.Remove(listener);
    }

    public override void OnItemAdd(Item item)
    {
        base.OnItemAdd(item);
    }

    public override void OnItemDelete(Item item)
    {
        base.OnItemDelete(item);
    }

    public override void OnItemUpdate(Item oldItem, Item newItem)
    {
        base.OnItemUpdate(oldItem, newItem);
    }
}

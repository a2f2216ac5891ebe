/*
 * Holds item stacks in a flat list matched by EditId, where several entries can share one EditId
 * once a stack reaches its cap. ItemAddById splits a count into capped stacks and passes each one
 * to ItemAdd. ItemAdd tops up existing stacks through Item.Add and appends only the overflow.
 * DeleteProp checks the total across all stacks before taking from them in list order. InitById
 * re-reads each item's static data from DataCache.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class BackPack
{
    public List<Item> itemList = new List<Item>();

    public BackPack()
    {
    }

    public void InitById()
    {
        foreach (var item in itemList)
        {
            item.InitById();
        }
    }

    public void ItemAdd(Item item)
    {
        // Example with a cap of 99 and one stack of 90, adding 20: Add(20) fills that stack to 99
        // and returns 11, so item.Number becomes 11 and the item is appended as a new stack.
        var indexList = GetAllSamePropsIndex(item.EditId);
        if (indexList.Count > 0)
        {
            int numExceed = item.Number;
            for (int i = 0; i < indexList.Count; i++)
            {
                // Each call returns what did not fit, and that becomes the amount offered to the
                // next stack.
                numExceed = itemList[indexList[i]].Add(numExceed);
                if (numExceed <= 0)
                {
                    break;
                }
            }
            if (numExceed > 0)
            {
                item.Number = numExceed;
                itemList.Add(item);
            }

        }
        else
        {
            itemList.Add(item);
        }
    }

    public void ItemAddById(int eid, int num)
    {
        DataProps dProps = DataCache.GetPropsById(eid);
        if (dProps == null)
        {
            return;
        }
        // Stacks needed: 250 with numMax 99 gives ceil(2.53) = 3, filled as 99, 99 and 52. Each
        // still goes through ItemAdd, so it may merge into partial stacks already held.
        int needStackCount = Mathf.CeilToInt(num / (float)dProps.numMax);
        for (int i = 0; i < needStackCount; i++)
        {
            Item item = new Item(dProps);
            if (item == null)
            {
                return;
            }
            if (num > dProps.numMax)
            {
                item.Number = dProps.numMax;
            }
            else
            {
                item.Number = num;
            }
            num -= item.Number;
            ItemAdd(item);
        }
    }

    public bool DeleteProp(int id, int number, int index = 0)
    {
        // Because the total is checked first, a request larger than all stacks combined changes
        // nothing and returns false.
        int totalNum = GetTotalNumById(id);
        if (totalNum < number)
        {
            DebugUtility.Log("删除数量超出现有数量,id = " + id, "BackPack");
            return false;
        }
        List<int> indexesToDelete = new List<int>();
        int i = 0;
        // Stacks are taken in list order. A stack bigger than what is left of the request is
        // reduced and ends the loop; a smaller or equal stack is marked for removal and subtracted
        // from the request.
        foreach (var item in itemList)
        {
            if (item.EditId == id)
            {
                if (item.Number > number)
                {
                    item.Reduce(number);
                    break;
                }
                else
                {
                    indexesToDelete.Add(i);
                    number -= item.Number;
                }
            }
            i++;
        }
        // Removing from the highest index down keeps the lower saved indexes valid.
        for (int j = indexesToDelete.Count - 1; j >= 0; j--)
        {
            itemList.RemoveAt(indexesToDelete[j]);
        }
        return true;
    }

    public int GetPropsCount()
    {
        return itemList.Count;
    }

    public bool CheckItemExist(int id)
    {
        bool bFind = false;
        foreach (var item in itemList)
        {
            if (item.EditId == id)
            {
                bFind = true;
                break;
            }
        }
        return bFind;
    }

    /// <summary>
    /// Returns positions rather than items, in list order; ItemAdd relies on them staying valid
    /// until it appends.
    /// </summary>
    public List<int> GetAllSamePropsIndex(int id)
    {
        List<int> resultList = new List<int>();
        int i = 0;
        foreach (var item in itemList)
        {
            if (item.EditId == id)
            {
                resultList.Add(i);
            }
            i++;
        }
        return resultList;
    }

    public int GetTotalNumById(int id)
    {
        int totalNum = 0;
        foreach (var item in itemList)
        {
            if (item.EditId == id)
            {
                totalNum += item.Number;
            }
        }
        return totalNum;
    }

    public List<Item> GetAllPropsByType(ItemBigType type)
    {
        List<Item> result = new List<Item>();
        foreach (var item in itemList)
        {
            if (item.BType == type)
            {
                result.Add(item);
            }
        }
        return result;
    }
    public void ClearItem()
    {
        itemList.Clear();
    }
}

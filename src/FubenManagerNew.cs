/*
 * Tracks progress through a single step id. Init builds one item for each id from DataCache: ids
 * below mStepId are Passed, the equal id is UnLock, higher ids are Locked, so progress follows
 * numeric id order and mStepId must be set before Init. PassedAFuben and OpenNext then move
 * forward along the nextId links in DataCache, unlocking the next item and moving mStepId onto it.
 * Chapter lookups read the chapter cached on each item or, for the current step, DataCache.
 */
using UnityEngine;
using System.Collections.Generic;

public class FubenManagerNew
{
    public class FubenItem
    {
        public int id;
        public int chapter;
        public FBState state;
    }

    public enum FBState
    {
        Locked = 0,
        UnLock = 1,
        Passed = 2
    }

    private Dictionary<int, FubenItem> fubenMap = new Dictionary<int, FubenItem>();

    /// <summary>
    /// The id of the furthest unlocked item; Init reads it and PassedAFuben and OpenNext move it
    /// forward.
    /// </summary>
    public int mStepId;
    /// <summary>
    /// Highest chapter seen by the last Init; 0 before Init or if no item has data.
    /// </summary>
    int chapterMax;

    public void Init()
    {
        List<int> fbIds = DataCache.GetAllFubenId();
        fubenMap.Clear();
        chapterMax = 0;
        foreach (int id in fbIds)
        {
            FubenItem fi = new FubenItem();
            fi.id = id;
            // With mStepId 1005, id 1003 becomes Passed, 1005 UnLock and 1008 Locked.
            if (id < mStepId)
            {
                fi.state = FBState.Passed;
            }
            else if (id == mStepId)
            {
                fi.state = FBState.UnLock;
            }
            else
            {
                fi.state = FBState.Locked;
            }
            // Without data the chapter stays 0, which leaves the item out of any chapter above 0.
            DataFuben fuben = DataCache.GetFubenById(id);
            if (fuben != null)
            {
                fi.chapter = fuben.chapter;
            }
            if (fi.chapter > chapterMax)
            {
                chapterMax = fi.chapter;
            }
            // Dictionary.Add throws if DataCache returns the same id twice.
            fubenMap.Add(id, fi);
        }
    }

    public int GetMaxChapter()
    {
        return chapterMax;
    }

    public int GetLatestChapter()
    {
        // Returns 0 when the current step id has no data.
        DataFuben fb = DataCache.GetFubenById(mStepId);
        if (fb != null)
        {
            return fb.chapter;
        }
        return 0;
    }

    public FubenItem GetFubenItem(int id)
    {
        if (fubenMap.ContainsKey(id))
        {
            return fubenMap[id];
        }
        return null;
    }

    /// <summary>
    /// Ids come back in dictionary order, not sorted.
    /// </summary>
    public List<int> GetFbByChapter(int chapter)
    {
        List<int> ret = new List<int>();
        foreach (KeyValuePair<int, FubenItem> item in fubenMap)
        {
            if (item.Value.chapter == chapter)
            {
                ret.Add(item.Key);
            }
        }
        return ret;
    }

    public int GetNextFubenId(int fbId)
    {
        int nextId = 0;
        if (fubenMap.ContainsKey(fbId))
        {
            DataFuben fuben = DataCache.GetFubenById(fbId);
            if (fuben != null)
            {
                int nId = fuben.nextId;
                if (fubenMap.ContainsKey(nId))
                {
                    nextId = nId;
                }
            }
        }
        return nextId;
    }

    public FBState GetTargetState(int fbId)
    {
        if (fubenMap.ContainsKey(fbId))
        {
            return fubenMap[fbId].state;
        }
        // An id that is not held is reported as Locked.
        return FBState.Locked;
    }

    public bool PassedAFuben(int id)
    {
        bool first = false;
        if (fubenMap.ContainsKey(id))
        {
            FubenItem item = fubenMap[id];
            // Only an UnLock item counts as a first pass; an item already Passed, or passed while
            // Locked, goes to the other branch.
            if (item.state == FBState.UnLock)
            {
                first = true;
            }
            item.state = FBState.Passed;
            if (first)
            {
                DataFuben fuben = DataCache.GetFubenById(id);
                if (fuben != null)
                {
                    int nextId = fuben.nextId;
                    if (fubenMap.ContainsKey(nextId))
                    {
                        item = fubenMap[nextId];
                        if (item != null)
                        {
                            // On a first pass the next item is set to UnLock and becomes the step
                            // id without checking its current state.
                            item.state = FBState.UnLock;
                            mStepId = nextId;
                        }
                    }
                }
            }
            else
            {
                // On a repeat pass the next item is unlocked only if it is still Locked, so items
                // already UnLock or Passed keep their state.
                DataFuben fuben = DataCache.GetFubenById(id);
                if (fuben != null)
                {
                    int nextId = fuben.nextId;
                    if (fubenMap.ContainsKey(nextId))
                    {
                        item = fubenMap[nextId];
                        if (item != null && item.state == FBState.Locked)
                        {
                            item.state = FBState.UnLock;
                            mStepId = nextId;
                        }
                    }
                }
            }
        }
        else
        {
            Debug.LogError("id " + id + " not in FbMap!");
        }
        return first;
    }

    /// <summary>
    /// Moves forward one link from the current step: with mStepId 5 whose next is a Locked 6, item
    /// 6 becomes UnLock and mStepId 6; a second call then tries 6's next.
    /// </summary>
    public void OpenNext()
    {
        if (fubenMap.ContainsKey(mStepId))
        {
            DataFuben fuben = DataCache.GetFubenById(mStepId);
            if (fuben != null)
            {
                int nextId = fuben.nextId;
                if (fubenMap.ContainsKey(nextId))
                {
                    FubenItem item = fubenMap[nextId];
                    if (item != null && item.state == FBState.Locked)
                    {
                        item.state = FBState.UnLock;
                        mStepId = nextId;
                    }
                }
            }
        }
    }
}

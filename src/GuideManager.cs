/*
 * Runs the tutorial guide, whose steps are grouped into chains whose completion is saved to and
 * restored from the player's save data. Items are fed in order through AddItem, then LoadProgress
 * restores finished chains by position. Each public event method calls CheckTrigger, which either
 * starts a waiting step whose trigger matches or ends a showing step whose end trigger and id
 * match. The curInIng flag blocks new steps while one is showing, and PassCurrentGuide ends the
 * showing step's whole chain when its target cannot be found. Save writes one record per chain
 * back through PlayerSelf.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// One saved record per guide chain; LoadProgress pairs records with chains by list position and
/// then checks gId.
/// </summary>
public class GuideSaveData
{
    public int gId;
    public bool canOver;        // 可以结束了
    /// <summary>
    /// isOver is not set in the constructor, so it starts false.
    /// </summary>
    public bool isOver;         // 已经结束了

    public GuideSaveData()
    {
        gId = 0;
        canOver = false;
    }
}

/// <summary>
/// One guide step. triggerEvent starts it from the Wait state, and endTrigger together with endId
/// end it while it is Ing.
/// </summary>
public class GuideItem
{
    public int gId;
    public int index;

    public GuideItemState state;
    public TriggerEvent triggerEvent;
    /// <summary>
    /// gId of a chain that must be over before this step may start; 0 or less means no
    /// prerequisite.
    /// </summary>
    public int needCompId;
    /// <summary>
    /// The step waits until RoleUtility.GetPartnersMaxLevel() reaches this value.
    /// </summary>
    public int levelLimit;
    /// <summary>
    /// 0 means no item requirement; any other value is an item that must exist in the player's
    /// backpack before the step starts.
    /// </summary>
    public int addiProps;

    /// <summary>
    /// Chooses how RunGuideAction reads focusId: 0 is an object name, 2 a bag item id, 3 an equip
    /// part type and 4 a buff item id, while 1 shows nothing.
    /// </summary>
    public int actionType;
    public string focusId;
    public TriggerEvent endTrigger;
    public string endId;
    /// <summary>
    /// When this step ends, the chain's canOver flag is set.
    /// </summary>
    public bool mainIsOver;

    public GuideItem()
    {
    }
}

/// <summary>
/// Ordered steps sharing one gId, with curStep pointing at the step in progress.
/// </summary>
public class GuideChain
{
    public int gId;
    public bool isOver;
    public bool canOver;
    public int curStep;
    private List<GuideItem> itemList = new List<GuideItem>();

    public GuideChain()
    {
        gId = 0;
        isOver = false;
        curStep = 0;
    }
    /// <summary>
    /// Rejects items whose gId differs from the chain's, so gId must be set before adding.
    /// </summary>
    public bool Add(GuideItem item)
    {
        if (gId != item.gId)
        {
            return false;
        }

        itemList.Add(item);
        return true;
    }
    /// <summary>
    /// Returns null once curStep has moved past the last step, which CheckTrigger and
    /// GetCurGuideChain take as the chain being finished.
    /// </summary>
    public GuideItem GetCurItem()
    {
        if (curStep >= itemList.Count)
        {
            return null;
        }

        return itemList[curStep];
    }
    /// <summary>
    /// True when curStep is on the last step: with 3 steps, curStep 2 gives 2 &gt;= 2. An empty
    /// chain counts as ended, since 0 &gt;= -1.
    /// </summary>
    public bool IsEnd()
    {
        if (curStep >= itemList.Count - 1)
        {
            return true;
        }

        return false;
    }
}

public class GuideManager
{
    private static GuideManager instance;

    private List<GuideChain> gcList = new List<GuideChain>();
    /// <summary>
    /// True while a guide step is showing; CheckTrigger does not start a waiting step while it is
    /// set.
    /// </summary>
    private bool curInIng = false;

    public GuideManager()
    {
    }
    public static GuideManager Instance
    {
        get
        {
            if (null == instance)
            {
                instance = new GuideManager();
            }
            return instance;
        }
    }
    /// <summary>
    /// Groups consecutive items with the same gId into one chain, and a gId that differs from the
    /// last chain's starts a new one. For example, items with gIds 1, 1, 2, 1 give three chains:
    /// [1, 1], [2], [1]. Items must arrive in step order, because each chain keeps them as added.
    /// </summary>
    public void AddItem(GuideItem item)
    {
        if (gcList.Count <= 0)
        {
            GuideChain gc = new GuideChain();
            gc.gId = item.gId;
            gc.curStep = 0;
            gc.canOver = false;
            gc.isOver = false;
            gc.Add(item);
            gcList.Add(gc);
        }
        else if (gcList[gcList.Count - 1].gId != item.gId)
        {
            GuideChain gc = new GuideChain();
            gc.gId = item.gId;
            gc.curStep = 0;
            gc.canOver = false;
            gc.isOver = false;
            gc.Add(item);
            gcList.Add(gc);
        }
        else
        {
            gcList[gcList.Count - 1].Add(item);
        }
    }
    /// <summary>
    /// Restores finished chains from saved records paired by position, so it must run after every
    /// AddItem call and get records in the order Save writes them. A record whose gId does not
    /// match its chain is logged and skipped. Records past the chain count are ignored, and chains
    /// past the record count keep their state. A record with canOver or isOver set marks the chain
    /// both isOver and canOver.
    /// </summary>
    public void LoadProgress(List<GuideSaveData> saveData)
    {
        // This is cleared even when there is nothing to restore, so no step counts as showing
        // after a load.
        curInIng = false;
        if (saveData == null)
        {
            return;
        }

        int index = -1;
        int count = saveData.Count;
        if (count <= 0)
        {
            return;
        }

        foreach (GuideChain gc in gcList)
        {
            index++;
            if (index < count)
            {
                if (saveData[index].gId != gc.gId)
                {
                    Debug.LogError(string.Format("Guide Save Data Has Error index = {0} , saveData gId = {1} , gc.gid = {2}",
                        index, saveData[index].gId, gc.gId));
                    continue;
                }
                else if (saveData[index].canOver == true || saveData[index].isOver == true)
                {
                    gc.isOver = gc.canOver = true;
                }
            }
        }
    }
    /// <summary>
    /// Rebuilds the player's guide list from scratch, one record per chain in chain order, which
    /// keeps the positions LoadProgress relies on, then saves the player.
    /// </summary>
    public void Save()
    {
        PlayerSelf.Instance.mGuide.Clear();
        foreach (GuideChain gc in gcList)
        {
            GuideSaveData saveData = new GuideSaveData();
            saveData.gId = gc.gId;
            saveData.canOver = gc.canOver;
            saveData.isOver = gc.isOver;
            PlayerSelf.Instance.mGuide.Add(saveData);
        }
        
        PlayerSelf.Instance.Save();
    }
    /// <summary>
    /// 0 or less means no prerequisite. When several chains share a gId, any one of them being over
    /// counts.
    /// </summary>
    private bool GetTargetGuideCompleted(int gId)
    {
        if (gId <= 0)
        {
            return true;
        }
        foreach (GuideChain gc in gcList)
        {
            if (gc.gId == gId && gc.isOver)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Shows the guide highlight on the UI object the step points at, and a focusId that fails to
    /// parse becomes 0. If no object is found, the error is logged and PassCurrentGuide ends the
    /// whole chain. Every caller sets item.state to Ing first, which lets GetCurGuideChain find the
    /// step.
    /// </summary>
    private void RunGuideAction(GuideItem item)
    {
        if (item.actionType == 0)
        {
            GameObject go = GameObject.Find(item.focusId);
            if (go != null)
            {
                FunctionUtility.ShowGuide(go);
            }
            else
            {
                Debug.LogError("Error with guide focusId " + item.focusId);
                PassCurrentGuide();
            }
        }
        else if (item.actionType == 1)
        {
        }
        else if (item.actionType == 2)
        {
            int itemId = 0;
            Int32.TryParse(item.focusId, out itemId);
            GameObject go = UIBag.Instance.GetItemObjectById(itemId);
            if (go != null)
            {
                FunctionUtility.ShowGuide(go);
            }
            else
            {
                Debug.LogError("Error with guide focusId " + item.focusId);
                PassCurrentGuide();
            }
        }
        else if (item.actionType == 3)
        {
            int type = 0;
            Int32.TryParse(item.focusId, out type);
            // The parsed number is cast straight to EPartType, so focusId holds the part's integer
            // value as text.
            EPartType eType = (EPartType)type;
            GameObject go = UIRole.Instance.GetTargetEquipGridObj(eType);
            if (go != null)
            {
                FunctionUtility.ShowGuide(go);
            }
            else
            {
                Debug.LogError("Error with guide focusId " + item.focusId);
                PassCurrentGuide();
            }
        }
        else if (item.actionType == 4)
        {
            int eid = 0;
            Int32.TryParse(item.focusId, out eid);
            GameObject go = BuffPanel.Instance.GetBuffItemObj(eid);
            if (go != null)
            {
                FunctionUtility.ShowGuide(go);
            }
            else
            {
                Debug.LogError("Error with guide focusId " + item.focusId);
                PassCurrentGuide();
            }
        }
    }

    /// <summary>
    /// Handles one guide event. It walks the chains in order, skipping finished ones, those whose
    /// prerequisite chain is not over and those above the partners' level limit, and it moves at
    /// most one step. addiStr is compared with the step's endId. The whole method does nothing
    /// until PlayerSelf.Instance.mGuideStart is set.
    /// </summary>
    private void CheckTrigger(TriggerEvent trigger, string addiStr)
    {
        if (!PlayerSelf.Instance.mGuideStart)
        {
            return;
        }
        int index = -1;
        foreach (GuideChain gc in gcList)
        {
            index++;
            bool passStep = false;
            if (gc.isOver == false)
            {
                GuideItem item = gc.GetCurItem();
                if (item == null)
                {
                    // A chain whose steps are used up is closed and saved here.
                    gc.isOver = true;
                    Save();
                    continue;
                }
                else
                {
                    if (!GetTargetGuideCompleted(item.needCompId))
                    {
                        continue;
                    }
                    if ( item.levelLimit > RoleUtility.GetPartnersMaxLevel())
                    {
                        continue;
                    }
                    // A waiting step starts only when no other step is showing and the event
                    // matches its trigger.
                    if (!curInIng && item.state == GuideItemState.Wait)
                    {
                        if (item.triggerEvent != trigger)
                        {
                            continue;
                        }

                        if (item.addiProps == 0)
                        {
                            // State is set to Ing before RunGuideAction so PassCurrentGuide can
                            // find this step if the target object is missing.
                            item.state = GuideItemState.Ing;
                            RunGuideAction(item);
                            passStep = true;
                        }
                        else
                        {
                            bool exist = PlayerSelf.Instance.mBackPack.CheckItemExist(item.addiProps);
                            if (exist)
                            {
                                item.state = GuideItemState.Ing;
                                RunGuideAction(item);
                                passStep = true;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                    else if (item.state == GuideItemState.Ing)
                    {
                        // A showing step ends only when both the end event and the id in addiStr
                        // match. An end trigger other than the three handled below leaves the step
                        // showing.
                        if (item.endTrigger != trigger)
                        {
                            continue;
                        }

                        if (item.endTrigger == TriggerEvent.ButtonClick)
                        {
                            if (item.endId == addiStr)
                            {
                                UIWindowManager.Instance.HideUIWindow(WindowID.WindowID_Guide);
                                item.state = GuideItemState.End;
                                passStep = true;

                                // Ending a step on this button also clears the player's FirstFight
                                // flag and saves the player.
                                if (addiStr == "DirectionKeyRight")
                                {
                                    PlayerSelf.Instance.FirstFight = false;
                                    PlayerSelf.Instance.Save();
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else if (item.endTrigger == TriggerEvent.PropsSelect)
                        {
                            if (item.endId == addiStr)
                            {
                                UIWindowManager.Instance.HideUIWindow(WindowID.WindowID_Guide);
                                item.state = GuideItemState.End;
                                passStep = true;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else if (item.endTrigger == TriggerEvent.EquipStrengthSelect)
                        {
                            if (item.endId == addiStr)
                            {
                                UIWindowManager.Instance.HideUIWindow(WindowID.WindowID_Guide);
                                item.state = GuideItemState.End;
                                passStep = true;
                            }
                            else
                            {
                                continue;
                            }
                        }

                        // Advancing curStep alone is not saved; only a change to canOver or isOver
                        // leads to Save.
                        if (item.state == GuideItemState.End)
                        {
                            bool dataChanged = false;
                            if (item.mainIsOver)
                            {
                                gc.canOver = true;
                                dataChanged = true;
                            }
                            if (gc.IsEnd())
                            {
                                gc.isOver = true;
                                dataChanged = true;
                            }
                            else
                            {
                                gc.curStep++;
                            }
                            if (dataChanged)
                            {
                                Save();
                            }
                        }
                    }

                    // After a step moves, the next step to show is chosen. It is the next chain's
                    // current item when this chain finished, unless that chain is already over,
                    // and otherwise this chain's new current item. That step starts at once only
                    // if its trigger is LobbySceneLoaded, and curInIng then follows whether it is
                    // showing.
                    if (passStep == true)
                    {
                        curInIng = false;
                        if (gc.isOver)
                        {
                            // When the last chain finishes, curInIng stays false.
                            if (index < gcList.Count - 1)
                            {
                                GuideChain nextChain = gcList[index + 1];
                                GuideItem nextItem = nextChain.isOver ? null : nextChain.GetCurItem();
                                if (nextItem != null)
                                {
                                    if (nextItem.triggerEvent == TriggerEvent.LobbySceneLoaded)
                                    {
                                        nextItem.state = GuideItemState.Ing;
                                        RunGuideAction(nextItem);
                                    }
                                }

                                if (nextItem != null)
                                {
                                    if (nextItem.state == GuideItemState.Ing)
                                    {
                                        curInIng = true;
                                    }
                                    else
                                    {
                                        curInIng = false;
                                    }
                                }
                                else
                                {
                                    curInIng = false;
                                }
                            }
                        }
                        else
                        {
                            // When this call has just started a step, curStep has not moved, so
                            // this returns that same item, now Ing, and curInIng becomes true.
                            GuideItem nextItem = gc.GetCurItem();
                            if (nextItem != null)
                            {
                                if (nextItem.triggerEvent == TriggerEvent.LobbySceneLoaded)
                                {
                                    nextItem.state = GuideItemState.Ing;
                                    RunGuideAction(nextItem);
                                }
                            }
                            if (nextItem != null)
                            {
                                if (nextItem.state == GuideItemState.Ing)
                                {
                                    curInIng = true;
                                }
                                else
                                {
                                    curInIng = false;
                                }
                            }
                            else
                            {
                                curInIng = false;
                            }
                        }
                        // Stops after the first chain whose step moved, so one event advances at
                        // most one chain.
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the index of the first unfinished chain whose current step is showing, or -1. Chains
    /// with no steps left are marked over on the way, without saving.
    /// </summary>
    private int GetCurGuideChain()
    {
        int index = -1;
        foreach (GuideChain gc in gcList)
        {
            index++;
            if (!gc.isOver)
            {
                GuideItem item = gc.GetCurItem();
                if (item == null)
                {
                    gc.isOver = true;
                    continue;
                }
                else
                {
                    if (item.state == GuideItemState.Ing)
                    {
                        return index;
                    }
                }
            }
        }

        return -1;
    }
    /// <summary>
    /// Abandons the showing step by marking its whole chain over, not just the step, while canOver
    /// is left as it was. The next chain's current step starts at once if its trigger is
    /// LobbySceneLoaded, and the result is saved.
    /// </summary>
    public void PassCurrentGuide()
    {
        int index = GetCurGuideChain();
        if (index < 0)
        {
            return;
        }

        GuideChain gc = gcList[index];
        if (gc != null)
        {
            gc.isOver = true;
            // GetCurGuideChain only returns a chain whose current item exists, so this item is not
            // null.
            gc.GetCurItem().state = GuideItemState.End;
            UIWindowManager.Instance.HideUIWindow(WindowID.WindowID_Guide);
            curInIng = false;
            // When the passed chain is the last one, curInIng stays false.
            if (index < gcList.Count - 1)
            {
                GuideChain nextChain = gcList[index + 1];
                GuideItem nextItem = nextChain.isOver ? null : nextChain.GetCurItem();
                if (nextItem != null)
                {
                    if (nextItem.triggerEvent == TriggerEvent.LobbySceneLoaded)
                    {
                        nextItem.state = GuideItemState.Ing;
                        RunGuideAction(nextItem);
                    }
                }
                if (nextItem != null)
                {
                    if (nextItem.state == GuideItemState.Ing)
                    {
                        curInIng = true;
                    }
                    else
                    {
                        curInIng = false;
                    }
                }
            }

            Save();
        }
    }
    /// <summary>
    /// Each event method below forwards its TriggerEvent to CheckTrigger. CheckTrigger ends steps
    /// only for ButtonClick, PropsSelect and EquipStrengthSelect, so only OnButtonClick,
    /// OnPropsSelected and OnStrengthenEquipSelect can end a step; the others only start waiting
    /// steps.
    /// </summary>
    public void LobbySceneUILoaded()
    {
        CheckTrigger(TriggerEvent.LobbySceneLoaded, string.Empty);
    }

    public void FBSelectUIOpen()
    {
        CheckTrigger(TriggerEvent.UIFbSelect, string.Empty);
    }
    public void VictoryUIOpen()
    {
        CheckTrigger(TriggerEvent.UIVictory, string.Empty);
    }
    public void BagUIOpen()
    {
        CheckTrigger(TriggerEvent.UIBag, string.Empty);
    }
    public void UseUIOpen()
    {
        CheckTrigger(TriggerEvent.UIUse, string.Empty);
    }
    public void GainUIOpen()
    {
        CheckTrigger(TriggerEvent.UIGain, string.Empty);
    }
    public void EquipStrengthenUiOpen()
    {
        CheckTrigger(TriggerEvent.UIStrengthen, string.Empty);
    }
    public void EquipStrengthenConfirmUIOpen()
    {
        CheckTrigger(TriggerEvent.UIStrengthenConfirm, string.Empty);
    }
    public void EquipStrengthenResultUIOpen()
    {
        CheckTrigger(TriggerEvent.UIStrengthenResult, string.Empty);
    }
    public void JinJieUiOpen()
    {
        CheckTrigger(TriggerEvent.UIJinJie, string.Empty);
    }
    public void FirstFight()
    {
        CheckTrigger(TriggerEvent.FirstFight, string.Empty);
    }
    public void HasBuffItem(int eid)
    {
        CheckTrigger(TriggerEvent.HasBuffItem, eid.ToString());
    }
    public void CurSelCanJinjie()
    {
        CheckTrigger(TriggerEvent.CurSelCanJinjie, string.Empty);
    }
    public void ToukuiCanStrengthen()
    {
        CheckTrigger(TriggerEvent.ToukuiCanStrengthen, string.Empty);
    }

    /// <summary>
    /// The clicked object's name becomes the id compared with endId, so go must not be null.
    /// </summary>
    public void OnButtonClick(GameObject go)
    {
        CheckTrigger(TriggerEvent.ButtonClick, go.name);
    }
    public void OnPropsSelected(int eid)
    {
        CheckTrigger(TriggerEvent.PropsSelect, eid.ToString());
    }
    /// <summary>
    /// The part type is sent as its integer value, so endId must hold that number as text.
    /// </summary>
    public void OnStrengthenEquipSelect(EPartType type)
    {
        CheckTrigger(TriggerEvent.EquipStrengthSelect, ((int)type).ToString());
    }
}

/*
 * Runs the dungeon window: InitWindowOnAwake sets its id and hooks the four buttons, OnShow fills
 * in the chapter and the trial button, and each FBSelectItem reports a touch back through
 * OnSelectAction, which it reaches by SendMessage on this object. ShowChapter is the only place
 * that sets mCurChapter, and the previous and next buttons step from that value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Dungeon list: the stages of one chapter from PlayerSelf's fbManager, opened on the latest
/// chapter. An open or passed stage takes the heroes, strongest first, into its battle; a locked one
/// does nothing. The trial row offers a hero not yet owned in the trial stage.
/// </summary>
public class UIFBSelect : UIWindow
{
    public Button mCloseBtn;
    public Button mPrevBtn;
    public Button mNextBtn;
    public Text mChapter;
    public FBSelectItem[] mItems;
    public Button mShiWanBtn;

    private int mCurChapter;

    public override void InitWindowOnAwake()
    {
        windowId = WindowID.WindowID_FBSelect;
        windowType = WindowType.Normal;

        EventTriggerListener.Get(mCloseBtn.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mPrevBtn.gameObject).onClick = OnPrevClick;
        EventTriggerListener.Get(mNextBtn.gameObject).onClick = OnNextClick;
        EventTriggerListener.Get(mShiWanBtn.gameObject).onClick = OnShiWanClick;
    }

    public override void OnShow()
    {
        ShowChapter(PlayerSelf.Instance.fbManager.GetLatestChapter());
        // The trial button shows only while GetShiWanHero finds an unowned hero, because it
        // returns 0 when there is none.
        mShiWanBtn.gameObject.SetActive(GetShiWanHero() != 0);

        GuideManager.Instance.FBSelectUIOpen();
    }

    private void ShowChapter(int chapter)
    {
        mCurChapter = chapter;
        mChapter.text = chapter.ToString();
        // Prev hides on chapter 1 and next hides on the last chapter, so stepping stays within 1
        // to GetMaxChapter; on chapter 3 of 3 only prev shows.
        mPrevBtn.gameObject.SetActive(chapter > 1);
        mNextBtn.gameObject.SetActive(chapter < PlayerSelf.Instance.fbManager.GetMaxChapter());

        List<int> ids = PlayerSelf.Instance.fbManager.GetFbByChapter(chapter);
        ids.Sort();
        // With 3 ids and 5 items, items 0 to 2 are filled and items 3 and 4 go inactive; ids
        // beyond the number of items are not shown.
        for (int i = 0; i < mItems.Length; i++)
        {
            mItems[i].gameObject.SetActive(i < ids.Count);
            if (i < ids.Count)
            {
                // Passing this window's object lets the item send OnSelectAction back here.
                mItems[i].SetItem(ids[i], this.gameObject);
            }
        }
    }

    public void OnSelectAction(FBSelectItem item)
    {
        int id = item.GetId();
        // The item shows its lock flag but still reports touches, so the state is checked again
        // here.
        if (PlayerSelf.Instance.fbManager.GetTargetState(id) == FubenManagerNew.FBState.Locked)
        {
            return;
        }

        // Every owned hero goes into the fight in GetPartnersBySort order before the scene change
        // starts.
        List<int> ids = new List<int>();
        foreach (PartnerInfo p in PlayerSelf.Instance.GetPartnersBySort())
        {
            ids.Add(p.EditId);
        }
        PlayerSelf.Instance.SetPartnersForFight(ids);
        ToolUtility.ChangeScene(id, Global.FightScene, Global.LoadingScene);
    }

    /// <summary>
    /// The first hero of the table that the player does not own, or 0.
    /// </summary>
    private int GetShiWanHero()
    {
        // The first unowned hero follows whatever order GetAllHeros enumerates in.
        foreach (KeyValuePair<int, DataHero> kvp in DataCache.GetAllHeros())
        {
            if (!PlayerSelf.Instance.HasTargetPartner(kvp.Key))
            {
                return kvp.Key;
            }
        }
        return 0;
    }

    private void OnShiWanClick(GameObject go)
    {
        DataFuben fuben = DataCache.GetFubenById(Global.ShiWanFbId);
        // Without data for the trial stage the click does nothing.
        if (fuben != null)
        {
            FunctionUtility.ShowShiwanBox(fuben.name, fuben.des, OnShiWanResult, GetShiWanHero());
        }
    }

    private void OnShiWanResult(UIShiWanBox.CallbackData data)
    {
        // Only the ShiWString result starts the trial; any other result leaves the window as it
        // is.
        if (data.mResult == UIShiWanBox.ShiWString)
        {
            GameSystem.Instance.mClient.LastShiWanFromJiuGuan = false;
            PlayerSelf.Instance.SetPartnerForShiWan((int)data.mData);
            ToolUtility.ChangeScene(Global.ShiWanFbId, Global.FightScene, Global.LoadingScene);
        }
    }

    private void OnPrevClick(GameObject go)
    {
        ShowChapter(mCurChapter - 1);
    }

    private void OnNextClick(GameObject go)
    {
        ShowChapter(mCurChapter + 1);
    }

    private void OnCloseClick(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);
    }
}

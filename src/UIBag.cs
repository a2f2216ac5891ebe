/*
 * Bag window whose tabs 0, 1 and 2 map to ItemBigType.Daoju, Cailiao and Tuzhi. OnShow sets up
 * every tab, hides both dialogs, registers for backpack updates and opens tab 0. ShowTargetTab
 * rebuilds the GoodsGrid slots for a tab, pads them to at least 16 and selects the first.
 * OnBackPackUpdate refills the existing slots in place and adds more only when needed. Slots
 * report clicks through OnGoodsGridClick, which moves the highlight and refreshes mGoodsInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class UIBag : UIWindow,BackPackUpdateNotify.Listener
{
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so callers such as GoodsInfoInBag get null
    /// whenever the bag is disabled.
    /// </summary>
    public static UIBag Instance { get; private set; }

    public Button mCloseBtn;
    public GameObject mPanel;
    public TabItem[] mTabs;
    public GameObject mGridsRoot;
    public GoodsInfoInBag mGoodsInfo;

    public SellDialog mSellDialogScript;
    public UseDialog mUseDialogScript;
    public ScrollRect mScrollRect;

    private int mCurTabIndex;

    private GoodsGrid mCurSelGrid;
    /// <summary>
    /// Minimum slot count, so a tab with few or no items still shows a full grid of empty slots.
    /// </summary>
    private static int GridsNumMin = 16;
    private List<GoodsGrid> mGoodsGrids = new List<GoodsGrid>();
    public override void InitWindowOnAwake()
    {
        windowId = WindowID.WindowID_Bag;
        windowType = WindowType.Normal;
        EventTriggerListener.Get(mCloseBtn.gameObject).onClick = OnCloseClick;
    }

    void OnCloseClick(GameObject go)
    {
        GuideManager.Instance.OnButtonClick(go);
        UIWindowManager.Instance.HideUIWindow(WindowID.WindowID_Bag);
    }

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
        // The listener is removed here as well as in OnHide, so disabling without hiding also
        // stops updates.
        BackPackUpdateNotify.Instance.RemoveListener(this);
    }

    public GameObject GetItemObjectById(int eid)
    {
        // Returns the first slot whose item has this EditId, or null; an id of 0 never matches.
        foreach (GoodsGrid grid in mGoodsGrids)
        {
            if (grid.CheckInGrid(eid))
            {
                return grid.gameObject;
            }
        }
        return null;
    }

    public override void OnShow()
    {
        BackPackUpdateNotify.Instance.AddListener(this);
        mGoodsInfo.OnShow();
        mSellDialogScript.gameObject.SetActive(false);
        mUseDialogScript.gameObject.SetActive(false);
        int index = 0;
        foreach (TabItem item in mTabs)
        {
            // Moving each tab to first sibling in turn reverses their order under the parent. Tab
            // 0 ends up last among them and is drawn above the others.
            item.GetComponent<RectTransform>().SetAsFirstSibling();
            ItemBigType type = GetTypeByTabIndex(index);
            string typeName = GetTypeNameString(type);
            item.Init(typeName, index, gameObject, true);
            index++;
        }
        ShowTargetTab(0);
    }

    void ClearAllGrids()
    {
        foreach (GoodsGrid grid in mGoodsGrids)
        {
            // DestroyImmediate removes the slots at once, so slots created later in the same call
            // are not laid out beside ones still waiting to be destroyed.
            DestroyImmediate(grid.gameObject);
        }
        mGoodsGrids.Clear();
    }

    public override void OnHide()
    {
        ClearAllGrids();
        BackPackUpdateNotify.Instance.RemoveListener(this);
        mGoodsInfo.OnHide();
        GuideManager.Instance.LobbySceneUILoaded();

        // After the bag closes, GuideManager.ToukuiCanStrengthen runs only when
        // FirstStrengthToJinjie is false, the lobby exists and its check returns true.
        if (!PlayerSelf.Instance.FirstStrengthToJinjie && UILobby.Instance != null && UILobby.Instance.CheckToukuiCanStrengthen())
        {
            GuideManager.Instance.ToukuiCanStrengthen();
        }
    }

    public void OnTabClick(int index)
    {
        int length = mTabs.Length;
        // The clicked tab is shown, which also marks it selected, and every other tab is
        // unselected. An index outside the array only unselects all tabs.
        for (int i = 0; i < length; i++)
        {
            if (i == index)
            {
                ShowTargetTab(index);
            }
            else
            {
                mTabs[i].SetSelectedState(false);
            }
        }
    }

    public void OnBackPackUpdate()
    {
        ItemBigType type = GetTypeByTabIndex(mCurTabIndex);
        List<Item> props = ToolUtility.GetAllPropsByType(type);
        int count = props.Count;
        int gridCount = mGoodsGrids.Count;
        // The slot count never shrinks. With 20 slots and 25 items, totalCount is 25 and 5 slots
        // are created. With 8 items it stays at 20, and slots 8–19 are emptied.
        int totalCount = Mathf.Max(Mathf.Max(GridsNumMin, count), gridCount);
        GameObject gridPrefab = null;
        if (totalCount > gridCount)
        {
            // New slots come from BattleResMgr here but from Resources in ShowTargetTab. If no
            // prefab is returned, the extra slots are skipped.
            gridPrefab = BattleResMgr.Instance.GetUIGameobject("GoodsGrid");
        }

        for (int i = 0; i < totalCount; ++i)
        {
            if (i >= gridCount)
            {
                if (gridPrefab != null)
                {
                    GameObject iconObj = Instantiate(gridPrefab);
                    AddChild(iconObj);
                    GoodsGrid grid = iconObj.GetComponent<GoodsGrid>();
                    mGoodsGrids.Add(grid);

                    if (i < count)
                    {
                        grid.SetItem(props[i], i, gameObject);
                    }
                    else
                    {
                        grid.SetItem(null, i, gameObject);
                    }
                }
            }
            else
            {
                if (i < count)
                {
                    mGoodsGrids[i].SetItem(props[i], i, gameObject);
                }
                else
                {
                    mGoodsGrids[i].SetItem(null, i, gameObject);
                }
            }
        }
        // The selection resets to slot 0 after every update; SetItem has already cleared every
        // earlier highlight.
        if (props.Count > 0)
        {
            mGoodsInfo.ShowInfo(mGoodsGrids[0]);
            mCurSelGrid = mGoodsGrids[0];
            mCurSelGrid.SetSelected(true);
        }
        else
        {
            // With no items, slot 0 is still passed so its null item switches the info panel to
            // the empty state. This relies on slot 0 existing.
            mCurSelGrid = null;
            mGoodsInfo.ShowInfo(mGoodsGrids[0]);
        }
    }

    public void OnPropsGainNotify(List<Item> itemList, int gold, int diamond)
    {
    }

    public void OnPropsUsed(int eid)
    {
    }

    public void ShowTargetTab(int index)
    {
        if (index < mTabs.Length)
        {
            ClearAllGrids();
            // Vertical fitting is turned off while slots are rebuilt, and ToTop restores MinSize
            // later.
            ContentSizeFitter fit = mGridsRoot.GetComponent<ContentSizeFitter>();
            fit.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            mCurTabIndex = index;
            mTabs[index].SetSelectedState(true);
            ItemBigType type = GetTypeByTabIndex(index);
            List<Item> props = ToolUtility.GetAllPropsByType(type);
            int count = props.Count;
            // Clamping with count as both value and upper bound can only raise it: 5 items give 16
            // slots, and 30 items give 30.
            count = Mathf.Clamp(count, GridsNumMin, count);
			GameObject gridPrefab = Resources.Load(Global.UIPrefabPath + "GoodsGrid") as GameObject;
            if (gridPrefab != null)
            {
                for (int i = 0; i < count; ++i)
                {
                    GameObject iconObj = Instantiate(gridPrefab);
                    AddChild(iconObj);
                    GoodsGrid grid = iconObj.GetComponent<GoodsGrid>();
                    mGoodsGrids.Add(grid);
                    if (i < props.Count)
                    {
                        grid.SetItem(props[i], i, gameObject);
                    }
                    else
                    {
                        grid.SetItem(null, i, gameObject);
                    }
                }
            }
            if (mGoodsGrids.Count > 0)
            {
                mGoodsInfo.ShowInfo(mGoodsGrids[0]);
                mCurSelGrid = mGoodsGrids[0];
                mCurSelGrid.SetSelected(true);
            }
            else
            {
                mCurSelGrid = null;
                mGoodsInfo.ShowInfo(mGoodsGrids[0]);
            }
            StartCoroutine(ToTop());
        }
    }

    IEnumerator ToTop()
    {
        // After half a second, fitting is restored, the content is reset to (0, 0) and
        // GuideManager is told the bag is open. Switching tabs within that time starts a second
        // coroutine.
        yield return new WaitForSeconds(0.5f);
        ContentSizeFitter fit = mGridsRoot.GetComponent<ContentSizeFitter>();
        fit.verticalFit = ContentSizeFitter.FitMode.MinSize;
        RectTransform rt = mGridsRoot.GetComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(0, 0);
        GuideManager.Instance.BagUIOpen();

    }

    void AddChild(GameObject grid)
    {
        RectTransform rt = grid.GetComponent<RectTransform>();
        rt.SetParent(mGridsRoot.GetComponent<RectTransform>());
        // SetParent keeps the world transform by default, so position, scale and rotation are
        // reset to local defaults afterwards.
        rt.anchoredPosition = new Vector2(0, 0);
        rt.localScale = Vector3.one;
        rt.localEulerAngles = Vector3.zero;
    }

    string GetTypeNameString(ItemBigType type)
    {
        string typeString = string.Empty;
        switch (type)
        {
            case ItemBigType.Daoju:
                typeString = Global.DaoJu;
                break;
            case ItemBigType.Cailiao:
                typeString = Global.CaiLiao;
                break;
            case ItemBigType.Tuzhi:
                typeString = Global.TuZhi;
                break;
            default:
                {
                    break;
                }
        }
        return typeString;
    }

    /// <summary>
    /// Any index other than 1 or 2 falls back to Daoju.
    /// </summary>
    ItemBigType GetTypeByTabIndex(int index)
    {
        ItemBigType type = ItemBigType.Daoju;
        switch (index)
        {
            case 0:
                type = ItemBigType.Daoju;
                break;
            case 1:
                type = ItemBigType.Cailiao;
                break;
            case 2:
                type = ItemBigType.Tuzhi;
                break;
        }
        return type;
    }

    void ShowGridItemInfo(GoodsGrid grid)
    {
        mGoodsInfo.ShowInfo(grid);
    }

    public void ShowSellDialog(Item item, int index)
    {
        mSellDialogScript.gameObject.SetActive(true);
        mSellDialogScript.SetGridItem(item, index);
    }

    public void ShowUseDialog(Item item, int index = 0)
    {
        mUseDialogScript.gameObject.SetActive(true);
        mUseDialogScript.SetGridItem(item, index);
    }

    public void OnGoodsGridClick(GoodsGrid grid)
    {
        // Clicks on empty slots are ignored and the current selection stays.
        if (grid != null && grid.GetItem() != null)
        {
            if (mCurSelGrid != null)
            {
                mCurSelGrid.SetSelected(false);
            }
            mCurSelGrid = grid;
            mCurSelGrid.SetSelected(true);
            ShowGridItemInfo(grid);
        }
    }
}

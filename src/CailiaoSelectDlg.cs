/*
 * Lets the player pick up to five single material units from the bag. Each time the dialog is
 * enabled, it destroys its grids and rebuilds one grid per unit, padded with empty grids to at
 * least 25. SetSelItems can then preselect the units already placed in CailiaoGrid slots.
 * OnGoodsGridClick toggles grids through SelectGrid, which keeps mSelGoodsGrids and each grid's
 * selected flag in step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CailiaoSelectDlg : MonoBehaviour
{
    public TabPanel mBelongTo;
    public Button mCloseBtn;
    public Button mConfirmBnt;
    public GameObject mGridsRoot;
    private List<GoodsGrid> mGoodsGrids = new List<GoodsGrid>();
    /// <summary>
    /// Selected grids in selection order; SelectNumMax caps their count.
    /// </summary>
    private List<GoodsGrid> mSelGoodsGrids = new List<GoodsGrid>();

    static int SelectNumMax = 5;
    static int GridsNumMin = 25;
    private void Awake()
    {
        EventTriggerListener.Get(mCloseBtn.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mConfirmBnt.gameObject).onClick = OnConfirmClick;
    }

    public void SetSelItems(CailiaoGrid[] grids)
    {
        if (grids != null)
        {
            foreach (CailiaoGrid cg in grids)
            {
                if (cg != null && cg.GetItem() != null)
                {
                    GoodsGrid gg = GetTargetGridByItem(cg.GetItem());
                    if (gg != null)
                    {
                        SelectGrid(gg);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Toggles a grid. A sixth selection is ignored without changing the grid, while deselecting
    /// always works.
    /// </summary>
    private void SelectGrid(GoodsGrid grid)
    {
        if (grid != null)
        {
            bool isSel = !grid.mSelected;
            if (isSel)
            {
                if (mSelGoodsGrids.Count < SelectNumMax)
                {
                    grid.SetSelected(isSel);
                    mSelGoodsGrids.Add(grid);
                }
                else
                {
                }
            }
            else
            {
                grid.SetSelected(isSel);
                mSelGoodsGrids.Remove(grid);
            }
        }
    }
    /// <summary>
    /// Skips grids already selected, so two slots holding the same material select two different
    /// unit grids. Returns null when no unselected match is left.
    /// </summary>
    private GoodsGrid GetTargetGridByItem(Item item)
    {
        for (int i = 0; i < mGoodsGrids.Count; ++i)
        {
            Item it = mGoodsGrids[i].GetItem();
            if (it != null && it.EditId == item.EditId && !mGoodsGrids[i].mSelected)
            {
                return mGoodsGrids[i];
            }
        }
        return null;
    }
    private void OnEnable()
    {
        // The selection is dropped on every enable, so SetSelItems has to run after the dialog is
        // enabled to restore it.
        mSelGoodsGrids.Clear();
        ClearAllGrids();
        List<Item> bagItems = ToolUtility.GetAllPropsByType(ItemBigType.Cailiao);
        List<Item> items = new List<Item>();
        foreach (Item item in bagItems)
        {
            DataProps dp= DataCache.GetPropsById(item.EditId);
            // Stacks are split into one Item per unit: a stack of 3 becomes three grids.
            for (int i = 0; i < item.Number; ++i)
            {
                Item it = new Item(dp);
                items.Add(it);
            }
        }
        int itemNum = items.Count;
        int createdNum = mGoodsGrids.Count;
        // At least 25 grids: 10 units give 25 grids with 15 empty, and 30 units give 30.
        int maxNum = Mathf.Max(Mathf.Max(GridsNumMin, itemNum), createdNum);
        GameObject gridPrefab = null;
        if (maxNum > createdNum)
        {
            gridPrefab = Resources.Load(Global.UIPrefabPath + "GoodsGrid") as GameObject;
        }
        for (int i = 0; i < maxNum; ++i)
        {
            if (i >= createdNum)
            {
                if (gridPrefab != null)
                {
                    GameObject grid = GameObject.Instantiate(gridPrefab);
                    AddChild(grid);
                    GoodsGrid gg = grid.GetComponent<GoodsGrid>();
                    mGoodsGrids.Add(gg);
                    if (i < itemNum)
                    {
                        gg.SetItem(items[i], i, gameObject);
                    }
                    else
                    {
                        gg.SetItem(null, i, gameObject);
                    }
                }
            }
            else if (i < itemNum)
            {
                mGoodsGrids[i].SetItem(items[i], i, gameObject);
            }
            else
            {
                mGoodsGrids[i].SetItem(null, i, gameObject);
            }
        }
    }

    private void ClearAllGrids()
    {
        foreach (GoodsGrid grid in mGoodsGrids)
        {
            // DestroyImmediate removes the old grids at once, so they do not sit beside the
            // rebuilt ones under mGridsRoot for the rest of the frame.
            GameObject.DestroyImmediate(grid.gameObject);
        }
        mGoodsGrids.Clear();
    }

    private void AddChild(GameObject grid)
    {
        RectTransform rt = grid.GetComponent<RectTransform>();
        rt.SetParent(mGridsRoot.GetComponent<RectTransform>());
        rt.anchoredPosition = new Vector2(0, 0);
        rt.localScale = Vector3.one;
        rt.localEulerAngles = Vector3.zero;
    }

    //事件
    public void OnGoodsGridClick(GoodsGrid grid)
    {
        // Empty padding grids cannot be selected.
        if (grid.GetItem() != null)
        {
            SelectGrid(grid);
        }
    }
    private void OnConfirmClick(GameObject go)
    {
        // Only hides the dialog, and only when mBelongTo is set; the selection is not sent
        // anywhere from here.
        if (mBelongTo != null)
        {
            this.gameObject.SetActive(false);
        }
    }
    private void OnCloseClick(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
}

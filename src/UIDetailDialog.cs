/*
 * Popup window that shows one item's icon, name and count, plus one BagItemSrcItem row for each id
 * in the item's SourceIds. SetItemDetail destroys the rows from the previous call, loads the row
 * prefab from Resources and parents each new row under mItemRoot. The close button and the
 * blocking background both hide the window through UIWindowManager. Instance is set in
 * InitWindowOnAwake, so other scripts can reach the dialog once it has awoken.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIDetailDialog : UIWindow
{
    public static UIDetailDialog Instance { get; private set; }
    public Image mBlockPanel;
    public Button mCloseBtn;
    public Image mIcon;
    public Text mName;
    public Text mNumber;

    public GameObject mItemRoot;
    private Item mItem;
    private List<BagItemSrcItem> mItemList = new List<BagItemSrcItem>();
    public override void InitWindowOnAwake()
    {
        Instance = this;
        windowId = WindowID.WindowID_Detail;
        windowType = WindowType.Popup;
        EventTriggerListener.Get(mCloseBtn.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mBlockPanel.gameObject).onClick = OnCloseClick;
    }

    public override void OnShow()
    { }

    public override void OnHide()
    { }

    public void SetItemDetail(Item item, int index = 0)
    {
        mItem = item;
        mIcon.sprite = AssetUtility.GetItemIcon(mItem.Icon);
        mIcon.color = new Color(1, 1, 1, 1);
        mIcon.SetNativeSize();
        mName.text = mItem.Name;
        mNumber.text = mItem.Number.ToString();
        foreach (BagItemSrcItem itemScript in mItemList)
        {
            // Destroy is deferred to the end of the frame, so the old rows still sit under
            // mItemRoot while the new ones are added in this call.
            Destroy(itemScript.gameObject);
        }
        mItemList.Clear();
		GameObject gridPrefab = Resources.Load(Global.UIPrefabPath + "BagItemSrcItem") as GameObject;
        if (gridPrefab != null)
        {
            // An item with no source ids leaves the list empty after the old rows are removed.
            List<int> fubenIds = item.SourceIds;
            for (int i = 0; i < fubenIds.Count; i++)
            {
                GameObject iconObj = Instantiate(gridPrefab);
                BagItemSrcItem iconItem = iconObj.GetComponent<BagItemSrcItem>();
                // Only instances that carry BagItemSrcItem are parented, tracked and filled.
                if (iconItem != null)
                {
                    AddChild(iconObj);
                    mItemList.Add(iconItem);
                    iconItem.SetItem(fubenIds[i]);
                }
            }
        }
    }

    void AddChild(GameObject grid)
    {
        RectTransform rt = grid.GetComponent<RectTransform>();
        // Rows are attached under mItemRoot, and position, scale and rotation are reset because
        // SetParent keeps the world transform by default.
        rt.SetParent(mItemRoot.GetComponent<RectTransform>());
        rt.anchoredPosition = new Vector2(0, 0);
        rt.localScale = Vector3.one;
        rt.localEulerAngles = Vector3.zero;
    }

    void OnCloseClick(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);
    }
}

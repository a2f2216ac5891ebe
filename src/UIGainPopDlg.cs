/*
 * Shows a popup that lists rewards: Display writes the gold and diamond counts and builds one
 * GoodsGrid per item from a prefab under mGoodsRoot. It then shows one of two titles, chosen by
 * isGain, and tells GuideManager the popup is open. Grids from the previous call are destroyed
 * first, so the same popup can be shown again. The confirm button reports the click to the guide
 * before it hides the window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIGainPopDlg : UIWindow
{
	public Image mTitle1;
	public Image mTitle2;
	public Button mConfirm;
	public GameObject mGoodsRoot;
	public Text mGold;
	public Text mDiamond;

	/// <summary>
	/// Grids made by the last SetGains call; ClearAllGrids destroys them so repeated Display calls
	/// don't pile up items.
	/// </summary>
	private List<GoodsGrid> mGrids = new List<GoodsGrid>();

	public override void InitWindowOnAwake()
	{
		windowId = WindowID.WindowID_GainPop;
		windowType = WindowType.Popup;

		EventTriggerListener.Get(mConfirm.gameObject).onClick = OnConfirmClick;
	}

	public override void OnShow()
	{
		base.OnShow();

	}

	public override void OnHide()
	{

	}

	private void ClearAllGrids()
	{
		foreach(GoodsGrid grid in mGrids)
		{
			GameObject.Destroy(grid.gameObject);
		}

		mGrids.Clear();
	}

	public void Display(List<Item> itemList, int gold, int diamond, bool isGain = true)
	{
		SetGains(itemList, gold, diamond);

		if(itemList == null)
		{
			return;
		}

		// isGain true shows mTitle2 and false shows mTitle1. With a null itemList these lines and
		// the guide call are skipped, so the titles keep their last state.
		mTitle1.gameObject.SetActive(!isGain);
		mTitle2.gameObject.SetActive(isGain);

		GuideManager.Instance.GainUIOpen();
	}

	/// <summary>
	/// Shows the gold, the diamonds and a grid for each item.
	/// </summary>
	protected void SetGains(List<Item> itemList, int gold, int diamond)
	{
		ClearAllGrids();

		mGold.text = "X " + gold;
		mDiamond.text = "X " + diamond;

		if(itemList == null)
		{
			return;
		}

		GameObject res = Resources.Load(Global.UIPrefabPath + "GoodsGrid") as GameObject;
		if(res != null)
		{
			foreach(Item item in itemList)
			{
				GameObject obj = GameObject.Instantiate(res);
				AddChild(obj);
                GoodsGrid grid = obj.GetComponent<GoodsGrid>();
                grid.SetItem(item, 0, null);
                mGrids.Add(grid);
            }
        }
	}

	//////////////////////////////////////////////////////////////////////////
	private void AddChild(GameObject grid)
	{
		RectTransform rc = grid.GetComponent<RectTransform>();
		rc.SetParent(mGoodsRoot.GetComponent<RectTransform>());
		rc.anchoredPosition = new Vector2(0, 0);
		rc.localScale = Vector3.one;
		rc.localEulerAngles = Vector3.zero;
	}

	//////////////////////////////////////////////////////////////////////////
	private void OnConfirmClick(GameObject go)
	{
		GuideManager.Instance.OnButtonClick(go);
		UIWindowManager.Instance.HideUIWindow(WinId);
	}

    public void OnGoodsGridClick(GoodsGrid grid)
    {
    }
}

/*
 * Builds the mall window's item grid from DataCache mall data each time the window is shown, and
 * destroys it again on hide. OnShow clears old rows and turns the grid's ContentSizeFitter off. It
 * then creates one MallItem from the "MallItem" prefab per mall entry and parents it under
 * mGridRoot. A coroutine turns the fitter back on after a short delay. Each MallItem keeps only
 * its mall id and opens the buy dialog for it when clicked, while mMallList owns the created rows
 * so ClearAllItems can remove them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MallItem : MonoBehaviour
{
	public Text mItemName;
	public Image mItemIcon;
	public Image mCoinIcon;
	public Text mCoinValue;
	public Text mNum;
	public Button mBuy;
	/// <summary>
	/// Stays 0 on a fresh row until SetItem succeeds, so OnBuyClick ignores clicks on rows that
	/// never received valid data.
	/// </summary>
	int mMallId;
	void Awake()
	{
		EventTriggerListener.Get(mBuy.gameObject).onClick = OnBuyClick;
	}
	
	/// <summary>
	/// Returns without changing anything when data is null or its eid has no DataProps entry,
	/// leaving the row's previous contents and id in place.
	/// </summary>
	public void SetItem(DataMall data)
	{
		if (data == null)
		{
			return;
		}
		int propId = data.eid;
		DataProps prop = DataCache.GetPropsById(propId);
		if (prop == null)
		{
			return;
		}
		mMallId = data.id;
		mItemName.text = data.name;
		mItemIcon.sprite = AssetUtility.GetItemIcon(prop.icon);
		// A count of 1 or less shows blank text, so only bundles such as 5 show "5".
		mNum.text = data.count > 1 ? data.count.ToString() : string.Empty;
		// coinType 0 selects the gold sprite; every other value falls through to the diamond
		// sprite.
		if (data.coinType == 0)
		{
			mCoinIcon.sprite = BattleResMgr.Instance.GetUISprite("gold");
		}
		else
		{
			mCoinIcon.sprite = BattleResMgr.Instance.GetUISprite("diamond");
		}
		mCoinValue.text = data.price.ToString();
	}
	
	void OnBuyClick(GameObject go)
	{
		if (mMallId > 0)
		{
			FunctionUtility.ShowBuyDlg(mMallId);
		}
	}
}

public class UIMall : UIWindow
{
	
	public static UIMall Instance { get; private set; }
	public GameObject mGridRoot;
	public Button mClose;

	private List<MallItem> mMallList = new List<MallItem>();

	public override void InitWindowOnAwake()
	{
		Instance = this;
		windowId = WindowID.WindowID_Mall;
		windowType = WindowType.Normal;
		EventTriggerListener.Get(mClose.gameObject).onClick = OnCloseClick;
	}
	
	public override void OnShow()
	{
        ClearAllItems();
        ContentSizeFitter fit = mGridRoot.GetComponent<ContentSizeFitter>();
        // The fitter is left unconstrained while rows are added, and FixlayoutDelay switches it
        // back afterwards.
        fit.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
		
		Dictionary<int, DataMall> mallItems = DataCache.GetAllMallItems();
		GameObject prefab = BattleResMgr.Instance.GetUIGameobject("MallItem");
		// With no prefab the grid stays empty and the fitter stays Unconstrained, because the
		// coroutine is never started.
		if (prefab == null)
		{
			return ;
		}
		foreach (var kvp in mallItems)
		{
			GameObject go = Instantiate(prefab);
			AddChild(go);
			MallItem mall = go.GetComponent<MallItem>();
			mMallList.Add(mall);
			mall.SetItem(kvp.Value);
        }
        StartCoroutine(FixlayoutDelay(0.5f));
	}

    IEnumerator FixlayoutDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        ContentSizeFitter fit = mGridRoot.GetComponent<ContentSizeFitter>();
        fit.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

        RectTransform grt = mGridRoot.GetComponent<RectTransform>();
        // Once the grid has its preferred height again, its position is reset to the origin.
        grt.anchoredPosition = Vector2.zero;
    }
	
	

	void AddChild(GameObject grid)
	{
		RectTransform trans = grid.GetComponent<RectTransform>();
		trans.SetParent(mGridRoot.GetComponent<RectTransform>());
		// SetParent keeps world transform by default, so position, scale and rotation are reset to
		// keep the prefab's values from being distorted by the parent.
		trans.anchoredPosition = new Vector2(0, 0);
		trans.localScale = Vector3.one;
		trans.localEulerAngles = Vector3.zero;
	}
	
	private void ClearAllItems()
	{
		foreach (MallItem mall in mMallList)
		{
			// DestroyImmediate removes the rows at once, so none are left over when OnShow adds
			// new rows in the same call.
			DestroyImmediate(mall.gameObject);
		}
		mMallList.Clear();
	}
	
	public override void OnHide()
	{
		ClearAllItems();
	}
	
	void OnCloseClick(GameObject go)
	{
		UIWindowManager.Instance.HideUIWindow(WinId);
	}
}

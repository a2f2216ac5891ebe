using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIGainFly : UIWindow, GainFlyNotify.Listener
{
	public GameObject mGoodsRoot;
	public Text mGold;
	public Text mDiamond;
	public float mAliveTime = 2f;

	private List<GoodsGrid> mGrids = new List<GoodsGrid>();

	public override void InitWindowOnAwake()
	{
		windowId = WindowID.WindowID_GainFly;
		windowType = WindowType.Popup;
	}

	public void Init()
	{
		GainFlyNotify.Instance.AddListener(this);
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		GainFlyNotify.Instance.RemoveListener(this);
	}

	public void OnGainFly(List<Item> items, int gold, int diamond)
	{
		ClearAllGrids();

		mGold.gameObject.SetActive(gold > 0);
		mGold.text = "X " + gold;
		mDiamond.gameObject.SetActive(diamond > 0);
		mDiamond.text = "X " + diamond;

		if (items != null)
		{
			GameObject res = Resources.Load(Global.UIPrefabPath + "GoodsGrid") as GameObject;
			if (res != null)
			{
				foreach (Item item in items)
				{
					GameObject obj = GameObject.Instantiate(res) as GameObject;
					AddChild(obj);
					GoodsGrid grid = obj.GetComponent<GoodsGrid>();
					grid.SetItem(item, 0, null);
					mGrids.Add(grid);
				}
			}
		}

		DoHideUI();
		DoShowUI(null, null);
		CancelInvoke("DoHideUI");
		Invoke("DoHideUI", mAliveTime);
	}

	private void ClearAllGrids()
	{
		foreach (GoodsGrid grid in mGrids)
		{
			GameObject.Destroy(grid.gameObject);
		}

		mGrids.Clear();
	}

	private void AddChild(GameObject grid)
	{
		RectTransform rc = grid.GetComponent<RectTransform>();
		rc.SetParent(mGoodsRoot.GetComponent<RectTransform>());
		rc.anchoredPosition = new Vector2(0, 0);
		rc.localScale = Vector3.one;
		rc.localEulerAngles = Vector3.zero;
	}
}

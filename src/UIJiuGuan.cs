/*
 * Runs the tavern screen, where heroes are browsed, tried or bought. Each time it is shown,
 * UIJiuGuan rebuilds one JiuGuanItem per hero from DataCache and selects the first one. A click on
 * an item sends OnSelectAction back to the window's GameObject, which moves the selection mark and
 * fills the detail panel. Buying spends diamonds directly or, when the player is short, offers a
 * real-money top-up for the shortfall and then buys. The buy result event refreshes the owned flag
 * on matching items and the details of the selected one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One selectable hero tile; it holds the hero id, whether the player owns that hero and the
/// GameObject that receives its clicks.
/// </summary>
public class JiuGuanItem : MonoBehaviour
{
    public Sprite[] flagSprites;
    public Image mTouch;
    public Image mModel;
	public Image mFlag;
    public GameObject mSelectFlag;

    /// <summary>
    /// Receiver of the OnSelectAction message; when it is null, clicks do nothing.
    /// </summary>
    private GameObject mBelongTo;
    private int mIndex;
    private int mEId;
	private bool mHas;

	//////////////////////////////////////////////////////////////////////////
    private void Awake()
    {
        EventTriggerListener.Get(mTouch.gameObject).onClick = OnTouchClick;
    }

	//////////////////////////////////////////////////////////////////////////
    public void SetItem(int id, int index, GameObject belong)
    {
        mEId = id;
        mIndex = index;
        mBelongTo = belong;

        DataHero  data = DataCache.GetHeroById(id);
        if (data != null)
        {
            mModel.sprite = BattleResMgr.Instance.GetUISprite(data.modelIcon);
            mModel.SetNativeSize();

			mHas = PlayerSelf.Instance.HasTargetPartner(mEId);
			if (mHas)
			{
				// Index 1 marks an owned hero and index 0 one not yet owned, so flagSprites needs
				// at least two entries.
				mFlag.sprite = flagSprites[1];
			}
			else
			{
				mFlag.sprite = flagSprites[0];
			}
			mFlag.SetNativeSize();
        }
    }

    public void SetSelect(bool selected)
    {
        if (mSelectFlag != null)
        {
            mSelectFlag.SetActive(selected);
        }
    }

	public void UpdateItem(int eid)
	{
		// Tiles for other heroes ignore the call, so it can be sent to every tile.
		if (eid != mEId) return;

		DataHero data = DataCache.GetHeroById(eid);
		if (data != null)
		{
			mHas = PlayerSelf.Instance.HasTargetPartner(mEId);
			if (mHas)
			{
				mFlag.sprite = flagSprites[1];
			}
			else
			{
				mFlag.sprite = flagSprites[0];
			}
			mFlag.SetNativeSize();
		}
	}

    //////////////////////////////////////////////////////////////////////////
    public int GetEId()
    {
        return mEId;
    }

	public bool GetHas()
	{
		return mHas;
	}

    //////////////////////////////////////////////////////////////////////////
    private void OnTouchClick(GameObject go)
    {
        if (mBelongTo != null)
        {
            // SendMessage calls OnSelectAction on each component of that object; for tiles built
            // by UIJiuGuan.Display this is the window itself.
            mBelongTo.SendMessage("OnSelectAction", this);
        }
    }
}

public class UIJiuGuan : UIWindow
{
    /// <summary>
    /// Carries the hero id and the diamond shortfall from OnBuyClick through the message box to
    /// BuyHeroRechargeCallback.
    /// </summary>
    public class BuyHeroCbData
    {
        public bool useRMB;
        public int deltaDiamond;
        public int eid;
    }

    public Button mCloseBtn;
    public GameObject mGridRoot;

    public Text mPartnerName;
    public Text mPartnerDes;
    public Text mHpValue;
    public Text mAttackValue;
    public Text mDefValue;
    public Text mCritValue;

    public Button mShiWanBtn;
    public Button mBuyBtn;
	public Text mPrice;
	public Button mDetail;

    //////////////////////////////////////////////////////////////////////////
    private JiuGuanItem mCurSelect;
    private List<JiuGuanItem> mGridItems = new List<JiuGuanItem>();

    public static UIJiuGuan Instance
    {
        get; private set;
    }

    //////////////////////////////////////////////////////////////////////////
    public override void InitWindowOnAwake()
    {
        Instance = this;

        windowId = WindowID.WindowID_JiuGuan;
        windowType = WindowType.Normal;

        EventTriggerListener.Get(mCloseBtn.gameObject).onClick = OnCloseClick;

        EventTriggerListener.Get(mShiWanBtn.gameObject).onClick = OnShiWanClick;
        EventTriggerListener.Get(mBuyBtn.gameObject).onClick = OnBuyClick;
		EventTriggerListener.Get(mDetail.gameObject).onClick = OnDetailClick;
    }

    /// <summary>
    /// The window only reacts to purchase results while it is enabled.
    /// </summary>
    private void OnEnable()
    {
        DelegateEventHandle.OnBuyHeroResult += OnBuyResult;
    }

    private void OnDisable()
    {
        DelegateEventHandle.OnBuyHeroResult -= OnBuyResult;
    }

    public override void OnShow()
    {
        mCurSelect = null;
        // The tiles are rebuilt so the hero list and owned flags follow current data.
        ClearAll();
        Display();

        // auto select one
        OnSelectAction(mGridItems[0]);
    }

    public override void OnHide()
    {

    }

    private void ClearAll()
    {
        foreach (JiuGuanItem item in mGridItems)
        {
            // DestroyImmediate removes the tiles at once, before Display parents new ones under
            // mGridRoot in the same frame.
            GameObject.DestroyImmediate(item.gameObject);
        }

        mGridItems.Clear();
    }

    private void Display()
    {
        GameObject res = Resources.Load(Global.UIPrefabPath + "JiuGuanItem") as GameObject;
        if (res == null)
        {
            return;
        }

        int index = 0;
        Dictionary<int, DataHero> dataHeros = DataCache.GetAllHeros();
        foreach (KeyValuePair<int, DataHero> kvp in dataHeros)
        {
            GameObject obj = GameObject.Instantiate(res);
            JiuGuanItem item = obj.GetComponent<JiuGuanItem>();
            if (item == null)
            {
                item = obj.AddComponent<JiuGuanItem>();
            }

            if (item != null)
            {
				item.SetItem(kvp.Key, index, this.gameObject);
				item.SetSelect(false);

				RectTransform rt = obj.GetComponent<RectTransform>();
				rt.SetParent(mGridRoot.GetComponent<RectTransform>());
				rt.anchoredPosition3D = Vector3.zero;
				rt.localScale = Vector3.one;
				rt.localEulerAngles = Vector3.zero;

				mGridItems.Add(item);
			}

            ++index;
        }
    }

	private void SetDetail(JiuGuanItem item)
	{
		int eid = item.GetEId();
		bool has = item.GetHas();

		DataHero record = DataCache.GetHeroById(eid);
		if (record != null)
		{
			mPartnerName.text = record.HeroName;
			mPartnerDes.text = record.describe;

			// Stats are shown as computed at Global.HeroMaxLevel, not at any level the player has
			// reached.
			int hp = GameCalculate.Instance.GetHeroSelfValue(Global.HeroMaxLevel, record.hpRatio, record.hp);
			mHpValue.text = hp.ToString();

			int atk = GameCalculate.Instance.GetHeroSelfValue(Global.HeroMaxLevel, record.attackRatio, record.attakc);
			mAttackValue.text = atk.ToString();

			int def = GameCalculate.Instance.GetHeroSelfValue(Global.HeroMaxLevel, record.defRatio, record.defense);
			mDefValue.text = def.ToString();

			// Crit is scaled by 100 and printed with two decimals and a percent sign.
			float crit = 100f * GameCalculate.Instance.GetHeroSelfValue(Global.HeroMaxLevel, record.critRatio, record.crit);
			mCritValue.text = crit.ToString("0.00") + "%";

			mPrice.text = record.price.ToString();

			// An owned hero hides the try, buy and price controls and shows the detail button; a
			// hero not yet owned gets the reverse.
			mShiWanBtn.gameObject.SetActive(!has);
			mBuyBtn.gameObject.SetActive(!has);
			mPrice.gameObject.SetActive(!has);
			mDetail.gameObject.SetActive(has);
		}
	}

    //////////////////////////////////////////////////////////////////////////
    public void OnSelectAction(JiuGuanItem item)
    {
        // The mark on the previous tile is cleared before the new tile is marked, so at most one
        // tile shows as selected.
        if (mCurSelect != null)
        {
            mCurSelect.SetSelect(false);
        }

        mCurSelect = item;

        if (mCurSelect != null)
        {
            mCurSelect.SetSelect(true);
        }

        SetDetail(mCurSelect);
    }

    //////////////////////////////////////////////////////////////////////////
    private void OnBuyResult(int eid, bool succ)
    {
        // A failed purchase changes nothing on screen.
        if (succ)
        {
            foreach (JiuGuanItem item in mGridItems)
            {
                if (item.GetEId() == eid)
                {
					item.UpdateItem(eid);
				}
            }

            if (mCurSelect != null && mCurSelect.GetEId() == eid)
            {
                SetDetail(mCurSelect);
            }
        }
    }

	//////////////////////////////////////////////////////////////////////////
	private void OnDetailClick(GameObject go)
	{
		UIRole.RoleEnterData data = new UIRole.RoleEnterData();
		// Opens the role screen on the selected hero; this is reached only for an owned hero,
		// because the button is hidden otherwise.
		data.eid = mCurSelect.GetEId();
		FunctionUtility.OpenUIRole(FunctionType.Role, data);
	}

    private void OnShiWanClick(GameObject go)
    {
        if (mCurSelect == null)
        {
            return;
        }

        // With this flag set, the lobby reopens the tavern instead of the dungeon selector when
        // the trial fight returns.
        GameSystem.Instance.mClient.LastShiWanFromJiuGuan = true;
        PlayerSelf.Instance.SetPartnerForShiWan(mCurSelect.GetEId());
        ToolUtility.ChangeScene(Global.ShiWanFbId, Global.FightScene, Global.LoadingScene);
    }

	private void OnBuyClick(GameObject go)
    {
        if (mCurSelect == null)
        {
            return;
        }

		int eid = mCurSelect.GetEId();
		DataHero hero = DataCache.GetHeroById(eid);
        if(hero != null)
		{
			// With enough diamonds the hero is bought at once, and the result comes back through
			// OnBuyHeroResult.
			if (PlayerSelf.Instance.Diamond >= hero.price)
			{
                GameBrain.Instance.BuyHero(eid);
			}
			else
			{
				string content = string.Empty;
				string tip = string.Empty;

				content = string.Format(Global.HeroBuyTip1, hero.price, hero.HeroName);

				// The shortfall: a price of 300 with 120 diamonds gives 180. The pay code chosen
				// for 180 names the charge item whose contents become the message tip.
				int delta = hero.price - PlayerSelf.Instance.Diamond;
                BuyHeroCbData data = new BuyHeroCbData();
                data.eid = eid;
                data.deltaDiamond = delta;

				PayCode code = PayController.Instance.getPayCodeDiamond(delta);
				DataCharging dc = DataCache.getChargeItemById((int)code);
				if (dc != null)
				{
					tip = dc.contents;
				}
                FunctionUtility.ShowMessageBox(content, tip, BuyHeroRechargeCallback, data);
            }
		}
    }

    private void BuyHeroRechargeCallback(UIMessageBox.CallbackData data)
    {
        // Only the OK result starts a payment; any other result does nothing here.
        if (data.mResult == UIMessageBox.OKString)
        {
            BuyHeroCbData cbData = data.mData as BuyHeroCbData;
            if (cbData == null) return;

            // The pay code is worked out again from the stored shortfall rather than passed over
            // from the prompt.
            PayCode code = PayController.Instance.getPayCodeDiamond(cbData.deltaDiamond);
            PayController.Instance.payRMB(code, (pCode, isSuccess) => 
            {
                if (isSuccess)
                {
                    // On success the charge item's rewardNum is added as diamonds, or 0 if it
                    // doesn't parse, and only then is BuyHero called.
                    DataCharging dc = DataCache.getChargeItemById((int)pCode);
                    if (dc != null)
                    {
                        int num = 0;
                        int.TryParse(dc.rewardNum, out num);

                        GameBrain.Instance.AddDiamonds(num);
                    }

                    GameBrain.Instance.BuyHero(cbData.eid);
                }
            }, false);
        }
    }

    //////////////////////////////////////////////////////////////////////////
    private void OnCloseClick(GameObject go)
    {
        UIWindowManager.Instance.HideUIWindow(WinId);
    }
}

/*
 * Drives one battle consumable slot. SetItem loads the prop's icon, owned count and cooldown
 * length, OnUsed starts the cooldown, and Update counts it down while UpdateCd fills the overlay.
 * A tap does one of three things: it uses the prop through GameBrain, it blocks a second use of a
 * locked prop, or, when none are owned, it pauses time and opens a quick-buy box. That box's
 * ConfirmCallback resumes time and then either buys with diamonds or pays real money first.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffItem : MonoBehaviour {
    public Image mIcon;
    public Image mCdFrame;
    public Text mNumber;
    public Image mTouch;//透明可被点击

    private int mId;
    private int mNum;
    /// <summary>
    /// Counts uses since the last SetItem. Together with a cooldown of 999 or more, it locks the
    /// slot for the battle.
    /// </summary>
    private int mUsedTimes = 0;
    private Item mItem;
    private float mTimeLeft;
    private float mTimeTotal;

    private Animation mBtnClickAni;
    /// <summary>
    /// Carries the purchase choice from OnTouchClick to ConfirmCallback through the message box's
    /// data slot. useRMB and deltaDiamond are set only when diamonds fall short.
    /// </summary>
    public class QuickBuyCBData
    {
        public bool useRMB;
        public int mallId;
        public int number;
        public int deltaDiamond;
    }
    void Awake()
    {
        EventTriggerListener.Get(mTouch.gameObject).onClick = OnTouchClick;
        mBtnClickAni = GetComponent<Animation>();
    }

    public int GetEId()
    {
        return mId;
    }

    public void SetItem(int eid)
    {
        mId = eid;
        DataProps props = DataCache.GetPropsById(eid);
        if (props != null)
        {
            mItem = new Item(props);
            mIcon.sprite = AssetUtility.GetItemIcon(props.icon);
            SyncItemNumber(eid);
            mCdFrame.fillAmount = 0;
            mTimeLeft = 0;
            // mTimeTotal is the prop's full cooldown. The slot starts ready, with no cooldown
            // running and an empty overlay.
            mTimeTotal = props.useCd;
        }

        // The use count is reset even when the prop lookup fails.
        mUsedTimes = 0;
    }

    private void SyncItemNumber(int eid)
    {
        mNum = PlayerSelf.Instance.mBackPack.GetTotalNumById(eid);
        mNumber.text = mNum.ToString();
        Color color = Color.white;
        // An empty stack greys the icon, and any positive count shows it white.
        if (mNum == 0)
        {
            color = Color.gray;
        }
        mIcon.color = color;
        
    }

    public void UpdateItem()
    {
        DataProps props = DataCache.GetPropsById(mId);
        if (props != null)
        {
            SyncItemNumber(mId);
         }
    }

    public void OnUsed()
    {
        // The cooldown restarts at its full length. A prop whose useCd is 999 or more never counts
        // down after use, because Update stops early.
        mTimeLeft = mTimeTotal;
        mUsedTimes++;
    }

    void UpdateCd()
    {
        if (mCdFrame != null)
        {
            // The fill runs from 1 right after use down to 0 when ready. For example, 3 s left of
            // a 10 s cooldown gives 0.3.
            mCdFrame.fillAmount = mTimeLeft / mTimeTotal;
        }
    }

    void OnTouchClick(GameObject go)
    {
        if (PlayerSelf.Instance.FirstUseBuff)
        {
            //玩家战斗中第一次点击buff,触发指引
            GuideManager.Instance.OnButtonClick(go);
        }
        
        if (mBtnClickAni != null)
        {
            mBtnClickAni.Rewind();
            mBtnClickAni.Play();
        }

        // Both conditions must hold, so a long cooldown alone does not block the first use.
        if (mTimeLeft >= 999 && mUsedTimes >= 1)
        {
            //花瓣雨，战斗中限制只能使用一次
            SystemTip.Instance.Display(Global.BuffOnceInBattle, 2f, 120f);
            return;
        }

        // A use needs a loaded item, stock and no running cooldown. With stock but a running
        // cooldown, the tap does nothing further.
        if (mItem != null && mNum > 0 && mTimeLeft <= 0)
        {
            GameBrain.Instance.UseBattleProps(mId);
        }
        else if (mNum == 0)////战斗中没有道具就弹出快速购买提示框
        {
            //mallId联网时仅有4/7/10
            string strContent = string.Empty;
            string strAddInfoContent = string.Empty;
            int mallId = 0;
			
            // Only these three prop ids map to mall entries. Any other id keeps mallId 0 for the
            // lookup below.
            switch (mId)
            {
                case 10006:
                    mallId = 4;
                    break;
                case 10007:
                    mallId = 7;
                    break;
                case 10008:
                    mallId = 10;
                    break;
                default:
                    break;
            }
            DataMall mallProp = DataCache.GetMallItemById(mallId);
            if (mallProp == null)
            {
                Debug.LogError("Not find props in mall with " + mallId);
                return;
            }
            // This is the price of one unit, because quick-buy always buys a number of 1.
            int totalNeed = mallProp.price * 1;

            QuickBuyCBData cbData = new QuickBuyCBData();
            cbData.mallId = mallId;
            cbData.number = 1;

            if (PlayerSelf.Instance.Diamond >= totalNeed)
            {
                //钻石足够
                strContent = string.Format(Global.BuffBuyTip1, totalNeed, mallProp.name);
            }
            else
            {
                //钻石不足，直接可以充值
                cbData.useRMB = true;
                strContent = string.Format(Global.BuffBuyTip1, totalNeed, mallProp.name);
				// Only the shortfall is charged. For example, a price of 30 with 12 diamonds owned
				// gives 18.
				int deltaDiamond = (totalNeed - PlayerSelf.Instance.Diamond);
                cbData.deltaDiamond = deltaDiamond;
                
				////获取钻石
				PayCode payCode = PayController.Instance.getPayCodeDiamond(deltaDiamond);
				DataCharging dataCharging = DataCache.getChargeItemById(((int) payCode));
				if (dataCharging != null)
				{
					strAddInfoContent = dataCharging.contents;
				}
            }

            // Game time stays frozen while the box is open, and ConfirmCallback restores it.
            Time.timeScale = 0;
            FunctionUtility.ShowMessageBox(strContent, strAddInfoContent, ConfirmCallback, cbData);
        }
    }

    public void ConfirmCallback(UIMessageBox.CallbackData data)
    {
        // Time resumes before the result is checked, so cancelling also unpauses.
        Time.timeScale = 1;
        if (data.mResult == UIMessageBox.CancelString)
        {
            return;
        }
        QuickBuyCBData cbData = data.mData as QuickBuyCBData;

        if (cbData != null)
        {
            if (!cbData.useRMB)
            {
                GameBrain.Instance.BuyMallItem(cbData.mallId, cbData.number);
            }
            else
            {
				PayCode payCode = PayController.Instance.getPayCodeDiamond(cbData.deltaDiamond);
				// On payment success, the charge entry's rewardNum is parsed (0 if it is not a
				// number), added as diamonds, and then the item is bought. A failed payment does
				// nothing.
				PayController.Instance.payRMB(payCode, delegate (PayCode pCode, bool isSuccess) {
					if(isSuccess) {
						DataCharging dataCharging = DataCache.getChargeItemById(((int) pCode));
						if (dataCharging != null)
						{
							int diamondNum = 0;
							int.TryParse(dataCharging.rewardNum, out diamondNum);
							GameBrain.Instance.AddDiamonds(diamondNum);
						}
						GameBrain.Instance.BuyMallItem(cbData.mallId, cbData.number);
					}
				}, false);
            }
            // This flag is set as soon as the purchase is confirmed, before any payment result
            // arrives.
            JiFeiDianAbout.BuyBuffInThisBattle = true;
        }
    }

    void Update()
    {
        // A locked once-per-battle prop keeps its cooldown frozen.
        if (mTimeLeft >= 999 && mUsedTimes >= 1)
        {
            return;
        }
        if (mTimeLeft > 0)
        {
            mTimeLeft -= Time.deltaTime;
            if (mTimeLeft <= 0)
            {
                mTimeLeft = 0;
            }

            UpdateCd();
        }
    }
}

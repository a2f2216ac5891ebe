/*
 * Runs the battle-failed panel. It offers a diamond revive, a real-money recharge when diamonds
 * are short, or an exit to the lobby. While enabled, it refreshes on resource updates and hides
 * itself when a revive succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗失败
/// </summary>
public class FightFailed : MonoBehaviour , ReviveHandleNotify.Listener {
    public Button mReviveBtn;// 复活
    public Button mRechargeBtn;//充值
    public Button mExitBtn;//退出
    public Text mNeed;
    public Text mCurHave;

    void Awake()
    {
        EventTriggerListener.Get(mReviveBtn.gameObject).onClick = OnReviveBtnClick;
        EventTriggerListener.Get(mRechargeBtn.gameObject).onClick = OnRechargeClick;
        EventTriggerListener.Get(mExitBtn.gameObject).onClick = OnExitClick;
    }

    /// <summary>
    /// The handlers are attached only while the panel is shown and are removed in OnDisable, so a
    /// hidden panel does not react to events.
    /// </summary>
    void OnEnable()
    {
        DelegateEventHandle.OnResUpdate += OnResUpdate;
        DelegateEventHandle.OnReviveResult += OnReviveResult;
    }

    void OnDisable()
    {
        DelegateEventHandle.OnResUpdate -= OnResUpdate;
        DelegateEventHandle.OnReviveResult -= OnReviveResult;
    }

    public void OnResUpdate()
    {
        Display();
    }

    public void OnReviveResult(bool isSucc)
    {
        if (isSucc)
        {
            // A failed revive leaves the panel open.
            gameObject.SetActive(false);
        }
    }

    public void Display()
    {
        mNeed.text = Global.ReviveGoodsNeed.ToString();
        mCurHave.text = PlayerSelf.Instance.Diamond.ToString();
        // Exactly one of the revive and recharge buttons is visible at a time, decided by whether
        // diamonds meet Global.ReviveGoodsNeed.
        mReviveBtn.gameObject.SetActive(PlayerSelf.Instance.Diamond >= Global.ReviveGoodsNeed);
        mRechargeBtn.gameObject.SetActive(PlayerSelf.Instance.Diamond < Global.ReviveGoodsNeed);
    }

    void OnReviveBtnClick(GameObject go)
    {
        // Diamonds are checked again on the click, because they may have changed since the panel
        // was last displayed.
        if (PlayerSelf.Instance.Diamond >= Global.ReviveGoodsNeed)
        {
            GameBrain.Instance.Revive();
        }
    }

    void OnRechargeClick(GameObject go)
    {
		// Only the shortfall is charged. For example, needing 50 diamonds while holding 20 gives
		// 30.
		int deltaDiamond = (Global.ReviveGoodsNeed - PlayerSelf.Instance.Diamond);

		PayCode payCode = PayController.Instance.getPayCodeDiamond(deltaDiamond);
		// On success, the charge entry's rewardNum is parsed (0 if it is not a number), added as
		// diamonds, and then revive runs. A failed payment does nothing.
		PayController.Instance.payRMB(payCode, delegate (PayCode pCode, bool isSuccess) {
			if(isSuccess) {
				DataCharging dataCharging = DataCache.getChargeItemById(((int) pCode));
				if (dataCharging != null)
				{
					int diamondNum = 0;
					int.TryParse(dataCharging.rewardNum, out diamondNum);
					GameBrain.Instance.AddDiamonds(diamondNum);
				}
				GameBrain.Instance.Revive();
			}
		}, false);
    }

    void OnExitClick(GameObject go)
    {
        ToolUtility.ChangeScene(-1, Global.LobbyScene, Global.LoadingScene);
    }
}

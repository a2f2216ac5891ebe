/*
 * Wraps TalkingData analytics in a persistent singleton. Start asks ObvaVikSDK for a channel id,
 * and the reply calls init, which starts the session, sets the account from the device id plus the
 * channel, and sets startOver. Until startOver is set, rewards are retried every 5 s and focus or
 * destroy events do not touch the session. One orderID field links each charge request to its
 * success report.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TDController : MonoBehaviour
{
	private static TDController _instance;

	public static TDController Instance
	{
		get
		{
			if (_instance == null)
			{
				if (_instance == null)
				{
					Debug.LogError("SFTDController is not initialize");
				}
			}
			return _instance;
		}
	}

	private TDGAAccount account;

	private bool startOver = false;

	/// <summary>
	/// Default channel, used until init replaces it.
	/// </summary>
	private string channelID = "888000";
	private string appID = "YOUR_TALKINGDATA_APP_ID";
	string orderID = string.Empty;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		_instance = this;
	}
	void Start () 
	{
		ObvaVikSDK.Instance.getTDChannelID ();
	}

	public void init (string _channelID) {
		channelID = _channelID;
		TalkingDataGA.OnStart (appID, channelID);
		// Until init runs, account stays null, and updateLevel dereferences it.
		account = TDGAAccount.SetAccount (TalkingDataGA.GetDeviceId () + _channelID);
		startOver = true;
	}

	// 支付请求
	public void payRMBRequest (PayCode payCode , bool is360 = false) {
		string str_payCode = ((int)payCode).ToString ();
		DataCharging item = DataCache.getChargeItemById ( (int)payCode);
		// The id is the pay code name plus the local time; each request overwrites it, so a
		// success reports the most recent request's id.
		orderID = payCode + "__" + System.DateTime.Now.ToString ();

		Dictionary< string , object > m_dict = new Dictionary< string , object >();
		m_dict.Add ("orderId" , orderID );
		m_dict.Add ("payCode" , str_payCode );

		int prive = item.price ;
		string payItem = item.NameCN;
		string platform = "ShotMessage";
		if (is360) {
			platform = "360";
		}
		float rewatrNum = 0.0f;
		if( item.rewardType == 2 )
			rewatrNum = int.Parse( item.rewardNum );
		sendCustomEvent ("请求够买_"+payItem , m_dict);
		// The price is reported divided by 100, e.g. 600 becomes 6.0 in CNY.
		TDGAVirtualCurrency.OnChargeRequest (orderID , payItem , prive/100.0f , "CNY" , rewatrNum , platform );
	}

	// 支付成功
	public void payRMBSuccess ( PayCode payCode ,bool is360 = false) {
		DataCharging item = DataCache.getChargeItemById ( (int)payCode);

		Dictionary< string , object > m_dict = new Dictionary< string , object >();
		m_dict.Add ("orderID" , orderID );
		// Both the key and the value are the pay code number.
		m_dict.Add (""+((int)payCode) , ""+((int)payCode) );
		sendCustomEvent ("购买成功_"+item.NameCN , m_dict);
		TDGAVirtualCurrency.OnChargeSuccess (orderID);
	}

	public void onRewardVirtualCurrency ( double amount , string reason ) {
		if (startOver) {
			TDGAVirtualCurrency.OnReward (amount , reason);
		} else {
			// This keeps retrying every 5 s, with no limit, until init has run.
			StartCoroutine (rewardLater (amount , reason));
		}
	}

	IEnumerator rewardLater ( double amount , string reason ) {
		yield return new WaitForSeconds (5.0f);
		onRewardVirtualCurrency (amount , reason);
	}
	
	public void updateLevel (int level) {
		account.SetLevel (level);
	}

	public void sendCustomEvent (string eventName, Dictionary<string, object> dic = null) {
		if (dic == null) {
			dic = new Dictionary<string, object>();
			// When no dictionary is passed, a single "empty": 0 entry is sent instead.
			dic.Add ("empty" , 0 );
		}
		TalkingDataGA.OnEvent (eventName , dic);
	}
	
	//物品使用
	public void useItem ( string item , int num ){
		TDGAItem.OnUse (item, num);
	}

	//物品购买
	public void purchaseItem ( string item , int num ,float priceVirtualCurrency ){
		TDGAItem.OnPurchase ( item , num , priceVirtualCurrency );
	}

	//关卡进入
	public void missionBegin (string missionID ){
		TDGAMission.OnBegin (missionID);
	}

	//关卡完成
	public void missionSuccess (string missionID ){
		TDGAMission.OnCompleted ( missionID );
	}

	//关卡失败
	public void missionFail ( string missionID , string reason ){
		TDGAMission.OnFailed (missionID , reason);
	}

	// 调用Destroy会触发OnApplicationPause(true) -- > OnApplicationQuit()
	// OnKill触发
	void OnDestroy () {
		if (startOver) {
			TalkingDataGA.OnEnd ();
		}
	}
	
	// 获取焦点
	// Alt + Tab切换触发
	void OnApplicationFocus (bool isFocus) {
		if (startOver) {
			if (isFocus) {
				// Regaining focus starts a new session, and losing focus ends it.
				TalkingDataGA.OnStart (appID, channelID);
			} else {
				TalkingDataGA.OnEnd ();
			}
		}
	}

}

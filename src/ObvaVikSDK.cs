/*
 * A persistent singleton bridges game code and the Android side: requests go out through
 * invokeJava as a function name plus a string argument, and replies come back to private methods
 * named after the request with a "_cb" suffix, which nothing in this class calls. Replies write
 * flags into Global and into this object's own fields. The gift-visibility queries run as a chain,
 * with each callback issuing the next request (Tel, Buff, Equip, Juexing, Diamond), so a single
 * getTelShow call fills all five flags in that order. Pay codes get offsets added on the way out
 * and removed when the result returns, and off Android, login, operator and payment are simulated
 * locally.
 */
using UnityEngine;

public class ObvaVikSDK : MonoBehaviour {
	
	private static ObvaVikSDK _instance;
	
	public static ObvaVikSDK Instance
	{
		get
		{
			// Instance never creates an object; before Awake runs it logs an error and returns
			// null.
			if (_instance == null)
			{
				
				Debug.LogError("ObvaVikSDK is not initialize");
				
			}
			return _instance;
		}
	}

	//常规变量
	[HideInInspector]
	public bool isTelShow = false;
	[HideInInspector]
	public bool isPayTipClear =false;
	[HideInInspector]
	public bool isSoundOn;
	[HideInInspector]
	public MOBILE mobileOp;//运营商

	//内部设置
	bool  isGDGift;  

	void Awake ()
	{
		// Keeps this object, and the payCallback it holds, alive across scene loads.
		DontDestroyOnLoad (gameObject);
		_instance = this;

	}

	public PayCallbackDelegate payCallback ;

	//获取第三方渠道号
	public void getTDChannelID () 
	{
		invokeJava ("getTDChannelID" , string.Empty );
	}
	
	private void getTDChannelID_cb (string result) 
	{
		Debug.Log("getTDChannelID_cb"+result );
		// The channel id reply is what starts analytics, through TDController.init.
		TDController.Instance.init (result);
	}

	// 登陆
	public void login ()
	{
		if (Application.platform==RuntimePlatform.Android) {
			invokeJava ("login" , string.Empty );
		} else {
			// Off Android, login succeeds at once with no reply.
			Global.isLogin = true;
		}
	}

	private void login_cb (string result)
	{
		Debug.Log("login_cb:" + result );
		// Any reply other than exactly "true" counts as false, and the other flag callbacks use
		// the same rule.
		Global.isLogin = result == "true" ? true : false ;
	}


	public void getMobileOperator ()
	{
		if (Application.platform==RuntimePlatform.Android) {
			invokeJava ("getMobileOperator" , string.Empty );
			// These are two separate requests, and their replies arrive through different
			// callbacks.
			invokeJava ("getVersionName" , string.Empty );
		} else {
			mobileOp = MOBILE.CT;
			Global.mobileOp = mobileOp;
		}
	}
	
	private void getVersionName_cb (string version) 
	{
		Global.apkVersionName = version ;
	}
	private void getMobileOperator_cb (string result) 
	{
		Debug.Log("getMobileOperator_cb: " + result );
		switch( result ){
		case "cm":
			mobileOp = MOBILE.CM;
			break;
		case "uni":
			mobileOp = MOBILE.UNI;
			break;
		case "ct":
			mobileOp = MOBILE.CT;
			break;
		default:
			// Any unrecognised operator string is treated as CM.
			mobileOp = MOBILE.CM;
			break;
		}
		// When Global.IsCT is set, it overrides the reply and forces CT.
		if (Global.IsCT) {
			mobileOp = MOBILE.CT;
			Global.mobileOp = MOBILE.CT;
		} else {
			Global.mobileOp = mobileOp;	
		}
	}

	//是否开启电信光头计费点
	public void getTelShow () 
	{
		//	 *该接口当且仅当用于开关电信光头特惠礼包
		invokeJava ("getTelShow" , string.Empty );
	}

	public void getBuffShow () 
	{
		invokeJava ("getBuffShow" , string.Empty );
	}
	
	public void getEquipShow () 
	{
		invokeJava ("getEquipShow" , string.Empty );
	}

	public void getDiamondShow () 
	{
		invokeJava ("getDiamondShow" , string.Empty );
	}

	public void getJuexingShow () 
	{
		invokeJava ("getJuexingShow" , string.Empty );
	}
	
	
	
	private void getTelShow_cb (string result) 
	{
		Debug.Log("getTelShow_cb" + result );
		isTelShow = result == "true" ? true : false ;
		Global.isTELShow = isTelShow;
		getBuffShow ();
	}

	private void getBuffShow_cb (string result) 
	{
		Debug.Log("getBuffShow_cb" + result );
		Global.isBuffGiftShow = result == "true" ? true : false ;
		Debug.Log( "isBUffGiftShow" + Global.isBuffGiftShow );
		getEquipShow ();
	}

	private void getEquipShow_cb (string result) 
	{
		Debug.Log("getEquipShow_cb" + result );
		Global.isTopEquipGiftShow = result == "true" ? true : false ;
		Debug.Log( "isTopEquipGiftShow" + Global.isTopEquipGiftShow );
		getJuexingShow ();
	}
		
	private void getDiamondShow_cb (string result) 
	{
		Debug.Log("getDiamondShow_cb" + result );
		Global.isDiamondGiftShow = result == "true" ? true : false ;
		Debug.Log( "isDiamondGiftShow" + Global.isDiamondGiftShow );
	}

	private void getJuexingShow_cb (string result) 
	{
		Debug.Log("getJuexingShow_cb" + result );
		Global.isJuexingGiftShow = result == "true" ? true : false ;
		Debug.Log( "isJuexingGiftShow" + Global.isJuexingGiftShow );
		getDiamondShow ();
	}





	public void getTipType () 
	{
		invokeJava ("getTipType" , string.Empty );
	}
	private void getTipType_cb (string result) 
	{
		Debug.Log("getTipType_cb"+result );
		// The mapping is inverted here: "0" gives true, and any other reply gives false.
		isPayTipClear = result == "0" ? true : false ;
	}
	
	private void isMusicOn_cb (string result) 
	{
		Debug.Log("isMusicOn_cb"+result );
		isSoundOn = result == "true" ? true : false ;
		if (isSoundOn) {
			Global.BGMSwitch = true;
			Global.AudioSwitch = true;
		}else{
			Global.BGMSwitch = false;
			Global.AudioSwitch = false;
		}
	}
	
	
	public void payRMB ( PayCode _payCode , PayCallbackDelegate callback ,bool is360) {
		SDK.Log ("payRMB:" + _payCode.ToString () );
		int count = (int)_payCode;
		
		DataCharging item = DataCache.getChargeItemById (count);
		// For example, ChargingID 5 with an operator other than CM and is360 set is sent as 5 +
		// 100 + 200 = 305.
		int code = item.ChargingID;
		if ( Instance.mobileOp != MOBILE.CM ) {
			code += 100;
		}
		if (is360) {
			code += 200;
		}
		
		// Only the most recent request's callback is kept, and paySuccess and payFailed report
		// through it.
		payCallback = callback;
		
		if (Application.platform == RuntimePlatform.Android) {
			invokeJava ("pay" , code.ToString ());
		} else {
			//-----------模拟支付开始------------
			if ( Instance.mobileOp != MOBILE.CM ) {
				// The simulation removes both offsets, so the callback receives ChargingID cast to
				// PayCode rather than _payCode itself.
				code -= 100;
			}
			if (is360) {
				code -= 200;
			}
			payCallback ((PayCode)code , true);
			//-------------模拟支付结束----------
		}
	}

	public void exitGame () {
		invokeJava ("exitGame" , string.Empty );
	}
	
	//支付成功
	public void paySuccess(string sPayCode) {
		// int.Parse throws on a non-numeric reply. The offsets are undone by subtracting 100 when
		// the operator is not CM, then subtracting 200 only if the remainder exceeds 300.
		int paycode = int.Parse (sPayCode);
		if ( Instance.mobileOp != MOBILE.CM ) {
			paycode -= 100;
		}
		if (paycode > 300) {
			paycode -= 200 ; 
		}
		PayCode payCode = (PayCode)paycode;
		payCallback (payCode , true);
	}
	//支付失败
	public void payFailed( string sPayCode){
		int paycode = int.Parse (sPayCode);
		// On failure, only the operator offset is removed.
		if ( Instance.mobileOp != MOBILE.CM ) {
			paycode -= 100;
		}
		PayCode payCode = (PayCode)paycode;
		payCallback (payCode , false);
	}
	
	
	
	
	
	void invokeJava (string funcName, string parameter) {
		// Each call builds a new AndroidJavaClass and calls its static invokeJava with the name
		// and argument.
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.Single.Fight.UnityPlayerNativeActivity");
		unityPlayer.CallStatic("invokeJava",funcName , parameter);
	}
	
	public string getInternalPath () {
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		// Reads the current activity from UnityPlayer and calls its getInternalPath method.
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		return activity.Call<string> ("getInternalPath");
	}
	
	public string getExternalPath () {
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		return activity.Call<string> ("getExternalPath");
	}
	
	void Start () {
	}
	
	void Update () {
		
		// Unity reports the Android back key as Escape, so pressing back asks the native side to
		// exit.
		if ( Input.GetKeyDown (KeyCode.Escape) ) {
			exitGame ();
		}
	}
}

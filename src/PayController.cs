/*
 * A lazily created plain singleton that picks a pay package for a shortfall and starts a payment.
 * It wraps the caller's callback so that analytics records both the request and any success.
 */
using DG.Tweening;


public class PayController {
	private static PayController _instance;

	public static PayController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PayController();

			}
			return _instance;
		}
	}


	public PayCode getPayCodeGold(int  shortGold ){
		PayCode code = PayCode.Gold40w;
		// For example, a shortfall of 60000 gives Gold9w, zero or negative gives Gold2w, and
		// anything above 400000 falls through to the Gold40w default.
		if (shortGold <= 20000) {
			code =  PayCode.Gold2w;
		}else if (shortGold > 20000 && shortGold <= 50000) {
			code =  PayCode.Gold4w;
		}else if (shortGold > 50000 && shortGold <= 110000) {
			code =  PayCode.Gold9w;
		}else if (shortGold > 110000 && shortGold <= 180000) {
			code =  PayCode.Gold15w;
		}else if (shortGold > 180000 && shortGold <= 400000) {
			code =  PayCode.Gold40w;
		}
		return code;
	}

	public PayCode getPayCodeDiamond(int  shortDiamond ){
		PayCode code = PayCode.Diamond450;
		if ( shortDiamond <= 20) {
			code = PayCode.Diamond20;
		}else if (shortDiamond > 20 && shortDiamond <= 45) {
			code = PayCode.Diamond45;
		}else if (shortDiamond > 45 && shortDiamond <= 96) {
			code = PayCode.Diamond96;
		}else if (shortDiamond > 96 && shortDiamond <= 160) {
			code = PayCode.Diamond160;
		}else if (shortDiamond > 160 && shortDiamond <= 350) {
			// A shortfall from 161 to 350 maps to Diamond450, and so does anything above 350,
			// through the default.
			code = PayCode.Diamond450;
		}
		return code;
	}
	public void payRMB(PayCode payCode , PayCallbackDelegate _callback ,bool is360 = false) {
		PayCallbackDelegate payCallback1;
		if (_callback == null) {
			// With no callback given, payCallback is used instead; it records the success and
			// calls getRewardWithPaycode.
			payCallback1 = new PayCallbackDelegate(payCallback);
		}else{
			payCallback1 = (PayCode code, bool isSuccess) => {
				_callback( code , isSuccess );
				//统计
				if (isSuccess) {
					TDController.Instance.payRMBSuccess(code ,is360);
				}
			};
		}
		// The request is logged before paying because payRMBRequest sets the orderID that
		// payRMBSuccess later reports.
		TDController.Instance.payRMBRequest (payCode , is360);
		ObvaVikSDK.Instance.payRMB (payCode , payCallback1 , is360);
	}

	public void payCallback (PayCode payCode  ,bool isSuccess){
		if (isSuccess == true) {
			TDController.Instance.payRMBSuccess(payCode );
			getRewardWithPaycode(  payCode );
		}
	}

	public void getRewardWithPaycode( PayCode payCode ){
		DataCharging item = DataCache.getChargeItemById ( (int)payCode);

		switch( item.rewardType ){
		case 1 :
			{
				break;
			}
		case 2 :
			{
				break;
			}
		case 3 :
			{
				break;
			}
		case 4 :
			{
				break;
			}
		}
	}
}

/*
 * A popup that flashes what was gained. After Init registers it with GainFlyNotify and hides it,
 * each notice fills in the items, shows gold or diamond only when the amount is above zero, and
 * hides again after mAliveTime seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGainFly : UIGainPopDlg, GainFlyNotify.Listener
{
	public float mAliveTime = 2f;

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
		SetGains(items, gold, diamond);
		mGold.gameObject.SetActive(gold > 0);
		mDiamond.gameObject.SetActive(diamond > 0);

		DoHideUI();
		DoShowUI(null, null);
		// Cancelling any hide left pending by an earlier notice means only this one fires,
		// mAliveTime seconds from now.
		CancelInvoke("DoHideUI");
		Invoke("DoHideUI", mAliveTime);
	}
}

/*
 * Hides a warning object on Awake and shows or hides it through StartDangerousTip, which also sets
 * mStart; Update returns early until then and does nothing either way.
 */
using UnityEngine;

public class DangerousTip : MonoBehaviour {
	public GameObject mDangerousObj;

	private bool mStart;

	void Awake()
	{
		if(mDangerousObj != null)
		{
			mDangerousObj.SetActive (false);
		}
		mStart = false;
	}

	public void StartDangerousTip(bool enable)
	{
		if(mDangerousObj != null)
		{
			mDangerousObj.SetActive (enable);
		}
		mStart = true;
	}

	void Update()
	{
		if(mStart == false)
		{
			return;
		}
	}
}

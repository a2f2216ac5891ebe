/*
 * Plays the level-up effect for the partner the player controls. It clones the mLevelUpEffect
 * prefab under this object's RectTransform and attaches an ObjKiller with a five-second alive
 * time.
 */
using UnityEngine;
using DG.Tweening;

public class BattleUIEffect : MonoBehaviour {
    public GameObject mLevelUpEffect;

	// Use this for initialization
	void Start ()
	{

	}


	void OnEnable()
	{

	}

	void OnDisable()
	{
	
	}

	/// <summary>
	/// 升级的特效
	/// </summary>
	/// <param name="pInfo">P info.</param>
	public void LevelUpEffect(PartnerInfo pInfo)
	{
		// The effect is spawned only when a partner is given, its EditId matches the player's
		// controlled id, and a prefab is assigned.
		if (pInfo != null && pInfo.EditId == PlayerSelf.Instance.CtrlEId
			&& mLevelUpEffect != null) {
			GameObject go = GameObject.Instantiate (mLevelUpEffect);
			RectTransform rt = go.GetComponent<RectTransform> ();
			rt.SetParent (this.GetComponent<RectTransform> ());
			// The clone's position, scale and rotation are reset so that it sits centred and
			// unscaled on this panel.
			rt.anchoredPosition3D = Vector3.zero;
			rt.localScale = Vector3.one;
			rt.localEulerAngles = Vector3.zero;
			ObjKiller killer = go.AddComponent<ObjKiller> ();
			killer.mAliveTime = 5.0f;
		}
	}

    // Update is called once per frame
    void Update ()
    {

    }
}

/*
 * Holds the lobby's sub-panels, most of which UILobby.OnSceneComplete initialises through their
 * Init methods: the dungeon entry, the bottom function bar, the top activity bar, the gold and
 * diamond display, a skill-up effect spawner and the flash marker used on top entries. Each panel
 * binds its buttons through EventTriggerListener in Awake or Start and opens other windows through
 * FunctionUtility, in some cases after telling GuideManager about the click. The top bar and
 * resource display read PlayerSelf, the latter refreshing on each OnResUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dungeon entry button; it tells the guide about the click before opening dungeon selection.
/// </summary>
public class FubenEnter : MonoBehaviour
{
	public Button mNormalFb;

	//////////////////////////////////////////////////////////////////////////
	void Awake()
	{
		EventTriggerListener.Get(mNormalFb.gameObject).onClick = OnNormalFbClick;
	}

	//////////////////////////////////////////////////////////////////////////
	public void Init()
	{

	}
	//////////////////////////////////////////////////////////////////////////
	private void OnNormalFbClick(GameObject go)
	{
		GuideManager.Instance.OnButtonClick(go);
		FunctionUtility.OpenUIFubenSelect();
	}
}
/// <summary>
/// Tags a bottom-bar entry with the FunctionType that decides whether the entry is shown.
/// </summary>
public class FuncEnter : MonoBehaviour
{
	public FunctionType mFunctionType;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}

public class FunctionBottom : MonoBehaviour
{
	/// <summary>
	/// Slot positions for the bottom bar; open entries are packed into them in order.
	/// </summary>
	public GameObject[] locations;
	public GameObject[] enters;

	public Button mRoleBtn;
	public Button mStrengthBtn;
	public Button mSkillBtn;
	public Button mJinJieBtn;
	public Button mChoujiangBtn;
	public Button mBagBtn;
    public Button mJiuGuanBtn;

	// Use this for initialization
	void Start()
	{
		EventTriggerListener.Get(mRoleBtn.gameObject).onClick = OnRoleClick;
		EventTriggerListener.Get(mStrengthBtn.gameObject).onClick = OnStrengthenClick;
		EventTriggerListener.Get(mSkillBtn.gameObject).onClick = OnSkillClick;
		EventTriggerListener.Get(mJinJieBtn.gameObject).onClick = OnJinJieClick;
		EventTriggerListener.Get(mChoujiangBtn.gameObject).onClick = OnChouJiangClick;
		EventTriggerListener.Get(mBagBtn.gameObject).onClick = OnBagClick;
        EventTriggerListener.Get(mJiuGuanBtn.gameObject).onClick = OnJiuGuanClick;
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Init()
	{
		UpdateDisplay();
	}

	/// <summary>
	/// Open entries take consecutive slots and closed ones are hidden without using a slot: with
	/// entries A, B, C and B closed, A goes to locations[0] and C to locations[1]. Entries without
	/// FuncEnter keep their state and position.
	/// </summary>
	private void UpdateDisplay()
	{
		int index = 0;
		foreach (GameObject go in enters)
		{
			// index only grows for open entries, so this fires when more entries are open than
			// there are slots; it logs and leaves the remaining entries unchanged.
			if (index >= locations.Length || index >= enters.Length)
			{
				Debug.LogError("index out of range");
				return;
			}

			FuncEnter ent = go.GetComponent<FuncEnter>();
			if(ent != null)
			{
				if (FunctionManager.Instance.CheckFunctionOpen(ent.mFunctionType))
				{
					go.SetActive(true);

					Vector2 pos = locations[index].GetComponent<RectTransform>().anchoredPosition;
					go.GetComponent<RectTransform>().anchoredPosition = pos;

					++index;
				}
				else
				{
					go.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Opens the role screen with no entry data, unlike the tavern detail button, which passes a
	/// hero id.
	/// </summary>
	private void OnRoleClick(GameObject go)
	{
		FunctionUtility.OpenUIRole(FunctionType.Role, null);
	}
	private void OnStrengthenClick(GameObject go)
	{
		GuideManager.Instance.OnButtonClick(go);
		FunctionUtility.OpenUIStrengthen();
	}
	private void OnSkillClick(GameObject go)
	{
		FunctionUtility.OpenUISkill();
	}
	private void OnJinJieClick(GameObject go)
	{
		FunctionUtility.OpenUIJinJie();
	}
	private void OnChouJiangClick(GameObject go)
	{

	}
	private void OnBagClick(GameObject go)
	{
		GuideManager.Instance.OnButtonClick(go);
		FunctionUtility.OpenUIBag();
	}

    private void OnJiuGuanClick(GameObject go)
    {
        GuideManager.Instance.OnButtonClick(go);
        FunctionUtility.OpenUIJiuGuan();
    }
}

public class FunctionTop : MonoBehaviour
{
	public Button mActivityBtn;
	public TopFuncEnter mActivityEnter;
	public Button mMallBtn;
	public Button mRechargeBtn;

	public Button m7MarkBtn;
	public TopFuncEnter m7MarkEnter;
	public Button mXianshiBtn;
	public TopFuncEnter mXianshiEnter;

	// Use this for initialization
	void Awake()
	{
		EventTriggerListener.Get(mActivityBtn.gameObject).onClick = OnActivityClick;
		EventTriggerListener.Get(mMallBtn.gameObject).onClick = OnMallClick;
		EventTriggerListener.Get(mRechargeBtn.gameObject).onClick = OnRechargeClick;

		EventTriggerListener.Get(m7MarkBtn.gameObject).onClick = On7MarkClick;
		EventTriggerListener.Get(mXianshiBtn.gameObject).onClick = OnXianshiClick;
	}

	public void Init()
	{
		CheckActivityVisible();
		CheckXianshiVisible();
		Check7DMarkFlash();
	}

	public void CheckActivityVisible()
	{
		// The activity entry hides once all three activities are flagged in PlayerSelf, the same
		// test that UILobby.TryShowRechargeActivityAuto uses.
		if (PlayerSelf.Instance.mRActivityJueXing && PlayerSelf.Instance.mRActivityBuffGift && PlayerSelf.Instance.mRActivityEquipGift)
		{
			mActivityEnter.gameObject.SetActive(false);
		}
		else
		{
			mActivityEnter.gameObject.SetActive(true);
		}
	}

	public void CheckXianshiVisible()
	{
		// Once the ResGift activity is flagged the entry stays hidden; until then
		// Global.isDiamondGiftShow decides.
		if (PlayerSelf.Instance.mRActivityResGift)
		{
			mXianshiEnter.gameObject.SetActive(false);
		}
		else
		{
			mXianshiEnter.gameObject.SetActive(Global.isDiamondGiftShow);
		}
	}

	public void Check7DMarkFlash()
	{
		// Flashes until PlayerSelf.TodayHasGain is set.
		m7MarkEnter.SetFlashVisible(!PlayerSelf.Instance.TodayHasGain);
	}

	private void OnActivityClick(GameObject go)
	{
		FunctionUtility.OpenUIActivity(null, null);
	}
	private void OnMallClick(GameObject go)
	{
		FunctionUtility.OpenUIMall();
	}
	private void OnRechargeClick(GameObject go)
	{
		FunctionUtility.OpenUIRecharge();
	}
	private void On7MarkClick(GameObject go)
	{
		FunctionUtility.OpenUI7DayMark();
	}
	private void OnXianshiClick(GameObject go)
	{
		FunctionUtility.OpenUIXianshi();
	}
}

/// <summary>
/// Plays a sound and spawns mSkillUpEffect under this panel whenever OnSkillUp fires while the
/// panel is enabled.
/// </summary>
public class LobbyUIEffect : MonoBehaviour
{
	public GameObject mSkillUpEffect;

	// Use this for initialization
	void Start()
	{

	}

	private void OnEnable()
	{
		DelegateEventHandle.OnSkillUp += SkillUpEffect;
	}

	private void OnDisable()
	{
		DelegateEventHandle.OnSkillUp -= SkillUpEffect;
	}

	private void SkillUpEffect(SkillChain sc)
	{
		if (mSkillUpEffect == null)
		{
			return;
		}

		AudioManager.Instance.PlayEffectAudio(Global.SkillUpAudio);
		GameObject obj = GameObject.Instantiate(mSkillUpEffect);
		RectTransform rc = obj.GetComponent<RectTransform>();
		// The effect is placed at the parent's origin with unit scale and no rotation, and gets an
		// ObjKiller with a 5 second lifetime.
		rc.SetParent(gameObject.GetComponent<RectTransform>());
		rc.anchoredPosition3D = Vector3.zero;
		rc.localScale = Vector3.one;
		rc.localEulerAngles = Vector3.zero;

		ObjKiller killer = obj.AddComponent<ObjKiller>();
		killer.mAliveTime = 5f;
	}

	// Update is called once per frame
	void Update()
	{

	}
}
/// <summary>
/// Shows the player's gold and diamonds, read from PlayerSelf on Init and again on each OnResUpdate
/// while enabled.
/// </summary>
public class ResShow : MonoBehaviour
{
	public Button mGoldAdd;
	public Button mJewelAdd;
	public Text mGoldValue;
	public Text mJewelValue;

	//////////////////////////////////////////////////////////////////////////
	void Awake()
	{
		EventTriggerListener.Get(mGoldAdd.gameObject).onClick = OnGoldAddClick;
		EventTriggerListener.Get(mJewelAdd.gameObject).onClick = OnJewelAddClick;
	}

	void OnEnable()
	{
		DelegateEventHandle.OnResUpdate += OnResUpdate;
    }

	void OnDisable()
	{
		DelegateEventHandle.OnResUpdate -= OnResUpdate;
	}

	//////////////////////////////////////////////////////////////////////////
	public void Init()
	{
		mGoldValue.text = PlayerSelf.Instance.Gold.ToString();
		mJewelValue.text = PlayerSelf.Instance.Diamond.ToString();
	}

	//////////////////////////////////////////////////////////////////////////
	public void OnResUpdate()
	{
		mGoldValue.text = PlayerSelf.Instance.Gold.ToString();
		mJewelValue.text = PlayerSelf.Instance.Diamond.ToString();
	}

	//////////////////////////////////////////////////////////////////////////
	private void OnGoldAddClick(GameObject go)
	{
		AudioManager.Instance.PlayEffectAudio(Global.BtnAudio);
		FunctionUtility.OpenUIRecharge();
	}
	/// <summary>
	/// Both add buttons play the button sound and open the recharge window.
	/// </summary>
	private void OnJewelAddClick(GameObject go)
	{
		AudioManager.Instance.PlayEffectAudio(Global.BtnAudio);
		FunctionUtility.OpenUIRecharge();
	}

	private void Update()
	{
		
	}
}
public class TopFuncEnter : MonoBehaviour
{
	public GameObject mButton;
	public GameObject mFlash;

	/// <summary>
	/// FunctionTop calls this for the 7Mark entry's flash.
	/// </summary>
	public void SetFlashVisible(bool isFlash)
	{
		mFlash.gameObject.SetActive(isFlash);
	}
}

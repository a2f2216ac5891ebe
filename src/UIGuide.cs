/*
 * During the tutorial, blocks the screen around one target and leaves a clickable hole over it,
 * puts a finger marker at its centre and shortly after shows a skip button. OnShow must run first:
 * it sizes a virtual screen from the root CanvasScaler. SetMask then turns the target into a rect
 * in that space with a top-left origin, sizes four border blocks around it and places the finger.
 * The full-screen block catches raycasts until a mask is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGuide : UIWindow
{
	public Image mBlock;
	public Image mBlockTop;
	public Image mBlockBottom;
	public Image mBlockLeft;
	public Image mBlockRight;

	public GameObject mClickFiger;

	public Button mJumpBtn;

	private float mScreenWidth;
	private float mScreenHeight;
	private Canvas mCanvas;

	private CanvasGroup mBlockCG;

	/// <summary>
	/// Seconds between a SetMask call and the skip button appearing; at 60 frames per second a
	/// single frame already exceeds it.
	/// </summary>
	private const float JumpDelayTime = 0.01f;
	private float mEllapsed;
	private bool mStart;

	//////////////////////////////////////////////////////////////////////////
	public static UIGuide Instance
	{
		get; private set;
	}

	//////////////////////////////////////////////////////////////////////////
	public override void InitWindowOnAwake()
	{
		Instance = this;

		windowId = WindowID.WindowID_Guide;
		windowType = WindowType.Popup;

		mBlockCG = mBlock.GetComponent<CanvasGroup>();

		EventTriggerListener.Get(mJumpBtn.gameObject).onClick = OnJumpClick;
	}

	private void OnJumpClick(GameObject go)
	{
		mJumpBtn.gameObject.SetActive(false);
		GuideManager.Instance.PassCurrentGuide();
	}

	public override void OnShow()
	{
		mCanvas = UIWindowManager.Instance.UIRoot.GetComponent<Canvas>();

		CanvasScaler scaler = UIWindowManager.Instance.UIRoot.GetComponent<CanvasScaler>();
		if (scaler != null)
		{
			mScreenWidth = scaler.referenceResolution.x;
			mScreenHeight = scaler.referenceResolution.y;

			// The width is rebuilt from the reference height and the real aspect ratio, so the
			// virtual space matches the screen shape: a 720-high reference on a 2340x1080 screen
			// gives 720*2340/1080 = 1560 wide.
			mScreenWidth = mScreenHeight * Screen.width / Screen.height;
		}
		else
		{
			// Without a scaler the virtual size is unknown, so the guide hides itself and the
			// block state is left as it was.
			UIWindowManager.Instance.HideUIWindow(WinId);
			return;
		}

		SetBlockEnable(true);
		mClickFiger.SetActive(false);

		mJumpBtn.gameObject.SetActive(false);
	}

	public override void OnHide()
	{

	}

	public void SetMask(GameObject go)
	{
		RectTransform rt = go.GetComponent<RectTransform>();
		if (rt != null)
		{
			Vector3 worldPt = mCanvas.worldCamera.WorldToScreenPoint(go.transform.position);
			worldPt = new Vector3(worldPt.x / Screen.width * mScreenWidth, worldPt.y / Screen.height * mScreenHeight, worldPt.z);

			Vector2 size = rt.sizeDelta;

			Vector2 pivot = rt.pivot;
			float leftPivotDelta = pivot.x * size.x;
			float topPivotDelta = (1f - pivot.y) * size.y;

			// Screen pixels are mapped into the virtual space, then the pivot offset is removed
			// and y is flipped to a top-left origin. For a 200x100 target with pivot (0.5,0.5) at
			// virtual point (640,360) on 1280x720, x = 640-100 = 540 and y = 720-360-50 = 310.
			float x = worldPt.x - leftPivotDelta;
			float y = mScreenHeight - worldPt.y - topPivotDelta;
			Rect targetRect = new Rect(new Vector2(x, y), size);
			AdjustRect(targetRect);
			SetBlockEnable(false);

			// 手势动画
			SetClickFinger(targetRect);
		}

		// 跳过按钮动画
		mEllapsed = 0f;
		// This runs even when go has no RectTransform, so the skip button still appears although
		// no hole was made.
		mStart = true;
	}

	public void SetMask(Rect rect)
	{
		AdjustRect(rect);
		SetBlockEnable(false);

		SetClickFinger(rect);

		// 跳过按钮动画
		mEllapsed = 0f;
		mStart = true;
	}

	//////////////////////////////////////////////////////////////////////////
	private void SetClickFinger(Rect rect)
	{
		mClickFiger.SetActive(true);

		float centerX = rect.x + rect.width / 2f;
		// rect.y counts from the top, so yMax is turned back into a bottom-origin centre, and the
		// result is then taken relative to the screen centre: the rect 540,310,200,100 on 1280x720
		// gives centre (640,360) and local position (0,0).
		float centerY = mScreenHeight - rect.yMax + rect.height / 2f;

		float localX = centerX - mScreenWidth / 2f;
		float localY = centerY - mScreenHeight / 2f;

		mClickFiger.transform.localPosition = new Vector3(localX, localY, 0f);
	}

	private void SetBlockEnable(bool enable)
	{
		if (mBlockCG != null)
		{
			mBlockCG.blocksRaycasts = enable;
		}
	}

	private void AdjustRect(Rect targetRect)
	{
		// These are the margins between the hole and each screen edge; the example rect gives left
		// 540, right 540, top 310 and bottom 310.
		float left = targetRect.x;
		float right = mScreenWidth - targetRect.xMax;
		float top = targetRect.y;
		float bottom = mScreenHeight - targetRect.yMax;

		RectTransform topRT = mBlockTop.GetComponent<RectTransform>();
		topRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, top);

		RectTransform bottomRT = mBlockBottom.GetComponent<RectTransform>();
		bottomRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, bottom);

		RectTransform leftRT = mBlockLeft.GetComponent<RectTransform>();
		// The side blocks span only the hole's height, 720-310-310 = 100 here, and get y = bottom
		// + 50 = 360 so they sit level with the hole.
		float middleHeight = mScreenHeight - top - bottom;
		leftRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, left);
		leftRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, middleHeight);
		leftRT.anchoredPosition = new Vector2(0f, bottom + middleHeight / 2f);

		RectTransform rightRT = mBlockRight.GetComponent<RectTransform>();
		rightRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, right);
		rightRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, middleHeight);
		rightRT.anchoredPosition = new Vector2(0f, bottom + middleHeight / 2f);
	}

	//////////////////////////////////////////////////////////////////////////
	void Update()
	{
		if (!mStart) return;

		mEllapsed += Time.deltaTime;
		if (mEllapsed >= JumpDelayTime)
		{
			mJumpBtn.gameObject.SetActive(true);
			mEllapsed = 0f;
			mStart = false;
		}
	}
}

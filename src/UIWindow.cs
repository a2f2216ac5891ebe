/*
 * Base class for UI windows handled by UIWindowManager; subclasses set windowId and windowType in
 * InitWindowOnAwake, which Awake calls. DoShowUI and DoHideUI check isShown, so repeated calls
 * only replace the stored callback and data, and OnShow or OnHide run once per change of state.
 * Showing activates the GameObject and restarts its Animation if it has one, while hiding
 * deactivates it at once.
 */
using UnityEngine;
using System.Collections;

public class UIWindow : MonoBehaviour
{
    protected WindowID windowId;

    protected WindowType windowType;

    private UIWindowManager.Callback mCallback;

    /// <summary>
    /// 是否显示
    /// </summary>
    public bool isShown{private set; get;}

	/// <summary>
	/// Window Id
	/// </summary>
	public WindowID WinId
	{
		get { return windowId; }
	}

	/// <summary>
	/// Window Type
	/// </summary>
	public WindowType WinType
	{
		get { return windowType; }
	}

	public virtual void InitWindowOnAwake()
    {
    }

    public virtual void Awake()
    {
        InitWindowOnAwake();
    }

    public virtual void Update()
    {

    }

    protected object mShowData;

    /// <summary>
    /// 窗口开始显示
    /// </summary>
    /// <param name="callback"></param>
    public void DoShowUI(UIWindowManager.Callback callback, object data)
    {
        mCallback = callback;

        mShowData = data;

        if(!isShown)
        {
            isShown = true;

            DoShowAnimation();

            OnShow();
        }
    }

    /// <summary>
    /// 窗口显示动画. beginning
    /// </summary>
    public virtual void DoShowAnimation()
    {
        // Any coroutine still running on this window is stopped before the window is reactivated.
        StopAllCoroutines();

        gameObject.SetActive(true);

        Animation ani = GetComponent<Animation>();

        if (ani != null && ani.enabled)
        {
            // Rewind returns the clip to its start, so each show plays the whole animation rather
            // than resuming it.
            ani.Rewind();

            ani.Play();
        }
    }

    /// <summary>
    /// 窗口已经显示
    /// </summary>
    public virtual void OnShow()
    { 
    }

    /// <summary>
    /// 窗口开始隐藏
    /// </summary>
    public void DoHideUI()
    {
        if (isShown)
        {
            isShown = false;

            // OnHide runs while the object is still active, before SetActive(false) turns it off.
            OnHide();

            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 窗口已经隐藏
    /// </summary>
    public virtual void OnHide()
    {
    }

    IEnumerator RealHide()
    {
        yield return new WaitForEndOfFrame();

        gameObject.SetActive(false);
    }
}

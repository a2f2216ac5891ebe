/*
 * Turns two on-screen arrow images, and the A and D keys, into a horizontal joystick signal and a
 * double-tap signal sent through NotificationDelegCenter. Pointer enter and exit (or key down and
 * up) set a per-side flag in mKeys. While a side is held, Update sends a JoystickMove event every
 * frame: -1 for left or +1 for right. When both sides are released, a single 0 move is sent.
 * Pointer down and key down go to DoubleClickSet, which shares mLastPress and mClickEllapsed with
 * Update; Update expires a pending first tap once the double-tap window has passed.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class DirectionKey : MonoBehaviour {

    /// <summary>
    /// Window in seconds for a second press on the same side to count as a double tap; Update
    /// clears the pending press once mClickEllapsed reaches it.
    /// </summary>
    private const float DoubleClickTime = 0.4f;

    public Image mLeftKey;
    public Image mRightKey;

    /// <summary>
    /// Side of the pending first press: 0 means none, 1 means left and 2 means right.
    /// </summary>
    private int mLastPress = 0;//0,1,2
    private float mClickEllapsed;

    /// <summary>
    /// Held flags, with index 0 for left and index 1 for right; a value of 1 means that side is
    /// held.
    /// </summary>
    private int[] mKeys = new int[] { 0, 0 };

    /// <summary>
    /// mLeftKey and mRightKey must be assigned before Awake. Entering an image marks its side held
    /// and leaving releases it, so the hold state never depends on a down event.
    /// </summary>
    void Awake()
    {
        EventTriggerListener.Get(mLeftKey.gameObject).onEnter = new EventTriggerListener.VoidDelegate(this.OnPointEnterLeft);
        EventTriggerListener.Get(mLeftKey.gameObject).onExit = new EventTriggerListener.VoidDelegate(this.OnPointExitLeft);
        EventTriggerListener.Get(mRightKey.gameObject).onEnter = new EventTriggerListener.VoidDelegate(this.OnPointEnterRight);
        EventTriggerListener.Get(mRightKey.gameObject).onExit = new EventTriggerListener.VoidDelegate(this.OnPointExitRight);

        EventTriggerListener.Get(mLeftKey.gameObject).onDown = new EventTriggerListener.VoidDelegate(this.OnPointDownLeft);
        EventTriggerListener.Get(mRightKey.gameObject).onDown = new EventTriggerListener.VoidDelegate(this.OnPointDownRight);
    }

    /// <summary>
    /// During the first fight, a move of exactly -1 or +1 is also reported to GuideManager as a
    /// click on that key; a 0 stop is not. The x value travels as axisZ and y as axisY.
    /// </summary>
    private void DispatchPosition(float x, float y)
    {
        if(PlayerSelf.Instance.FirstFight)
        {
            if(x==-1)
            {
                GuideManager.Instance.OnButtonClick(mLeftKey.gameObject);
            }
            else if(x==1)
            {
                GuideManager.Instance.OnButtonClick(mRightKey.gameObject);
            }
        }
        JoystickEventData data = new JoystickEventData();
        data.axisZ = x;
        data.axisY = y;
        NotificationDelegCenter.getInstance().dispatchEvent(Global.JoystickMove, data);
    }

    /// <summary>
    /// Uses the same axis mapping as DispatchPosition, with an empty tName, and is sent as
    /// Global.DoubleClick.
    /// </summary>
    private void DispatchDoubleClick(float x, float y)
    {
        DoubleClickData data = new DoubleClickData();
        data.tName = string.Empty;
        data.axisZ = x;
        data.axisY = y;
        NotificationDelegCenter.getInstance().dispatchEvent(Global.DoubleClick, data);
    }

    void Update ()
    {
        #region MyRegion 电脑输入
        // At most one branch of this else-if chain runs per frame, so if A and D change state in
        // the same frame, only the A event is handled.
        if (UnityEngine.Input.GetKeyDown(KeyCode.A))//left
        {
            OnPointEnterLeft(null);
            // When this press completes a double tap, the return skips both the expiry check and
            // the move dispatch for this frame.
            if (DoubleClickSet(false))
            {
                return;
            }
        }
        else if (UnityEngine.Input.GetKeyUp(KeyCode.A))
        {
            OnPointExitLeft(null);
        }
        else if (UnityEngine.Input.GetKeyDown(KeyCode.D))
        {
            OnPointEnterRight(null);
            if (DoubleClickSet(true))
            {
                return;
            }
        }
        else if (UnityEngine.Input.GetKeyUp(KeyCode.D))
        {
            OnPointExitRight(null);
        }
        #endregion

        // Example: left is tapped, then 0.4 s of deltaTime accumulates with no other press, so
        // mLastPress falls back to 0 and the next left press starts a new pair.
        if (this.mLastPress > 0)
        {
            this.mClickEllapsed += Time.deltaTime;
            if (this.mClickEllapsed >= DirectionKey.DoubleClickTime)
            {
                this.mLastPress = 0;
                this.mClickEllapsed = 0f;
            }
        }
        // Left wins if both flags are set. The move is re-sent every frame for as long as a side
        // is held.
        if (this.mKeys[0] == 1)
        {
            this.DispatchPosition(-1f, 0f);
        }
        else if (this.mKeys[1] == 1)
        {
            this.DispatchPosition(1f, 0f);
        }
    }

    private void PressedEffect(Image key, bool isPress)
    {
        Color pressColor = isPress ? Color.gray : Color.white;
        key.color = pressColor;
    }

    /// <summary>
    /// Returns true only when the press matches the pending side. A press on the other side
    /// replaces the pending side and restarts the timer. Example: left sets 1; right within 0.4 s
    /// sets 2 and returns false; right again sends a +1 double click, resets to 0 and returns true.
    /// </summary>
    private bool DoubleClickSet(bool isRight)
    {
        if (this.mLastPress == 0)
        {
            this.mLastPress = (isRight ? 2 : 1);
            this.mClickEllapsed = 0f;
        }
        else if (this.mLastPress == 1)
        {
            if (!isRight)
            {
                this.mLastPress = 0;
                this.mClickEllapsed = 0f;
                this.DispatchDoubleClick(-1f, 0f);
                return true;
            }
            this.mLastPress = 2;
            this.mClickEllapsed = 0f;
        }
        else if (this.mLastPress == 2)
        {
            if (isRight)
            {
                this.mLastPress = 0;
                this.mClickEllapsed = 0f;
                this.DispatchDoubleClick(1f, 0f);
                return true;
            }
            this.mLastPress = 1;
            this.mClickEllapsed = 0f;
        }
        return false;
    }

    /// <summary>
    /// Pointer down only feeds double-tap detection; holding comes from enter and exit. The return
    /// value is not needed here.
    /// </summary>
    private void OnPointDownLeft(GameObject go)
    {
        this.DoubleClickSet(false);
    }

    private void OnPointDownRight(GameObject go)
    {
        this.DoubleClickSet(true);
    }

    private void OnPointEnterLeft(GameObject go)
    {
        this.mKeys[0] = 1;
        PressedEffect(this.mLeftKey, true);
    }

    /// <summary>
    /// The stop is sent only when the other side is not held, so releasing left while right is held
    /// keeps the +1 moves flowing from Update.
    /// </summary>
    private void OnPointExitLeft(GameObject go)
    {
        this.mKeys[0] = 0;
        if (this.mKeys[1] == 0)
        {
            this.DispatchPosition(0f, 0f);
        }
        PressedEffect(this.mLeftKey, false);
    }

    private void OnPointEnterRight(GameObject go)
    {
        this.mKeys[1] = 1;
        PressedEffect(this.mRightKey, true);
    }

    private void OnPointExitRight(GameObject go)
    {
        this.mKeys[1] = 0;
        if (this.mKeys[0] == 0)
        {
            this.DispatchPosition(0f, 0f);
        }
        PressedEffect(this.mRightKey, false);
    }

}

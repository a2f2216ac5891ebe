/*
 * Turns pointer presses on this UI element into world-space touch positions and double-tap events
 * sent through NotificationDelegCenter. Each press adds a TouchData to touchDatas, which holds at
 * most the previous released press and the current one. A press sends its position once. Once it
 * has been held for 0.2 s it becomes Active, and Update then sends its current position every
 * frame, with drag keeping that position up to date. On release the entry is ended and compared
 * with the previous one to detect a double tap.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class JoyTouch : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public class TouchData
    {
        /// <summary>
        /// Hold time in seconds after which a press becomes Active; this value is shared by all
        /// TouchData instances.
        /// </summary>
        public static float pressValueTime = 0.2f;

        public float startTime;
        public float endTime;

        public float startX;
        public float startY;

        public float curX;
        public float curY;

        /// <summary>
        /// Accumulated hold time; it only grows while the state is Start.
        /// </summary>
        public float pressLastTime;
        public TouchState state;

        public TouchData()
        {
            startTime = Time.time;
            endTime = startTime;
            pressLastTime = 0f;
            state = TouchState.Start;
        }

        public void CheckPressTime()
        {
            if (pressLastTime >= pressValueTime)
            {
                state = TouchState.Active;
            }
        }
    }

    public enum TouchState
    {
        Start = 0,
        Active,
        End,
    }

    private float posX;
    private float posY;

    private List<TouchData> touchDatas = new List<TouchData>();

    /// <summary>
    /// Maximum per-axis pixel distance between the two press starts, and maximum seconds from the
    /// first press to the second release.
    /// </summary>
    private float doubleClickOffset = 20f;
    private float doubleClickTime = 0.4f;

    void Awake()
    {
    }

    void Start()
    {
        touchDatas.Clear();
    }

    /// <summary>
    /// Converts the screen point with Camera.main at depth 0 and sends only the world z and y
    /// components.
    /// </summary>
    private void DispatchPosition(float x, float y)
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0));
        TouchPositionData data = new TouchPositionData();
        data.tName = string.Empty;
        data.posZ = pos.z;
        data.posY = pos.y;
        NotificationDelegCenter.getInstance().dispatchEvent(Global.TouchPosition, data);
    }

    private void DispatchDoubleClick(float x, float y)
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0));
        DoubleClickData data = new DoubleClickData();
        data.tName = string.Empty;
        data.posZ = pos.z;
        data.posY = pos.y;
        NotificationDelegCenter.getInstance().dispatchEvent(Global.DoubleClick, data);
    }

    void Update()
    {
        int count = touchDatas.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                // A press that crosses 0.2 s is switched to Active and dispatched in the same
                // pass. Ended entries skip both steps.
                if (touchDatas[i].state == TouchState.Start)
                {
                    touchDatas[i].pressLastTime += Time.deltaTime;
                    touchDatas[i].CheckPressTime();
                }

                if (touchDatas[i].state == TouchState.Active)
                {
                    DispatchPosition(touchDatas[i].curX, touchDatas[i].curY);
                }
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // If the newest entry never received its up event, the list is dropped, so a double-tap
        // pair is only ever formed from completed taps.
        if (touchDatas.Count > 0 && touchDatas[touchDatas.Count - 1].state != TouchState.End)
        {
            touchDatas.Clear();
        }

        TouchData data = new TouchData();
        data.startX = data.curX = eventData.position.x;
        data.startY = data.curY = eventData.position.y;
        touchDatas.Add(data);
        // Together with the trimming in OnPointerUp, this leaves the earlier released tap at index
        // 0 and the current press at index 1.
        if (touchDatas.Count > 2)
        {
            touchDatas.RemoveAt(0);
        }
        DispatchPosition(data.startX, data.startY);
    }

    /// <summary>
    /// Expects a preceding down to have added an entry. When the count is 2, index 1 is the press
    /// being released.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        int count = touchDatas.Count;
        touchDatas[count - 1].curX = eventData.position.x;
        touchDatas[count - 1].curY = eventData.position.y;
        touchDatas[count - 1].endTime = Time.time;
        touchDatas[count - 1].state = TouchState.End;

        if (count > 1)
        {
            // Double tap: second release within 0.4 s of the first press and second start no more
            // than 20 pixels from the first along each axis.
            float dt = touchDatas[1].endTime - touchDatas[0].startTime;
            float dx = Mathf.Abs(touchDatas[1].startX - touchDatas[0].startX);
            float dy = Mathf.Abs(touchDatas[1].startY - touchDatas[0].startY);
            if (dt > doubleClickTime)
            {
                DebugUtility.Log("DoubleClickFailed time");
            }
            if (dx > doubleClickOffset)
            {
                DebugUtility.Log("DoubleClickFailed X" + touchDatas[1].startX + " " + touchDatas[0].startX);
            }
            if (dy > doubleClickOffset)
            {
                DebugUtility.Log("DoubleClickFailed Y" + touchDatas[1].startY + " " + touchDatas[0].startY);
            }

            // Example: first press at t=1.00 starting at (100,200), second released at 1.35
            // starting at (110,195). That gives dt 0.35, dx 10 and dy 5, so a double click is sent
            // at (110,195) and the list is cleared. If the release were at 1.50 instead, the check
            // would fail and the first entry would be dropped below.
            if (dt <= doubleClickTime && dx <= doubleClickOffset && dy <= doubleClickOffset)
            {
                DispatchDoubleClick(touchDatas[1].startX, touchDatas[1].startY);
                touchDatas.Clear();
                return;
            }
        }

        if (count > 1)
        {
            touchDatas.RemoveAt(0);
        }
    }

    /// <summary>
    /// Only the newest entry's current point moves; start points stay fixed, so double-tap distance
    /// always uses press positions.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        DebugUtility.Log("OnDrag");
        int count = touchDatas.Count;
        touchDatas[count - 1].curX = eventData.position.x;
        touchDatas[count - 1].curY = eventData.position.y;
    }
}

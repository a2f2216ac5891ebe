/*
 * On-screen stick. Start sizes the background and thumb images to fixed diameters while keeping
 * each sprite's aspect ratio, then caches the canvas scale, the rim radius and the centre. Each
 * pointer down or drag converts the screen position into canvas units, clamps it to the radius,
 * moves the thumb and dispatches Global.JoystickMove with a unit direction. Pointer up and drag
 * end pass the centre itself, which returns the thumb and reports a zero axis. The horizontal part
 * travels in the event's axisZ field.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler
{
    public Image bgImage;//摇杆背景图片
    public Image thumbImage;//摇杆拖动块图片
    public float bgSize = 100;//摇杆背景直径
    public float thumbSize = 30;//摇杆拖动块直径
    private RectTransform cachedRectTransform;
    private float uiScale = 1;
    private float scaleX, scaleY, centerX, centerY, radius;
    private void Start()
    {
        //设置大小
        if (bgImage)
        {
            Rect bgRect = bgImage.sprite.rect;
            float bgRatio = bgRect.width / bgRect.height;
            bgImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, bgSize);
            // Height is the diameter divided by the width/height ratio, so a 200x100 sprite at
            // bgSize 100 becomes 100 wide and 50 tall.
            bgImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, bgSize / bgRatio);
        }

        if (thumbImage)
        {
            Rect thumbRect = thumbImage.sprite.rect;
            float thumbRatio = thumbRect.width / thumbRect.height;
            thumbImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, thumbSize);
            thumbImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, thumbSize / thumbRatio);
        }
        cachedRectTransform = transform as RectTransform;
        // The CanvasScaler is read from the grandparent. uiScale is screen height over reference
        // height, e.g. 1080 / 720 = 1.5, and pointer positions are divided by it so they share
        // units with the cached centre and radius.
        CanvasScaler cs = transform.parent.parent.GetComponent<CanvasScaler>();
        uiScale = Screen.height / cs.referenceResolution.y;
        radius = cachedRectTransform.rect.width / 2;
        // The centre is taken as anchoredPosition plus half the width and height, and the pointer
        // is measured against it in the same units.
        centerX = cachedRectTransform.anchoredPosition.x + cachedRectTransform.rect.width / 2;
        centerY = cachedRectTransform.anchoredPosition.y + cachedRectTransform.rect.height / 2;
        UpdateCenter(new Vector2(0, 0));
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        JoystickMoveAxis(eventData.position / uiScale, "PointDown");
    }
    public void OnDrag(PointerEventData eventData)
    {
        JoystickMoveAxis(eventData.position / uiScale, "Drag");
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        //归位
        JoystickMoveAxis(new Vector2(centerX, centerY), "PointUp");
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        //归位
        JoystickMoveAxis(new Vector2(centerX, centerY), "DragEnd");
    }
    #region 圆形摇杆控制
    //刷新中心点
    private void UpdateCenter(Vector2 offset)
    {
        //刷新中心圆位置
        if (thumbImage)
        {
            // The thumb's anchored position is the clamped offset from the centre, so (0, 0) puts
            // it back at its anchor.
            thumbImage.rectTransform.anchoredPosition = new Vector2(offset.x, offset.y);
        }
    }
    //摇杆位置改变，归一化X,Y轴。
    private void JoystickMoveAxis(Vector2 point, string triggerName = "default")
    {
        float axisX = point.x - centerX;
        float axisY = point.y - centerY;
        float dis = Mathf.Sqrt(axisX * axisX + axisY * axisY);

        // Clamps the thumb to the rim. An offset of (60, 80) with radius 50 has dis 100 and becomes
        // (30, 40).
        if (dis > radius)
        {
            axisX = axisX * radius / dis;
            axisY = axisY * radius / dis;
            dis = radius;
        }
        UpdateCenter(new Vector2(axisX, axisY));
        // Dividing by dis turns the clamped offset into a unit direction, so the (30, 40) example
        // becomes (0.6, 0.8). A zero distance, as on release at the centre, reports (0, 0) instead
        // of dividing by zero.
        if (dis > 0)
        {
            axisX = axisX / dis;
            axisY = axisY / dis;
        }
        else
        {
            axisX = 0;
            axisY = 0;
        }
        JoystickEventData newData = new JoystickEventData();
        newData.tName = triggerName;
        newData.axisZ = axisX;
        newData.axisY = axisY;

        NotificationDelegCenter.getInstance().dispatchEvent(Global.JoystickMove, newData);
    }
    #endregion
}

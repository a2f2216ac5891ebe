/*
 * Turns pointer presses, drags and releases on this UI element into touch events broadcast through
 * NotificationDelegCenter under Global.BaPingTouch. Each handler passes its screen position to
 * DispatchPostion, which converts it with the main camera and sends the y and z coordinates plus
 * whether the pointer is down.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class BaPingTouch : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	void Start () {
	}
	
    private void DispatchPostion(float x, float y, bool isDown)
    {
        // World z is stored in posZ, matching play along the z axis.
        var pos = Camera .main.ScreenToWorldPoint(new Vector3(x, y, 0f));
        BaPingTouchData data = new BaPingTouchData();
        data.posZ = pos.z;
        data.posY = pos.y;
        data.isDown = isDown;
        NotificationDelegCenter.getInstance().dispatchEvent(Global.BaPingTouch, data);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        DispatchPostion(eventData.position.x, eventData.position.y, true);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        DispatchPostion(eventData.position.x, eventData.position.y, false);
    }
    public void OnDrag(PointerEventData eventData)
    {
        // A drag reports isDown true, so listeners see a held pointer that moves.
        DispatchPostion(eventData.position.x, eventData.position.y, true);
    }
}

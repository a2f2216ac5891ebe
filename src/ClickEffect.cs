/*
 * Spawns a click effect under this UI rect wherever the first touch begins or the left mouse
 * button goes down, and ObjKiller removes it after 5 seconds. The screen position is scaled into
 * canvas reference units and offset so it is relative to the rect's centre.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickEffect : MonoBehaviour {
    public GameObject mClickEffectObj;
    private float mUiScale;
    void Start()
    {
        CanvasScaler _scaler = GetComponentInParent<CanvasScaler>();
        // Ratio of reference height to screen height; a 720 reference on a 1440 px screen gives
        // 0.5.
        mUiScale = _scaler.referenceResolution.y / Screen.height;
    }
    void Update()
    {
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            GameObject obj = GameObject.Instantiate(mClickEffectObj);

            RectTransform rt = GetComponent<RectTransform>();

            // For example, x at 1000 px times 0.5, minus half of a 1280-wide rect, gives -140.
            float pos_x = Input.mousePosition.x * mUiScale - rt.rect.width / 2;
            float pos_y = Input.mousePosition.y * mUiScale - rt.rect.height / 2;

            RectTransform objrt = obj.GetComponent<RectTransform>();
            objrt.SetParent(rt);
            objrt.anchoredPosition3D = new Vector3(pos_x, pos_y, 0);
            objrt.localEulerAngles = Vector3.zero;
            objrt.localScale = Vector3.one;

            ObjKiller killer = obj.AddComponent<ObjKiller>();
            killer.mAliveTime = 5f;
        }
    }
}

/*
 * Sizes this RectTransform to the screen's aspect ratio at the parent CanvasScaler's reference
 * resolution, scaled by two factors, and resizes again whenever either factor changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class AutoScale : MonoBehaviour {

	float oldWidthF;//上一次宽度系数记录
	float oldHeightF;//上一次高度系数记录
	public float widthFator = 1;//宽度系数
	public float heightFator = 1;//高度系数

	void Awake(){
		oldWidthF = widthFator;
		oldHeightF = heightFator;
		UpdateScale ();
	}


	/// <summary>
	/// 当前纵横比与设计师设计的纵横比比值
	/// 如果当前纵横比大，则设计大小不变，而显示区域变大
	/// 如果当前尺寸小，则viewPortSize放大，而设计大小依然不变
	/// </summary>
	private void UpdateScale(){
        CanvasScaler cs = GetComponentInParent<CanvasScaler>();
        RectTransform rect = GetComponent<RectTransform>();

        int width = (int)cs.referenceResolution.x;
        int height = (int)cs.referenceResolution.y;
        float viewPortAspect = (float)Screen.width / Screen.height;

        // Above 0.5 the reference height is kept and width follows the screen aspect; otherwise
        // the width is kept. Reference 1280x720 on a 2340x1080 screen with match 1 gives width
        // floor(720*2.1667) = 1560.
        if (cs.matchWidthOrHeight > 0.5)
        {
            width = Mathf.FloorToInt(height * viewPortAspect);
        }
        else { 
            height = Mathf.FloorToInt(width/viewPortAspect);
        }

        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width*widthFator);
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height*heightFator);
	}


    void Update()
    {
        if (oldWidthF != widthFator || oldHeightF != heightFator )
        {
            oldWidthF = widthFator;
            oldHeightF = heightFator;
            UpdateScale();
        }
    }

}

/*
 * Single-line progress bar that shows a value by resizing a mask, measured against the full width
 * taken in Awake. SetRange sets the bounds, and SetValue clamps the value into them before sizing
 * the mask.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressWithGradient : MonoBehaviour
{
    public Image mMaskImage;

    int mMinValue = 0;

    float mMaskWidthMax;
    int mMaxValue = 100;
    int mValue = 100;

    // Use this for initialization
	void Awake ()
    {
        RectTransform maskRect = mMaskImage.gameObject.GetComponent<RectTransform>();
        mMaskWidthMax = maskRect.rect.width;
	}

    public void SetRange(int min, int max)
    {
        // An empty or inverted range is widened to one unit so the division in SetValue never uses
        // zero; SetRange(5, 5) becomes 5 to 6.
        if (max <= min)
        {
            max = min + 1;
        }
        mMinValue = min;
        mMaxValue = max;
    }

    public void SetValue(int value)
    {
        mValue = Mathf.Clamp(value, mMinValue, mMaxValue);

        // In a 0 to 100 range, a value of 25 hides three quarters of the width.
        float hide_width = mMaskWidthMax * ((float)(mMaxValue - mValue) / (float)(mMaxValue - mMinValue)); 
        RectTransform maskRect = mMaskImage.gameObject.GetComponent<RectTransform>();
        maskRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, mMaskWidthMax - hide_width); 
    }

    void Update()
    {

    }
}

/*
 * Fades one buff tip along mAlphaCurve and then asks its owning EffectTip to remove it. Init must
 * run first: Update does nothing until Init sets the sprite, the owner and the duration.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 播效果用
/// </summary>
public class EffectTipItem : MonoBehaviour
{
    /// <summary>
    /// By default, the curve fades from full alpha at 0.5 s to zero at 2 s. Its last key's time is
    /// the tip's lifetime.
    /// </summary>
    public AnimationCurve mAlphaCurve = new AnimationCurve(new Keyframe[2] { new Keyframe(0.5f, 1.0f), new Keyframe(2, 0.0f) });
    public Image mImage1;
    public Image mImage2;

    private EffectTip mBelongTo;
    private CanvasRenderer mCanvasRender1;
    private CanvasRenderer mCanvasRender2;
    private float mEllapsed;
    private float mTotalTime;
    private bool mStart;

    void Awake()
    {
        mCanvasRender1 = mImage1.GetComponent<CanvasRenderer>();
        mCanvasRender2 = mImage2.GetComponent<CanvasRenderer>();
    }

    public void Init(Sprite icon, EffectTip belong)
    {
        mEllapsed = 0.0f;
        mImage2.sprite = icon;
        mImage2.SetNativeSize();
        mBelongTo = belong;
        Keyframe[] kfs = mAlphaCurve.keys;
        // The lifetime is read from the curve's last key, so editing the curve also changes how
        // long the tip lasts.
        mTotalTime = kfs[kfs.Length - 1].time;
        mStart = true;
    }

    public void MoveUp(float hVal)
    {
        RectTransform rt = GetComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y + hVal);
    }
    
    // Update is called once per frame
    void Update ()
    {
        if (!mStart || mBelongTo == null)
        {
            return;
        }

        mEllapsed += Time.deltaTime;
        // The elapsed time is clamped to the lifetime, so the Approximately check below is met on
        // the final frame.
        if (mEllapsed >= mTotalTime)
        {
            mEllapsed = mTotalTime;
        }

        float alpha = mAlphaCurve.Evaluate(mEllapsed);
        // Both images share one alpha, so the frame and the icon fade together.
        mCanvasRender1.SetAlpha(alpha);
        mCanvasRender2.SetAlpha(alpha);

        if (Mathf.Approximately(mEllapsed, mTotalTime))
        {
            // mStart is cleared before removal, so the tip cannot run its removal twice.
            mStart = false;
            mBelongTo.RemoveItem(this);
        }
    }
}

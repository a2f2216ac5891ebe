/*
 * One tip message that fades out along an alpha curve and then asks its owning SystemTip to remove
 * it. Init sets the text, widens the background to the text width plus 60 and starts the clock.
 * Update fades both the background and the text by the curve value, and at the curve's last key
 * time it removes itself through the owner.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemTipItem : MonoBehaviour
{
    private const float HVal = 30f;
    public Image mBg;
    public Text mText;
    private SystemTip mBelongTo;
    private CanvasRenderer mCanvasRender1;
    private CanvasRenderer mCanvasRender2;
    private float mEllapsed = 0f;
    private float mTotalTime = 0f;
    private bool mStart = false;

    /// <summary>
    /// The default curve holds alpha at 1 until 0.5 s, then falls to 0 at 2 s.
    /// </summary>
    public AnimationCurve mAlphaCurve = new AnimationCurve(new Keyframe(0.5f, 1f), new Keyframe(2f, 0));


    void Awake()
    {
        mCanvasRender1 = mBg.GetComponent<CanvasRenderer>();
        mCanvasRender2 = mText.GetComponent<CanvasRenderer>();
    }

    public void Init(string words, float time, SystemTip belong)
    {
        mEllapsed = 0f;
        mTotalTime = time;
        mText.text = words;
        mBelongTo = belong;
        Keyframe[] lst = mAlphaCurve.keys;
        // The total time comes from the curve's last key, replacing the time argument, so with the
        // default curve every tip lasts 2 s.
        mTotalTime = lst[lst.Length - 1].time;
        mStart = true;


        Vector2 sizeDelta = mBg.rectTransform.sizeDelta;
        sizeDelta.x = mText.preferredWidth + 60;
        mBg.rectTransform.sizeDelta = sizeDelta;
    }

    public void MoveUp(float hVal)
    {
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y + hVal);
    }

    void Update()
    {
        // Nothing happens before Init or while there is no owner.
        if (!mStart || mBelongTo == null)
        {
            return;
        }

        mEllapsed += Time.deltaTime;
        // Capping at the end lets the Approximately check below match, so the last frame draws the
        // curve's final alpha and then removes the item.
        if (mEllapsed >= mTotalTime)
        {
            mEllapsed = mTotalTime;
        }
        float alpha = mAlphaCurve.Evaluate(mEllapsed);

        mCanvasRender1.SetAlpha(alpha);
        mCanvasRender2.SetAlpha(alpha);
        if (Mathf.Approximately(mEllapsed, mTotalTime))
        {
            mStart = false;
            mBelongTo.RemoveItem(this);
        }
    }
}

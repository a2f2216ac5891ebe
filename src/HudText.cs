/*
 * Animates one floating text label. Init records the text, colour, world anchor and total
 * animation length. Each Update evaluates three curves at the elapsed time to get alpha, scale and
 * a vertical offset. It also re-projects the world anchor to the screen every frame, so the text
 * follows the camera, and destroys itself when the animation ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudText : MonoBehaviour
{
    private Vector3 mBasePos;

    private bool mIsStart;
    private Text mText;

    private float mEllapsed;
    private Vector3 mBaseScale;

    private float mTotalTime;

    /// <summary>
    /// By default the text rises 40 units over 3 s, keeps full alpha until 1 s and then fades to 0
    /// at 3 s, and pops from zero to full scale in 0.25 s.
    /// </summary>
    public AnimationCurve mOffsetCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(3f, 40f));
    public AnimationCurve mAlphaCurve = new AnimationCurve(new Keyframe(1f, 1f), new Keyframe(3f, 0f));
    public AnimationCurve mScaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f));
    

    void Awake()
    {
        this.mIsStart = false;
        this.mEllapsed = 0f;
    }

    public void Init(string text, Color color, Vector3 pos, bool isPartner)
    {
        this.mText = GetComponent<Text>();
        this.mText.text = text;

        Color textColor = Color.white;
        if (isPartner)
            textColor = Color.red;

        this.mText.color = textColor;
        this.mBasePos = pos;

        this.mIsStart = true;
        this.mEllapsed = 0f;

        this.mBaseScale = this.mText.transform.localScale;
        Keyframe[] offsetKeys = this.mOffsetCurve.keys;
        Keyframe[] alphaKeys = this.mAlphaCurve.keys;
        Keyframe[] scaleKeys = this.mScaleCurve.keys;
        float offsetEnd = offsetKeys[offsetKeys.Length - 1].time;
        float alphaEnd = alphaKeys[alphaKeys.Length - 1].time;
        float scaleEnd = scaleKeys[scaleKeys.Length - 1].time;
        // The total time is the latest final-key time across the three curves; with the defaults
        // that is max(0.25, 3, 3) = 3 s. Each curve needs at least one key, or indexing the last
        // key throws.
        this.mTotalTime = Mathf.Max(scaleEnd, Mathf.Max(offsetEnd, alphaEnd));
    }

    void Update()
    {
        // The label does nothing until Init has run.
        if (!this.mIsStart)
        {
            return;
        }
        this.mEllapsed += Time.deltaTime;
        // Clamping makes the final frame evaluate the curves exactly at their end, which lets the
        // Approximately check below fire.
        if (this.mEllapsed > this.mTotalTime)
        {
            this.mEllapsed = this.mTotalTime;
        }
        float alpha = this.mAlphaCurve.Evaluate(this.mEllapsed);
        this.mText.color = new Color(this.mText.color.r, this.mText.color.g, this.mText.color.b, alpha);

        float scale = this.mScaleCurve.Evaluate(this.mEllapsed);
        // Floors the scale at 0.001 so the transform is never scaled to zero at the start of the
        // pop.
        if (scale < 0.001f)
            scale = 0.001f;
        this.gameObject.transform.localScale = this.mBaseScale * scale;

        float offset = this.mOffsetCurve.Evaluate(this.mEllapsed);
        Vector2 screenPt = RectTransformUtility.WorldToScreenPoint(Camera.main, this.mBasePos);
        // The screen point is multiplied by ToolUtility.GetScreenScale() before being used as the
        // anchored position.
        screenPt *= ToolUtility.GetScreenScale();
        this.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(screenPt.x, screenPt.y + offset);

        if (Mathf.Approximately(this.mEllapsed, this.mTotalTime))
        {
            Destroy(this.gameObject);
        }
    }

    
}

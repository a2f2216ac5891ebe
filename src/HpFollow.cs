/*
 * Health bar that scales its fill sprite along x to the current value within a set range. Each
 * frame it also undoes a mirrored parent and sits in front of or behind its background by half the
 * background's depth.
 */
using UnityEngine;

public class HpFollow : MonoBehaviour
{
    public SpriteRenderer mHpBg;
    public SpriteRenderer mHpFill;
    float mMin;
    float mMax;
    float mCur;

    public void SetRange(int min, int max)
    {
        mMin = min;
        mMax = max;
    }

    /// <summary>
    /// SetRange must come first. Example: with range 0–200, a value of 50 gives (50 - 0) / 200 =
    /// 0.25; values outside the range are clamped, so 260 gives 1.
    /// </summary>
    public void SetValue(int cur)
    {
        mCur = Mathf.Clamp(cur, mMin, mMax);
        float percent = (mCur - mMin) / (mMax - mMin);
        if (percent > 1)
        {
            percent = 1;
        }
        Vector3 s = mHpFill.transform.localScale;
        mHpFill.transform.localScale = new Vector3(percent, s.y, s.z);

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 ps = transform.lossyScale;
        // A negative world x scale means a parent is mirrored; flipping the sign of the local x
        // scale cancels it so the bar reads left to right.
        if (ps.x < 0)
        {
            transform.localScale = new Vector3(-transform.localScale.x, 1, 1);
        }
        float z = mHpBg.bounds.size.z;
        Vector3 p = transform.localPosition;
        // The sign of the z offset follows the flip, so the bar stays on the same side of its
        // background after mirroring.
        if (transform.localScale.x < 0)
        {
            transform.localPosition = new Vector3(p.x, p.y, z / 2);
        }
        else
        {
            transform.localPosition = new Vector3(p.x, p.y, -z / 2);
        }
    }
}

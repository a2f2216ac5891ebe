/*
 * Shows HP and MP on two sliders. A new HP value is eased toward its target a little each frame,
 * unless slideImmediately is set. Start gives HP a 0 to 1000 range at full. MP is only set through
 * SetInitialMp and has no easing.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadPanel : MonoBehaviour
{
    public Slider HpProgress;
    public Slider MpProgress;

    public bool slideImmediately;

    private float curHp, targetHp;
    private float curMp, targetMp;

    void Start()
    {
        SetInitialHp(1000, 0, 1000);
    }

    /// <summary>
    /// Each frame closes 10% of the remaining gap. For example, easing from 1000 toward 500 gives
    /// 950 on the first frame, then 905.
    /// </summary>
    void Update()
    {
        if (curHp != targetHp)
        {
            curHp = Mathf.Lerp(curHp, targetHp, 0.1f);
            HpProgress.value = curHp;
        }
    }

    /// <summary>
    /// Setting both the current and target values stops any HP easing in progress.
    /// </summary>
    public void SetInitialHp(int maxVal, int minVal, int curVal)
    {
        curHp = targetHp = curVal;
        if (HpProgress)
        {
            HpProgress.maxValue = maxVal;
            HpProgress.minValue = minVal;
            HpProgress.value = curVal;
        }
    }

    public void SetInitialMp(int maxVal, int minVal, int curVal)
    {
        curMp = targetMp = curVal;
        if (MpProgress)
        {
            MpProgress.maxValue = maxVal;
            MpProgress.minValue = minVal;
            MpProgress.value = curVal;
        }
    }

    /// <summary>
    /// The target is clamped to the slider range only when HpProgress is assigned. For example,
    /// 1200 with a max of 1000 becomes 1000.
    /// </summary>
    public void UpdateHp(int value)
    {
        targetHp = value;
        if (HpProgress)
        {
            float max = HpProgress.maxValue;
            float min = HpProgress.minValue;
            if (targetHp > max)
            {
                targetHp = max;
            }
            if (targetHp < min)
            {
                targetHp = min;
            }
        }
        if (slideImmediately)
        {
            curHp = targetHp;
            if (HpProgress)
                HpProgress.value = curHp;
        }
    }
}

/*
 * Shows the boss's health as a segmented progress bar and as "left/total" text.
 * SetRangeAndLineCount stores the maximum that SetBossHp later prints as the total.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// boss的血
/// </summary>
public class BossHp : MonoBehaviour {

    public ProgressForBoss mHpProgress;
    public Text mHpLeftValue;
    public Text mHpTotalValue;

    private int maxValue;
    /// <summary>
    /// 设置最大小值和竖线分割
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    public void SetRangeAndLineCount(int min, int max, int count)
    {
        // The maximum is cached here because SetBossHp reads it. Until this method is called, the
        // total text shows "/0".
        maxValue = max;
        mHpProgress.SetRangeAndLineCount(min, max, count);
    }

    public void SetBossHp(int value)
    {
        mHpLeftValue.text = value.ToString();
        mHpTotalValue.text = string.Format("/{0}", maxValue);
        mHpProgress.SetCurValue(value);
    }

}

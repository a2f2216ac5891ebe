/*
 * Segmented bar that drives a Slider on the same object. maxValue is split into lineCount segments
 * of maxValuePerLine each, and the slider's min and max are set to the bounds of the current
 * segment. When the value crosses into another segment, ChangeLine colours the fill with that
 * segment's colour and the background with the previous one, or defaultColor for the first. With
 * playAni on, Update eases toward the target each frame. SetRange or SetInitData must run before
 * values are set, and lineColor needs at least one colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressExt : MonoBehaviour
{
    public int lineCount = 1;//可以分割几段显示
    public float maxValue = 1000;//血条总长度
    public float minValue = 0;//血条最小长度
    public float curValue = 0;//当前长度
    public Color defaultColor = new Color(1, 1, 1, 0);
    public Color[] lineColor;
    public Image fillObj;
    public Image bgObj;
    public bool playAni = false;//决定有没有动画
    private Slider progressObj;
    private int maxValuePerLine = 10000;
    private float targetValue = 0;
    private int curLineIndex = 0;
    private float perLineMin;//每段的最小长度
    private float perLineMax;//每段的最大长度

    private void Awake()
    {
        progressObj = GetComponent<Slider>();
        // -1 matches no segment, so the next value always runs ChangeLine. SetRange and
        // SetInitData reset it the same way.
        curLineIndex = -1;
    }

    /// <summary>
    /// 设置上下限:传近来的现在都是0~之前设置的最大长度
    /// </summary>
    public void SetRange(int min, int max)
    {
        minValue = min;
        maxValue = max;
        // Segment size rounds up. A max of 1000 over 3 lines gives 334, so the segments span
        // 0–334, 334–668 and 668–1000, because ChangeLine caps the last one at maxValue.
        maxValuePerLine = Mathf.CeilToInt(maxValue / lineCount);
        curLineIndex = -1;
    }

    public void SetValue(int cur, bool immediately)
    {
        curValue = targetValue = cur;
        UpdateValue((int)curValue);
    }

    public void SetInitData(int max, int cur)
    {
        maxValue = max;
        curValue = targetValue = cur;
        maxValuePerLine = Mathf.CeilToInt(maxValue / lineCount);
        curLineIndex = -1;
        UpdateValue((int)curValue);
    }

    public void UpdateValue(int value)
    {
        // With animation on, the shown value restarts from the previous target, not from wherever
        // the easing in Update had reached.
        curValue = targetValue;
        targetValue = value;
        //如果不需要动画
        if (playAni == false)
        {
            curValue = targetValue;
        }
        //算格子的index,其值最大应该为Count-1
        int nextLineIndex = (int)curValue / maxValuePerLine;
        if (nextLineIndex > 0 && curValue % maxValuePerLine == 0)
        {
            nextLineIndex--;
        }
        //如果格子的index改变了的话，改变颜色以及每个格子的最大值最小值
        if (nextLineIndex != curLineIndex)
        {
            ChangeLine(nextLineIndex);
        }
        progressObj.value = curValue;
    }

    /// <summary>
    /// 改变颜色，并且设置进度条当前条可以走的最大值
    /// </summary>
    /// <param name="index"></param>
    private void ChangeLine(int index)
    {
        if (index >= lineCount)
        {
            index = lineCount - 1;
        }
        int colorCount = lineColor.Length;
        if (colorCount <= 0)
        {
            Debug.LogError("Hp color must be set");
            return;
        }
        // With fewer colours than segments, the method returns before the slider range or
        // curLineIndex change, so it runs again on each later update.
        if (index >= colorCount)
        {
            index = colorCount - 1;
            Debug.LogError("Must set more line colors");
            return;
        }
        fillObj.color = lineColor[index];
        Color cDefault = defaultColor;
        if (index > 0)
        {
            cDefault = lineColor[index - 1];
        }
        bgObj.color = cDefault;
        curLineIndex = index;
        float lineMin = curLineIndex * maxValuePerLine;
        float lineMax = (curLineIndex + 1) * maxValuePerLine;
        if (lineMax > maxValue)
        {
            lineMax = maxValue;
        }
        perLineMin = lineMin;
        perLineMax = lineMax;
        progressObj.maxValue = perLineMax;
        progressObj.minValue = perLineMin;
    }

    private void Update()
    {
        //注意：只要是线性变化就没有问题，但是如果不是线性变化，那么会出现无法渲染到指定格子的情况，最好不要不是线性变化：
        if (targetValue != curValue)
        {
            // Lerp at 0.1 closes a tenth of the remaining gap per frame: easing from 1000 toward 0
            // shows 900, 810, 729 and so on. Updates continue until the floats compare equal.
            curValue = Mathf.Lerp(curValue, targetValue, 0.1f);//generate动画的重要代码
            int nextLineIndex = (int)curValue / maxValuePerLine;
            if (nextLineIndex > 0 && curValue % maxValuePerLine == 0)
            {
                nextLineIndex--;
            }
            if (nextLineIndex != curLineIndex)
            {
                ChangeLine(nextLineIndex);
            }
            progressObj.value = curValue;
        }
    }
}

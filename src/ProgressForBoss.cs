/*
 * Multi-line boss health bar. The value range is split into lineCount equal lines, each drawn with
 * its own sprite, and the sprite of the line below is shown behind it. SetRangeAndLineCount must
 * be called first: it sets the size of each line and enables per-frame easing. UpdateValue finds
 * the line that holds the value, swaps sprites through ChangeLine when the line changes, and
 * SetValue sizes a mask over the fill to show progress within that line.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressForBoss : MonoBehaviour
{
    public Image mMaskImage;
    public int maxValuePerLine = 10000;
    public float maxValue = 1000f;
    public bool playAni = false;
    public float minValue = 0;
    public float curValue = 0;

    public Sprite[] mLineSprites;

    public Image fillObj;
    public Image bgObj;

    float mMaskWidthMax;
    int lineCount = 1;
    /// <summary>
    /// -1 means no line is chosen yet, so the first update always calls ChangeLine.
    /// </summary>
    int curLineIndex = -1;

    float targetValue = 0f;
    float perLineMin;
    float perLineMax;

    bool mEnable = false;

	// Use this for initialization
	void Awake ()
    {
        RectTransform maskRect = mMaskImage.gameObject.GetComponent<RectTransform>();
        mMaskWidthMax = maskRect.rect.width;
	}
    void Enable()
    {
        mEnable = false;
    }
    public void SetRangeAndLineCount(int min ,int max , int count)
    {
        maxValue = max;
        minValue = min;
        lineCount = count;
        // Integer split of the maximum, with min not subtracted: 30000 over 3 lines gives 10000
        // per line. A count of 0 throws on the integer division.
        maxValuePerLine = (int)maxValue / lineCount;
        curLineIndex = -1;

        mEnable = true;
    }

    public void SetCurValue(int cur)
    {
        // Jumps straight to the value with no easing, because curValue and targetValue match
        // before UpdateValue runs.
        curValue = targetValue = cur;
        UpdateValue((int)curValue);
    }

    public void UpdateValue(int value)
    {
        // The previous target becomes the new start, so with playAni set a change eases from the
        // last target rather than from the value currently drawn.
        curValue = targetValue;
        targetValue = value;
        if(!playAni)
        {
            curValue = targetValue;
        }

        int line = (int)curValue / maxValuePerLine;
        if (line > 0 && curValue % maxValuePerLine == 0)
        {
            line--;
        }

		if (line != curLineIndex) {
			ChangeLine (line);
		}
        SetValue((int)curValue);
    }

    private void ChangeLine(int index)
    {
        // Values at or above the maximum stay on the top line.
        if (index >= lineCount)
        {
            index = lineCount - 1;
        }

        int sprCount = mLineSprites.Length;
        if (sprCount <= 0)
        {
            Debug.LogError("Hp Sprite must be set");
            return;
        }

        // With too few sprites, the last sprite is reused instead of indexing past the array.
        if (index >= sprCount)
        {
            index = sprCount - 1;
            Debug.LogError("Must set more line Sprites");
        }

        fillObj.sprite = mLineSprites[index];

        // The lowest line has nothing beneath it, so the background is hidden.
        if (index <= 0)
        {
            bgObj.gameObject.SetActive(false);
        }
        else
        {
            bgObj.gameObject.SetActive(true);
            bgObj.color = Color.white;
            bgObj.sprite = mLineSprites[index - 1];
        }

        curLineIndex = index;

        float min = curLineIndex * maxValuePerLine;
        float max = (curLineIndex + 1) * maxValuePerLine;
        if (max > maxValue)
        {
            max = maxValue;
        }
        perLineMin = min;
        perLineMax = max;
    }

    public void SetValue(int value)
    {
        curValue = Mathf.Clamp(curValue, perLineMin, perLineMax);

        // At 25000 in a 20000 to 30000 line, half the width is hidden.
        float hideWidth = mMaskWidthMax * ((perLineMax - curValue) / (perLineMax - perLineMin));
        RectTransform maskRect = mMaskImage.gameObject.GetComponent<RectTransform>();
        maskRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, mMaskWidthMax - hideWidth); 
    }

    void Update()
    {
        if(!mEnable)
        {
            return;
        }

        if (targetValue != curValue)
        {
            // Each frame closes a tenth of the remaining gap: from 0 toward 1000 the bar shows
            // 100, then 190, then 271.
            curValue = Mathf.Lerp(curValue, targetValue, 0.1f);
            int line = (int)curValue / maxValuePerLine;
            if (line > 0 && curValue % maxValuePerLine == 0)
            {
                line--;
            }

            if (line != curLineIndex)
            {
                ChangeLine(line);
            }
            SetValue((int)curValue);
        }
    }
}

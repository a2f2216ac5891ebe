/*
 * Shows the main character's combo count and fades it in or out. An immediate fade sets the
 * CanvasGroup alpha at once. Otherwise, Update eases the alpha toward the target each frame.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 主角的连击数UI
/// </summary>
public class Combe : MonoBehaviour {

    public Text mCount;

    private Animation mAni;
    private CanvasGroup mCanvasGroup;
    private float alphaCur;
    private float alphaTarget;

    void Awake()
    {
        mCanvasGroup = GetComponent<CanvasGroup>();
        mAni = GetComponent<Animation>();
    }
    /// <summary>
    /// 连击数改变时显示数字
    /// </summary>
    /// <param name="number"></param>
    public void Display(int number)
    {
        // This method only updates the text and does not change visibility.
        mCount.text = number.ToString();
    }
    /// <summary>
    /// 淡入
    /// </summary>
    /// <param name="immediately"></param>
    public void FadeIn(bool immediately)
    {
        alphaTarget = 1.0f;
        // The Animation plays only on an immediate fade-in. A gradual fade-in only sets the
        // target.
        if (immediately)
        {
            alphaCur = alphaTarget;
            mCanvasGroup.alpha = alphaCur;
            if (mAni != null)
            {
                mAni.Play();
            }
        }
    }
    /// <summary>
    /// 淡出
    /// </summary>
    /// <param name="immediately"></param>
    public void FadeOut(bool immediately)
    {
        alphaTarget = 0.0f;
        if (immediately)
        {
            alphaCur = alphaTarget;
            mCanvasGroup.alpha = alphaCur;
        }
    }

    void Update()
    {
        if (alphaTarget != alphaCur)
        {
            // Each frame closes 20% of the remaining gap. From 0 toward 1, the alpha goes 0.2,
            // 0.36, 0.488 and so on, so the speed depends on frame rate.
            alphaCur = Mathf.Lerp(alphaCur, alphaTarget, 0.2f);
            mCanvasGroup.alpha = alphaCur;
        }
    }
}

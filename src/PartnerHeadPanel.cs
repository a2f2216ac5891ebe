/*
 * Shows a partner's level, health bar with "left/total" text, and buffs. The fight-point label is
 * hidden from Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartnerHeadPanel : MonoBehaviour
{
    public Text mLevelText;
    public Text mFightPoint;
    public ProgressWithGradient mHpProgress;
    public Text mHpValueLeft;
    public Text mHpValueTotal;
    public BuffDisplay mBuffDisplay;

    void Awake()
    {
        mFightPoint.gameObject.SetActive(false);    
    }

    public void SetBaseInfo(Partner partner)
    {
        // A null partner leaves the previous level text unchanged.
        if (partner == null)
        {
            return;
        }

        mLevelText.text = partner.mRoleBase.Level.ToString();
    }

    /// <summary>
    /// The minimum defaults to 0, so callers usually pass only the maximum.
    /// </summary>
    public void SetHpRange(int max, int min = 0)
    {
        mHpProgress.SetRange(min, max);
        mHpValueTotal.text = "/" + max.ToString();
    }

    public void SetHpValue(int value)
    {
        mHpProgress.SetValue(value);
        // The left value is printed as given, without being clamped to the range.
        mHpValueLeft.text = value.ToString();
    }

    public void DisplayBuff(Role target)
    {
        // Buff icons come from the role's buff manager, using one slot per buff index.
        mBuffDisplay.Display(target);
    }
}

/*
 * Counts PlayerSelf.XianshiTime down every frame and shows it as hh:mm:ss, green above one hour
 * and red at or below. Counting stops once the value reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class XianshiLeft : MonoBehaviour
{
    public Text mTimeLeft;

    bool mStart;

    void Start()
    {
        mStart = true;
    }

    void Display(float time)
    {
        // For 3725 seconds: hour 1, left 125, minute 2, second 5, shown as "01:02:05".
        int hour = (int)time / 3600;
        int left = (int)time % 3600;
        int minute = left / 60;
        int second = left % 60;
        Color clr = Color.green; ;
        if (time <= 3600)
        {
            clr = Color.red;
        }
        mTimeLeft.color = clr;
        mTimeLeft.text = string.Format("{0:00}:{1:00}:{2:00}", hour, minute, second);
    }

    void Update()
    {
        if (!mStart)
        {
            return;
        }
        if (PlayerSelf.Instance.XianshiTime >= 0)
        {
            // The shared value on PlayerSelf is decremented directly, not a local copy.
            PlayerSelf.Instance.XianshiTime -= Time.deltaTime;
            // Clamping at 0 keeps the display from going negative and lets the check below stop
            // the countdown.
            PlayerSelf.Instance.XianshiTime = Mathf.Max(0, PlayerSelf.Instance.XianshiTime);
            Display(PlayerSelf.Instance.XianshiTime);
            if (PlayerSelf.Instance.XianshiTime <= 0)
            {
                mStart = false;
            }
        }
    }
}

/*
 * Formats a time in seconds as a zero-padded "MM:SS" label, starting from "00:00".
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour {
    public Text mTime;

    void Start()
    {
        mTime.text = "00:00";
    }

    public void Display(float time)
    {
        // Fractions are truncated. For example, 125.7 gives minute 2 and second 5, shown as
        // "02:05".
        int minute = (int)(time) / 60;
        int second = (int)(time) - ((int)(time) / 60) * 60;

        string strMinute;
        string strSecond;

        if (second < 10)
        {
            strSecond = string.Format("0{0}", second);
        }
        else
        {
            strSecond = string.Format("{0}", second);
        }

        // Minutes of 100 or more are printed in full, without truncation.
        if (minute < 10)
        {
            strMinute = string.Format("0{0}", minute);
        }
        else
        {
            strMinute = string.Format("{0}", minute);
        }
        mTime.text = strMinute + ":" + strSecond;
    }
}

/*
 * Thin wrapper that passes experience range and value calls to a ProgressExt bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartnerExp : MonoBehaviour {
    public ProgressExt mProgress;

    public void SetRange(int min, int max)
    {
         mProgress.SetRange(min, max);
    }

    public void SetValue(int value, bool immediately = false)
    {
        // The immediately flag is not used here, so every value goes through UpdateValue.
        mProgress.UpdateValue(value);
    }

    public void SetInitData(int max, int cur)
    {
        mProgress.SetInitData(max, cur);
    }
}

/*
 * Holds slow-motion settings: duration, on flag and slow ratio, each read-only outside.
 */
using UnityEngine;

public class BattleSlowMotion
{
    public float mDuration { get; private set; }
    public bool mSlowMotion { get; private set; }
    public float mSlowRatio { get; private set; }    
}

/*
 * Per-box hit settings that the hit triggers hand to BattleDamage.HitHandle.
 */
using UnityEngine;

public class HitBoxConfig : MonoBehaviour
{
    public bool mCanHitLag;
    public float mHitLagTime;
    public float mZSpeed;
    public float mYSpeed;
}

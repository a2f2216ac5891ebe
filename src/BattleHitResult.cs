/*
 * Carries one hit's type, damage, and whether it triggers a hurt reaction.
 */
using UnityEngine;

public class BattleHitResult
{
    public float mDamage;
    public Vector3 mHitPoint;
    public bool mHitBreak;
    public BattleHitResultType mHitType;
    public BattleHitEffectType mHitEType;
    public BattleHitResult()
    {
    }
}

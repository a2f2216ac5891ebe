/*
 * Overridable input defaults: no attack key is ever down, the attack direction is Direction.Null,
 * and Reset and Update do nothing.
 */
using UnityEngine;

public class RoleSkillInput
{

    public RoleSkillInput()
    {
    }

    public virtual bool AttackKeyDown(int attackKey)
    {
        return false;
    }

    /// <summary>
    /// 攻击方向
    /// </summary>
    public virtual Direction GetAttackDir(int attackKey)
    {
        return Direction.Null;
    }

    public virtual void Reset()
    {

    }

    public virtual void Update()
    {

    }
}

/// <summary>
/// Remembers, for one role, the last living role that hit it and the last living role it hit.
/// </summary>
public class RoleTargetMgr
{
    public RoleTargetMgr(Role role)
    {
        mOwner = role;
    }

    /// <summary>
    /// 角色归属
    /// </summary>
    public Role mOwner { get; private set; }

    /// <summary>
    /// 最近伤害自己的对象
    /// </summary>
    public Role mLastHitMe { get; private set; }

    /// <summary>
    /// 最近被自己伤害的对象
    /// </summary>
    public Role mLastHitByMe { get; private set; }

    /// <summary>
    /// A dead attacker is ignored and the earlier value is kept; target must not be null.
    /// </summary>
    public void SetLastHitMe(Role target)
    {
        if (!target.IsDead)
        {
            mLastHitMe = target;
        }
    }

    public void SetLastHitByMe(Role target)
    {
        if (!target.IsDead)
        {
            mLastHitByMe = target;
        }
    }
}

/// <summary>
/// The Attack and AttackBack role states as int constants, 4 and 14.
/// </summary>
public static class RoleStateId
{
    public const int Attack = (int)RoleState.RoleStateAttack;
    public const int AttackBack = (int)RoleState.RoleStateAttackBack;
}

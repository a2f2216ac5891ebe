/// <summary>
/// Role states numbered 1 to 14 in order; the explicit 7 on RoleStateBaPingSkill equals its
/// implicit value.
/// </summary>
public enum RoleState
{
    RoleStateBorn = 1,
    RoleStateStand,
    RoleStateWalk,
    RoleStateAttack,
    RoleStateSpurt,
    RoleStateHurtBack,
    RoleStateBaPingSkill = 7,
    RoleStateHurtFly,
    RoleStateHurtLie,
    RoleStateGroundLie,
    RoleStateStandUp,
    RoleStateDie,
    RoleStateRevive,
    RoleStateAttackBack
}

/// <summary>
/// Ids equal to the matching RoleState numbers, so an int cast maps between them; Born, Attack,
/// BaPingSkill and AttackBack have none.
/// </summary>
public enum eFSMStateId
{
    STAND = (int)RoleState.RoleStateStand,
    WALK = (int)RoleState.RoleStateWalk,
    SPURT = (int)RoleState.RoleStateSpurt,
    HURTBACK = (int)RoleState.RoleStateHurtBack,
    HURTFLY = (int)RoleState.RoleStateHurtFly,
    HURTLIE = (int)RoleState.RoleStateHurtLie,
    GROUNDLIE = (int)RoleState.RoleStateGroundLie,
    STANDUP = (int)RoleState.RoleStateStandUp,
    DIE = (int)RoleState.RoleStateDie,
    REVIVE = (int)RoleState.RoleStateRevive
}

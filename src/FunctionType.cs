/// <summary>
/// Kinds by number: Role 1, Skill 2, EquipStrength 8, EquipJinjie 9, EquipJinjieFull 10.
/// </summary>
public enum FunctionType
{
    Role = 1,
    Skill = 2,
    EquipStrength = 8,
    EquipJinjie = 9,
    EquipJinjieFull
}

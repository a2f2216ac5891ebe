/// <summary>
/// Two skill kinds: Combo is 0 and the default, BaPing is 1.
/// </summary>
public enum SkillType
{
    Combo,
    BaPing
}

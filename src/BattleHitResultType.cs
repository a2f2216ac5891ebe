/// <summary>
/// Hit outcomes: Normal is 0 and the default, Miss 1, Crit 2.
/// </summary>
public enum BattleHitResultType
{
    Normal,
    Miss,
    Crit
}

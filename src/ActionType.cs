/// <summary>
/// Three action kinds numbered 0 to 2 in order: ReduceHp, Shanbi, CritHp.
/// </summary>
public enum ActionType
{
    ReduceHp,
    Shanbi,
    CritHp
}

/// <summary>
/// Item groups numbered 0 to 2 in order: Daoju, Cailiao, Tuzhi.
/// </summary>
public enum ItemBigType
{
    Daoju,
    Cailiao,
    Tuzhi
}

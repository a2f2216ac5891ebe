/// <summary>
/// Part kinds numbered from 1: Toukui 1, Wuqi 2, Kaijia 3, Jiezhi 4.
/// </summary>
public enum EPartType
{
    Toukui = 1,
    Wuqi,
    Kaijia,
    Jiezhi
}

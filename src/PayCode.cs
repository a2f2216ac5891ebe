/// <summary>
/// Purchase codes numbered from 1, running from Gold2w as 1 to GDGift as 14.
/// </summary>
public enum PayCode
{
    Gold2w = 1,
    Gold4w,
    Gold9w,
    Gold15w,
    Gold40w,
    Diamond20,
    Diamond45,
    Diamond96,
    Diamond160,
    Diamond450,
    WakeUp,
    BUFFGift,
    EndEquip,
    GDGift
}

/// <summary>
/// Three activity kinds numbered 0 to 2 in order: JSJueXing, BuffGift, EquipGift.
/// </summary>
public enum RActivityType
{
    JSJueXing,
    BuffGift,
    EquipGift
}

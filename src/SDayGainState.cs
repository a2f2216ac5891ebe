/// <summary>
/// Three values in order: HasGet is 0 and the default, CanGet 1, UnGet 2.
/// </summary>
public enum SDayGainState
{
    HasGet,
    CanGet,
    UnGet
}

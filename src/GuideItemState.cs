/// <summary>
/// Three stages in order: Wait is 0 and the default, Ing 1, End 2.
/// </summary>
public enum GuideItemState
{
    Wait,
    Ing,
    End
}

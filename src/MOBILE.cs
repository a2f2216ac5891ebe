/// <summary>
/// Three values numbered 0 to 2 in order: CM, UNI, CT.
/// </summary>
public enum MOBILE
{
    CM,
    UNI,
    CT
}

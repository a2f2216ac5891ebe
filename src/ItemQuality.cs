/// <summary>
/// Four qualities numbered in order, from White as 0 to Purple as 3.
/// </summary>
public enum ItemQuality
{
    White,
    Green,
    Blue,
    Purple
}

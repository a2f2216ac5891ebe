/// <summary>
/// Two values: BeOnce is 0 and the default, Through is 1.
/// </summary>
public enum ShootAliveType
{
    BeOnce,
    Through
}

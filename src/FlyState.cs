/// <summary>
/// Three states in order: flying is 0 and the default, bounce 1, sleeping 2.
/// </summary>
public enum FlyState
{
    flying,
    bounce,
    sleeping
}

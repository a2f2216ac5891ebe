/// <summary>
/// Facing: Null is 0 and the default; AIControl passes it when it has no target.
/// </summary>
public enum Direction
{
    Null,
    Left,
    Right
}

/// <summary>
/// Two entity kinds: Enemy is 0 and the default, Player is 1.
/// </summary>
public enum EntityType
{
    Enemy,
    Player
}

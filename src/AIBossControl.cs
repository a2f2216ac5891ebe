/// <summary>
/// Inherits all of AIControl's targeting, movement and skill-chain behaviour, adding and overriding
/// nothing.
/// </summary>
public class AIBossControl : AIControl
{
}

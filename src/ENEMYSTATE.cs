/// <summary>
/// MantisAI's movement: WALK chases the player, STOP circles the point where it caught up.
/// </summary>
public enum ENEMYSTATE
{
    WALK,
    STOP
}

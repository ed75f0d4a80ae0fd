/// <summary>
/// How a monster starts: already in place, or walking in.
/// </summary>
public enum SpriteStartState
{
    SPRITE_START_STATE_ALREADY = 0,
    SPRITE_START_STATE_WALK = 1,
}

/// <summary>
/// Model type (ModelPlayer.Type) of a sprite.
/// </summary>
public enum RoleType
{
    Sprites = 3,
}

/// <summary>
/// Actor groups as the scene objects compare them.
/// </summary>
public static class GameObjectGroupType
{
    public const int RolePlayer = (int)ECharaterType.EnumCharaterGroup.Angle;
}

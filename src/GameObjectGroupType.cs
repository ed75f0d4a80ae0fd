/// <summary>
/// Actor groups (the SceneGroupType numbers) as the scene objects compare them.
/// </summary>
public static class GameObjectGroupType
{
    public const int RolePlayer = SceneGroupType.FriendGroup;
}

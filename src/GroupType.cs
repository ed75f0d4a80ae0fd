/// <summary>
/// Actor groups (the SceneGroupType numbers) as the AI events compare them.
/// </summary>
public enum GroupType
{
    Monster = SceneGroupType.EnemyGroup,
}

/// <summary>
/// Actor groups (the SceneGroupType numbers) as the bullets compare them.
/// </summary>
public enum GroupTypeEnum
{
    GT_Invader = SceneGroupType.FriendGroup,
}

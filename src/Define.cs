/// <summary>
/// Battle groups (RoleAttr.battle_group).
/// </summary>
public class Define
{
    public enum BATTLE_GROUP
    {
        ENUM_BATTLE_GROUP_ANGLE = 1,
        ENUM_BATTLE_GROUP_DEMON = 2,
    }
}

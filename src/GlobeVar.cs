/// <summary>
/// Scene states and battle groups.
/// </summary>
public class GlobeVar
{
    public enum GameStatues
    {
        BeginState = 1,
    }

    public enum BattleGroup
    {
        FirstGroup = Define.BATTLE_GROUP.ENUM_BATTLE_GROUP_ANGLE,
    }
}

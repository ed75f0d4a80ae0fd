/// <summary>
/// Row ids of the GameConfig table read when a scene is set up.
/// </summary>
public enum GameConfigDef
{
    CAN_TRANSFORM_PLAYERLV = 403,
    GangBattleGvGPointo = 404,
    GangBattleGvGPoitn = 405,
}

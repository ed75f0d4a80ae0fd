/// <summary>
/// Player state (PlayerAttr.state) of an activity NPC, after ENUM_PLAYER_STATE.
/// </summary>
public enum ePlayerState
{
    ACTIVITY_NPC = 15,
}

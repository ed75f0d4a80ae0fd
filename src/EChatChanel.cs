/// <summary>
/// Chat channel of a multiplayer room.
/// </summary>
public enum EChatChanel
{
    E_Chat_MP_Room = 1,
}

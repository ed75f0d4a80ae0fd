/// <summary>
/// Room states as the room list shows them (the Client.ROOM_STATUS numbers).
/// </summary>
public enum RoomStatu
{
    ROOM_STATUE_WAITE = Client.ROOM_STATUS_CREATE,
    ROOM_STATUE_READY = Client.ROOM_STATUS_READY,
}

/// <summary>
/// Room and seat states as the room screens compare them.
/// </summary>
public static class EStatus
{
    public const int E_STATUS_NO_READY = (int)RoomSeatFlag.ROOMSEAT_NONREADY;
    public const int E_STATUS_READY = (int)RoomSeatFlag.ROOMSEAT_READY;
    public const int E_STATUS_ROOM_CLOSED = (int)RoomSeatFlag.ROOMSEAT_CLOSED;
    public const int E_STATUS_ROOM_ATACK = 4;
    public const int E_STATUS_CLOSE = HeroMoreRoomController.ROOM_STATE_CLOSED;
    public const int E_STATUS_ROOM_FIGHT = HeroMoreRoomController.ROOM_STATE_FIGHT;
}

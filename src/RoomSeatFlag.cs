/// <summary>
/// States of a room seat.
/// </summary>
public enum RoomSeatFlag
{
    ROOMSEAT_CAN_INVITE = 0,
    ROOMSEAT_CLOSED = 1,
    ROOMSEAT_NONREADY = 2,
    ROOMSEAT_READY = 3,
}

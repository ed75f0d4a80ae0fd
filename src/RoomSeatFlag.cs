/// <summary>
/// States of a room seat (the ERoomSeatStatus numbers).
/// </summary>
public enum RoomSeatFlag
{
    ROOMSEAT_NONREADY = ERoomSeatStatus.E_UNREADY,
    ROOMSEAT_READY = ERoomSeatStatus.E_READY,
    ROOMSEAT_CAN_INVITE = ERoomSeatStatus.E_OPEN,
    ROOMSEAT_CLOSED = ERoomSeatStatus.E_CLOSE,
}

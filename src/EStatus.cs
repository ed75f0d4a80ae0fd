/// <summary>
/// Seat states (ERoomSeatStatus) and room states (EPVERoomStatus) as the room screens compare them;
/// a closed seat is the one RoomSeatController marks closed (NetCommon's), which RoomController reads.
/// </summary>
public static class EStatus
{
    public const int E_STATUS_NO_READY = ERoomSeatStatus.E_UNREADY;
    public const int E_STATUS_READY = ERoomSeatStatus.E_READY;
    public const int E_STATUS_ROOM_ATACK = ERoomSeatStatus.E_OPEN;
    public const int E_STATUS_ROOM_CLOSED = net_protocol.NetCommon.PBRooomStatusType_CLOSE;
    public const int E_STATUS_CLOSE = EPVERoomStatus.ROOM_STATE_CLOSED;
    public const int E_STATUS_ROOM_FIGHT = EPVERoomStatus.ROOM_STATE_FIGHT;
}

/*
 * Shared int constants. AWARDTYPE_ITEM equals EAwardType.E_AWARD_ITEM (3), and const values are
 * compiled into each caller.
 */
namespace net_protocol
{
    public class NetCommon
    {
        public const int PBRooomStatusType_EMPTY = 0;
        public const int PBRooomStatusType_READY = 1;
        public const int PBRooomStatusType_CLOSE = 2;
        public const int AWARDTYPE_ITEM = 3;
        public const int MAX_PLAY_TOWER_COUNT = 3;
    }
}

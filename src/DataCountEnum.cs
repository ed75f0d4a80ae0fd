/// <summary>
/// Ids of the lasting counters (PBCount.id), shared with the server.
/// </summary>
public enum DataCountEnum
{
    ACTIVE_MER = 9,
    ARENA_COUNT = 2,
    CONVOY_GOLD_REFRESH_TIME = 3,
    MONTH_CARD_EXPIREDTIME = 4,
    OPEN_GEM_BAG = 5,
    OPEN_INVENTORY_BAG = 6,
    OPEN_RUNE_BAG = 7,
    OPEN_STONE_BAG = 8,
}

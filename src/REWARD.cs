/// <summary>
/// Reward types of a gift code.
/// </summary>
public enum REWARD
{
    E_CARD_MONEY = 1,
    E_CARD_ARENA_MONEY = 2,
    E_CARD_ITEM = 3,
    E_CARD_POWER = 4,
    E_CARD_TICKET = 5,
    E_CARD_FRIENDSHIP = 6,
    E_CARD_GUILD = 7,
    E_CARD_QIANGHUNSHANGJING = 8,
}

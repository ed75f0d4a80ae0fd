/// <summary>
/// Shop number of the 7v7 kill shop, beside ShopTypes.
/// </summary>
public enum SHOP_ID
{
    SHOP_ID_7V7KILL = 14,
}

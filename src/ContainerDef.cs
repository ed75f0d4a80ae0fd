/// <summary>
/// Bag numbers of CInventory and the shop a bag item is shown for (CItem.m_shopType, the
/// ShopTypes numbers).
/// </summary>
public class ContainerDef
{
    public const int imnormal = 0;
    public const int imsuit = 8;
    public const int immaterial = 6;

    public enum ContainerType
    {
        imGemShop = ShopTypes.ST_Diamond,
        imEquipShop = ShopTypes.ST_Equip,
        imMapShop = ShopTypes.ST_Map,
        imoffshop = ShopTypes.ST_Contribute,
        imMystery = ShopTypes.ST_LimitMarket,
        imBookShop = ShopTypes.ST_Skill,
        imGodWeapon = ShopTypes.ST_GodWeapon,
        imGodWeaponUnload = ShopTypes.ST_GodWeaponUnload,
        imMagicBoxLayin = ShopTypes.ST_MagicBox,
        imMagicBoxUnload = ShopTypes.St_MagicBoxUnload,
        imRuneShop = ShopTypes.ST_RUNE,
        imPVSShop = ShopTypes.ST_PVPStride,
        imSoul = ShopTypes.ST_SoulShop,
        imGangGvG = 17,
        imLibraComposeEquip = 18,
    }
}

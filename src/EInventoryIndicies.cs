/// <summary>
/// Bag number of CInventory of the worn equipment.
/// </summary>
public enum EInventoryIndicies
{
    EII_Equip = 8,
}

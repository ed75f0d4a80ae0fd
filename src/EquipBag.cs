/// <summary>
/// Bag number of CInventory of the first mercenary's equipment.
/// </summary>
public enum EquipBag
{
    Equip_MercenaryBegin = 24,
}

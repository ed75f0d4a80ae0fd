/// <summary>
/// Bag numbers of CInventory that item cells mark with a corner sprite.
/// </summary>
public enum CItemContainerType
{
    E_INVENTORY = 0,
    E_LOOK_EQUIP = 7,
    E_SUIT_BAG = 8,
}

/// <summary>
/// Carries the parameters for opening the EquipCraft UI: the bag to search first and the crafting
/// item.
/// </summary>
public class OpenEquipCraftData
{
    public int choose_equip_bag;
    public CItem craftItem;
    public OpenEquipCraftData(int bag, CItem item)
    {
        choose_equip_bag = bag;
        craftItem = item;
    }
}

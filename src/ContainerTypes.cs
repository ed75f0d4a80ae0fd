/// <summary>
/// Bag number of CInventory of the worn equipment.
/// </summary>
public static class ContainerTypes
{
    public const int TYPE_EQUIPS = 8;
}

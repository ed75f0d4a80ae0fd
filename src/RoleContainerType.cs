/// <summary>
/// Bag numbers of CInventory: the worn equipment and the enhance materials.
/// </summary>
public enum RoleContainerType
{
    Equipment = 8,
    enhance_base = 10,
}

/// <summary>
/// Which bag the equipment craft screen searches first: crafting new equipment starts from the
/// main bag.
/// </summary>
public enum EquipCrafUIType
{
    craftNewEquip = 0,
}

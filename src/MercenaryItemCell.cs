/// <summary>
/// A slot of the mercenary hire list's bag.
/// </summary>
public class MercenaryItemCell : EquipBaseItemCell
{
}

/// <summary>
/// Pairs an operation type with the item it acts on; Equip stays null when no item is passed.
/// </summary>
public class EquipOperator
{
    public EquipOperatorType OperatorType;
    public CItem Equip;
    public EquipOperator(EquipOperatorType type, CItem equip = null)
    {
        OperatorType = type;
        Equip = equip;
    }
}

/// <summary>
/// Item functions used by the orange combine: its equipment and its formulas.
/// </summary>
public static class EquipFunctionType
{
    public const int EquipSecondLvTypeWarrior = (int)ItemFunctionType.IFT_EQUIP;
    public const int ItemSecondLvTypeOrangeFormula = 519;
}

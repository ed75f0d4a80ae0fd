/// <summary>
/// Combine categories (the ItemCombineType table's Type column) of the orange equipment.
/// </summary>
public static class OrangeData
{
    public const int OrangeEquip = 1;
    public const int ShengBingEquip = 2;
    public const int SenLuoEquip = 3;
}

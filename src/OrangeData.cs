/// <summary>
/// Combine categories (the ItemCombineType table's Type column) of the orange equipment: the 3 to 5 the
/// combine screen's orange mode lists (ItemCombineManager; CombineType Orange, RedCombine, RedUpgrade).
/// </summary>
public static class OrangeData
{
    public const int OrangeEquip = 3;
    public const int ShengBingEquip = 4;
    public const int SenLuoEquip = 5;
}

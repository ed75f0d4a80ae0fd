/// <summary>
/// Item function of the aptitude wash stones.
/// </summary>
public enum CItemType
{
    CITEM_FUNC_WASH_ZIZHI = 520,
}

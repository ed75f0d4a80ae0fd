/// <summary>
/// Item functions that a container lists.
/// </summary>
public static class CContainerItemFunction
{
    public const int ConsignalSale = (int)ItemFunctionType.IFT_EQUIP;
}

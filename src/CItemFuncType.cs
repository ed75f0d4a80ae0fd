/// <summary>
/// Item functions (the item table's Function column) that item cells tell apart.
/// </summary>
public enum CItemFuncType
{
    E_FUNC_TYPE_EQUIPMENT = ItemFunctionType.IFT_EQUIP,
    E_FUNC_TYPE_GEM = ItemFunctionType.IFT_GEM,
    E_FUNC_TYPE_GHOST = ItemFunctionType.IFT_GHOST,
    E_FUNC_TYPE_SOUL_T = 801,
}

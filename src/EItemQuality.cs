/// <summary>
/// Item quality, as an index of CItemProto.QualityColor.
/// </summary>
public enum EItemQuality
{
    ITEM_QUALITY_PURPLE = 5,
}

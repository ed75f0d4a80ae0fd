/// <summary>
/// Item qualities, as indexes of CItemProto.QualityColor.
/// </summary>
public enum ItemQuality
{
    UNCOMMON = 4,
    RARE = 5,
    EPIC = 6,
    HEIRLOOM = 9,
}

/// <summary>
/// Item quality, as an index of CItemProto.QualityColor.
/// </summary>
public enum qColor
{
    qPink = 9,
}

/// <summary>
/// Item qualities, as indexes of CItemProto.QualityColor.
/// </summary>
public class item_operator
{
    public enum E_Quality
    {
        E_ORANGE = 6,
    }
}

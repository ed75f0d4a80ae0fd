/// <summary>
/// Text ids of the tooltip buttons items offer.
/// </summary>
public class TipsCustomBtnText
{
    public static class DefaultText
    {
        public const int DefaultText_228_EquipAttrChange = 228;
    }
}

/// <summary>
/// Stores a rune's type and its tooltip kind, defaulting to the bag tooltip.
/// </summary>
public class MutableRuneAttrib
{
    public int RuneType;
    //Tooltip type
    public EnumRune_ToolTip TooltipType = EnumRune_ToolTip.EnmRune_ToolTip_Bag;
}

/// <summary>
/// Carries only the tooltip kind used when showing a gem.
/// </summary>
public class MutableGemAttrib
{
    public EnmGem_ToolTip ToolTipType;
    public MutableGemAttrib() { }    
}

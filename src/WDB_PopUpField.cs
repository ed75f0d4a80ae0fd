/// <summary>
/// Fetches the pop-up table's eight column handles from CDataMgr.PopUp once, at first use of the
/// class; they stay 0 if the table is null then.
/// </summary>
public class WDB_PopUpField
{
	public static readonly int Id;
	public static readonly int PopUpType;
	public static readonly int PopUpParam;
	public static readonly int WindowName;
    public static readonly int Text;
    public static readonly int OffsetX;
    public static readonly int OffsetY;
    public static readonly int NextPopUp;
	
	
	static WDB_PopUpField()
	{
		WDBData data = CDataMgr.PopUp;
		if( data != null )
		{
			// Id is filled from the column spelled "ID"; the other seven strings match their field
			// names.
			data.GetFieldByName("ID", out Id);
			data.GetFieldByName("PopUpType", out PopUpType);
			data.GetFieldByName("PopUpParam", out PopUpParam);
			data.GetFieldByName("WindowName", out WindowName);
			data.GetFieldByName("Text", out Text);
            data.GetFieldByName("OffsetX", out OffsetX);
            data.GetFieldByName("OffsetY", out OffsetY);
            data.GetFieldByName("NextPopUp", out NextPopUp);
		}
	}
}

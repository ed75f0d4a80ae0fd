/// <summary>
/// Resolves two column indices of CDataMgr.Hint; Desc is read from the column named Dec.
/// </summary>
public class WDB_HintField
{
	public static readonly int Id;
	public static readonly int Desc;
	
	public WDB_HintField() { }
	
	static WDB_HintField()
	{
		WDBData data = CDataMgr.Hint;
		if( data != null )
		{
			data.GetFieldByName( "ID", out Id );
			data.GetFieldByName( "Dec", out Desc );
		}
	}
}

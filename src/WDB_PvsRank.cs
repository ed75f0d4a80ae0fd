/// <summary>
/// Reads the PvsRank table's eight column handles, ID through match, from CDataMgr.PvsRank once at
/// first use of the class; they stay 0 if the table is null then. Each string is the field name as
/// written, including the lower-case ones.
/// </summary>
public class WDB_PvsRank
{
	public static readonly int ID;
	public static readonly int kind;
	public static readonly int direction;
	public static readonly int point;
	public static readonly int scale;
	public static readonly int relate;
	public static readonly int opentime;
	public static readonly int match;
	
	
	static WDB_PvsRank()
	{
		WDBData data = CDataMgr.PvsRank;
		if( data != null )
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("kind", out kind);
			data.GetFieldByName("direction", out direction);
			data.GetFieldByName("point", out point);
			data.GetFieldByName("scale", out scale);
			data.GetFieldByName("relate", out relate);
			data.GetFieldByName("opentime", out opentime);
			data.GetFieldByName("match", out match);
			
		}
	}
}

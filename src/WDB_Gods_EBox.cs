/// <summary>
/// Resolves ten column indices, from ID to Cost, of the table exposed as CDataMgr.MagicBox rather
/// than one named after this class. The static constructor runs before any field is first read, so
/// callers need no setup call. If the table is null, every index stays 0.
/// </summary>
public class WDB_Gods_EBox
{
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int Kind;
	public static readonly int Output;
	public static readonly int Evalue;
	public static readonly int Erare;
	public static readonly int ErareLevel;
	public static readonly int Element;
	public static readonly int Times;
	public static readonly int Cost;
	
	public WDB_Gods_EBox() { }
	
	static WDB_Gods_EBox()
	{
		WDBData data = CDataMgr.MagicBox;
		if (data != null)
		{
			data.GetFieldByName( "ID", out ID );
			data.GetFieldByName( "Name", out Name );
			data.GetFieldByName( "Kind", out Kind );
			data.GetFieldByName( "Output", out Output );
			data.GetFieldByName( "Evalue", out Evalue );
			data.GetFieldByName( "Erare", out Erare );
			data.GetFieldByName( "ErareLevel", out ErareLevel );
			data.GetFieldByName( "Element", out Element );
			data.GetFieldByName( "Times", out Times );
			data.GetFieldByName( "Cost", out Cost );
		}
	}
}

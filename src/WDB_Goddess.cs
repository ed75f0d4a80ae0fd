/// <summary>
/// Resolves CDataMgr.Goddess column indices. Icon reads the PeopleIcon column, and PosX and PosY
/// read Pos_X and Pos_Y, so field and column names differ there.
/// </summary>
public class WDB_Goddess
{
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int Icon;
	public static readonly int PosX;
	public static readonly int PosY;
	public static readonly int Colour_0;
	public static readonly int Colour_1;
	
	public WDB_Goddess() { }
	
	static WDB_Goddess()
	{
		WDBData data = CDataMgr.Goddess;
		if (data != null)
		{
			data.GetFieldByName( "ID", out ID );
			data.GetFieldByName( "Name", out Name );
			data.GetFieldByName( "PeopleIcon", out Icon );
			data.GetFieldByName( "Pos_X", out PosX );
			data.GetFieldByName( "Pos_Y", out PosY );
			data.GetFieldByName( "Colour_0", out Colour_0 );
			data.GetFieldByName( "Colour_1", out Colour_1 );
		}
	}
}

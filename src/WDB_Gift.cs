/*
 * Resolves the ID and Gift0 to Gift9 column indices of CDataMgr.Gift in the static constructor.
 * GetGiftEquips then walks every record and gathers each positive value found in those ten gift
 * columns into one set.
 */
using System.Collections.Generic;

public class WDB_Gift
{
	public static readonly int Id;
	public static readonly int Gift0;
	public static readonly int Gift1;
	public static readonly int Gift2;
	public static readonly int Gift3;
	public static readonly int Gift4;
	public static readonly int Gift5;
	public static readonly int Gift6;
	public static readonly int Gift7;
	public static readonly int Gift8;
	public static readonly int Gift9;

	public WDB_Gift() { }
	
	static WDB_Gift()
	{
		WDBData data = CDataMgr.Gift;
		if( data != null )
		{
			data.GetFieldByName( "ID", out Id );
			data.GetFieldByName( "Gift0", out Gift0 );
			data.GetFieldByName( "Gift1", out Gift1 );
			data.GetFieldByName( "Gift2", out Gift2 );
			data.GetFieldByName( "Gift3", out Gift3 );
			data.GetFieldByName( "Gift4", out Gift4 );
			data.GetFieldByName( "Gift5", out Gift5 );
			data.GetFieldByName( "Gift6", out Gift6 );
			data.GetFieldByName( "Gift7", out Gift7 );
			data.GetFieldByName( "Gift8", out Gift8 );
			data.GetFieldByName( "Gift9", out Gift9 );
		}
	}

	/// <summary>
	/// Duplicates across columns or records collapse in the HashSet, and zero or negative cells are
	/// dropped. For example, rows {Gift0 5, Gift1 0} and {Gift0 5, Gift2 8} give {5, 8}. The ID
	/// column is not read.
	/// </summary>
	public static HashSet<int> GetGiftEquips()
	{
		HashSet<int> set = new HashSet<int>();
		for(int i = 0; i < CDataMgr.Gift.GetRecordCount(); ++i)
		{
			// Each cell is cast to int, so all ten gift columns are expected to hold integer
			// values.
			int id = (int)CDataMgr.Gift.GetDataByNumber(i, WDB_Gift.Gift0);
			if (id > 0)
			{
				set.Add(id);
			}
			id = (int)CDataMgr.Gift.GetDataByNumber(i, WDB_Gift.Gift1);
			if (id > 0)
			{
				set.Add(id);
			}
			id = (int)CDataMgr.Gift.GetDataByNumber(i, WDB_Gift.Gift2);
			if (id > 0)
			{
				set.Add(id);
			}
			id = (int)CDataMgr.Gift.GetDataByNumber(i, WDB_Gift.Gift3);
			if (id > 0)
			{
				set.Add(id);
			}
			id = (int)CDataMgr.Gift.GetDataByNumber(i, WDB_Gift.Gift4);
			if (id > 0)
			{
				set.Add(id);
			}
			id = (int)CDataMgr.Gift.GetDataByNumber(i, WDB_Gift.Gift5);
			if (id > 0)
			{
				set.Add(id);
			}
			id = (int)CDataMgr.Gift.GetDataByNumber(i, WDB_Gift.Gift6);
			if (id > 0)
			{
				set.Add(id);
			}
			id = (int)CDataMgr.Gift.GetDataByNumber(i, WDB_Gift.Gift7);
			if (id > 0)
			{
				set.Add(id);
			}
			id = (int)CDataMgr.Gift.GetDataByNumber(i, WDB_Gift.Gift8);
			if (id > 0)
			{
				set.Add(id);
			}
			id = (int)CDataMgr.Gift.GetDataByNumber(i, WDB_Gift.Gift9);
			if (id > 0)
			{
				set.Add(id);
			}
		}
		return set;
	}
}

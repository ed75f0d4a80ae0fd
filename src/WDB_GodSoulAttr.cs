/// <summary>
/// Resolves CDataMgr.GodSoulAttr column indices, including MAX_Attr pairs of attribute and
/// attribute-value columns kept in two parallel arrays.
/// </summary>
public class WDB_GodSoulAttr
{
	public static readonly int MAX_Attr;

	public static readonly int ID;
	public static readonly int SoulId;
	public static readonly int Name;
	public static readonly int SoulLevel;
	public static readonly int[] Effect;
	public static readonly int[] EffectValue;
	
	public WDB_GodSoulAttr() { }
	
	static WDB_GodSoulAttr()
	{
		// MAX_Attr is set before the arrays are sized from it, so both arrays get four slots.
		MAX_Attr = 4;

		Effect = new int[MAX_Attr];
		EffectValue = new int[MAX_Attr];

		WDBData data = CDataMgr.GodSoulAttr;
		if (data != null)
		{
			data.GetFieldByName( "ID", out ID );
			data.GetFieldByName( "SoulId", out SoulId );
			data.GetFieldByName( "Name", out Name );
			data.GetFieldByName( "SoulLevel", out SoulLevel );

			for (int i = 0; i < MAX_Attr; ++i)
			{
				// Column names are 1-based: slot 0 reads SoulAttr1 and AttrNum1, and slot 3 reads
				// SoulAttr4 and AttrNum4.
				data.GetFieldByName(string.Format("SoulAttr{0:d}", i + 1), out Effect[i]);
				data.GetFieldByName(string.Format("AttrNum{0:d}", i + 1), out EffectValue[i]);
			}
		}
	}
}

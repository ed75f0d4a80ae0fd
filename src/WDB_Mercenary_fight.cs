/// <summary>
/// Reads the mercenary-fight table's column handles once, including five Effect/num pairs held in
/// parallel arrays.
/// </summary>
public class WDB_Mercenary_fight
{
	public static readonly int FlghtLv;
	public static readonly int NumSum;
	public static readonly int[] Effect;
	public static readonly int[] num;
	public static readonly int FlghtIcon;
	
	
	static WDB_Mercenary_fight()
	{
		// Sized before the null check, so both arrays exist even with no table; i = 4 reads
		// "Effect4" and "num4", with no underscore.
		Effect = new int[5];
		num = new int[5];
		WDBData data = CDataMgr.Mercenary_fight;
		if( data != null )
		{
			data.GetFieldByName("FlghtLv", out FlghtLv);
			data.GetFieldByName("NumSum", out NumSum);
			for (int i = 0; i < Effect.Length; i ++)
			{
				data.GetFieldByName("Effect" + i.ToString(), out Effect[i]);
				data.GetFieldByName("num" + i.ToString(), out num[i]);
			}
			data.GetFieldByName("FlghtIcon", out FlghtIcon);
			
		}
	}
}

/// <summary>
/// Resolves the convoy AP box table's column handles once, with three numbered item ID and item
/// count columns stored in two parallel arrays.
/// </summary>
public class WDB_ConvoyApBox
{
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int LimitBuy;
	public static readonly int ApNum;
	public static int ItemNum;
	public static readonly int[] ItemID_X;
	public static readonly int[] ItemNum_X;

	public WDB_ConvoyApBox()
	{
	}

	static WDB_ConvoyApBox()
	{
		// ItemNum is writable, yet the arrays are sized from it only here, so changing it later
		// does not resize them.
		WDB_ConvoyApBox.ItemNum = 3;
		WDB_ConvoyApBox.ItemID_X = new int[WDB_ConvoyApBox.ItemNum];
		WDB_ConvoyApBox.ItemNum_X = new int[WDB_ConvoyApBox.ItemNum];
		WDBData convoyApBox = CDataMgr.ConvoyApBox;
		if (convoyApBox != null)
		{
			convoyApBox.GetFieldByName("ID", out WDB_ConvoyApBox.ID);
			convoyApBox.GetFieldByName("Name", out WDB_ConvoyApBox.Name);
			convoyApBox.GetFieldByName("LimitBuy", out WDB_ConvoyApBox.LimitBuy);
			convoyApBox.GetFieldByName("ApNum", out WDB_ConvoyApBox.ApNum);
			for (int i = 0; i < WDB_ConvoyApBox.ItemNum; i++)
			{
				// i = 0 reads ItemID_1 and ItemNum_1.
				string fieldName = "ItemID_" + (i + 1);
				convoyApBox.GetFieldByName(fieldName, out WDB_ConvoyApBox.ItemID_X[i]);
				string fieldName2 = "ItemNum_" + (i + 1);
				convoyApBox.GetFieldByName(fieldName2, out WDB_ConvoyApBox.ItemNum_X[i]);
			}
		}
	}
}

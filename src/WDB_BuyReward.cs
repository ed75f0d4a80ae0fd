/// <summary>
/// Resolves the buy-reward table's field handles once, on first use of the class, so other code can
/// read its columns by handle. Three numbered groups of BuyType, Number and Multiple columns fill
/// parallel arrays, and if the table is absent every handle stays 0.
/// </summary>
public class WDB_BuyReward
{
	public static readonly int SceneID;
	public static readonly int SceneName;
	public static readonly int Max_Type;
	public static readonly int[] BuyType;
	public static readonly int[] Number;
	public static readonly int[] Multiple;

	public WDB_BuyReward()
	{
	}

	static WDB_BuyReward()
	{
		WDB_BuyReward.Max_Type = 3;
		WDB_BuyReward.BuyType = new int[WDB_BuyReward.Max_Type];
		WDB_BuyReward.Number = new int[WDB_BuyReward.Max_Type];
		WDB_BuyReward.Multiple = new int[WDB_BuyReward.Max_Type];
		WDBData buyReward = CDataMgr.BuyReward;
		if (buyReward != null)
		{
			buyReward.GetFieldByName("SceneID", out WDB_BuyReward.SceneID);
			buyReward.GetFieldByName("SceneName", out WDB_BuyReward.SceneName);
			for (int i = 0; i < WDB_BuyReward.Max_Type; i++)
			{
				// Column names are 1-based while the slots are 0-based, so i = 0 reads BuyType_1,
				// Number_1_1 and Multiple_1_2.
				buyReward.GetFieldByName(string.Format("BuyType_{0:d}", i + 1), out WDB_BuyReward.BuyType[i]);
				buyReward.GetFieldByName(string.Format("Number_{0:d}_1", i + 1), out WDB_BuyReward.Number[i]);
				buyReward.GetFieldByName(string.Format("Multiple_{0:d}_2", i + 1), out WDB_BuyReward.Multiple[i]);
			}
		}
	}
}

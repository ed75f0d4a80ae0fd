
/// <summary>
/// Fetches the Id and Cost handles of CDataMgr.PvsBuyTime and looks up a cost by Id.
/// </summary>
public class WDB_PvsBuyTime
{
	public static readonly int Id;
	public static readonly int Cost;
	
	static WDB_PvsBuyTime()
	{
		WDBData data = CDataMgr.PvsBuyTime;
		if (data != null)
		{
			data.GetFieldByName("Id", out Id);
			data.GetFieldByName("Cost", out Cost);
			
		}
	}

	/// <summary>
	/// Returns the Cost of the first row whose Id equals num, skipping null lines; with no match it
	/// returns 180.
	/// </summary>
	public static int GetPvsIntegralCost(int num)
	{
		int integral = 180;
		for (int i = 0; i < CDataMgr.PvsBuyTime.GetRecordCount(); i++)
		{
			WDBSheetLine line = CDataMgr.PvsBuyTime.GetDataByNumber(i);
			if (line != null)
			{
				if(line.GetData<int>(WDB_PvsBuyTime.Id) == num)
				{
					integral = line.GetData<int>(WDB_PvsBuyTime.Cost);
					break;
				}
			}
		}
		return integral;
	}
}

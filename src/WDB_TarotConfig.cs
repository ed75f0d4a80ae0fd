/*
 * Looks up the tarot config columns and answers two questions about a config entry. Both methods
 * scan the rows in order and use the first row whose ID column equals the given number.
 */
using UnityEngine;

/// <summary>
/// 塔罗牌配置
/// </summary>
public class WDB_TarotConfig
{
	public static readonly int ID;
	public static readonly int CostType;
	public static readonly int Expend;
    public static readonly int Name;
	static WDB_TarotConfig()
	{
		WDBData data = CDataMgr.TarotConfig;
		
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("CostType", out CostType);
			data.GetFieldByName("Expend", out Expend);
            data.GetFieldByName("Name", out Name);
		}		
	}
	public static bool ShouldCostMoeny(int num)
	{
		// Stays false when no row matches, so an unknown number is reported as not costing money.
		bool retValue = false;
		for (int i = 0; i < CDataMgr.TarotConfig.GetRecordCount(); i++)
		{
			WDBSheetLine line = CDataMgr.TarotConfig.GetDataByNumber(i);
			if (line != null)
			{
				if (line.GetData<int>(ID) == num)
				{
					// True only when Expend is positive; an Expend of 0 or below gives false.
					retValue = line.GetData<int>(Expend)> 0 ? true : false;
					break;
				}
			}
		}
		return retValue;
	}
	
	public static string GetExpendStr(int num)
	{
		// Returned unchanged when no row has a matching ID.
		string retValue = string.Empty;
		for (int i = 0; i < CDataMgr.TarotConfig.GetRecordCount(); i++)
		{
			WDBSheetLine line = CDataMgr.TarotConfig.GetDataByNumber(i);
			if (line != null)
			{
				if (line.GetData<int>(ID) == num)
				{
					retValue = line.GetData<string>(Name);
					break;
				}
			}
		}
		return retValue;
	}
}

/*
 * Holds the wing config table's column positions and reads single settings from it. Each getter
 * takes its value from row 1 of CDataMgr.WingConfig. When the table is null, each getter returns a
 * fallback: 0 for costs and false for the fly check. The fields are static, so no component
 * instance is used.
 */
using UnityEngine;

/// <summary>
/// 阴阳飞升参数
/// </summary>
public class WDB_WingConfig:MonoBehaviour
{
	public static readonly int ID;
	public static readonly int MaxCost;
	public static readonly int  LightNum1;
	public static readonly int  LightNum2;
	public static readonly int  LightNum3;
	public static readonly int  FreeTimes;
	public static readonly int  BeginX3;
	public static readonly int  BaseX3;
	public static readonly int  AddX3;
	
	public static readonly int Light1;
	public static readonly int Light2;
	public static readonly int Light3;
	public static readonly int LightCost;

    public static readonly int FlyLevel;

    static WDB_WingConfig()
	{
		WDBData data = CDataMgr.WingConfig;
		
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("MaxCost", out MaxCost);
			data.GetFieldByName("LightNum1", out LightNum1);
			data.GetFieldByName("LightNum2", out LightNum2);
			data.GetFieldByName("LightNum3", out LightNum3);
			data.GetFieldByName("FreeTimes", out FreeTimes);
			data.GetFieldByName("BeginX3", out BeginX3);
			data.GetFieldByName("BaseX3", out BaseX3);
			data.GetFieldByName("AddX3", out AddX3);
			
			data.GetFieldByName("Light1", out Light1);
			data.GetFieldByName("Light2", out Light2);
			data.GetFieldByName("Light3", out Light3);
			data.GetFieldByName("LightCost", out LightCost);
            data.GetFieldByName("FlyLevel", out FlyLevel);
		}		
	}
	
	public static int GetUpgradeVirtueRedCost()
	{
		int retValue = 0;
		
		WDBData data = CDataMgr.WingConfig;
		
		if (data != null)
		{
			// Only row 1 is read, so the config acts as a single record.
			retValue = data.GetData<int>(1, MaxCost);
		}
		
		return retValue;
	}
	
	public static int GetRefreshLightCost()
	{
		int retValue = 0;
		
		WDBData data = CDataMgr.WingConfig;
		
		if (data != null)
		{
			retValue = data.GetData<int>(1, LightCost);
		}
		
		return retValue;
	}
	
    /// <summary>
    /// 能否打开直接飞行
    /// </summary>
    /// <param name="wingLevel"></param>
    /// <returns></returns>
    public static bool ShouldShowCityFly(int wingLevel)
    {
        WDBData data = CDataMgr.WingConfig;

        if (data != null)
        {
            // The test is inclusive: with FlyLevel 5 in row 1, a wingLevel of 5 returns true and a
            // wingLevel of 4 returns false.
            return wingLevel >= data.GetData<int>(1, FlyLevel);
        }

        // A null table gives false for every wingLevel.
        return false;
    }
}

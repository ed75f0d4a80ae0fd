/*
 * Looks up the virtue level table's columns once and offers per-level getters over
 * CDataMgr.VirtueLevel. Each getter fetches the table again and passes level as the row argument
 * of GetData, together with one of the cached columns. When the table is null, each getter falls
 * back to a fixed value: null for names and icons, 0 for costs and attributes, and 100 for the
 * maximum light.
 */
using UnityEngine;

/// <summary>
/// 战功等级
/// </summary>
public class WDB_VirtueLevel
{
	public static readonly int ID;
	public static readonly int LvName;
	public static readonly int LvIcon;
	public static readonly int BigIcon;
	public static readonly int Plume;
	public static readonly int Money;
	public static readonly int BasePercent;
	public static readonly int LowLight;
	public static readonly int HighLight;
	public static readonly int MaxLight;
	public static readonly int MaxPercent;
    public static readonly int Xcost;
    public static readonly int Ycost;
	
	static WDB_VirtueLevel()
	{
		WDBData data = CDataMgr.VirtueLevel;
		
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("LvName", out LvName);
			data.GetFieldByName("LvIcon", out LvIcon);
			data.GetFieldByName("BigIcon", out BigIcon);
			data.GetFieldByName("Plume", out Plume);
			data.GetFieldByName("Money", out Money);
			data.GetFieldByName("BasePercent", out BasePercent);
			data.GetFieldByName("LowLight", out LowLight);
			data.GetFieldByName("HighLight", out HighLight);
			data.GetFieldByName("MaxLight", out MaxLight);
			data.GetFieldByName("MaxPercent", out MaxPercent);
            data.GetFieldByName("Xcost", out Xcost);
            data.GetFieldByName("Ycost", out Ycost);
		}		
	}
	public static string GetIconName(int level)
	{
		WDBData data = CDataMgr.VirtueLevel;
		if ( data != null )
		{
			// Returns whatever GetData yields for that row; the null fallback applies only when
			// the table itself is missing.
			return data.GetData<string>(level, LvIcon);
		}
		return null;
	}
	
	public static string GetUpgradeIconName(int level)
	{
		WDBData data = CDataMgr.VirtueLevel;
		if ( data != null )
		{
			return data.GetData<string>(level, BigIcon);
		}
		return null;
	}
	public static string GetVirtueLevelName(int level)
	{
		WDBData data = CDataMgr.VirtueLevel;
		if ( data != null )
		{
			return data.GetData<string>(level, LvName);
		}
		return null;
	}
	
	public static int GetVirtueAttrNum(int virtueId, int level, int type)
	{
		int retValue = 0;
		
		WDBData data = CDataMgr.VirtueLevel;
		if ( data != null )
		{
			// The attribute column is chosen by a built name instead of a cached position, so
			// virtueId 2 and type 3 read the column Vir_2_3.
			retValue = data.GetData<int>(level, string.Format("Vir_{0}_{1}", virtueId, type));
		}
		
		return retValue;
	}
	
	public static float GetBassSuccessNum(int level)
	{
		float retValue = 0;
		
		WDBData data = CDataMgr.VirtueLevel;
		if ( data != null )
		{
			// The stored integer is scaled by 10000 into a fraction, so 2500 becomes 0.25; the
			// float literal keeps the division from being truncated to 0.
			retValue = data.GetData<int>(level, BasePercent) / 10000f;
		}
		
		return retValue;
	}
	
	public static int GetVirtueGodPointMaxValue(int level)
	{
		// 100 is only the fallback for an absent table; otherwise the MaxLight cell replaces it.
		int retValue = 100;
		
		WDBData data = CDataMgr.VirtueLevel;
		if ( data != null )
		{
			retValue = data.GetData<int>(level, MaxLight);
		}
		return retValue;
	}
	
	public static int GetVirtueUpgradeLightCost(int level)
	{
		int retValue = 0;
		
		WDBData data = CDataMgr.VirtueLevel;
		if ( data != null )
		{
			// The light cost of an upgrade is read from the Plume column.
			retValue = data.GetData<int>(level, Plume);
		}
		
		return retValue;
	}
	
	public static int GetVirtueUpgradeMoneyCost(int level)
	{
		int retValue = 0;
		
		WDBData data = CDataMgr.VirtueLevel;
		if ( data != null )
		{
			retValue = data.GetData<int>(level, Money);
		}
		
		return retValue;
	}

    public static int GetVirtueUpgradeDymondCost(int level)
    {
        int retValue = 0;

        WDBData data = CDataMgr.VirtueLevel;
        if (data != null)
        {
            // GetVirtueUpgradeDymondCost reads Xcost and GetVirtueUpgradeDymondMoneyCost reads
            // Ycost, not the Money column used above.
            retValue = data.GetData<int>(level, Xcost);
        }

        return retValue;
    }
	
	public static int GetVirtueUpgradeDymondMoneyCost(int level)
    {
        int retValue = 0;

        WDBData data = CDataMgr.VirtueLevel;
        if (data != null)
        {
            retValue = data.GetData<int>(level, Ycost);
        }

        return retValue;
    }
}

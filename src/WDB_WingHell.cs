/*
 * Looks up the wing hell table's columns and maps a virtue ID to a row ID by scanning
 * CDataMgr.WingHell.
 */
using UnityEngine;

/// <summary>
/// 阎罗殿
/// </summary>
public class WDB_WingHell
{
	public static readonly int ID;
	public static readonly int HellName;
	public static readonly int HeavenName;
	public static readonly int OpenVir;
	
	static WDB_WingHell()
	{
		WDBData data = CDataMgr.WingHell;
		
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("HellName", out HellName);
			data.GetFieldByName("HeavenName", out HeavenName);
			data.GetFieldByName("OpenVir", out OpenVir);
		}		
	}
	/// <summary>
	/// 获取地府与天堂的地图Id
	/// </summary>
	/// <param name="virtueID"></param>
	/// <returns></returns>
	public static int GetMapId(int virtueID)
	{
		// 1 is the result when no row's OpenVir equals virtueID; otherwise the method returns the
		// ID of the first matching row.
		int retValue = 1;
		int nRecordNumber = CDataMgr.WingHell.GetRecordCount();
		for (int i = 0; i < nRecordNumber; i++)
		{
			WDBSheetLine line = CDataMgr.WingHell.GetDataByNumber(i);
			// A null line is skipped and the scan goes on.
			if (line != null)
			{
				int curVirtueId = line.GetData<int>(OpenVir);
				if (curVirtueId == virtueID)
				{
					retValue = line.GetData<int>(ID);
					break;
				}
			}
		}
		return retValue;
	}
}

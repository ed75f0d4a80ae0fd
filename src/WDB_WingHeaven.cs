/*
 * Keeps three column positions of the wing heaven table, read from CDataMgr.WingHeaven on first
 * use; all three stay 0 if that table is null.
 */
using UnityEngine;

/// <summary>
/// 阎罗之上的地图信息
/// </summary>
public class WDB_WingHeaven:MonoBehaviour
{
	public static readonly int ID;
	public static readonly int LightPos;
	public static readonly int OpenLight;
	
	static WDB_WingHeaven()
	{
		WDBData data = CDataMgr.WingHeaven;
		
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("LightPos", out LightPos);
			data.GetFieldByName("OpenLight", out OpenLight);
		}		
	}
	
}

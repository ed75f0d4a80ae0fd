/*
 * Keeps the tower table's column positions as static fields, filled from CDataMgr.Tower by the
 * static constructor. Callers read them through the type, so no component instance is needed, and
 * they stay 0 when the table is null.
 */
using UnityEngine;

/// <summary>
/// 爬塔
/// </summary>
public class WDB_TowerField:MonoBehaviour
{
	public static readonly int Id;
	public static readonly int Name;
	public static readonly int NameX;
	public static readonly int UnLockLevel;
	public static readonly int Icon_UnActive;
	public static readonly int Icon_Active;
	public static readonly int Pos_X;
	public static readonly int Pos_Y;
	
	static WDB_TowerField()
	{
		WDBData data = CDataMgr.Tower;
		
		if (data != null)
		{
			data.GetFieldByName("ID", out Id);
			data.GetFieldByName("Name", out Name);
			data.GetFieldByName("NameX", out NameX);
			data.GetFieldByName("UnLockLevel", out UnLockLevel);
			data.GetFieldByName("Icon_UnActive", out Icon_UnActive);
			data.GetFieldByName("Icon_Active", out Icon_Active);
			data.GetFieldByName("Pos_X", out Pos_X);
			data.GetFieldByName("Pos_Y", out Pos_Y);
		}		
	}
}

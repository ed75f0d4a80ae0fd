/*
 * Stores the treasure template table's column positions, looked up once by header name from
 * CDataMgr.Treasure in the static constructor. The four Add_ columns are found the same way as the
 * rest, and every field stays 0 if the table is null.
 */
using UnityEngine;

/// <summary>
/// 宝物模板
/// 日期：2011年9月2日 17:45:29
/// 描述：存储宝物模板表格数据
/// </summary>
public class WDB_TreasureField
{
	public static readonly int ID;
	public static readonly int Typename;
	public static readonly int Typename1;
	public static readonly int miaoshu;
	public static readonly int Icon;
	public static readonly int IconScale;
	
	public static readonly int Add_a;
	public static readonly int Add_b;
	public static readonly int Add_c;
	public static readonly int Add_d;
	
	static WDB_TreasureField()
	{
		WDBData data = CDataMgr.Treasure;
		
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("Typename1", out Typename1);
			data.GetFieldByName("Typename", out Typename);
			data.GetFieldByName("miaoshu", out miaoshu);
			data.GetFieldByName("Icon", out Icon);
			data.GetFieldByName("IconScale", out IconScale);
			data.GetFieldByName("Add_a", out Add_a);
			data.GetFieldByName("Add_b", out Add_b);
			data.GetFieldByName("Add_c", out Add_c);
			data.GetFieldByName("Add_d", out Add_d);
		}		
	}
	
}

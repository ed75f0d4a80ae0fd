/*
 * Keeps the column positions of the star table in read-only static ints. The static constructor
 * runs once, before the first use of any field, and fills each field through GetFieldByName from
 * CDataMgr.Star. When that table is null, nothing is looked up and every field stays 0.
 */
using System;
using UnityEngine;
/// <summary>
///  星座数据
/// </summary>
public class CStarTableField
{
	public static readonly int Number;
	public static readonly int UnLock;
	public static readonly int Type;
	public static readonly int Location;
	public static readonly int ParentNum;
	public static readonly int Size;
	public static readonly int Enable;
	public static readonly int XSitZ;
	public static readonly int YSitZ;
	public static readonly int Bit_1;
    public static readonly int Bit_1_1;
	
	public static readonly int StarLevel;
	public static readonly int StarCord;
	public static readonly int Pro1;
	public static readonly int Pro2;
	public static readonly int Pro3;
	public static readonly int Level_1;
	public static readonly int Level_1_1;
	public static readonly int Level_2;
	public static readonly int Level_2_1;  
	
	static CStarTableField()
	{
		WDBData data = CDataMgr.Star;
		
		if (data != null)
		{
			data.GetFieldByName("Number", out Number);
			// The lookup strings, not the field names, must match the table headers. Here Unlock,
			// Enabled, Xsitz and Ysitz are spelled differently from the fields UnLock, Enable,
			// XSitZ and YSitZ.
			data.GetFieldByName("Unlock", out UnLock);
			data.GetFieldByName("Type", out Type);
			data.GetFieldByName("Location", out Location);
			data.GetFieldByName("ParentNum", out ParentNum);
			data.GetFieldByName("Size", out Size);
			data.GetFieldByName("Enabled", out Enable);
			data.GetFieldByName("Xsitz", out XSitZ);
			data.GetFieldByName("Ysitz", out YSitZ);
			data.GetFieldByName("Bit_1", out Bit_1);
            data.GetFieldByName("Bit_1_1", out Bit_1_1);
			data.GetFieldByName("StarLevel", out StarLevel);
			data.GetFieldByName("Pro1", out Pro1);
			data.GetFieldByName("Pro2", out Pro2);
			data.GetFieldByName("Pro3", out Pro3);
			data.GetFieldByName("Level_1", out Level_1);
			data.GetFieldByName("Level_1_1", out Level_1_1);
			data.GetFieldByName("Level_2", out Level_2);
            data.GetFieldByName("Level_2_1", out Level_2_1);  
            data.GetFieldByName("StarCord", out StarCord);
		}	
	}
}

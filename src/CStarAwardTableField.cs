/*
 * Looks up the column positions of the star award table once, in the static constructor, and keeps
 * them in read-only static ints that other code passes when reading rows. If CDataMgr.StarAward is
 * null, every field keeps the default 0.
 */
using System;
using UnityEngine;
/// <summary>
/// 星座奖励数据
/// </summary>
public class CStarAwardTableField
{
	public static readonly int StarNo;
	public static readonly int StarName;
	public static readonly int Number;

	public static readonly int Award;
	public static readonly int Attribute;
	public static readonly int Award1;
	public static readonly int Attribute1;
	public static readonly int Award2;
	public static readonly int Attribute2;
	
	static CStarAwardTableField()
	{
		WDBData data = CDataMgr.StarAward;
		
		if (data != null)
		{
			data.GetFieldByName("StarNo", out StarNo);
			data.GetFieldByName("StarName", out StarName);
			data.GetFieldByName("Number", out Number);
			data.GetFieldByName("Award", out Award);
			data.GetFieldByName("Attribute", out Attribute);
			data.GetFieldByName("Award1", out Award1);
			data.GetFieldByName("Attribute1", out Attribute1);
			data.GetFieldByName("Award2", out Award2);
            data.GetFieldByName("Attribute2", out Attribute2);
		}	
	}
}

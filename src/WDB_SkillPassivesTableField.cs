/*
 * Resolves the passive skill table's Id column and six numbered Buffer_n and Param_n_1 column
 * indices once, on first access.
 */
using System;

public class WDB_SkillPassivesTableField
{
	public static readonly int Id;
	public static readonly int MaxEffectCount;
	public static readonly int[] Buffer;
	public static readonly int[] Param;

	static WDB_SkillPassivesTableField()
	{
		// This is set before the arrays are made, so both get six slots, and all of them stay 0 if
		// the table is null.
		MaxEffectCount = 6;
		Buffer = new int[MaxEffectCount];
		Param = new int[MaxEffectCount];
		
		WDBData r = CDataMgr.SkillPassives;
		if (null != r)
		{
			r.GetFieldByName("Id", out Id);
			for (int i = 0; i < Buffer.Length; i++)
			{
				r.GetFieldByName("Buffer_" + (i + 1).ToString(), out Buffer[i]);
			}

			for (int i = 0; i < Buffer.Length; i++)
			{
				r.GetFieldByName("Param_" + (i + 1).ToString() + "_1", out Param[i]);
			}
		}		
	}
}

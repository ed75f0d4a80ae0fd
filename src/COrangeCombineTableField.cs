/*
 * Looks up the orange-combine table's columns by name, once, and keeps each handle in a static
 * readonly int for later row reads; if CDataMgr.OrangeCombine is null on first use, every handle
 * stays 0.
 */
using System;
public class COrangeCombineTableField
{
    public static readonly int ComebineEquipId;
    public static readonly int Type;
    public static readonly int FormulaID;
    public static readonly int FormulaNum;
	public static readonly int NeedEquipId;
    public static readonly int NeedEquipNum;
    public static readonly int[] NeedItemID = new int[3];
    public static readonly int[] Num = new int[3];
	public static readonly int Binding;
    public static readonly int EquiLv;
	
	
	static COrangeCombineTableField()
	{
		WDBData data = CDataMgr.OrangeCombine;
		if( data != null )
		{
            data.GetFieldByName("ComebineEquipId", out ComebineEquipId);
            data.GetFieldByName("Type", out Type);
            data.GetFieldByName("FormulaId", out FormulaID);
            data.GetFieldByName("FormulaNum", out FormulaNum);
            data.GetFieldByName("NeedEquipId", out NeedEquipId);
            data.GetFieldByName("NeedEquipNum", out NeedEquipNum);
			// NeedItemID.Length (3) bounds both arrays, so Num must stay as long; idx 2 reads
			// "NeedItemID2" and "Num2".
			for (int idx=0;idx < NeedItemID.Length;idx++)
			{
				data.GetFieldByName("NeedItemID"+idx,out NeedItemID[idx]);
				data.GetFieldByName("Num"+idx,out Num[idx]);
			}
            data.GetFieldByName("Binding", out Binding);
            data.GetFieldByName("EquiLv", out EquiLv);
		}
	}
}

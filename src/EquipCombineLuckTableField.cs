/// <summary>
/// Reads the LuckNum and Color column handles of CDataMgr.EquipCombineLuck once; both stay 0 if
/// that table is null at first use.
/// </summary>
public class EquipCombineLuckTableField
{
    public static readonly int LuckNum;
    public static readonly int Color;
	
	
	static EquipCombineLuckTableField()
	{
		WDBData data = CDataMgr.EquipCombineLuck;
		if( data != null )
		{
            data.GetFieldByName("LuckNum", out LuckNum);
            data.GetFieldByName("Color", out Color);
		}
	}
}

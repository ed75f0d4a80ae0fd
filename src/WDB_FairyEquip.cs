
/// <summary>
/// 转职装备数值,44
/// 手动
/// </summary>
public static class WDB_FairyEquip
{
	/// <summary>
	/// Static readonly, not const, so it must stay declared above Effects and Equips: initializers
	/// run in text order, and moving it lower would size both arrays with 0 rows.
	/// </summary>
	public static readonly int MAX_COUNT = 3;//最大数目
	
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Scene_Id;
	
	public static readonly int[,] Effects = new int[MAX_COUNT, 2];
	public static readonly int[,] Equips = new int[MAX_COUNT, 2];

	static WDB_FairyEquip()
	{
        var db = CDataMgr.FairyEquip;
		
		db.GetFieldByName("ID", out ID);
        db.GetFieldByName("Name", out Name);
        db.GetFieldByName("Scene_Id", out Scene_Id);
		 
        // Row i reads columns numbered from 0: i = 0 puts the indices of "Effect_0" and "Num_0"
        // into Effects[0,0] and Effects[0,1], up to "Effect_2" for i = 2.
        for (int i = 0; i < MAX_COUNT; i++)
        {
            db.GetFieldByName("Effect_"+ i, out Effects[i,0]);
            db.GetFieldByName("Num_"+ i, out Effects[i,1]);
        }

        for (int i = 0; i < MAX_COUNT; i++)
        {
            db.GetFieldByName("Equip_"+ i, out Equips[i,0]);
            db.GetFieldByName("EquipNum_"+ i, out Equips[i,1]);
        }
		
	}
}

/// <summary>
/// Holds the field handles of the Fairy table, each looked up by its same-named column from
/// CDataMgr.Fairy once, in the static constructor, which the runtime runs before any of these
/// fields is first read, so every access sees them already filled.
/// </summary>
public static class WDB_Fairy
{
	public static readonly int ID;//小精灵ID
	public static readonly int Name;//名字
	public static readonly int NextId;//进阶后一级的Id
	public static readonly int Icon;//背包里面小精灵图标
	public static readonly int Icon_Fairy;//pk上方的小精灵图标
	public static readonly int TreeId;//培养树
	public static readonly int ItemId;//需要的物品id
	public static readonly int ItemNum;//需要的物品数量
	public static readonly int Power;//战斗力增加

	static WDB_Fairy()
	{
		WDBData wdb = CDataMgr.Fairy;
		wdb.GetFieldByName("ID", out ID);
		wdb.GetFieldByName("Name", out Name);
		wdb.GetFieldByName("NextId", out NextId);
		wdb.GetFieldByName("Icon", out Icon);
		wdb.GetFieldByName("Icon_Fairy", out Icon_Fairy);
		wdb.GetFieldByName("TreeId", out TreeId);
		wdb.GetFieldByName("ItemId", out ItemId);
		wdb.GetFieldByName("ItemNum", out ItemNum);
		wdb.GetFieldByName("Power", out Power);
	}

}

/// <summary>
/// Maps column names of two gem tables to column indices held in read-only statics. The first class
/// reads single columns, three numbered effect triples and three material pairs; the second reads
/// three cost pairs into a 2D array. Each static constructor runs once, on first access, and reads
/// its table from CDataMgr with no null check, so that table must already be loaded.
/// </summary>
public static class WDB_RedEquipGem
{
	/// <summary>
	/// 编号
	/// </summary>
	public static readonly int Id = 0;

	/// <summary>
	/// BUFF名称
	/// </summary>
	public static readonly int BuffName = 0;

	/// <summary>
	/// 文字说明
	/// </summary>
	public static readonly int Describe = 0;

	/// <summary>
	/// 合成需要材料
	/// </summary>
	public static readonly int MaterialsID = 0;

	/// <summary>
	/// 归类等级
	/// </summary>
	public static readonly int BuffLeve = 0;

	/// <summary>
	/// 限制使用职业
	/// </summary>
	public static readonly int UseProfession = 0;

	/// <summary>
	/// 效果数量
	/// </summary>
	public static readonly int MaxEffect = 3;

	/// <summary>
	/// BUFF类型、参数、BUFFID
	/// </summary>
	public static readonly int[,] Effects = new int[MaxEffect, 3];

	/// <summary>
	/// 最大合成消耗量
	/// </summary>
	public static readonly int MaxCost = 3;

	/// <summary>
	/// 合成消耗条件：MATERIAL， MATERIAL_NUM
	/// </summary>
	public static readonly int[,] CostItems = new int[MaxEffect, 2];

	static WDB_RedEquipGem()
	{
		WDBData r = CDataMgr.RedEquipGem;

		r.GetFieldByName("Id", out Id);
		r.GetFieldByName("BuffName", out BuffName);
		r.GetFieldByName("Describe", out Describe);
		r.GetFieldByName("MaterialsID", out MaterialsID);
		r.GetFieldByName("BuffLeve", out BuffLeve);
		r.GetFieldByName("UseProfession", out UseProfession);

		for (int i = 0; i < MaxEffect; i++)
		{
			// Column names are 1-based: for i = 0 this reads BuffType_1, Param_1_1 and BuffID_1
			// into row 0 of Effects.
			int index = i + 1;
			r.GetFieldByName("BuffType_"+index, out Effects[i,0]);
			r.GetFieldByName(string.Format("Param_{0:d}_1", index), out Effects[i,1]);
			r.GetFieldByName(string.Format("BuffID_{0:d}", index), out Effects[i,2]);
		}

		for (int i = 0; i < MaxCost; i++)
		{
			int index = i + 1;
			r.GetFieldByName("MaterialId_" + index, out CostItems[i, 0]);
			r.GetFieldByName("MaterialNum_" + index, out CostItems[i, 1]);
		}
	}
}

public static class WDB_RedEquipGemBuy
{
	/// <summary>
	/// 编号
	/// </summary>
	public static readonly int ID = 0;

	/// <summary>
	/// This must stay above CostItem. Static initializers run in text order, so CostItem gets
	/// MaxCostCount rows only because this value is set first.
	/// </summary>
	public static readonly int MaxCostCount = 3;
	/// <summary>
	/// 合成消耗物品, NEED, NUM
	/// </summary>
	public static readonly int[,] CostItem = new int[MaxCostCount, 2];

	static WDB_RedEquipGemBuy()
	{
		WDBData r = CDataMgr.RedEquipGemBuy;

		r.GetFieldByName("ID", out ID);
		for (int i = 0; i < MaxCostCount; i++)
		{
			// Names here start at 0, so the three rows read Need0/Num0 through Need2/Num2.
			r.GetFieldByName("Need" + i, out CostItem[i, 0]);
			r.GetFieldByName("Num" + i, out CostItem[i, 1]);
		}
	}
}

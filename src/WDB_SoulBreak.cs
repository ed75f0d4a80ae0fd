public static class WDB_SoulBreak
{
	/// <summary>
	/// ID
	/// </summary>
	public static readonly int ID = 0;
	/// <summary>
	/// Level
	/// </summary>
	public static readonly int Level = 0;
	/// <summary>
	/// Quality
	/// </summary>
	public static readonly int Quality = 0;
	/// <summary>
	/// 分解所需碎片数量
	/// </summary>
	public static readonly int NeedSoulNum = 0;
	/// <summary>
	/// 分解所需物品ID1
	/// </summary>
	public static readonly int NeedItem = 0;
	/// <summary>
	/// 分解所需物品ID2
	/// </summary>
	public static readonly int NeedItem_1 = 0;
	/// <summary>
	/// 分解物品1数量
	/// </summary>
	public static readonly int NeedItemNum = 0;
	/// <summary>
	/// 分解物品2数量
	/// </summary>
	public static readonly int NeedItemNum_1 = 0;
	/// <summary>
	/// 不同类型碎片为属性效果
	/// </summary>
	public static readonly int EffectNum_1 = 0;
	/// <summary>
	///  不同类型碎片为默认数量效果
	/// </summary>
	public static readonly int EffectNum_2 = 0;
	/// <summary>
	/// 效果文字
	/// </summary>
	public static readonly int EffectDesc = 0;

	/// <summary>
	/// Runs once, on first access to any field, so the eleven indices are fixed from then on.
	/// </summary>
	static WDB_SoulBreak()
	{
		WDBData wdb = CDataMgr.SoulBreak;

		wdb.GetFieldByName("ID", out ID);
		wdb.GetFieldByName("Level", out Level);
		wdb.GetFieldByName("Quality", out Quality);
		wdb.GetFieldByName("NeedSoulNum", out NeedSoulNum);
		// The first required item and its count use names with no suffix (NeedItem, NeedItemNum);
		// the second pair carries "_1".
		wdb.GetFieldByName("NeedItem", out NeedItem);
		wdb.GetFieldByName("NeedItem_1", out NeedItem_1);
		wdb.GetFieldByName("NeedItemNum", out NeedItemNum);
		wdb.GetFieldByName("NeedItemNum_1", out NeedItemNum_1);
		wdb.GetFieldByName("EffectNum_1", out EffectNum_1);
		wdb.GetFieldByName("EffectNum_2", out EffectNum_2);
		wdb.GetFieldByName("EffectDesc", out EffectDesc);
	}
}

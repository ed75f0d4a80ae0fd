/*
 * Keeps the war award table's column positions, read from CDataMgr.WarDendfit. The header strings
 * differ from the field names: AwardType fills WarAwardType, ItemID fills ItemId and Win fills
 * Count.
 */
using UnityEngine;

/// <summary>
///防御城市奖励
/// </summary>
public class WDB_WarDendfit
{
    public static readonly int WarAwardType;
    public static readonly int ItemId;
    public static readonly int Count;
    public static readonly int CityID;

    static WDB_WarDendfit()
	{
		WDBData data = CDataMgr.WarDendfit;
        if (data != null)
        {
            data.GetFieldByName("CityID", out CityID);
            data.GetFieldByName("AwardType", out WarAwardType);
            data.GetFieldByName("ItemID", out ItemId);
            data.GetFieldByName("Win", out Count);
        }
	}
}

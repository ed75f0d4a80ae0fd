/*
 * Maps a gem to the gems it can be exchanged for, using the GemChange table and the Gem table.
 * WDB_GemChange resolves column indexes once by name. GemChangeManager uses those indexes to read
 * the current gem type's exchange row, then finds the gem of each target type at the same level.
 */
using System;
using System.Collections.Generic;
using net_protocol;

public static class WDB_GemChange
{
    public static readonly int ID;
    public static readonly int MaxChangeCount;
    public static readonly int[,] ChangeTypes;		// 兑换成的宝石类型 和 数量
    /// <summary>
    /// Resolves column indexes for ID and for Change, Num and Money 0 to 3 into the three slots of
    /// each ChangeTypes row. With no table loaded, every index stays 0.
    /// </summary>
    static WDB_GemChange()
    {
        MaxChangeCount = 4;
        ChangeTypes = new int[MaxChangeCount,3];
        var data = CDataMgr.GemChange;
        if (data == null)
            return;
        data.GetFieldByName("ID", out ID);
        for (int i = 0; i < MaxChangeCount; ++i)
        {
            data.GetFieldByName("Change" + i, out ChangeTypes[i,0]);
            data.GetFieldByName("Num" + i, out ChangeTypes[i, 1]);
            data.GetFieldByName("Money" + i, out ChangeTypes[i, 2]);
        }
    }
}

public class GemChangeManager
{
    private int mGemId;
    public GemChangeManager(int gemId)
    {
        mGemId = gemId;
    }

    // 当前宝石的类型 
    public int GetGemType()
    {
        return CDataMgr.Gem.GetData<int>(mGemId, CGemTableField.Type);
    }

    // 当前宝石的等级
    public int GetGemLevel()
    {
        return CDataMgr.Gem.GetData<int>(mGemId, CGemTableField.Level);
    }

    // 查找有哪些宝石是可以兑换的
    public static List<int> GetGemTypesCanChange()
    {
        List<int> types = new List<int>();
        var records = CDataMgr.GemChange.GetRecordCount();
        for (int i = 0; i < records; ++i)
        {
            types.Add(CDataMgr.GemChange.GetDataByNumber<int>(i, WDB_GemChange.ID));
        }
        return types;
    }

    // 通过类型和等级查找宝石
    // 如果没找到返回-1
    public static int GetGemIdByTypeAndLevel(int type, int level)
    {
        // Scans gem records in order and returns the ID of the first one matching both type and
        // level.
        var datas = CDataMgr.Gem;
        var records = datas.GetRecordCount();
        for (int i = 0; i < records; ++i)
        {
            var tempType = datas.GetDataByNumber<int>(i, CGemTableField.Type);
            if (type != tempType)
                continue;
            var templevel = datas.GetDataByNumber<int>(i, CGemTableField.Level);
            if (templevel == level)
                return datas.GetDataByNumber<int>(i, CGemTableField.ID);

        }
        return -1;
    }

    // 获取可以兑换成的宝石信息
    public List<ItemIdAndCount> GetChangeToGems()
    {
        List<ItemIdAndCount> types = new List<ItemIdAndCount>();

        // 当前宝石的类型和等级

        int type = GetGemType();
        int level = GetGemLevel();

        // The exchange row is keyed by the current gem type, and slots whose target type is 0 or
        // less are skipped. A target with no gem at this level is added with id -1.
        for (int i = 0; i < WDB_GemChange.MaxChangeCount; ++i)
        {
            int changeType = CDataMgr.GemChange.GetData<int>(type, WDB_GemChange.ChangeTypes[i,0]);
            if (changeType <= 0)
                continue;

            int changeId = GetGemIdByTypeAndLevel(changeType, level);

            int changeNum = CDataMgr.GemChange.GetData<int>(type, WDB_GemChange.ChangeTypes[i, 1]);

            types.Add(new ItemIdAndCount(changeId,changeNum));

        }

        return types;
    }

    // 兑换宝石需要花费的钻石数量
    public int GetChangeCost()
    {
        // The cost is read from the Gem table's Money0 column of the current gem, not from the
        // GemChange row.
        return CDataMgr.Gem.GetData<int>(mGemId, CGemTableField.Money0);
    }


}

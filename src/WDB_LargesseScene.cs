// 赠送场景表 WDB_LargesseScene.txt 文件

using UnityEngine;

public static class WDB_LargesseScene
{
    public static readonly int UseProfession;			// 职业

    public static readonly int MaxItemCount;			// 道具列数
    public static readonly int[] ItemIds;			// 道具ID

    static WDB_LargesseScene()
    {
        // The table has ten fixed item columns, and the array is allocated before the null check,
        // so ItemIds is never null even when the table is missing.
        MaxItemCount = 10;
        ItemIds = new int[MaxItemCount];
        WDBData data = CDataMgr.LargesseScene;
        if (data == null)
            return;

        data.GetFieldByName("UseProfession", out UseProfession);
        for (int i = 0; i < MaxItemCount; i++)
        {
            // Column names are 1-based while the array is 0-based: ItemIds[0] holds the index of
            // ItemId1 and ItemIds[9] that of ItemId10.
            data.GetFieldByName("ItemId" + (i + 1), out ItemIds[i]);
        }
    }
}

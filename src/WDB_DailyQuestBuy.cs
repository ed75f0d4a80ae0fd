/*
 * Looks up the column indexes of the DailyQuestBuy table by name once, in the static constructor.
 * If the table is null, every index keeps the default value 0.
 */
using UnityEngine;

public static class WDB_DailyQuestBuy
{
    public static readonly int ID;
    public static readonly int Num;
    public static readonly int Cost;
    public static readonly int Quality;
    public static readonly int Flower_Num;

    static WDB_DailyQuestBuy()
    {
        WDBData data = CDataMgr.DailyQuestBuy;

        if (data == null)
        {
            return;
        }

        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("Num", out Num);
        data.GetFieldByName("Cost", out Cost);
        data.GetFieldByName("Quality", out Quality);
        data.GetFieldByName("Flower_Num", out Flower_Num);
    }
}

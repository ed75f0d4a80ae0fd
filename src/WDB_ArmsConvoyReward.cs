/*
 * Caches the field handles of the ArmsConvoyReward table from CDataMgr, each under the column of
 * the same name, including two reward type and count pairs per row.
 */
using UnityEngine;

public class WDB_ArmsConvoyReward : MonoBehaviour
{
    public static readonly int ID;//ID
    public static readonly int LevelMin;//战力下限
    public static readonly int LevelMax;//战力上限
    public static readonly int Quality;//品质
    public static readonly int WinType_1;//奖励类型1
    public static readonly int WinNum_1;//奖励类型1奖励数量
    public static readonly int WinType_2;//奖励类型2
    public static readonly int WinNum_2;//奖励类型2奖励数量

    static WDB_ArmsConvoyReward()
    {
        WDBData wdb = CDataMgr.ArmsConvoyReward;
        // Without the table, every handle keeps its default of 0 instead of the lookup being
        // attempted.
        if (wdb != null)
        {
            wdb.GetFieldByName("ID", out ID);
            wdb.GetFieldByName("LevelMin", out LevelMin);
            wdb.GetFieldByName("LevelMax", out LevelMax);
            wdb.GetFieldByName("Quality", out Quality);
            wdb.GetFieldByName("WinType_1", out WinType_1);
            wdb.GetFieldByName("WinNum_1", out WinNum_1);
            wdb.GetFieldByName("WinType_2", out WinType_2);
            wdb.GetFieldByName("WinNum_2", out WinNum_2);
        }
    }
}

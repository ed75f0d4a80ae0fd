/*
 * Reads the ID, Quality and Param field handles of the ArmsConvoy table from CDataMgr in its
 * static constructor; if the table is null, those three stay 0.
 */
using UnityEngine;

public class WDB_ArmsConvoy
{
    public static readonly int ID;//ID
    public static readonly int Quality;//品质
    public static readonly int RefreshNum;//刷出来概率
    public static readonly int Money;//刷出来增加资源类型
    public static readonly int Money_Num;//刷出来增加资源的数量
    public static readonly int BuffType;//buffer类型
    public static readonly int BuffID;//buffer id
    public static readonly int Param;//buffer参数

    static WDB_ArmsConvoy()
    {
        WDBData wdb = CDataMgr.ArmsConvoy;
        if(wdb != null)
        {
            wdb.GetFieldByName("ID", out ID);
            wdb.GetFieldByName("Quality", out Quality);
            wdb.GetFieldByName("Param", out Param);
        }
    }
}

/*
 * Reads the SoulPower table's ID and Property field values once, on first class use.
 */
using UnityEngine;

public static class WDB_SoulPower
{
    public static readonly int ID;
    public static readonly int Property;
    static WDB_SoulPower()
    {
        var wdb = CDataMgr.SoulPower;
        wdb.GetFieldByName("ID", out ID);
        wdb.GetFieldByName("Property", out Property);
    }
}

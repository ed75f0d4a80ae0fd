/*
 * Looks up the field handles of the AchieveDiscount table from CDataMgr by column name, once,
 * before any of these static fields is first read; each field takes the handle of the column with
 * the same name.
 */
using System;
using UnityEngine;
public static class WDB_AchieveDiscount
{
    public static readonly int ID;
    public static readonly int BuyType;
    public static readonly int Part;
    public static readonly int Type;
    public static readonly int Cost;
    public static readonly int Desc;

    static WDB_AchieveDiscount()
    {
      WDBData wdb = CDataMgr.AchieveDiscount;
      wdb.GetFieldByName("ID", out ID);
      wdb.GetFieldByName("BuyType", out BuyType);
      wdb.GetFieldByName("Part", out Part);
      wdb.GetFieldByName("Type", out Type);
      wdb.GetFieldByName("Cost", out Cost);
      wdb.GetFieldByName("Desc", out Desc);
    }
}

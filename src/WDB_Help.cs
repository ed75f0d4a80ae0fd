/*
 * Resolves the help table's column names to integer indices when the class is first used, storing
 * them in readonly static fields for reading rows of CDataMgr.Help by position. Several fields
 * take columns under other names: Para1 goes into ReqMission, Para2 and Para3 into ReqParam2 and
 * ReqParam3, Function into AwardTypes and Para4 into AwardStars.
 */
using System;
using UnityEngine;
internal class WDB_Help
{
    static WDB_Help()
    {
        WDBData dataBase = CDataMgr.Help;
        // If the help table is not loaded, every index keeps its default of 0.
        if (dataBase != null)
        {
            try
            {
                dataBase.GetFieldByName("ID", out WDB_Help.ID);
                dataBase.GetFieldByName("Name", out WDB_Help.Name);
                dataBase.GetFieldByName("MethodName", out WDB_Help.Method);
                dataBase.GetFieldByName("Type", out WDB_Help.Type);
                dataBase.GetFieldByName("Icon", out WDB_Help.Icon);
                dataBase.GetFieldByName("Lv", out WDB_Help.Lv);
                dataBase.GetFieldByName("Para1", out WDB_Help.ReqMission);
                dataBase.GetFieldByName("Para2", out WDB_Help.ReqParam2);
                dataBase.GetFieldByName("Para3", out WDB_Help.ReqParam3);
                dataBase.GetFieldByName("Desc", out WDB_Help.Desc);
                dataBase.GetFieldByName("Function", out WDB_Help.AwardTypes);
                dataBase.GetFieldByName("Para4", out WDB_Help.AwardStars);
            }
            catch (Exception err)
            {
                // An exception in any lookup skips all the lookups after it, leaving those indices
                // at 0, and only the exception's message is logged.
                Debug.Log(err.Message);

            }


        }
    }

    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Method;
    public static readonly int Type;
    public static readonly int Icon;
    public static readonly int Lv;
    public static readonly int Desc;
    public static readonly int AwardTypes;
    public static readonly int AwardStars;
    public static readonly int ReqMission;
    public static readonly int ReqParam2;
    public static readonly int ReqParam3;
}

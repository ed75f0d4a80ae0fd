/*
 * Looks up the wing battle table's columns and answers boss queries by scanning every row of
 * CDataMgr.WingBattle in row order. A row counts as a boss row when its Boss cell equals 1.
 * GetBossId filters by HellLv, while IsBossFlag and GetBossLevel search by SceneID and stop at the
 * first hit.
 */
using System.Collections.Generic;
/// <summary>
/// 阎罗殿表格
/// </summary>
public class WDB_WingBattle
{
    public static readonly int ID;
    public static readonly int BarName;
    public static readonly int HellLv;
    public static readonly int Boss;
    public static readonly int BarPhoto1;
    public static readonly int BarPhoto2;
    public static readonly int BarPhoto3;
    public static readonly int PreBar;
    public static readonly int SceneID;
    public static readonly int Introduce;

    static WDB_WingBattle()
    {
        WDBData data = CDataMgr.WingBattle;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("BarName", out BarName);
            data.GetFieldByName("HellLv", out HellLv);
            data.GetFieldByName("Boss", out Boss);
            data.GetFieldByName("BarPhoto1", out BarPhoto1);
            data.GetFieldByName("BarPhoto2", out BarPhoto2);
            data.GetFieldByName("BarPhoto3", out BarPhoto3);
            data.GetFieldByName("PreBar", out PreBar);
            data.GetFieldByName("SceneID", out SceneID);
            data.GetFieldByName("Introduce", out Introduce);
        }
    }
    /// <summary>
    /// 获取Boss所在场景
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static List<int> GetBossId(int level)
    {
        // A new list is made on each call. It stays empty when no row matches, and the IDs appear
        // in row order.
        List<int> IdList = new List<int>();
        int nRecordNumber = CDataMgr.WingBattle.GetRecordCount();
        for (int i = 0; i < nRecordNumber; i++)
        {
            // A null line is skipped without ending the scan.
            WDBSheetLine line = CDataMgr.WingBattle.GetDataByNumber(i);
            if (line != null)
            {
                int curLevel = line.GetData<int>(HellLv);
                int isBoss = line.GetData<int>(Boss);
                // Both tests must pass. With level 3, a row with HellLv 3 and Boss 0 is skipped,
                // while a row with HellLv 3 and Boss 1 adds its ID.
                if (level == curLevel && isBoss == 1)
                    IdList.Add(line.GetData<int>(ID));
            }
        }
        return IdList;
    }
    /// <summary>
    /// 是否为Boss场景
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public static bool IsBossFlag(int sceneId)
    {
        bool isBoss = false;
        int nRecordNumber = CDataMgr.WingBattle.GetRecordCount();
        for (int i = 0; i < nRecordNumber; i++)
        {
            WDBSheetLine line = CDataMgr.WingBattle.GetDataByNumber(i);
            if (line != null)
            {
                int curId = line.GetData<int>(SceneID);
                // The first row with this SceneID decides the answer, even if a later row for the
                // same scene has Boss 1.
                if (curId == sceneId)
                {
                    isBoss = line.GetData<int>(Boss) == 1;
                    break;
                }
            }
        }
        return isBoss;
    }
    public static int GetBossLevel(int sceneId)
    {
        // -1 is returned when no boss row has this SceneID.
        int hellLevel = -1;
        int nRecordNumber = CDataMgr.WingBattle.GetRecordCount();
        for (int i = 0; i < nRecordNumber; i++)
        {
            WDBSheetLine line = CDataMgr.WingBattle.GetDataByNumber(i);
            if (line != null)
            {
                int curId = line.GetData<int>(SceneID);
                int isBoss = line.GetData<int>(Boss);
                // Unlike IsBossFlag, this passes over the non-boss rows of the same scene and
                // keeps searching.
                if (curId == sceneId && isBoss == 1)
                {
                    hellLevel = line.GetData<int>(HellLv);
                    break;
                }
            }
        }
        return hellLevel;
    }
}

/*
 * Static class that keeps the column positions of the star fairy table, filled once by its static
 * constructor from CDataMgr.StarFairy. Each field is found by a header string identical to its
 * field name, and callers pass these positions when reading fairy rows.
 */
using System;

/// <summary>
/// 总表配置文件
/// 2013-4-11
/// 
/// </summary>
public static class WDB_StarFairy
{
    public static readonly int Id;
    /*eg:野猪*/
    public static readonly int Name;
    /*eg:0xff0000ff红色*/
    public static readonly int Color;
    public static readonly int Alpha;
    public static readonly int Effect;

    public static readonly int Stand;
    public static readonly int Run;
    public static readonly int Action;

    public static readonly int Add_Speed;
    public static readonly int Speed;
    public static readonly int Dis_X;
    public static readonly int Dis_Y;

    /// <summary>
    /// Min_Time and Max_Time hold only column positions here; the time bounds themselves are stored
    /// in the rows.
    /// </summary>
    public static readonly int Min_Time;
    public static readonly int Max_Time;
    public static readonly int Prefab;

    static WDB_StarFairy()
    {
        WDBData data = CDataMgr.StarFairy;

        // A missing table returns early and leaves every field at 0, the same result as the
        // guarded blocks in the other table classes.
        if (data == null)
        {
            return;
        }
        data.GetFieldByName("Id", out Id);
        data.GetFieldByName("Name", out Name);
        data.GetFieldByName("Color", out Color);
        data.GetFieldByName("Alpha", out Alpha);
        data.GetFieldByName("Effect", out Effect);

        data.GetFieldByName("Stand", out Stand);
        data.GetFieldByName("Run", out Run);
        data.GetFieldByName("Action", out Action);

        data.GetFieldByName("Add_Speed", out Add_Speed);
        data.GetFieldByName("Speed", out Speed);
        data.GetFieldByName("Dis_X", out Dis_X);
        data.GetFieldByName("Dis_Y", out Dis_Y);

        data.GetFieldByName("Min_Time", out Min_Time);
        data.GetFieldByName("Max_Time", out Max_Time);
        data.GetFieldByName("Prefab", out Prefab);
    }
 }

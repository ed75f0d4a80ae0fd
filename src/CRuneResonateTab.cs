/*
 * Looks up, by column name, where the rune resonance table keeps its Name, Effect, Star and
 * StarPower columns, and stores each index in a read-only static field.
 */
using UnityEngine;

public class CRuneResonateTab
{
    /// <summary>
    /// 共鸣名字
    /// </summary>
    public static readonly int Name = 0;
    /// <summary>
    /// 需求效果
    /// </summary>
    public static readonly int Effect = 0;
    /// <summary>
    /// 需求星级
    /// </summary>
    public static readonly int Star = 0;
    /// <summary>
    /// 战斗力
    /// </summary>
    public static readonly int StarPower = 0;

    static CRuneResonateTab()
    {
        WDBData r = CDataMgr.RuneResonate;
        // A null table leaves every index at 0, and since this static constructor runs only once,
        // a table loaded later is never read here.
        if (null != r)
        {
            r.GetFieldByName("Name", out Name);
            r.GetFieldByName("Effect", out Effect);
            r.GetFieldByName("Star", out Star);
            r.GetFieldByName("StarPower", out StarPower);
        }
    }

}

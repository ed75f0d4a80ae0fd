/*
 * Resolves the column indices of the SevenKillReward table: a row's minimum and maximum level,
 * plus the win, fail and first-battle rewards and their counts. The lookup runs once, in a static
 * constructor on first access to the type, and leaves every index at 0 if CDataMgr.SevenKillReward
 * is null.
 */
using UnityEngine;

#pragma warning disable 0219
#pragma warning disable 0414

/// <summary>
/// Every member is static, so reading the indices needs no component instance even though the class
/// derives from MonoBehaviour.
/// </summary>
public class WDB_SevenKillReward : MonoBehaviour
{
    /// <summary>
    /// ID
    /// </summary>
    public static readonly int ID = 0;
    /// <summary>
    /// 最低参战等级
    /// </summary>
    public static readonly int MinLevel = 0;
    /// <summary>
    /// 最高参战等级
    /// </summary>
    public static readonly int MaxLevel = 0;
    /// <summary>
    /// 等级胜利奖励1
    /// </summary>
    public static readonly int Win_1 = 0;
    /// <summary>
    /// 等级胜利奖励1数量
    /// </summary>
    public static readonly int Win_Num_1 = 0;
    /// <summary>
    /// 等级失败奖励1
    /// </summary>
    public static readonly int Fail_1 = 0;
    /// <summary>
    /// 等级失败奖励1数量
    /// </summary>
    public static readonly int Fail_Num_1 = 0;
    /// <summary>
    /// 等级首场奖励1
    /// </summary>
    public static readonly int FirstBattle_1 = 0;
    /// <summary>
    /// 等级首场奖励1数量
    /// </summary>
    public static readonly int FirstBattle_Num_1 = 0;


    static WDB_SevenKillReward()
    {
        WDBData r = CDataMgr.SevenKillReward;
        if (null == r)
        {
	        return;
        }
        r.GetFieldByName("ID", out ID);
        r.GetFieldByName("MinLevel", out MinLevel);
        r.GetFieldByName("MaxLevel", out MaxLevel);
        r.GetFieldByName("Win_1", out Win_1);
        r.GetFieldByName("Win_Num_1", out Win_Num_1);
        r.GetFieldByName("Fail_1", out Fail_1);
        r.GetFieldByName("Fail_Num_1", out Fail_Num_1);
        r.GetFieldByName("FirstBattle_1", out FirstBattle_1);
        r.GetFieldByName("FirstBattle_Num_1", out FirstBattle_Num_1);
    }

}

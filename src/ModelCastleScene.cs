/*
 * Builds each scene's monster spawn state from table data. A scene holds waves, each wave holds
 * one entry per spawn position, and each position tracks how many monsters it has spawned and
 * when. SetBrushList must run after SceneID is set, because it filters table rows by that id and
 * then fills each wave's positions and their monster group. At runtime, a position's CanBrush both
 * checks for and uses up a spawn, and ReSet restarts the counters of one wave.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelCastleScene//<<---场景内容
{
    public int SceneID;
    public int RoomLevel;  //该场景限定等级

    public int BeginXPos;  //场景开始位置

    public int SceneLength;//该场景长度

	public int MaxExp;  //该城堡最大获得的Exp

    public SafeInteger TotleMonsterGroup = 0;//总波数
    public SafeInteger FailedMonsterCount = 0;//漏怪数
    public SafeInteger BrushLessMonster = 0;//多少波怪物不出来 剩下?波怪
    
    public List<ModelCastleBrush> BrushList = new List<ModelCastleBrush>();//刷怪列表

    /// <summary>
    /// Rebuilds the list from scratch by scanning every row of the brush table, skipping any null
    /// line.
    /// </summary>
    public void SetBrushList()
    {
        BrushList.Clear();
        for (int i = 0; i < CDataMgr.CastleBrushDB.GetRecordCount(); i++)
        {
            WDBSheetLine data = CDataMgr.CastleBrushDB.GetDataByNumber(i);
            if (data == null) continue;

            if (data.GetData<int>(WDB_CastleBrush.SceneID) == SceneID)
            {
                ModelCastleBrush skillobj = new ModelCastleBrush();
                skillobj.SceneID = SceneID;
                skillobj.Group = data.GetData<int>(WDB_CastleBrush.GroupNum);
                skillobj.BrushPeriodMin = data.GetData<int>(WDB_CastleBrush.FreshPeriodMin);
                skillobj.BrushPeriodMax = data.GetData<int>(WDB_CastleBrush.FreshPeriodMax);
                skillobj.BrushMsg = data.GetData<string>(WDB_CastleBrush.MonsterPrompt);
                skillobj.SetPosList();
                
                BrushList.Add(skillobj);
            }
        }
    }

    public void ReSet(int group)
    {
        // Only the first wave with a matching group number is reset; if none matches, nothing
        // happens.
        for (int i = 0; i < BrushList.Count; i++)
        {
            if (BrushList[i].Group == group)
            {
                BrushList[i].ReSet();
                break;
            }
        }
    }
}

//刷怪配置
public class ModelCastleBrush //<<---每波怪
{
    public int SceneID;
    public int Group;
    public int BrushPeriodMin;  //开始刷怪间隔
    public int BrushPeriodMax;  //结束刷怪间隔
    public string BrushMsg; //刷怪提示
    public List<ModelCastlePos> PosList = new List<ModelCastlePos>();

    /// <summary>
    /// A read-only check that is true while any position's count differs from its maximum; an empty
    /// list gives false.
    /// </summary>
    public bool CanBrush()
    {
        bool ret = false;
        for (int i = 0; i < PosList.Count; i++)
        {
            if (PosList[i].CurrBrushCount != PosList[i].MaxMonster)
            {
                ret = true;
                break;
            }
        }

        return ret;
    }

    public void SetPosList()
    {
        PosList.Clear();
        // Pos is zero-based, but the table lookups take i + 1 as the position number.
        for (int i = 0; i < Client.PveCastle.BrushMonsterPosCount; i++)
        {
            ModelCastlePos data = new ModelCastlePos();
            data.Pos = i;
            data.MaxMonster = WDB_CastleBrush.GetMaxBrushCount(SceneID, Group, i + 1);
            data.BrushTime = WDB_CastleBrush.GetBrushTime(SceneID, Group, i + 1);
            data.MonsterGroup = WDB_CastleBrush.GetBrushMonsterGroup(SceneID, Group, i + 1);
            data.SetGroupData();

            PosList.Add(data);
        }
    }

    public void ReSet()
    {
        for (int i = 0; i < PosList.Count; i++)
        {
            PosList[i].RetSet();
        }
    }
}


public class ModelCastlePos //<<---每个位置的
{
    public int Pos;
    public int MaxMonster;  //最大刷新怪物
    public float BrushTime;  //刷新时间
    public int MonsterGroup; //刷新怪物分组

    public int CurrBrushCount = 0;
    public float BeginBrushTime = 0.0f;
    public ModelCastleMonsterGroup ModelMonsterGroup = new ModelCastleMonsterGroup();
    
    /// <summary>
    /// 判断是否能刷新
    /// </summary>
    /// <returns></returns>
    public bool CanBrush()
    {
        // Calling this uses up a spawn: on success it increments the count and restarts the
        // interval, so BrushTime 2 allows one spawn per two seconds of Time.time until MaxMonster
        // is reached. Because BeginBrushTime starts at 0, the first spawn waits until game time
        // passes BrushTime.
        if (CurrBrushCount < MaxMonster
            && (Time.time - BeginBrushTime) >= BrushTime)
        {
            CurrBrushCount++;
            BeginBrushTime = Time.time;

            return true;
        }

        return false;
    }

    /// <summary>
    /// 是否已經刷新完畢
    /// </summary>
    /// <returns></returns>
    public bool BrushOver()
    {
        return CurrBrushCount == MaxMonster;
    }

    /// <summary>
    /// 重新從開始怪物的刷新
    /// </summary>
    public void RetSet()
    {
        CurrBrushCount = 0;
        // Setting the start to the current time means the first spawn after a reset waits a full
        // BrushTime.
        BeginBrushTime = Time.time;
        ModelMonsterGroup.ReSet();
    }

    /// <summary>
    /// 怪物組
    /// </summary>
    public void SetGroupData()
    {
        // Takes the first row whose Id equals MonsterGroup; with no match, the group object keeps
        // its default values.
        for (int j = 0; j < CDataMgr.CastleMonsterDB.GetRecordCount(); j++)
        {
            WDBSheetLine data = CDataMgr.CastleMonsterDB.GetDataByNumber(j);
            if (data == null) continue;

            if (data.GetData<int>(WDB_CastleMonster.Id) == MonsterGroup)
            {
                ModelMonsterGroup.GroupID = MonsterGroup;
                ModelMonsterGroup.MustMonsterID = data.GetData<int>(WDB_CastleMonster.MustFreID);
                ModelMonsterGroup.MaxMustCount = data.GetData<int>(WDB_CastleMonster.MustFreshNum);

                ModelMonsterGroup.SetMonsterList(data.GetData<string>(WDB_CastleMonster.MonsterGroup));

                break;
            }
        }
    }
}

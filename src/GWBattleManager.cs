/*
 * Builds and holds the stage map for the god weapon battles from the Barier, Barier_arrow and
 * GameScene tables together with the server's god weapon list. Init stores that list, clears both
 * tables, then reads each barrier record, gives it a state of 0, 1 or 2 from the list's passed
 * scenes, and groups barriers by battle type. It then reads the arrow records, each linking two
 * scenes, and groups them by their first scene. Arrow states come from barrier states, so barriers
 * must be built first. While reading barriers it also records the battle type of a state 2 barrier
 * and the lowest battle type seen.
 */
using UnityEngine;
using System.Collections;
using net_protocol;

public class GWBattleManager
{
    private S2CGodWeaponList mGodWeaponList;
    /// <summary>
    /// Maps a battle type to an ArrayList of Barrier objects, kept in table order.
    /// </summary>
    private Hashtable mBarierDic = new Hashtable();
    /// <summary>
    /// Maps an arrow's first scene ID to an ArrayList of BarrierArrow objects.
    /// </summary>
    private Hashtable mBarierArray = new Hashtable();

    /// <summary>
    /// Stays -1 until a barrier with state 2 is read; when several are, the last one read wins.
    /// </summary>
    private int m_iCurBattleType = -1;
    /// <summary>
    /// Starts high so that the first battle type read replaces it.
    /// </summary>
    private int m_iMinBattleType = 10000;
    public GWBattleManager()
    {

    }

    public Hashtable BarierDic
    {
        get { return mBarierDic; }
        set { mBarierDic = value; }
    }

    public Hashtable BarierArr
    {
        get { return mBarierArray; }
        set { mBarierArray = value; }
    }

    public S2CGodWeaponList GodWeaponList
    {
        get { return mGodWeaponList; }
        set { mGodWeaponList = value; }
    }

    public int CurBattleType
    {
        get { return m_iCurBattleType; }
        set { m_iCurBattleType = value; }
    }

    public int MinBattleType
    {
        get { return m_iMinBattleType; }
        set { m_iMinBattleType = value; }
    }

    /// <summary>
    /// Returns the first barrier in any group whose SceneID matches, or null. It reads the
    /// BarierDic of Client.GWBattleMgr, not this instance's field directly.
    /// </summary>
    public Barrier GetBarrier(int SceneID)
    {
        foreach (DictionaryEntry var in Client.GWBattleMgr.BarierDic)
        {
            ArrayList list = var.Value as ArrayList;
            for (int i = 0; i < list.Count; ++i)
            {
                Barrier br = (Barrier)list[i];
                if (br.SceneID == SceneID)
                {
                    return br;
                }
            }
          
        }
        return null;
    }

    void InitBarier()
    {
        for (int i = 0; i < CDataMgr.Barier.GetRecordCount(); ++i)
        {
            WDBSheetLine record = CDataMgr.Barier.GetDataByNumber(i);
            if (record == null)
            {
                continue;
            }

            Barrier bar = new Barrier();
            bar.ID = record.GetData<int>(WDB_Barier.ID);
            bar.SceneID = record.GetData<int>(WDB_Barier.SceneID);
            bar.SceneName = record.GetData<string>(WDB_Barier.SceneName);
            bar.Dec = record.GetData<string>(WDB_Barier.Dec);
            bar.Godsweapon = record.GetData<int>(WDB_Barier.Godsweapon);
            bar.Xsitz = record.GetData<int>(WDB_Barier.Xsitz);
            bar.Ysitz = record.GetData<int>(WDB_Barier.Ysitz);
            bar.Head_img = record.GetData<string>(WDB_Barier.Head_img);
            // A value of -1 means no parent scenes; otherwise a comma list such as "3,5" adds 3
            // and 5, which GetSceneState requires to be passed.
            string str = record.GetData<string>(WDB_Barier.ParentNum);
            if (str != "-1")
            {
                string[] lt = str.Split(',');
                for (int j = 0; j < lt.Length; ++j)
                {
                    bar.ParentNum.Add(System.Convert.ToInt32(lt[j]));
                }
            }

            int index;
            // Scene fields are looked up by column name; when the scene row or a column is
            // missing, the barrier keeps whatever value it had for that field.
            WDBSheetLine sceneData = CDataMgr.GameScene.GetData(bar.SceneID);

            if (sceneData != null)
            {
                if (CDataMgr.GameScene.GetFieldByName("BattleType", out index))
                {
                    bar.BattleType = (int)sceneData.GetData(index);
                }
                if (CDataMgr.GameScene.GetFieldByName("GateType", out index))
                {
                    bar.GateType = (int)sceneData.GetData(index);
                }
                if (CDataMgr.GameScene.GetFieldByName("_SceneLevel", out index))
                {
                    bar._SceneLevel = (int)sceneData.GetData(index);
                }

            }
            bar.State = GetSceneState(bar);

            if (bar.State == 2)
            {
                m_iCurBattleType = bar.BattleType;
            }
            if (bar.BattleType < m_iMinBattleType)
            {
                m_iMinBattleType = bar.BattleType;
            }

            //1.按门类排序
            if (!(mBarierDic.ContainsKey(bar.BattleType)))
            {
                mBarierDic.Add(bar.BattleType, new ArrayList());
            }

            ArrayList list = (ArrayList)mBarierDic[bar.BattleType];
            if (list != null)
            {
                list.Add(bar);
            }
        }
    }

    void InitBarierArrow()
    {
        for (int i = 0; i < CDataMgr.Barier_arrow.GetRecordCount(); ++i)
        {
            WDBSheetLine record = CDataMgr.Barier_arrow.GetDataByNumber(i);
            if (record == null)
            {
                continue;
            }

            BarrierArrow barArrow = new BarrierArrow();
            barArrow.ID = record.GetData<int>(WDB_BarierArrow.ID);
            barArrow.SceneID1 = record.GetData<int>(WDB_BarierArrow.SceneID1);
            barArrow.SceneID2 = record.GetData<int>(WDB_BarierArrow.SceneID2);
            barArrow.X1sitz = record.GetData<int>(WDB_BarierArrow.X1sitz);
            barArrow.Turn = record.GetData<int>(WDB_BarierArrow.Turn);
            string arr = record.GetData<string>(WDB_BarierArrow.Arrow);
            // The Arrow column holds "x:y", so "12:-4" gives the vector (12, -4).
            string[] list = arr.Split(':');
            float x = System.Convert.ToInt32(list[0]);
            float y = System.Convert.ToInt32(list[1]);
            barArrow.Arrow = new Vector2(x, y);

            barArrow.State = 0;
            // Both end barriers must exist with a nonzero state for the arrow to get state 1;
            // otherwise it stays 0.
            Barrier barr1 = GetBarrier(barArrow.SceneID1);
            Barrier barr2 = GetBarrier(barArrow.SceneID2);
            if (barr1 != null && barr1.State != 0
                && barr2 != null && barr2.State != 0)
            {
                barArrow.State = 1;
            }

            if (!(mBarierArray.ContainsKey(barArrow.SceneID1)))
            {
                mBarierArray.Add(barArrow.SceneID1, new ArrayList());
            }

            ArrayList lt = (ArrayList)mBarierArray[barArrow.SceneID1];
            if (lt != null)
            {
                lt.Add(barArrow);
            }
        }
    }


   

    /// <summary>
    /// The list is stored before InitBarier because GetSceneState reads it, and InitBarierArrow
    /// runs last because arrow states depend on barrier states.
    /// </summary>
    public void Init(S2CGodWeaponList list)
    {

        mGodWeaponList = list;
        mBarierDic.Clear();
        mBarierArray.Clear();
        InitBarier();

        InitBarierArrow();

    }

    /// <summary>
    /// Returns 1 when no list is set or the scene is already passed. Otherwise it returns 2 when
    /// every parent scene is passed, including when there are none, and 0 if any is not. For
    /// example, parents 3 and 5 give 0 with passed {3} and 2 with passed {3,5}.
    /// </summary>
    public int GetSceneState(Barrier bar)
    {
        int retVal = 0;

        if (mGodWeaponList != null
            && !mGodWeaponList.pass_scene.Contains(bar.SceneID))
        {

            bool isOk = true;
            for (int i = 0; i < bar.ParentNum.Count; ++i)
            {
                int id = bar.ParentNum[i];
                if (!mGodWeaponList.pass_scene.Contains(id))
                {
                    isOk = false;
                    break;
                }
            }



            if (isOk)
            {
                retVal = 2;
            }
        }
        else
        {
            retVal = 1;
        }

        return retVal;
    }
}

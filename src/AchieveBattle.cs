/*
 * Wraps one row of the AchieveBattle data sheet and exposes its columns as typed properties. The
 * row is picked either by row index or as the first row whose SceneID column matches. CanPlay and
 * ShowCode combine the row's condition type and threshold with the progress and passed-scene lists
 * held by Client.AchieveMgr, so their answers change as that manager receives updates.
 */
using System.Collections.Generic;

public class AchieveBattle
{
    /// <summary>
    /// The UI casts each value to int and passes it to CDataMgr.GetText, so these numbers act as
    /// text keys rather than ordinals.
    /// </summary>
    public enum ShowCodeEnum
    {
        HAVE_PASSSED = 47255,
        NOT_OPEN = 40314,
        CAN_PLAY = 47254,
    }

    public AchieveBattle(int tableIndex)
    {
        mRightLine = CDataMgr.AchieveBattle.GetDataByNumber(tableIndex);
    }

    /// <summary>
    /// The second argument is ignored; it only gives this constructor a signature that differs from
    /// the row-index one.
    /// </summary>
    public AchieveBattle(int sceneId, int unused)
    {
        mRightLine = CDataMgr.GetRightMatchLine(CDataMgr.AchieveBattle, WDB_AchieveBattle.SceneID, sceneId);
    }

    public int SceneID
    {
        get
        {
            return mRightLine.GetData<int>(WDB_AchieveBattle.SceneID);
        }
    }

    public bool CanPlay
    {
        get
        {
            // True only when the condition's progress reaches ConditionPara and the scene has not
            // been passed, so it always agrees with ShowCode being CAN_PLAY.
            if (!Client.AchieveMgr.IsTypePass(this.ConditionType, this.ConditionPara))
            {
                return false;
            }

            if (Client.AchieveMgr.IsPassedScene(SceneID))
            {
                return false;
            }
            return true;
        }
    }

    public ShowCodeEnum ShowCode
    {
        get
        {
            // Passed is tested first, so a passed scene reports HAVE_PASSSED even when its
            // condition is also met.
            if (Client.AchieveMgr.IsPassedScene(SceneID))
            {
                return ShowCodeEnum.HAVE_PASSSED;
            }

            if (!Client.AchieveMgr.IsTypePass(this.ConditionType, this.ConditionPara))
            {
                return ShowCodeEnum.NOT_OPEN;
            }

            return ShowCodeEnum.CAN_PLAY;
        }
    }

    public string SceneName
    {
        get
        {
            return mRightLine.GetData<string>(WDB_AchieveBattle.SceneName);
        }
    }

    public int Part
    {
        get
        {
            return mRightLine.GetData<int>(WDB_AchieveBattle.Part);
        }
    }

    public string TapTitle
    {
        get
        {
            return mRightLine.GetData<string>(WDB_AchieveBattle.TabTitle);
        }
    }

    public string LeftTitle
    {
        get
        {
            return mRightLine.GetData<string>(WDB_AchieveBattle.LeftTitle);
        }
    }

    //条件类型
    public int ConditionType
    {
        get
        {
            return mRightLine.GetData<int>(WDB_AchieveBattle.Type);
        }
    }

    public int ConditionPara
    {
        get
        {
            return mRightLine.GetData<int>(WDB_AchieveBattle.Para);
        }
    }

    public string SceneDesc
    {
        get
        {
            return mRightLine.GetData<string>(WDB_AchieveBattle.Dec);
        }
    }

    public int PreId
    {
        get
        {
            return mRightLine.GetData<int>(WDB_AchieveBattle.ParentNum);
        }
    }

    /// <summary>
    /// Builds a new list on every read. Each of the MaxItemCount slots has an id column and a count
    /// column, and a slot is skipped when either is zero or negative: slots (5,2), (0,3) and (7,0)
    /// yield only item 5 with count 2.
    /// </summary>
    public List<ItemIdAndCount> Awards
    {
        get
        {
            var list = new List<ItemIdAndCount>();
            for (int i = 0; i < WDB_AchieveBattle.MaxItemCount; i++)
            {
                int itemId = mRightLine.GetData<int>(WDB_AchieveBattle.Awards[i, 0]);
                if (itemId <= 0)
                {
                    continue;
                }
                int itemCount = mRightLine.GetData<int>(WDB_AchieveBattle.Awards[i, 1]);
                if (itemCount <= 0)
                {
                    continue;
                }

                list.Add(new ItemIdAndCount(itemId, itemCount));
            }
            return list;
        }
    }

    private WDBSheetLine mRightLine;
}

/*
 * Holds the client's achievement progress: the passed scene ids, a progress status per condition
 * type, and one AchieveBattle for each row of the AchieveBattle sheet. Init must run first to load
 * the server's lists and build the battles. Later updates go through the Do methods, which change
 * that state before raising the matching event, so subscribers read the new values. The query
 * methods group battles by part and by condition type for the tab UI and keep sheet order.
 */
using System;
using System.Collections.Generic;
using net_protocol;

public class TitleAndIndex
{
    public string Title;
    public int Index;

    public TitleAndIndex(string title, int index)
    {
        Title = title;
        Index = index;
    }
}

public class AchieveManager
{
    //中途接受到的所有通关场景。
    private List<int> mPassSceneIds = new List<int>();

    /// <summary>
    /// UpdateAchieveState replaces an entry of the same type instead of adding a second one.
    /// </summary>
    private List<S2CAchieveStatus> mAchieveStates = new List<S2CAchieveStatus>();

    //中途接受到的成就战斗.
    private List<AchieveBattle> mAchieveBattles = new List<AchieveBattle>();

    public delegate void OnReceiveState(S2CAchieveStatus state);

    public event OnReceiveState OnReceiveStateEve;

    public delegate void OnDiscount(int discount);

    public event OnDiscount OnDiscountEve;

    public delegate void OnAchieveSceneEnter(int sceneId);

    public event OnAchieveSceneEnter OnAchieveSceneEnterEve;

    public delegate void OnAchieveSceneEnd(int sceneId);

    public event OnAchieveSceneEnd OnAchieveSceneEndEve;

    public void DoOnReceiveStateEve(S2CAchieveStatus state)
    {
        // The state is stored before the event fires, so handlers that call CanPlay see the new
        // progress.
        UpdateAchieveState(state);
        if (OnReceiveStateEve != null)
        {
            OnReceiveStateEve(state);
        }
    }

    public void DoDisacountEve(int discount)
    {
        if (OnDiscountEve != null)
        {
            OnDiscountEve(discount);
        }
    }

    public void DoOnAchieveSceneEnterEve(int sceneId)
    {
        if (OnAchieveSceneEnterEve != null)
        {
            OnAchieveSceneEnterEve(sceneId);
        }
    }

    public void DoOnAchieveSceneEnd(int sceneId)
    {
        // Same order as above: the scene is recorded as passed before listeners run.
        UpdatePassScene(sceneId);
        if (OnAchieveSceneEndEve != null)
        {
            OnAchieveSceneEndEve(sceneId);
        }
    }

    public List<AchieveBattle> AchieveBattles
    {
        get
        {
            // Returns the live list, so changes made by callers affect the manager.
            return mAchieveBattles;
        }
    }

    /// <summary>
    /// Uses the first state entry whose type matches. Status 4 against count 5 gives false, and a
    /// type with no entry also gives false.
    /// </summary>
    public bool IsTypePass(int type, int count)
    {
        for (int i = 0; i < mAchieveStates.Count; i++)
        {
            if (mAchieveStates[i].type == type)
            {
                return mAchieveStates[i].status >= count;
            }
        }
        return false;
    }

    /// <summary>
    /// A null argument keeps the current list rather than clearing it. The battle list is always
    /// rebuilt from the sheet, one battle per row index.
    /// </summary>
    public void Init(PBIntList mPassList, List<S2CAchieveStatus> states)
    {
        if (mPassList != null)
        {
            mPassSceneIds = mPassList.item;
        }
        if (states != null)
        {
            mAchieveStates = states;
        }
        mAchieveBattles = new List<AchieveBattle>();
        var count = CDataMgr.AchieveBattle.GetRecordCount();
        for (int i = 0; i < count; i++)
        {
            mAchieveBattles.Add(new AchieveBattle(i));
        }
    }

    public void UpdatePassScene(int sceneId)
    {
        // Ids already present are ignored, so each passed scene is held at most once.
        if (!mPassSceneIds.Contains(sceneId))
        {
            mPassSceneIds.Add(sceneId);
        }
    }

    public void UpdateAchieveState(S2CAchieveStatus state)
    {
        bool isExist = false;
        for (int i = 0; i < mAchieveStates.Count; i++)
        {
            if (mAchieveStates[i].type == state.type)
            {
                mAchieveStates[i] = state;
                isExist = true;
                break;
            }
        }
        if (!isExist)
        {
            mAchieveStates.Add(state);
        }
    }

    public bool IsPassedScene(int sceneId)
    {
        return mPassSceneIds.Contains(sceneId);
    }

    /// <summary>
    /// Makes one tab per distinct Part, in order of first appearance, titled by the first battle of
    /// that part. Parts 1, 1, 2, 1 give tabs 1 and 2, titled from rows 0 and 2.
    /// </summary>
    public List<TitleAndIndex> GetTopTabIndexs()
    {
        var tabIndexList = new List<TitleAndIndex>();
        var tabSet = new Dictionary<int, TitleAndIndex>();
        for (int i = 0; i < mAchieveBattles.Count; i++)
        {
            int part = mAchieveBattles[i].Part;
            if (tabSet.ContainsKey(part))
            {
                continue;
            }

            var title = new TitleAndIndex(mAchieveBattles[i].TapTitle, part);
            tabSet.Add(part, title);
            tabIndexList.Add(title);
        }
        return tabIndexList;
    }

    /// <summary>
    /// Makes one entry per distinct condition type within the part, titled by the LeftTitle of its
    /// first battle. Index holds the condition type, not a row.
    /// </summary>
    public List<TitleAndIndex> GetLeftTabIndexs(int part)
    {
        var tabSet = new Dictionary<int, int>();
        var tabIndexList = new List<TitleAndIndex>();
        //找到对应的part.
        for (int i = 0; i < mAchieveBattles.Count; i++)
        {
            if (mAchieveBattles[i].Part != part)
            {
                continue;
            }

            var condition = mAchieveBattles[i].ConditionType;
            if (tabSet.ContainsKey(condition))
            {
                continue;
            }

            tabSet.Add(condition, condition);
            tabIndexList.Add(new TitleAndIndex(mAchieveBattles[i].LeftTitle, condition));
        }
        return tabIndexList;
    }

    /// <summary>
    /// Both filters keep sheet order, which ProcessNearBattles relies on when it picks neighbouring
    /// battles.
    /// </summary>
    public List<AchieveBattle> GetBattlesByConditionType(int condition)
    {
        var battles = new List<AchieveBattle>();
        for (int i = 0; i < mAchieveBattles.Count; i++)
        {
            if (mAchieveBattles[i].ConditionType == condition)
            {
                battles.Add(mAchieveBattles[i]);
            }
        }
        return battles;
    }

    public List<AchieveBattle> GetBattlesByPart(int part)
    {
        var battles = new List<AchieveBattle>();
        for (int i = 0; i < mAchieveBattles.Count; i++)
        {
            if (mAchieveBattles[i].Part == part)
            {
                battles.Add(mAchieveBattles[i]);
            }
        }
        return battles;
    }
}

/*
 * Builds the arena award list from the player's ranks. Start sends the two rank requests, and the
 * handlers are already attached because Unity runs OnEnable before Start. Each reply stores its
 * rank in the shared AwardUI.mSelf.m_ArenaAwardTypes map and rebuilds the whole table. The list is
 * therefore rebuilt once per reply and only shows types whose rank has arrived.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

public class ArenaAwardUI : MonoBehaviour
{
    public GameObject itemPrefab;

    public GameObject itemlist;

    private TableViewController mTableViewController;

    public int cellHeight = 103;

    public int offset = 5;

    private void Start()
    {
        CClientSendMessage.SendGetPvaiRank();
        CClientSendMessage.SendGetWorldWarScoreRank();
    }

    private void OnEnable()
    {
        Singleton<Client>.Instance.GetPvaiRank += new Client.OnGetPvaiRank(this.OnGetPvaiRank);
        Singleton<Client>.Instance.GetWorldWarScoreRank += new Client.OnGetWorldWarScoreRank(this.OnGetWorldWarRank);
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.GetPvaiRank -= new Client.OnGetPvaiRank(this.OnGetPvaiRank);
        Singleton<Client>.Instance.GetWorldWarScoreRank -= new Client.OnGetWorldWarScoreRank(this.OnGetWorldWarRank);
    }

    private void InitUI()
    {
        int recordCount = CDataMgr.ArenaAward.GetRecordCount();
        this.mTableViewController = GameObjectOperator.GetOrAddComponent<TableViewController>(this.itemlist);
        this.mTableViewController.ClipPanel = base.transform.parent.parent.GetComponent<UIPanel>();
        this.mTableViewController.CellPrefab = this.itemPrefab;
        this.mTableViewController.transform.localPosition = new Vector3(135f, 63.99696f, 0f);
        this.mTableViewController.m_CellScpace = this.offset;
        // Init runs again on every rebuild, before the new data source is set.
        this.mTableViewController.Init();
        List<ArenaAwardData> list = new List<ArenaAwardData>();
        for (int i = 0; i < recordCount; i++)
        {
            WDBSheetLine line = null;
            int awardType = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Type);
            // Only rows of type 2 or 11 are considered, and only when a rank for that type is
            // already stored.
            if (awardType == 2 || awardType == 11)
            {
                int minRank = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Levelup);
                int leveldown = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Leveldown);
                // A Leveldown of -1 means no upper bound. With Levelup 11, Leveldown -1 and a
                // stored rank of 50, the check is 11 ≤ 50 ≤ int.MaxValue, so the row is listed.
                int maxRank = (leveldown == -1) ? int.MaxValue : leveldown;
                EArenaAwardType eArenaAwardType = (EArenaAwardType)awardType;
                if (AwardUI.mSelf.m_ArenaAwardTypes.ContainsKey(eArenaAwardType))
                {
                    if (AwardUI.mSelf.m_ArenaAwardTypes[eArenaAwardType] >= minRank && AwardUI.mSelf.m_ArenaAwardTypes[eArenaAwardType] <= maxRank)
                    {
                        line = CDataMgr.ArenaAward.GetDataByNumber(i);
                    }
                }
            }
            if (line != null)
            {
                ArenaAwardData item = new ArenaAwardData(line);
                list.Add(item);
            }
        }
        this.mTableViewController.SetDataSources(list, false);
    }

    private void OnGetPvaiRank(int rank)
    {
        this.AddOrUpdateAward(EArenaAwardType.Pvai, rank);
    }

    private void OnGetWorldWarRank(int rank)
    {
        this.AddOrUpdateAward(EArenaAwardType.WorldWarScore, rank);
    }

    private void AddOrUpdateAward(EArenaAwardType type, int rank)
    {
        // The first reply adds the rank and later replies overwrite it; InitUI runs either way.
        if (AwardUI.mSelf.m_ArenaAwardTypes.ContainsKey(type))
        {
            if (AwardUI.mSelf.m_ArenaAwardTypes[type] != rank)
            {
                AwardUI.mSelf.m_ArenaAwardTypes[type] = rank;
            }
        }
        else
        {
            AwardUI.mSelf.m_ArenaAwardTypes.Add(type, rank);
        }
        this.InitUI();
    }
}

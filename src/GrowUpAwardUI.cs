/*
 * Builds the grow-up reward list from the BattleReward table and fills a TableViewController with
 * one GrowUpCellData per row. Start either requests status from the server or reuses levels
 * already cached on AwardUI.mSelf. The status list arrives through the AwardGrowUpStatus event and
 * is passed to InitUI.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class GrowUpAwardUI : MonoBehaviour
{
    public GameObject itemPrefab;
    public GameObject itemlist;

    TableViewController mTableViewController;

    public int cellHeight = 103;
    public int offset = 5;

    void OnEnable()
    {
        Singleton<Client>.Instance.AwardGrowUpStatus += new Client.OnAwardGrowUpStatus(AwardGrowUpStatus);
        Singleton<Client>.Instance.AwardGrowUpGain += new Client.OnAwardGrowUpGain(GrowUpGain);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.AwardGrowUpStatus -= new Client.OnAwardGrowUpStatus(AwardGrowUpStatus);
        Singleton<Client>.Instance.AwardGrowUpGain -= new Client.OnAwardGrowUpGain(GrowUpGain);
    }

    void GrowUpGain(int level)
    {
       
    }

    /// <summary>
    /// Ids found in status are left out, unpassed stages get flag 2, and the rest get flag 0. For
    /// example, with status [3], passed [1,3] and table ids 1,2,3, id 1 gets flag 0, id 2 gets flag
    /// 2, and id 3 is skipped.
    /// </summary>
    void InitUI(List<int> status)
    {
        int rewardCount = CDataMgr.BattleReward.GetRecordCount();
        // The controller must be fully configured before Init and SetDataSources run.
        mTableViewController = GameObjectOperator.GetOrAddComponent<TableViewController>(itemlist);
        mTableViewController.ClipPanel = transform.parent.parent.GetComponent<UIPanel>();
        mTableViewController.CellPrefab = itemPrefab;
        mTableViewController.transform.localPosition = new Vector3(135, 63.99696f);
        mTableViewController.m_CellScpace = offset;
        mTableViewController.Init();
        List<GrowUpCellData> list = new List<GrowUpCellData>();
        List<int> passedStages = Client.BattleMgr.GetPassedBattles();
        for (int i = 0; i < rewardCount; i++)
        {
            WDBSheetLine line = CDataMgr.BattleReward.GetDataByNumber(i);
            if (line == null)
                continue;

            int id = line.GetData<int>(WDB_GrowUpField.ID);
            if (status.Contains(id))
                continue;

            var flag = 0;
            if (!passedStages.Contains(id))
                flag = 2;
            GrowUpCellData data = new GrowUpCellData(line,flag);
            list.Add(data);
        }
        mTableViewController.SetDataSources(list, false);
    }

    void Start()
    {
        // When the flag is set, no request is sent and the cached list is replayed directly.
        if (!AwardUI.mSelf.initedGrowUp)
        {
           CClientSendMessage.SendAwardBattleStatus();
        }
        else
        {
           AwardGrowUpStatus(AwardUI.mSelf.m_GrowLevels);
        }
    }

    /// <summary>
    /// Only the first status received is cached. Later events rebuild the list from their own
    /// status but leave the cache unchanged.
    /// </summary>
    void AwardGrowUpStatus(List<int> status)
    {
        if (!AwardUI.mSelf.initedGrowUp)
        {
            AwardUI.mSelf.m_GrowLevels = status;
            AwardUI.mSelf.initedGrowUp = true;
        }
        InitUI(status);
    }
}

/// <summary>
/// Flag values are read by GrowUpCell.SetBtnFlag.
/// </summary>
public class GrowUpCellData
{
    public int Flag;
    public WDBSheetLine m_line;
    public GrowUpCellData(WDBSheetLine line,int flag)
    {
        m_line = line;
        Flag = flag;
    }
}

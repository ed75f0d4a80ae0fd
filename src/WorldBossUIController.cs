/*
 * Runs the world boss screen over a child BossUIController. Start subscribes four client events
 * and requests the open state. BossOpen fills one item per WorldBoss row, marks one item as
 * initially clicked and wires the claim and call handlers. ChooseBossItem stores the chosen row in
 * m_Line, which CallWorldBoss and SetFightAward read. openSceneId, roleName and canGainAward are
 * shared between the event handlers.
 */
using UnityEngine;
using net_protocol;
using System.Collections.Generic;

public class WorldBossUIController : MonoBehaviour {

    private BossUIController m_BossUI;

    /// <summary>
    /// Row chosen in ChooseBossItem; SetFightAward returns early while it is null.
    /// </summary>
    private WDBSheetLine m_Line;

    /// <summary>
    /// Set when BossOpen receives any awards and cleared after a claim or call succeeds. While it
    /// is set, ChooseBossItem skips refreshing the fight awards.
    /// </summary>
    private bool canGainAward;

    private void OnDestroy()
    {
        Singleton<Client>.Instance.WorldBossOpen -= BossOpen;
        Singleton<Client>.Instance.WorldBossCallAward -= WorldBossCallAward;
        Singleton<Client>.Instance.WorldBossAwardGainSuccess -= GainAwardSuccess;
        Singleton<Client>.Instance.ActivityBossCallSuccess -= CallBossSuccess;
    }

    /// <summary>
    /// Scene of the currently open boss. It changes only when BossOpen reports isOpen 1 or a call
    /// succeeds.
    /// </summary>
    private int openSceneId;

    private string roleName;

    private void BossOpen(int isOpen, int id, int retain_time, int call_cd_time, List<PBAward> awards, string call_role_name,
        List<PBBossHistory> history)
    {
        m_BossUI.ShowMainNode();

        roleName = call_role_name;

        int count = CDataMgr.WorldBoss.GetRecordCount();

        string bossTitle = string.Empty;

        // The title comes from the row keyed by id and stays empty when the lookup returns null.
        object obj = CDataMgr.WorldBoss.GetData(id, WorldBossField.Name);
        if (obj != null)
        {
            bossTitle = string.Format("{0}",obj);
        }
        for(int i=0;i<count;i++)
        {
            WDBSheetLine line = CDataMgr.WorldBoss.GetDataByNumber(i);
            string bossName = line.GetData<string>(WorldBossField.Name); 
            int need_sword =line.GetData<int>(WorldBossField.Sword);
            int sceneId = line.GetData<int>(WorldBossField.SceneId);
            int count_now = 0;
            // Uses the times from the first history entry with the same scene ID, or 0 when there
            // is none.
            for (int j = 0; j < history.Count; j++)
            {
                if (history[j].sence_id == sceneId)
                {
                    count_now = history[j].times;
                    break;
                }
            }
            bool isClick = false;

            // When a boss is open, the row sharing its scene is pre-clicked; otherwise the first
            // row is.
            if (isOpen == 1)
            {
                openSceneId = CDataMgr.WorldBoss.GetData<int>(id,WorldBossField.SceneId);

                if (openSceneId == sceneId)
                {
                    isClick = true;
                }
            }
            else if (i == 0)
            {
                isClick = true;
            }

            m_BossUI.SetItemData(i, bossName, need_sword, count_now, sceneId,line,isClick, false);
        }

        if (awards.Count > 0 )
        {
            canGainAward = true;
        }

        m_BossUI.InitBossUI(isOpen, openSceneId, bossTitle, retain_time, call_cd_time, awards, call_role_name, history);

        // The claim handler is attached only once, while the call handler is reassigned on every
        // BossOpen.
        if (m_BossUI.m_GainHandler == null)
        {
            m_BossUI.m_GainHandler = GainWorldBossAward;
        }

        m_BossUI.SetAwards(awards);

        // The current daily count is passed together with the Param of GameConfig row 115.
        m_BossUI.SetFightableCount(Client.QueryDayCountByType(DayCountEnum.WORLD_BOSS_BATTLE_TIMES), CDataMgr.GameConfig.GetData<int>(115, WDB_GameConfig.Param));

        m_BossUI.m_CallBossHandler = CallWorldBoss;


    }

    private void GainAwardSuccess(List<PBAward> awards)
    {
        Client.DoTishiCentreSimple(7087, 1);

        canGainAward = false;

        SetFightAward();
    }

    private void SetFightAward()
    {
        if (m_Line == null)
            return;

        int bossId = m_Line.GetData<int>(WorldBossField.BossID);

        int index = 0;
        // Fills fight-award slots 0 and 1 from the first two WorldBossReward rows whose BossId
        // matches the chosen boss, using each row's Item0 and ItemNum0.
        for (int i = 0; i < CDataMgr.WorldBossReward.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.WorldBossReward.GetDataByNumber(i);

            if (line != null)
            {
                int id = line.GetData<int>(WorldBossRewardField.BossId);
                if (id == bossId)
                {
                    int itemId = line.GetData<int>(WorldBossRewardField.Item0);
                    int num = line.GetData<int>(WorldBossRewardField.ItemNum0);
                    m_BossUI.SetFightAward(index, itemId, num);
                    index++;
                    if (index >= 2)
                    {
                        break;
                    }
                }
            }
        }
    }


    private void CallWorldBoss()
    {
        
        MessageBox msg = new MessageBox();
        // The confirmation shows the chosen row's cost, cost type name and boss name. OK runs the
        // pay check with the cost, and its callback flags the call as this player's before sending
        // the scene ID.
        string str = string.Format(CDataMgr.GetText(30132), m_Line.GetData(WorldBossField.Cost), ActivityBossManager.GetCostName(m_Line.GetData<int>(WorldBossField.CostType)), m_Line.GetData(WorldBossField.Name));
        msg.Show(str, transform.parent.gameObject, delegate()
        {         
            ClientOperator.CheckToShowPayUI(m_Line.GetData<int>(WorldBossField.Cost), delegate()
            {
                Singleton<Client>.Instance.ActivityBossMgr.isMeCallWorldBoss = true;
                CClientSendMessage.SendCallWorldBoss(m_Line.GetData<int>(WorldBossField.SceneId));
            }, true);
           

        }, delegate()
        {
        });

    }

    private void GainWorldBossAward()
    {
        CClientSendMessage.SendGainWorldBossAward();
    }

    private void CallBossSuccess(S2CBossStatus status, int type)
    {
        // Only type 2 updates this screen; any other type is ignored.
        if (type == 2)
        {
            openSceneId = CDataMgr.WorldBoss.GetData<int>(status.ndb_id, WorldBossField.SceneId);
            roleName = status.call_role_name;
            m_BossUI.CallBossSuccess(status.call_role_name, CDataMgr.WorldBoss.GetData<string>(status.ndb_id, WorldBossField.Name), openSceneId);
            canGainAward = false;
            SetFightAward();

            m_BossUI.SetCallRoleInfo(status.call_role_name, true);
        }
    }

    private void WorldBossCallAward(PBAward award)
    {
        MessageBox msg = new MessageBox();
        string timeStamp = GetMsg(award);
        // Shows text 30123 followed by the award description in a single-button box under the UI
        // root camera.
        msg.ShowSingleBtn(string.Format("{0}{1}", CDataMgr.GetText(30123), timeStamp), UIRoot.mSelf.mCamera.gameObject, delegate()
        {
        }); 
    }

    private void Start()
    {
        Singleton<Client>.Instance.WorldBossOpen += BossOpen;

        Singleton<Client>.Instance.WorldBossCallAward += WorldBossCallAward;

		Singleton<Client>.Instance.WorldBossAwardGainSuccess += GainAwardSuccess;

        Singleton<Client>.Instance.ActivityBossCallSuccess += CallBossSuccess;

        m_BossUI = GetComponentInChildren<BossUIController>();

        if (m_BossUI == null)
        {
            Debug.LogWarning("BossUIController object is null");
        }

        CClientSendMessage.SendWorldBossOpen();
    }

    private void ChooseBossItem(object data)
    {
        if (data != null)
        {
            // Reads the reward, cost and scene columns of the chosen row. The caller's role name
            // is shown as current only when this row's scene is the open one.
            m_Line = data as WDBSheetLine;

            int itemId = m_Line.GetData<int>(WorldBossField.ItemId); 
            int itemNum = m_Line.GetData<int>(WorldBossField.ItemNum);
            int costType = m_Line.GetData<int>(WorldBossField.CostType);
            int cost = m_Line.GetData<int>(WorldBossField.Cost);
            int sceneId = m_Line.GetData<int>(WorldBossField.SceneId);

            m_BossUI.SetCallAward(itemId, itemNum,sceneId, costType, cost);
            if (!canGainAward)
                SetFightAward();
            m_BossUI.SetCallRoleInfo(roleName,openSceneId == sceneId);
        }
    }

    private string GetMsg(PBAward award)
    {
        string lbl = string.Empty;
        // Every case formats text 101 with a name and an amount: items use the item name and
        // param2, and the other types use a fixed text and param1. An unlisted type returns an
        // empty string.
        switch ((AwardType)award.type)
        {
            case AwardType.AT_Item:

                int itemId = (int)award.param1;
                int param2 = award.param2;
                lbl = string.Format(CDataMgr.GetText(101), CDataMgr.Item.GetData(itemId, CItemTableField.ItemName), param2);
                break;
            case AwardType.AT_EXP:
                lbl = string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_3003), award.param1);
                break;

            case AwardType.AT_Money:
                lbl = string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_3004), award.param1);

                break;

            case AwardType.AT_Honour:
                lbl = string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_3005), award.param1);

                break;

            case AwardType.AT_DragonStone:
                lbl = string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_3006), award.param1);

                break;
            case AwardType.AT_Diamond:
                lbl = string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_7006), award.param1);
                break;
            case AwardType.AT_Prestige:
                lbl = string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_6005), award.param1);
                break;
            case AwardType.AT_Tili:
                lbl = string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_43), award.param1);
                break;
            case AwardType.AT_Luck:
                lbl = string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_7011), award.param1);
                break;
        }

        return lbl;
    }
}

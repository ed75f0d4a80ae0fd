/*
 * Drives the score-match page from Client.PvStrideMgr.Pvs_IntegralBattleData and the daily
 * counters. It shows own rank, win streak, total score, remaining daily fights and up to
 * Lbls.Length fight-history lines. Event handlers are attached in Awake and removed in OnDestroy,
 * so updates arrive even while the page is hidden. OnEnable redraws everything. The buttons send a
 * match or buy request, or open the shop, rank list and rule tips.
 */
using net_protocol;
using UnityEngine;

public class PvsIntegralUIController : MonoBehaviour
{
    public GameObject MsgParment;
    public UILabel Lbl_CurIntegralNum;
    //积分场连胜场次
    public UILabel Lbl_WinCount;
    public UILabel Lbl_TotleIntegralNum;
    //今日激斗次数
    public UILabel Lbl_PkCount;

    // 购买次数
    public GameObject AddBtn;

    /// <summary>
    /// Matched to Lbls by index, one button per history row, so it must have at least as many
    /// entries as Lbls.
    /// </summary>
    public GameObject[] Ibtn;
    public UILabel[] Lbls;
    void Awake()
    {
        // These three subscriptions must stay paired with the removals in OnDestroy.
        Singleton<Client>.Instance.DayCountUpdate += OnUpdateTimes;
        Singleton<Client>.Instance.RefreshPvsScoreRankData += RefreshIndex;
        Singleton<Client>.Instance.OnFriendInfo += OnShowFriendInfo;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.DayCountUpdate -= OnUpdateTimes;
        Singleton<Client>.Instance.RefreshPvsScoreRankData -= RefreshIndex;
        Singleton<Client>.Instance.OnFriendInfo -= OnShowFriendInfo;
    }
    void OnShowFriendInfo(OtherPlayerInfo info)
    {
        
       PlayerEquipController.PreSetPlayerInfo(info);
       Client.DoUINodeShow("PlayerEquipUI",true);
    }
    void OnUpdateTimes(DayCountEnum daycount)
    {
        // Only a change of the daily maximum redraws the count. remain is maximum minus fights
        // used; for example, 10 and 3 give 7.
        if (daycount == DayCountEnum.WORLDWAR_SCOREGAME_MAX)
        {
            int remain = Client.QueryDayCountByType(DayCountEnum.WORLDWAR_SCOREGAME_MAX) - Client.QueryDayCountByType(DayCountEnum.WORLDWAR_SCOREGAME_NUM);
                Lbl_PkCount.text = string.Format(CDataMgr.GetText(7380), remain);
        }
       
    }

    void RefreshIndex()
    {
        // A self_index of 0 or below means no rank, and the label shows the not-ranked text in an
        // NGUI colour tag; otherwise it shows the index.
        if (Client.PvStrideMgr.Pvs_IntegralBattleData.score_rank.self_index <= 0)
        {
            Lbl_CurIntegralNum.text = string.Format("[{0:s}]{1:s}{2:s}", "ff0000", CDataMgr.GetText(EClientText.E_CT_7030), "[-]");
        }
        else
        {
            Lbl_CurIntegralNum.text = string.Format("[{0:s}]{1:s}{2:s}", "6fff21", Client.PvStrideMgr.Pvs_IntegralBattleData.score_rank.self_index.ToString(), "[-]");
        }   
    }
	void OnEnable ()
	{
	    RefreshIntegralUI();
	}

    void RefreshIntegralUI()
    {
        // Without score-battle data nothing is redrawn, and without worldwar_attr the buy button
        // is the only thing updated.
        if (Client.PvStrideMgr.Pvs_IntegralBattleData == null)
        {
            return;
        }

        // The buy-count button is shown only when the VIP manager allows buying more fights.
        AddBtn.SetActive(Client.VipMgr.CanBuyPvPStride());
        if (Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr != null)
        {
            if (Client.PvStrideMgr.Pvs_IntegralBattleData.score_rank.self_index <= 0)
            {
                Lbl_CurIntegralNum.text = string.Format("[{0:s}]{1:s}{2:s}", "ff0000", CDataMgr.GetText(EClientText.E_CT_7030), "[-]");
            }
            else
            {
                Lbl_CurIntegralNum.text = string.Format("[{0:s}]{1:s}{2:s}", "6fff21", Client.PvStrideMgr.Pvs_IntegralBattleData.score_rank.self_index.ToString(), "[-]");
            }
            
            Lbl_WinCount.text = Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr.score_game_winner_streak.ToString();
            Lbl_TotleIntegralNum.text = Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr.score.ToString();
           
            int remain = Client.QueryDayCountByType(DayCountEnum.WORLDWAR_SCOREGAME_MAX) - Client.QueryDayCountByType(DayCountEnum.WORLDWAR_SCOREGAME_NUM);
            Lbl_PkCount.text = string.Format(CDataMgr.GetText(7380), remain);
            RefreshMsgList();
        }
    }

    void RefreshMsgList()
    {
        for (int i = 0; i < Lbls.Length; i++)
        {
            // Every history row is hidden first, so rows left from a longer earlier history
            // disappear.
            Lbls[i].transform.parent.gameObject.SetActive(false);
        }

        foreach (GameObject btn in Ibtn)
        {
            btn.SetActive(true);
        }

        // History entries beyond the number of labels are built but not shown; for example, with 5
        // labels and 8 entries, only the first 5 appear.
        if (Lbls != null && Lbls.Length > 0 && Client.PvStrideMgr.Pvs_IntegralBattleData.fight_history != null)
        {
            for (int i = 0; i < Client.PvStrideMgr.Pvs_IntegralBattleData.fight_history.Count; i++)
            {
                
                net_protocol.WorldS2CFightResult line = Client.PvStrideMgr.Pvs_IntegralBattleData.fight_history[i];

                string outputStr = string.Empty;
                // A result of 1 picks the first text and the green colour for both the outcome and
                // the score change; any other value picks the second text and red.
                string resStr = line.result == 1 ? CDataMgr.GetText(EClientText.E_CT_7219)
                    : CDataMgr.GetText(EClientText.E_CT_7220);

                string resultStr = line.result == 1 ? CDataMgr.GetText(47003) : CDataMgr.GetText(EClientText.E_CT_7218);

                string stroffect = line.score_offset.ToString();
                // Kind 1 fills a four-argument template from the right1 fields. Any other kind
                // uses a template that also takes the left2 and right2 server and name.
                if (line.kind == 1)
                {
                    outputStr = string.Format(CDataMgr.GetText(EClientText.E_CT_7217), string.Format("[{0:s}]{1:s}{2:s}",
                    "ff9b00", line.right1Server, "[-]"), string.Format("[{0:s}]{1:s}{2:s}", "ff9b00", line.right1Name, "[-]")
                    , line.result == 1 ? string.Format("[{0:s}]{1:s}{2:s}", "6fff21", resStr, "[-]") : string.Format("[{0:s}]{1:s}{2:s}", "ff0000", resStr, "[-]")
                    , resultStr + (line.result == 1 ? string.Format("[{0:s}]{1:s}{2:s}", "6fff21", stroffect, "[-]") : string.Format("[{0:s}]{1:s}{2:s}", "ff0000", stroffect, "[-]")));
                }
                else
                {
                    outputStr = string.Format(CDataMgr.GetText(EClientText.E_CT_7216), string.Format("[{0:s}]{1:s}{2:s}",
                    "ffffff", line.left2Server, "[-]"), string.Format("[{0:s}]{1:s}{2:s}", "ffffff", line.left2Name, "[-]"), string.Format("[{0:s}]{1:s}{2:s}",
                    "ff9b00", line.right1Server, "[-]"), string.Format("[{0:s}]{1:s}{2:s}", "ff9b00", line.right1Name, "[-]"), 
                    string.Format("[{0:s}]{1:s}{2:s}", "ff9b00", line.right2Server, "[-]"), string.Format("[{0:s}]{1:s}{2:s}", "ff9b00", line.right2Name, "[-]"),
                    line.result == 1 ? string.Format("[{0:s}]{1:s}{2:s}", "6fff21", resStr, "[-]") : string.Format("[{0:s}]{1:s}{2:s}", "ff0000", resStr, "[-]")
                    , resultStr + (line.result == 1 ? string.Format("[{0:s}]{1:s}{2:s}", "6fff21", stroffect, "[-]") : string.Format("[{0:s}]{1:s}{2:s}", "ff0000", stroffect, "[-]")));
                }

                if (Lbls.Length > i)
                {
                    Lbls[i].transform.parent.gameObject.SetActive(true);
                    Lbls[i].text = outputStr;
                    // The row's button will request details for right1_id, whatever the entry's
                    // kind.
                    Ibtn[i].GetComponent<PvsFriendInfoBtn>().ID = line.right1_id;
                }
                
            }
        }
    }

    void OnAddBtn()
    {
        MessageBox msgbox = new MessageBox();
        int buyCount = Client.QueryDayCountByType(DayCountEnum.WORLDWAR_SCOREGAME_BUY);
        // The cost is looked up for the next purchase; for example, after 2 purchases today, the
        // price of the 3rd is shown.
        int diamon = WDB_PvsBuyTime.GetPvsIntegralCost(buyCount + 1);
        
        // Only confirming the box sends the increase request; passing null leaves no action on
        // cancel.
        msgbox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_10415), diamon), gameObject, delegate()
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_INCREASE_SCOREGAME_MAX);
        }, null);
    }

	void OnBeginBtn()
	{
		Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_SCOREGAME_MATCH);
	}

    void OnHonorBtn()
    {
        Client.DoUINodeShow("ShopUI", true);
        Client.DoOpenShop((int)ShopTypes.ST_PVPStride);
    }

    void OnRankBtn()
    {
        Client.DoUINodeShow("ScoreRankUI", true);
    }
    void OnRuleBtn()
    {
        string str = CDataMgr.PVIntroduce.GetData<string>(1, 1);
        Client.DoOpenQuestionTextTips(7204, str);
    }

   
}

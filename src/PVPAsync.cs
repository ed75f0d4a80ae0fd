/*
 * Drives the asynchronous arena panel: the player's name, head image, level, rank, reward title,
 * remaining fights and recent battle records. OnEnable hides the opponent and record rows and asks
 * the server to open the arena. OnArenaOpened then fills the rows, while OnArenaRecord and
 * OnArenaEnded redraw the records from Client.Pvp.Records. The fight count is refreshed on enable
 * and on each day-count reset, an event subscribed in OnEnable and released in OnDisable.
 * OnOrderChanged must run before SetTitle because it builds the rank and award strings that the
 * title formats.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class PVPAsync : MonoBehaviour
{
	public PVPAsyncRoleInfo[] roles;
	public GameObject[] battleInfos;
	public UILabel m_Title;
    public UITexture m_ImgSprite;
    public UILabel m_NameLabel;
    public UILabel m_LevelLabel;
    public UILabel m_RankLabel;
    public UILabel  m_StarStoneLabel;
    public UILabel m_PKCountLabel;
    public GameObject VipAddNumBtn;
    public GameObject m_InfoBg;
    public BackgroundGenerator m_Generator;
	string m_strArenaAward;
	string m_sOrder;
    void Awake()
    {
        m_NameLabel.text = Client.ClientRole.name;
        
        if (m_ImgSprite != null)
        {
            string id = CDataMgr.Players.GetData<string>(Client.GetPlayerByProfession(Client.ClientRole.occupation), PlayerTableFiled.HeadImg);
            if (!string.IsNullOrEmpty(id))
                m_ImgSprite.material = TextureMgr.Instance.GetMaterialPath(id, m_ImgSprite);
        }
        // Records are requested only when none are cached. Until they arrive, RefreshRecord draws
        // nothing.
        if (Client.Pvp.Records == null)
            CClientSendMessage.SendArenaRecord();
    }
    void OnEnable()
    {
        Helper.SetGameObjVisible(m_InfoBg, false);
        m_LevelLabel.text = "Lv" + Client.ClientRole.level.ToString();
        m_StarStoneLabel.text = string.Format("[fff8e7]{0}[-][fff8e7]{1}[-]", CDataMgr.GetText(EClientText.E_CT_4031), Client.ClientRole.dragon_stone);
        OnArenaCountChanged(Client.Pvp.ArenaCount);

        CClientSendMessage.SendArenaOpen();
        // The rows stay hidden until server data turns them back on, so entries from a previous
        // opening are not shown.
        foreach (PVPAsyncRoleInfo role in roles)
            role.gameObject.SetActive(false);
        foreach (GameObject battleInfo in battleInfos)
            battleInfo.SetActive(false);
        RefreshRecord();

        Client.Instance.DayCountReset += ResetPKCount;
        ResetPKCount();
    }
    void Start()
    {
        m_Generator.SetTitle(8336);
    }
    void OnDisable()
    {
        Client.Instance.DayCountReset -= ResetPKCount;
    }
    void OnDestroy()
    {
        if (m_ImgSprite != null)
        {
            m_ImgSprite.ReleaseSyncLoadMaterial();
        }
    }
    void ResetPKCount()
    {
        Client.Pvp.ArenaCount = Client.QueryDayCountByType(DayCountEnum.DC_ARENA);
        OnArenaCountChanged(Client.Pvp.ArenaCount);
    }

    /// <summary>
    /// Puts the larger order first, so opponents are listed by descending order.
    /// </summary>
    int PlayerSort(PBArenaPlayer player1, PBArenaPlayer player2)
    {
        if (player1.order > player2.order)
            return -1;
        return 1;
    }
	
	public void OnArenaOpened(List<PBArenaPlayer> players)
	{
		for(int i=0; i<players.Count; i++)
        {
			// The player's own entry sets the rank and title and is removed so it never fills an
			// opponent row. Breaking right after RemoveAt avoids using the shifted index. If no
			// own entry is present, the title keeps its previous text.
			if(players[i].player.role_id == Client.ClientRole.role_id)
            {
				OnOrderChanged(players[i].order);
                m_RankLabel.text = string.Format("[fff8e7]{0}[-][fff8e7]{1}[-]", CDataMgr.GetText(EClientText.E_CT_4030), m_sOrder);
				players.RemoveAt(i);
				SetTitle();
				break;
			}
        }
        players.Sort(PlayerSort);
		int j=0;
		foreach(PBArenaPlayer player in players)
        {
			// Opponents beyond the available rows are not shown.
			if(j >= roles.Length)
            {
				break;
			}
			PVPAsyncRoleInfo role = roles[j];
			role.gameObject.SetActive(true);
			role.Init(player);
			j++;
		}
    }
	
	public void OnArenaRecord(List<PBArenaRecord> records)
	{
		RefreshRecord();
	}
	
	public void OnArenaEnded(S2CArenaEnded end)
	{

        RefreshRecord();
        // Only results 1 and 4 ask the server for a fresh opponent list.
        if (end.result == 1 || end.result == 4)
            CClientSendMessage.SendArenaOpen();
	}
	
	void RefreshRecord()
	{
        // Skipped while the panel is inactive, since OnEnable redraws the records anyway.
        if (gameObject == null || !gameObject.activeSelf)
            return;
		if(Client.Pvp.Records == null)
			return;

		int i=0;
		// The counter advances for every record, but only the first battleInfos.Length records are
		// drawn, in list order.
		foreach(PBArenaRecord record in Client.Pvp.Records)
		{	
			if(i < battleInfos.Length)
			{
				GameObject battleInfo = battleInfos[i];
				battleInfo.SetActive(true);
				UILabel desLbl = battleInfo.GetComponentInChildren<UILabel>();
				if(record.type == EArenaRecord.E_Win)
				{
                    // A win that leaves the order unchanged uses a text without the new order.
                    if (record.before_order == record.order)
                        desLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4037), record.adversary);
                    else
					    desLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4022), 
                                                    record.adversary, 
                                                    record.order);
				}
				else if(record.type == EArenaRecord.E_HitWin)
				{
                    desLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4023), record.adversary);
				}
				else if(record.type == EArenaRecord.E_Lost)
				{
					desLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4024), record.adversary);
				}
                else if (record.type == EArenaRecord.E_HitLost)
				{
                    // A negative order gets a fixed text in place of a number, as in
                    // OnOrderChanged.
                    if (record.order < 0)
                        desLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4040), record.adversary, CDataMgr.GetText(EClientText.E_CT_4038));
                    else
                        desLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4025), record.adversary, record.order.ToString());
                    
				}
			}
			i++;
		}
	}
	void AddArenaCount()
	{
		if (Client.VipMgr.CanBuyPve())
		{
			// The cost rises by one step for every three purchases made today and is capped by a
			// third config value. For example, base 20, step 10 and 7 purchases give 20 + 2*10 =
			// 40, unless the cap is lower.
			int cost = CDataMgr.GetGameConfigByIndex(76) + 
					   (Client.QueryDayCountByType(DayCountEnum.DC_ARENA_COUNT_BUY) / 3)*CDataMgr.GetGameConfigByIndex(77);
			cost = cost > CDataMgr.GetGameConfigByIndex(129) ? CDataMgr.GetGameConfigByIndex(129) : cost;
			var content = string.Format(CDataMgr.GetText(EClientText.E_CT_6004), cost);
         
			// The add-count request is sent only from the callback that runs after the diamond
			// check.
			ClientOperator.CheckBlueAndRedDiamond(cost, string.Empty, () =>
			{
				CClientSendMessage.SendArenaAddCount();
			}, true); 
		}
		else
		{
			Client.DoTishiCentreSimple((int)TISHI_CENTER.TISHI_CENTER_ARENA_COUNT, 1); // 竞技场次数!
		}
	}
	
    void OnMessageBoxClickOK()
    {
        CClientSendMessage.SendArenaAddCount();
    }


	public void OnArenaCountChanged(int count)
	{
        // The label reads Client.Pvp.ArenaCount, not the count argument.
        m_PKCountLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4007), Client.Pvp.ArenaCount);
       // The add button shows when VIP rules allow buying and no fights remain, or once any fight
       // has been bought today.
       if((Client.VipMgr.CanBuyPve() && Client.Pvp.ArenaCount <= 0) ||
                (Client.QueryDayCountByType(DayCountEnum.DC_ARENA_COUNT_BUY) > 0))
        {
            GameObjectOperator.SetGameObjectActive(VipAddNumBtn);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(VipAddNumBtn);
        }
	}

	string GetArenaAward(AwardType awardType, string param1, int param2)
	{
		string des = string.Empty;
		switch (awardType)
		{
		case AwardType.AT_EXP:
			des += CDataMgr.GetText(EClientText.E_CT_3003) + "[6fff20]" + param1 + "[-]  ";
			break;
		case AwardType.AT_Money:
			des += CDataMgr.GetText(EClientText.E_CT_3004) + "[6fff20]" + param1 + "[-]  ";
			break;
		case AwardType.AT_Item:
			// param1 is comma separated, with the item id first and the amount second. The item is
			// listed only if UseProfession is -1 or equals the bit for the player's occupation.
			// For example, occupation 2 needs the value 4.
			string[] strs = param1.Split(',');
			if (strs.Length > 0) 
			{
				int itemId=0;
				if(int.TryParse(strs[0],out itemId))
				{
					int usePro = (int)CDataMgr.Item.GetData(itemId, CItemTableField.UseProfession);
					if (usePro == -1 || usePro == (1 << Client.ClientRole.occupation))
					{
						des += string.Format("[fff8e7]{0}[-][6fff20]x{1:D}[-]  ", CDataMgr.Item.GetData(itemId, CItemTableField.ItemName), strs[1]);
					}
				}			
			}

			break;
		case AwardType.AT_Honour:
			des += CDataMgr.GetText(EClientText.E_CT_3005) + "[6fff20]" + param1 + "[-]  ";
			break;
            
		case AwardType.AT_DragonStone:
			des += CDataMgr.GetText(EClientText.E_CT_3006) + "[6fff20]+" + param1 + "[-]  ";
			break;

		default:
			
			break;
		}
		return des;
	}
	void OnOrderChanged(int order)
	{
        m_sOrder = order.ToString();
        // A negative order is displayed as a fixed text rather than a number.
        if (order < 0)
            m_sOrder = CDataMgr.GetText(EClientText.E_CT_4039);
		m_strArenaAward = string.Empty;
		for (int i = 0; i < CDataMgr.ArenaAward.GetRecordCount(); i++)
		{
			int win_level_from = (int)CDataMgr.ArenaAward.GetDataByNumber(i, WDB_ArenaAward.Levelup);
			int win_level_to = (int)CDataMgr.ArenaAward.GetDataByNumber(i, WDB_ArenaAward.Leveldown);
			int type = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Type);
			// Type 2 rows whose upper bound is -1 are treated as open ended.
			if (type == 2 && win_level_to == -1)
				win_level_to = int.MaxValue;
			// The first row whose range contains the order wins, and the last row is the fallback.
			// For example, order 15 against rows 1–10 and 11–20 picks the second row. The award
			// texts of that row are then concatenated.
			if(i == CDataMgr.ArenaAward.GetRecordCount() - 1 || (order >= win_level_from && order <= win_level_to))
			{
				for (int j = 0; j < WDB_ArenaAward.AwardNum; j++)
				{
					int win_type = (int)CDataMgr.ArenaAward.GetDataByNumber(i, WDB_ArenaAward.WinType[j]);
					string win_param1 = (string)CDataMgr.ArenaAward.GetDataByNumber(i, WDB_ArenaAward.Win_Param1[j]);
					int win_param2 = (int)CDataMgr.ArenaAward.GetDataByNumber(i, WDB_ArenaAward.Win_Param2[j]);
					m_strArenaAward += GetArenaAward((AwardType)win_type, win_param1, win_param2);
				}

				break;
			}
		}
	}
	void SetTitle()
	{
		m_Title.text = string.Format(CDataMgr.GetText(EClientText.E_CT_4032), m_sOrder, m_strArenaAward);
	}
}

/*
 * Lets the player pick a scene for the current activity or multi-player battle mode, which it
 * reads from Client.Instance.CurrActivityFbTp and Client.PveMoreSceneMgr.CurrBattleTp. Awake
 * filters matching GameScene rows into mMGameScenes, sorts them and binds them to the child cells,
 * and Start then clicks the highest cell the role's level has unlocked. A selection stored in
 * mCurrScene drives RefreshUI, which redraws the title, remaining count, stamina cost and reward
 * cells from the table that fits the mode. OnEnterBtn checks stamina, counts and unlock limits
 * before sending an enter or create-room request. The buy buttons confirm through a message box
 * and send a count-add message, and day-count updates from Client redraw the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class SceneChooseUIController : MonoBehaviour
{ 
	/// <summary>
	/// Filled in Awake and read in Start; the lookup includes inactive children.
	/// </summary>
	private SceneChooseCellController[] mSceneCells;
	
	public UILabel AllCountLeftLbl;
	public UILabel StaminaCostLbl;
	public UILabel TitleLbl;
	public UILabel SpecialTipsInCastleDefence;
	public UILineFlowLayout RewardParentLayout;
	public GameObject CellPrefab;
	public GameObject AddDayCountBtn;
	/// <summary>
	/// Stays null until the first selection, and the refresh and award methods return early while
	/// it is null.
	/// </summary>
	ModelGameScene mCurrScene;
	/// <summary>
	/// Scenes matching the current mode; after InitSceneData they are in ascending unlock order.
	/// </summary>
	List<ModelGameScene> mMGameScenes = new List<ModelGameScene>();
	BackgroundGenerator m_Generator;
	
	public GameObject mBuyCountGo;
	public UILabel mBuyInfoLbl;
	/// <summary>
	/// GameConfig row whose Param OnAddBtnClick formats into the purchase prompt.
	/// RefreshRemainCountAndName sets it to 335, 333 or 331 depending on the mode, and until then
	/// it stays 0.
	/// </summary>
	int curCostIndex=0;
    private void Awake()
	{
		RewardParentLayout.space = 15.0f;
		mSceneCells = GetComponentsInChildren<SceneChooseCellController>(true);
		//Init Scene
		InitSceneData();
		//第一次加载添加对应活动的所有场景到列表唯一显示
        for (int i = 0; i < mSceneCells.Length; i++)
        {
            // Binds the data right-aligned, so the last scene lands on the last cell. With 5 cells
            // and 3 scenes, i=0 gives -2 (hidden), i=2 gives 0 and i=4 gives 2. With 7 scenes and
            // 5 cells, i=0 gives 2, so scenes 0 and 1 (the lowest unlocks) get no cell.
            int datIdx =  mMGameScenes.Count - (mSceneCells.Length - i) ;
            if (datIdx >= 0)
            {
                GameObjectOperator.SetGameObjectActive(mSceneCells[i]);//场景可能没有开启，重置为活动状态
                mSceneCells[i].SetCellData(mMGameScenes[datIdx]);//去掉选中状态，可自动选择
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(mSceneCells[i]);
            }
        }
		// Paired with the removal in OnDestroy. Removing with a new delegate instance works
		// because delegate equality compares target and method.
		Client.Instance.DayCountUpdate += new Client.OnDayCountUpdate( HandleDayCountUpdate );
	}
	
	void Start()
	{
		// RefreshRemainCountAndName calls SetTitle on this generator, so no refresh may run before
		// this assignment.
		m_Generator = GetComponent<BackgroundGenerator>();
		// Scans from the last cell backwards and clicks the first one whose scene the role's level
		// has unlocked. Given the ascending order, this preselects the highest unlocked scene.
		// DontRequireReceiver keeps a missing handler from raising an error.
		for (int i = mSceneCells.Length - 1 ;i >= 0 ; i--)
		{
			if (mSceneCells[i].mCurrScene.UnLockLevel <= Client.ClientRole.level)
			{
				mSceneCells[i].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				break;
			}
		}
	}
	
	void OnDestroy()
	{
		// Clears the activity mode when the panel goes away. CurrBattleTp is left as it is.
		Client.Instance.CurrActivityFbTp = E_ACTIVITY_FB_TYPE.E_NONE;
		Client.Instance.DayCountUpdate -= new Client.OnDayCountUpdate( HandleDayCountUpdate );
	}
	
	void OnClose()
	{
		// Destroying the object also runs OnDestroy, which unsubscribes from DayCountUpdate.
		Object.Destroy(gameObject);
	}
	
	/// <summary>
	/// Hidden first, then shown only in fame mode, money mode or the BT_PVEMore battle type.
	/// </summary>
	void SetBuyCountGoState()
	{
		mBuyCountGo.SetActive(false);
		if(Client.Instance.CurrActivityFbTp==E_ACTIVITY_FB_TYPE.E_FAME 
			|| Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_MONEY
			|| Client.PveMoreSceneMgr.CurrBattleTp==BattleTypes.BT_PVEMore)
		{
			mBuyCountGo.SetActive(true);
		}
	}
	
	void OnAddBtnClick()
	{
		// Formats the Param of GameConfig row curCostIndex into the prompt. If no refresh has set
		// the index yet, row 0 is used.
		int lineID = CDataMgr.GameConfig.GetData<int>(curCostIndex,WDB_GameConfig.Param);
		string itemInfo = string.Format(CDataMgr.GetText(47387),lineID);
		// The first matching mode picks the send callback. In any other mode no box is shown.
		if(Client.Instance.CurrActivityFbTp==E_ACTIVITY_FB_TYPE.E_FAME)
			MessageBox.JustShow(itemInfo,OnFameOkBuy);
		else if(Client.Instance.CurrActivityFbTp==E_ACTIVITY_FB_TYPE.E_MONEY)
			MessageBox.JustShow(itemInfo,OnMoneyOkBuy);
		else if(Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_PVEMore)
			MessageBox.JustShow(itemInfo,OnPveMoreOkBuy);
	}
	
	void OnFameOkBuy()
	{
		CClientSendMessage.SendFameCountAdd();
	}
		
	void OnMoneyOkBuy()
	{
		CClientSendMessage.SendMoneyCountAdd();
	}
		
	void OnPveMoreOkBuy()
	{
		CClientSendMessage.SendPveGroupCoutAdd();
	}

    /// <summary>
    /// Collects the mode's scenes from the GameScene table. It scans the rows in table order and
    /// keeps the first contiguous run of matching rows. Any early return leaves mMGameScenes empty,
    /// and Awake then hides every cell.
    /// </summary>
    void InitSceneData()
    {
        SetBuyCountGoState();
        if (CDataMgr.GameScene == null) return;
        int count = CDataMgr.GameScene.GetRecordCount();
        if (count <= 0) return;
        int dataFieldIndex = 0;
		// The BattleType column index is looked up by name once, then read from each row as the
		// scene type.
		if (!CDataMgr.GameScene.GetFieldByName("BattleType", out dataFieldIndex)) return;

        bool startAdd = false;
        int lineCount = 0;
        for (int i = 0; i < count; i++)
        {
			WDBSheetLine line = CDataMgr.GameScene.GetDataByNumber(i);
			int unLeveul = line.GetData<int>(WDB_GameSceneField.UnLockLevel);
            // Locked rows are skipped only once three scenes are already listed, so up to three
            // locked scenes can still appear. For example, at level 10 with unlocks 5, 15, 20 and
            // 25, the first three are added and 25 is skipped.
            if (unLeveul > Client.ClientRole.level && mMGameScenes.Count >= 3)
            {
                continue;
            }
            int sceneType = System.Convert.ToInt32(line.GetData(dataFieldIndex));

            int levelLimit = line.GetData<int>(WDB_GameSceneField.UnLockladder);
            // For scene type 5000, an unmet ladder requirement ends the whole scan, but only once
            // three scenes are listed.
            if (sceneType == 5000 && Client.LadderManager.CurLadder < levelLimit && mMGameScenes.Count >= 3)
            {
                break;//天梯不满足添加
            }

           if (
                (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_EXP && sceneType == 2000)
                || (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_MONEY && sceneType == 3000)
                || (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_FAME && sceneType == 4000)
                || (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_LADDER && sceneType == 5000)
                )
            {
                AddGameScene(line);
                // Marks that the matching run has started. The first later row that matches
                // neither branch then stops the scan at the break below; rows skipped by the
                // continue above do not end the run.
                startAdd = true;
                lineCount++;
            }else if(
				(Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_CASTLE && sceneType == 1001)
                || (Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_PVEMore && sceneType == 500)
				)//领地要塞
			{
				AddGameScene(line);
                startAdd = true;
                lineCount++;
            }else if (startAdd)
            {
                break;//同类型已添加完成
            }
        }
        //降序
        if (mMGameScenes.Count > 1)
        {
            if (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_LADDER)
            {
                // The comparator returns -(p1 vs p0), which equals p0 vs p1, so the list ends up
                // ascending by UnLockladder. For example, 30, 10, 20 becomes 10, 20, 30.
                mMGameScenes.Sort((ModelGameScene p0, ModelGameScene p1) =>
                {
                    return -p1.UnLockladder.CompareTo(p0.UnLockladder);
                });
            }
            else
            {
                // The same ascending order, keyed by UnLockLevel for the non-ladder modes.
                mMGameScenes.Sort((ModelGameScene p0, ModelGameScene p1) =>
                {
                    return -p1.UnLockLevel.CompareTo(p0.UnLockLevel);
                });
            }
        }
        
    }

    void AddGameScene(WDBSheetLine line)
    {
        if (CDataMgr.GameScene == null || line == null) return;
        ModelGameScene sceneInfo = new ModelGameScene();
        sceneInfo.LoadConfig(CDataMgr.GameScene, line);
        mMGameScenes.Add(sceneInfo);
    }

    /// <summary>
    /// A null selection, or the same SceneID again, leaves the state alone and skips the redraw.
    /// </summary>
    void OnSelectScene(ModelGameScene selectScene)
    {
        if (selectScene != null)
        {
            if (mCurrScene == null || selectScene.SceneID != mCurrScene.SceneID)
            {
                mCurrScene = selectScene;
                RefreshUI();
            }
        }
    }

    void RefreshUI()
    {
        if (mCurrScene == null) return;
        RefreshRemainCountAndName();
        // Text 7376, a colon, then the scene's CostTili value.
        StaminaCostLbl.text = CDataMgr.GetText( 7376 ) + ":" + mCurrScene.CostTili.ToString();
        RefreshAwards();
    }

    void RefreshAwards()
    {
        // The previous reward cells are destroyed and the tracking list cleared before the
        // rebuild, so repeated refreshes do not stack cells.
        for (int i = 0; i < RewardParentLayout.childrens.Count; i++)
        {
            Destroy(RewardParentLayout.childrens[i].tran.gameObject);
        }
        RewardParentLayout.childrens.Clear();
        List<PBAward> awards = GetAllAward();
        RoleAttr mRole = Client.ClientRole;
        bool needHide = false;
        // Scene IDs 1001 through 1007 show the special tips label and enable the hiding rule
        // applied in the loop below.
        if (mCurrScene.SceneID >= 1001 && mCurrScene.SceneID <= 1007)
        {
            GameObjectOperator.SetGameObjectActive(SpecialTipsInCastleDefence.gameObject);
            needHide = true;
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(SpecialTipsInCastleDefence.gameObject);
        }



        // The role's exp is truncated to int and compared with the Experience value of the Exp
        // table's CurMaxLv row.
        int roleExp = (int)mRole.exp;
        int expDataLen = CDataMgr.Exp.GetRecordCount();
        long maxExp = CDataMgr.Exp.GetData<long>( CExpField.CurMaxLv,CExpField.Experience);
        
        for (int i = 0; i < awards.Count; i++)
        {
            GameObject cell = NGUITools.AddChildNotLoseScale(RewardParentLayout.gameObject, CellPrefab);
            GameObjectOperator.SetGameObjectActive(cell);
            EquipBaseItemCell itemCell = cell.GetComponent<EquipBaseItemCell>();
            // 根据 不同等级的奖励读取表格
            if (awards[i].type == 3)
            {
                // Type 3 awards are items built from the id in param1. They are always kept, even
                // when the hiding rule applies.
                itemCell.SetItem(CItem.NewItem((int)awards[i].param1));
                RewardParentLayout.AddChild(cell);
                continue;
            }
            else if (roleExp >= maxExp && needHide)
            {
                // In scenes 1001–1007, once roleExp reaches maxExp, non-item awards get an
                // inactive cell that is never added to the layout.
                GameObjectOperator.SetGameObjectUnActive(cell);
                continue;
            }

            // The icon is looked up in PokerRewardIcon by award type, and the amount in param1
            // becomes the cell count.
            string imageStr = CDataMgr.PokerRewardIcon.GetData<string>(awards[i].type, WDB_RewardIconAndName.Icon);
            
            ItemCellImageData data = cell.GetComponentInChildren<ItemCellImageData>();
            data.SetImageData(imageStr);
            itemCell.SetItemCount((int)awards[i].param1);
            RewardParentLayout.AddChild(cell);
        }
        RewardParentLayout.mRefreshCount++;
    }
    /// <summary>
    /// Each mode is tested with its own if. A match sets the remaining count and title, and in
    /// buyable modes also the purchase text and curCostIndex. The purchase text shows config max
    /// minus bought, so a max of 5 with 2 bought shows 3. With no match, remainCount stays 0.
    /// </summary>
    void RefreshRemainCountAndName()
    {
        int remainCount = 0;//剩余场景次数
        if (Client.Instance.CurrActivityFbTp==E_ACTIVITY_FB_TYPE.E_EXP)
        {
            remainCount = Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_DAY_COUNT);
            TitleLbl.text = CDataMgr.GetText( 40347 );//"精英试炼";
            m_Generator.SetTitle(40347);
            // The add button is only switched on here, when no count remains and the VIP check
            // allows a purchase. Nothing in this method hides it again.
            if (remainCount == 0 && Client.VipMgr.CanBuyExpDayCount())
            {
                AddDayCountBtn.SetActive(true);
            }
        }
        if (Client.Instance.CurrActivityFbTp==E_ACTIVITY_FB_TYPE.E_FAME)
        {
            remainCount = Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_FAME_COUNT);
            TitleLbl.text =CDataMgr.GetText( 47121);//"神仙府";
            m_Generator.SetTitle( 47121);
            int buyCount = Client.QueryDayCountByType(DayCountEnum.SCENE_TYPE_FAIRY_BUY);
            int maxCount = CDataMgr.GameConfig.GetData<int>( 334,WDB_GameConfig.Param);
            mBuyInfoLbl.text =string.Format(CDataMgr.GetText( 47626),
                                            maxCount- buyCount );
            curCostIndex = 335;
        }
		if (Singleton<Client>.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_LADDER)
		{
			remainCount = Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_LADDER_FB_COUNT);
			TitleLbl.text = CDataMgr.GetText(47139);//"天梯"
			m_Generator.SetTitle(47139);
		}
        if (Client.Instance.CurrActivityFbTp==E_ACTIVITY_FB_TYPE.E_MONEY)
        {
            remainCount = Client.QueryDayCountByType(DayCountEnum.MONEY_ACTIVITY_DAY_COUNT);
            TitleLbl.text = CDataMgr.GetText( 40348 );//银币;
            m_Generator.SetTitle(40348);
            int buyCount = Client.QueryDayCountByType(DayCountEnum.SCENE_TYPE_MONEY_BUY);
            int maxCount = CDataMgr.GameConfig.GetData<int>( 332,WDB_GameConfig.Param);
            mBuyInfoLbl.text =string.Format(CDataMgr.GetText( 47626),
                                            maxCount- buyCount );
            curCostIndex = 333;
        }
		if (Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_PVEMore)
		{
			remainCount = Client.QueryDayCountByType(DayCountEnum.PVE_GROUP);
			TitleLbl.text = CDataMgr.GetText( 5105 );//"通天塔";
			m_Generator.SetTitle(5105);
			int buyCount = Client.QueryDayCountByType(DayCountEnum.PVE_GROUP_BUY);
			int maxCount = CDataMgr.GameConfig.GetData<int>( 330,WDB_GameConfig.Param);
			mBuyInfoLbl.text =string.Format(CDataMgr.GetText( 47626),
                                            maxCount- buyCount );
			curCostIndex = 331;
		}
		if (Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_CASTLE)
		{
			remainCount = Client.QueryDayCountByType(DayCountEnum.PVE_CASTLE_DAY_COUNT);
			TitleLbl.text = CDataMgr.GetText(40349);//"领地";
			m_Generator.SetTitle(40349);
		}

        AllCountLeftLbl.text = string.Format(CDataMgr.GetText( 10403 ), remainCount);
    }

    /// <summary>
    /// Activity modes are checked first and take their rewards from the scene's GameScene row.
    /// Otherwise the castle type reads CatleAward and BT_PVEMore reads drop groups. Any other mode
    /// yields an empty list.
    /// </summary>
    List<PBAward> GetAllAward()
    {
        List<PBAward> list = new List<PBAward>();
        if (mCurrScene == null) return list;
        if (Client.Instance.CurrActivityFbTp==E_ACTIVITY_FB_TYPE.E_EXP 
			|| Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_MONEY
			|| Client.Instance.CurrActivityFbTp==E_ACTIVITY_FB_TYPE.E_FAME
			|| Client.Instance.CurrActivityFbTp==E_ACTIVITY_FB_TYPE.E_LADDER)
        {
            list = GetExpOrMoneyActivityAwards();
		}else if (Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_CASTLE)
		{
            list = GetPVECastleAwards();
		}else if (Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_PVEMore)
        {
			list = GetPveMoreAward();
		}
        return list;
    }

	/// <summary>
	/// Collects the distinct positive drop-group ids from the scene's DropGroups columns, each a
	/// comma-separated list where empty or "-1" is skipped. Every positive item id from
	/// LargesseScene groups meant for any profession (-1) or the role's occupation is then added
	/// once, as a type 3 award.
	/// </summary>
	List<PBAward> GetPveMoreAward()
	{
		List<PBAward> list = new List<PBAward>();
		if (mCurrScene == null) return list;
		HashSet<int> dropGroups = new HashSet<int>();
		WDBSheetLine sceneLine = CDataMgr.GameScene.GetData(mCurrScene.SceneID);
		for (var i = 0; i < WDB_GameSceneField.MaxGroupCount; i++)
		{
			string str = sceneLine.GetData<string>( WDB_GameSceneField.DropGroups[i]);
			if (string.IsNullOrEmpty(str) || str.Equals("-1"))
				continue;
			string[] groups = str.Split(',');
			for (int j = 0; j < groups.Length; j++)
			{
                // A non-numeric entry makes int.Parse throw.
                int dropGroup = int.Parse(groups[j]);
				if (dropGroup <= 0)
					continue;

				if (!dropGroups.Contains(dropGroup))
					dropGroups.Add(dropGroup);
			}
		}
		foreach (var dropGroup in dropGroups)
		{
			// The cap is checked only before each group, so one group can push the list past five.
			// For example, 4 listed plus a group with 3 new items gives 7.
			if (list.Count >= 5)
				break;
			WDBSheetLine line = CDataMgr.LargesseScene.GetData(dropGroup);
			int useProffession = line.GetData<int>(WDB_LargesseScene.UseProfession);
			if (useProffession != -1 && useProffession != Client.ClientRole.occupation)
				continue;
			for (int i = 0; i < WDB_LargesseScene.MaxItemCount; i++)
			{
				int itemId = line.GetData<int>(WDB_LargesseScene.ItemIds[i]);
				if (itemId <= 0)
					continue;
				if (!ContainItemId(list, itemId))
				{
					PBAward award = new PBAward();
					award.type = 3;
					award.param1 = itemId;
					list.Add(award);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Matches on param1 alone, whatever the award type.
	/// </summary>
	bool ContainItemId(List<PBAward> awards,int itemId)
	{
		for (int i = 0; i < awards.Count; i++)
		{
			if (awards[i].param1 == itemId)
				return true;
		}
		return false;
	}

    /// <summary>
    /// Walks every CatleAward row for the current scene and uses those with GroupNum 1 or
    /// ActiveState 1. Their awards are merged across rows by type.
    /// </summary>
    List<PBAward> GetPVECastleAwards()
    {
        List<PBAward> awards = new List<PBAward>();
		if (mCurrScene == null) return awards;
        int lineCount = CDataMgr.CatleAward.GetRecordCount();
		WDBData dat = CDataMgr.CatleAward;
		WDBSheetLine itemAwardLine = null;
        for (int i = 0; i < lineCount; i++)
        {
			int sceneId = dat.GetDataByNumber<int>(i,WDB_CastleAward.SceneID);
			int activeState = dat.GetDataByNumber<int>(i,WDB_CastleAward.ActiveState);
			int awardGroupNum = dat.GetDataByNumber<int>(i,WDB_CastleAward.GroupNum);
            if (sceneId == mCurrScene.SceneID)
            {
                if (awardGroupNum == 1 || activeState == 1)
                {
					itemAwardLine = dat.GetDataByNumber(i);
                    List<PBAward> itemAwardList = GetAwardByLineAndTableField(itemAwardLine, WDB_CastleAward.WinTypes, WDB_CastleAward.Items);
                    //背包物品添加一次
                    if (itemAwardList != null && itemAwardList.Count > 0)               
                    {
                        
                        for (int j = 0; j < itemAwardList.Count; j++)
                        {
                            bool has = false;
                            foreach (var haveItem in awards)
                            {
                                if (haveItem.type == itemAwardList[j].type)
                                {
                                    if (haveItem.type == 1)
                                    {
                                        // Awards merge by type: only the first award of each type
                                        // is kept, and for type 1 the new amount is added to the
                                        // stored one, e.g. 100 then 50 gives 150.
                                        haveItem.param1 = haveItem.param1 + itemAwardList[j].param1;
									}
                                    has = true;
                                    break;
                                }
                            }
                            if (!has)
                            {
                                awards.Add(itemAwardList[j]);
                            }
                        }
                    }
                }


            }
        }
        return awards;
    }
    
    
    /// <summary>
    /// Rewards come straight from the current scene's own GameScene row.
    /// </summary>
    List<PBAward> GetExpOrMoneyActivityAwards()
    {
        List<PBAward> awards = new List<PBAward>();
		if (mCurrScene == null) return awards;
		WDBSheetLine line = CDataMgr.GameScene.GetData(mCurrScene.SceneID);
        awards = GetAwardByLineAndTableField(line, WDB_GameSceneField.WinTypes, WDB_GameSceneField.Items);
        return awards;
    }

    /// <summary>
    /// Each row of winTypeFields pairs a type column with a count column, and each positive type
    /// yields one award. Each positive id in itemField yields a type 3 item award. The method reads
    /// mCurrScene.Drop, so mCurrScene must be non-null; the callers check this.
    /// </summary>
    List<PBAward> GetAwardByLineAndTableField(WDBSheetLine line, int[,] winTypeFields, int[] itemField)
    {
        List<PBAward> awards = new List<PBAward>();
        if (line == null) return awards;
        //奖励次数大于0
        for (int i = 0; i < winTypeFields.GetLength(0); i++)
        {
            int awardType = line.GetData<int>(winTypeFields[i, 0]);
            if (awardType <= 0) continue;
            PBAward award = new PBAward();
			award.type = awardType;
			// The count column is read as a string and parsed, so a non-numeric value throws.
			int awardCount = int.Parse(line.GetData<string> (winTypeFields [i, 1]));
			// For type 2, a positive Drop is added to the table count, so 100 with Drop 20 shows
			// 120.
			if (award.type == 2 && mCurrScene.Drop > 0)//物品产出元素显示 - 业务要求暂时改成总额
			{
				awardCount += mCurrScene.Drop;
			}
			award.param1 = awardCount;
            awards.Add(award);
        }
		//奖励物品
		for (int i = 0; i < itemField.Length; i++)
		{
			int awardItem = line.GetData<int>( itemField[i] );
			if (awardItem <= 0) continue;
			PBAward album = new PBAward();
			album.type = 3;
			album.param1 =awardItem ;
			awards.Add(album);
		}
        return awards;
    }

    /// <summary>
    /// Stamina is checked first, and a shortfall goes to the stamina purchase at the end. Since
    /// &amp;&amp; binds tighter than ||, the grouped clause reads as ladder with count left, or
    /// fame with count left and activity 106 running. Money additionally needs activity 204.
    /// </summary>
    void OnEnterBtn()
	{
        if (mCurrScene != null)
        {
            if (Client.ClientRole.stamina >= mCurrScene.CostTili)
            {
                if ((Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_EXP && Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_DAY_COUNT) > 0)
                    || (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_MONEY && Client.QueryDayCountByType(DayCountEnum.MONEY_ACTIVITY_DAY_COUNT) > 0&&Client.ActivityMgr.HasRunActivity(204))
					|| (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_LADDER && Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_LADDER_FB_COUNT) > 0
						|| Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_FAME && Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_FAME_COUNT) > 0 && Client.ActivityMgr.HasRunActivity(106)))
                {
                    // The level check runs only after the count check has passed; a ladder scene
                    // must also meet its ladder requirement.
                    if (Client.ClientRole.level < mCurrScene.UnLockLevel)
                    {
                        Client.DoTishiCentre(0, string.Format(CDataMgr.GetText( EClientText.E_CT_2018 ), mCurrScene.UnLockLevel), 1);
                        return;
                    }
					if (Singleton<Client>.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_LADDER)
					{
						if (Client.LadderManager.CurLadder < mCurrScene.UnLockladder)
						{
							Client.DoTishiCentreSimple(47140, 1);
							return;
						}
					}
                    // The scene ID and PveOne_Type are set on Client.CurrentScene before the enter
                    // request is sent.
                    Client.CurrentScene.ID = mCurrScene.SceneID;

                    if (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_EXP)
                    {
                        Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_EXP;//精英试炼
                    }
                    if (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_MONEY)
                    {
                        Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_MONEY;//银币副本
                    }
                    if (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_FAME)
                    {
                        Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_FAME;//神仙府
                    }
					if (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_LADDER)
					{
						Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_LADDER;//天梯
                    }

                    CClientSendMessage.SendEnterScene(Client.CurrentScene.ID);
                    return;
                }
                else if (Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_CASTLE || Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_PVEMore)
                {
                    if (Client.PveMoreSceneMgr.CurrBattleTp == BattleTypes.BT_CASTLE)
                    {
                        Client.CurrentScene.PveMoreType = EPveMoreType.E_PVE_MORE_CASTLE;
						CClientSendMessage.SendPveCreateRoom(mCurrScene.SceneID, Client.CurrentScene.PveMoreType);
                    }
                    else
                    {
                        Client.CurrentScene.PveMoreType = EPveMoreType.E_PVE_MORE_DEFAULT;
                        CClientSendMessage.SendPveMoreCreateRoom(mCurrScene.SceneID);
                    }

                    return;
                }
                else if (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_MONEY && !Client.ActivityMgr.HasRunActivity(204) 
					|| Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_FAME && !Client.ActivityMgr.HasRunActivity(106) )
                {
                    Client.DoTishiCentreSimple(-25303, 1);
                    return;
                }
               Client.DoTishiCentre(0, CDataMgr.GetText(-25304), 1); 
               return;

            }
            // Reached only when stamina is below the scene's cost.
            ClientOperator.BuyStamina( true, false);
        }
    }

    void AddDayCount()
    {
        if (Client.Instance.CurrActivityFbTp == E_ACTIVITY_FB_TYPE.E_EXP)
        {
            //没有次数
            int needDigoad = 0;
            // The cost is base plus (bought / step) times the increment, capped at max. With base
            // 10, step 2, increment 5 and max 30: 5 bought gives 10 + 2*5 = 20, and 10 bought
            // gives 35, capped to 30. Only EXP mode does anything.
            int baseCost = CDataMgr.GameConfig.GetData<int>(169, WDB_GameConfig.Param);
            int bringCost = CDataMgr.GameConfig.GetData<int>(170, WDB_GameConfig.Param);
            int addCost = CDataMgr.GameConfig.GetData<int>(171, WDB_GameConfig.Param);
            int maxCost = CDataMgr.GameConfig.GetData<int>(172, WDB_GameConfig.Param);

            int bringCount = Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_BUY_DAY_COUNT);
            needDigoad = baseCost + (bringCount / bringCost) * addCost;
            needDigoad = needDigoad > maxCost ? maxCost : needDigoad;
            ClientOperator.CheckBlueAndRedDiamond(needDigoad, CDataMgr.GetText(EClientText.E_CT_2024), delegate()
            {
                CClientSendMessage.SendAddExpSceneDayCount();
            },true);
        }
        
    }

    void HandleDayCountUpdate(DayCountEnum daycount)
    {
        // Only purchase-count updates redraw the panel and show tip 3046; other day-count changes
        // are ignored.
        if (daycount == DayCountEnum.EXP_ACTIVITY_BUY_DAY_COUNT || daycount == DayCountEnum.PVE_GROUP_BUY ||
            daycount == DayCountEnum.SCENE_TYPE_MONEY_BUY ||daycount==DayCountEnum.SCENE_TYPE_FAIRY_BUY)
        {
            RefreshUI();
            Client.DoTishiCentre(0, CDataMgr.GetText( 3046 ), 0);
        }
    }
}

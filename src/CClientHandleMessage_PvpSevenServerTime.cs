/*
 * Server messages for this part of the game are handled here: each handler deserializes its
 * payload into a net_protocol type and either stores it on a Client manager, raises a Client
 * event, or both. The 7v7, soul-domain and challenge-boss battle handlers first fill CurrentScene
 * and PlayerList and then start an async level load. FServerTime estimates the server clock. Its
 * first response anchors server time to the local UTC clock, and five half-round-trip samples,
 * taken 5 seconds apart by its Update timer, give a one-way network delay. CClientInfo owns one
 * FServerTime next to the session id and forwards clear and Update to it.
 */
using System;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public partial class CClientHandleMessage : ILogicHandleMessage
{
    private void HandleFieldBossRankList(CNetRecvMsg msg)
    {
        S2CDamageRank mRankList = msg.DeSerializeProtocol<S2CDamageRank>();
        // The rank list is passed on as received, with nothing stored here.
        Client.DoFieldBossDamageRank(mRankList.rank_list);
    }

    private void HandleEquipPartStarList(CNetRecvMsg msg)
    {
        S2CEquipStarList Data = msg.DeSerializeProtocol<S2CEquipStarList>();
        Singleton<Client>.Instance.EquipPartStarMgr.SetEquipStarList(Data);
    }

    private void HandleEquipStarUp(CNetRecvMsg msg)
    {
        S2CEquipStarUp Data = msg.DeSerializeProtocol<S2CEquipStarUp>();
        // Only the single changed part is sent, so it updates the manager's existing list instead
        // of replacing it as SetEquipStarList does.
        Singleton<Client>.Instance.EquipPartStarMgr.UpdateEquipPartStar(Data.equip_star);
    }

    private void HandlePushTowerCount(CNetRecvMsg msg)
    {
        PBInt pBInt = msg.DeSerializeProtocol<PBInt>();
        Client.DoPushTowerAddCount(pBInt.int_value, 72);
    }

    private void HandlePVPLadderCount(CNetRecvMsg msg)
    {
        PBInt pBInt = msg.DeSerializeProtocol<PBInt>();
        Client.DoPVPLadderAddCount(pBInt.int_value, 75);
    }

    private void HandleGhostBreak(CNetRecvMsg msg)
    {
        Client.DoEquipPartStarUpdateEve();
    }

    //竞技场对方入场属性
    private void HandlePvsFriendInfo(CNetRecvMsg msg)
    {
        WorldS2CStatues info = msg.DeSerializeProtocol<WorldS2CStatues>();
        // An opponent without attributes raises no event at all.
        if(info.playerAttr != null)
        {
            OtherPlayerInfo oinfo = new OtherPlayerInfo(info.playerAttr, 1, true);

            Client.DoPvsFriendInfo(oinfo);
        }
    }
    private void HandleAchieveSceneEnter(CNetRecvMsg msg)
    {
        int scene_id = msg.DeSerializeProtocol<PBInt>().int_value;
        // The scene is entered only when the server's id matches the scene the client already has.
        // The guide hook runs before Enter.
        if (scene_id == Client.CurrentScene.ID)
        {
            Client.GuideMgr.OnEnterPVPScene();
            Client.CurrentScene.Enter();
        }
    }
    private void HandleAchieveSceneEnd(CNetRecvMsg msg)
    {
        int scene_id = msg.DeSerializeProtocol<PBInt>().int_value;
        Client.AchieveMgr.DoOnAchieveSceneEnd(scene_id);
    }

    private void HandleAchieveBattleState(CNetRecvMsg msg)
    {
        S2CAchieveStatus states = msg.DeSerializeProtocol<S2CAchieveStatus>();
        Client.AchieveMgr.DoOnReceiveStateEve(states);
    }
    private void HandleAchieveItemBuyDiscount(CNetRecvMsg msg)
    {
        int item_id = msg.DeSerializeProtocol<PBInt>().int_value;
        Client.AchieveMgr.DoDisacountEve(item_id);
    }


    //gift pkg

    private void HandleReceiveGiftPkg(CNetRecvMsg msg)
    {
        S2CActivityChargeInfo Info = msg.DeSerializeProtocol<S2CActivityChargeInfo>();
        // Grouped as null OR (no charge_info entries AND choice, shop and per-order all null). An
        // empty charge_info with only charge_shop set still opens the UI.
        if (Info == null || (Info.charge_info == null || Info.charge_info.Count == 0) && (Info.charge_choice == null && Info.charge_shop == null && Info.charge_per_order == null))
        {
            return;
        }
        Client.DoOpenUI(Info, "BigGiftUI");

    }

    private void HandleHolidayAwardShow(CNetRecvMsg msg)
    {
        S2CHolidayAwardList mFestivalShow = msg.DeSerializeProtocol<S2CHolidayAwardList>();
        if (mFestivalShow == null)
        {
            return;
        }

        Client.DoFestivalShow(mFestivalShow);
    }
    private void HandleHolidayAwardGet(CNetRecvMsg msg)
    {
        S2CHolidayAwardGet mFestivalItem = msg.DeSerializeProtocol<S2CHolidayAwardGet>();
        if (mFestivalItem == null)
        {
            return;
        }

        Client.DoFestivalItem(mFestivalItem.words);
        Client.DoFestivalReward(mFestivalItem.awards);
    }
    private void HandleRedRuneOpen(CNetRecvMsg msg)
    {
        PBInt BoardID = msg.DeSerializeProtocol<PBInt>();
        // The new slot carries only its id. Its attributes arrive later through the wash, pick-up,
        // level-up and lock messages.
        PBRedRuneSlot RedRuneSlot = new PBRedRuneSlot();
        RedRuneSlot.id = BoardID.int_value;
        Client.RuneMgr.RedRuneDataMap.Add(BoardID.int_value, RedRuneSlot);
        Client.RuneMgr.DoRedRuneOpenEve(BoardID.int_value);
    }
    private void HandleRedWashAttr(CNetRecvMsg msg)
    {
        PBRedRuneSlot RedRuneSlot = msg.DeSerializeProtocol<PBRedRuneSlot>();
        // Wash, pick-up, level-up and lock replies all store the slot and then raise the same
        // pick-up event, so one listener refreshes the UI for all four.
        Client.RuneMgr.UpdateRedRuneSlot(RedRuneSlot);
        Client.RuneMgr.DoRedRunePickUpAttrEve(RedRuneSlot);
    }
    private void HandleRedQueryAttr(CNetRecvMsg msg)
    {
        PBRedRuneSlot RedRuneSlot = msg.DeSerializeProtocol<PBRedRuneSlot>();
        // A query only raises its event. The slot held by RuneMgr is left unchanged.
        Client.RuneMgr.DoRedRuneQueryAttrEve(RedRuneSlot);
    }
    private void HandleRedPickUpAttr(CNetRecvMsg msg)
    {
        PBRedRuneSlot RedRuneSlot = msg.DeSerializeProtocol<PBRedRuneSlot>();
        Client.RuneMgr.UpdateRedRuneSlot(RedRuneSlot);
        Client.RuneMgr.DoRedRunePickUpAttrEve(RedRuneSlot);
    }


    private void HandleRedLevelUp(CNetRecvMsg msg)
    {
        PBRedRuneSlot RedRuneSlot = msg.DeSerializeProtocol<PBRedRuneSlot>();
        Client.RuneMgr.UpdateRedRuneSlot(RedRuneSlot);
        Client.RuneMgr.DoRedRunePickUpAttrEve(RedRuneSlot);
    }


    private void HandleRedRuneLockAttr(CNetRecvMsg msg)
    {
        PBRedRuneSlot RedRuneSlot = msg.DeSerializeProtocol<PBRedRuneSlot>();
        Client.RuneMgr.UpdateRedRuneSlot(RedRuneSlot);
        Client.RuneMgr.DoRedRunePickUpAttrEve(RedRuneSlot);
    }

    //7vs7pvp_Enter
    private void HandlePVPSevenPKEnter(CNetRecvMsg msg)
    {
        if (Client.PvpSevenMgr != null)
        {
            Client.PvpSevenMgr.SevenPKState = ENUM_SEVENPK_STATE.Ready;
            // The state enum is sent as an int together with the current SevenData, so listeners
            // get both in one call.
            Client.Pvp.DoSevenPvpChange((int)Client.PvpSevenMgr.SevenPKState, Client.PvpSevenMgr.SevenData);
        }
    }

    //7vs7pvp_Leave
    private void HandlePVPSevenPKQuit(CNetRecvMsg msg)
    {
        if (Client.PvpSevenMgr != null)
        {
            Client.PvpSevenMgr.SevenPKState = ENUM_SEVENPK_STATE.None;
            // Leaving goes back to None and raises the same change event as entering.
            Client.Pvp.DoSevenPvpChange((int)Client.PvpSevenMgr.SevenPKState, Client.PvpSevenMgr.SevenData);
        }
    }

    //7vs7pvp_Start
    private void HandlePVPSevenBattleStart(CNetRecvMsg msg)
    {
        S2CPveRoomStart battleData = msg.DeSerializeProtocol<S2CPveRoomStart>();

        if (battleData != null)
        {
            // The PVE session ids are cleared to 0 and multi-server is turned off before the 7v7
            // scene is set up.
            Client.CurrentScene.IsPveMoreServer = false;
            Singleton<Client>.Instance.PveLocalSessionID = 0;
            Singleton<Client>.Instance.PveSessionID = 0;

            Client.PlayerList = battleData.player_attrs;
            
            Client.CurrentScene.PushTowerLevelAreaIndex = battleData.tower_index;
            Client.CurrentScene.ID = battleData.scene_id;
            // Type comes from ENTER_SCENE_TYPE and PvpType from SCENE_TYPE. Together with the id
            // and tower index they are all set before AsyncLoadLevel starts.
            Client.CurrentScene.Type = (int)ENTER_SCENE_TYPE.WORLD_BOSS_BATTLE;
            Client.CurrentScene.PvpType = (int)SCENE_TYPE.SEVEN_PVP;
            Client.NextScene = "pvpscene";
            Singleton<Client>.Instance.AsyncLoadLevel("PVPScene", EClientState.E_CS_PVP);
        }
    }

    //7vs7pvp_BattleEnd
    private void HandlePVPSevenBattleEnd(CNetRecvMsg msg)
    {
        S2CSevenVSSevenBattleEnd battleEndData = msg.DeSerializeProtocol<S2CSevenVSSevenBattleEnd>();

        if (battleEndData != null)
        {
            // The award object is created on first use and then refilled from each battle end.
            if (Client.PvpSevenMgr.SevenPkAward == null)
            {
                Client.PvpSevenMgr.SevenPkAward = new SevenPKEndAward();
            }

            Client.PvpSevenMgr.SevenPkAward.SetValues(battleEndData);

            // The server's win flag is handed to the scene's end handling before the win and lose
            // counters are copied.
            SceneControl.mSelf.HandleActivityBossEnd(battleEndData.win);

            Client.PvpSevenMgr.SevenData.LoseCount = battleEndData.lose_count;
            Client.PvpSevenMgr.SevenData.WinCount = battleEndData.win_count;


            // The state and the exit type both return to None once the battle is over.
            Client.PvpSevenMgr.SevenPKState = ENUM_SEVENPK_STATE.None;
            Client.PvpSevenMgr.BattleExitType = ENUM_BATTLE_EXIT_TYPE.None;
        }

    }

    //7vs7pvp_QuickMatcherEnd
    private void HandlePVPSevenQuickEnd(CNetRecvMsg msg)
    {
        S2CSevenVSSevenQuickMatcher match = msg.DeSerializeProtocol<S2CSevenVSSevenQuickMatcher>();
        if (Client.PvpSevenMgr != null )
        {
            // All three quick-matcher handlers store the same payload type. They differ only in
            // which Pvp event they raise, and that event is raised even when PvpSevenMgr is null.
            Client.PvpSevenMgr.SevenQuickData = match;

        }

        Client.Pvp.DoOnSevenPvpQuickEnd();
    }

    //7vs7pvp_QuickMatcherStart
    private void HandlePVPSevenQuickStart(CNetRecvMsg msg)
    {
        S2CSevenVSSevenQuickMatcher match = msg.DeSerializeProtocol<S2CSevenVSSevenQuickMatcher>();
        if (Client.PvpSevenMgr != null )
        {

            Client.PvpSevenMgr.SevenQuickData = match;

        }


        Client.Pvp.DoOnSevenPvpQuickStart();
    }

    //7vs7pvp_QuickMatcherEnter
    private void HandlePVPSevenQuickEnter(CNetRecvMsg msg)
    {
        S2CSevenVSSevenQuickMatcher match = msg.DeSerializeProtocol<S2CSevenVSSevenQuickMatcher>();
        if (Client.PvpSevenMgr != null )
        {
            Client.PvpSevenMgr.SevenQuickData = match;

        }

        Client.Pvp.DoOnSevenPvpQuickEnter();
    }

    private void HandlePVPSevenRefreshInfo(CNetRecvMsg msg)
    {
        PB7vs7Data data = msg.DeSerializeProtocol<PB7vs7Data>();
        if (Client.PvpSevenMgr != null && data != null)
        {
            // SevenData is rebuilt as a whole from the refresh payload instead of being updated
            // field by field.
            Client.PvpSevenMgr.SevenData = SevenPKEndData.LoginingData(data);
        }
    }

    //7vs7CityState
    private void HandlePVPSevenCityNotify(CNetRecvMsg msg)
    {
        Client.DoGangGvGStart(PvPGangOrSevenType.SevenPK);
    }

    private void Handle7V7BufferNotify(CNetRecvMsg msg)
    {
        S2CBufferItemList mBufferList = msg.DeSerializeProtocol<S2CBufferItemList>();
        // The buff list is kept on GangGvGMgr and raises no event.
        Client.GangGvGMgr.mBufferList = mBufferList.buff_item_list;
    }

    private void HandleBattleViewQuit(CNetRecvMsg msg)
    {
        // This does the same bookkeeping as the 7v7 battle end, but skips HandleActivityBossEnd
        // and loads the 7v7 level in the SevenPK client state.
        S2CSevenVSSevenBattleEnd battleEndData = msg.DeSerializeProtocol<S2CSevenVSSevenBattleEnd>();

        if (battleEndData != null)
        {
            if (Client.PvpSevenMgr.SevenPkAward == null)
            {
                Client.PvpSevenMgr.SevenPkAward = new SevenPKEndAward();
            }

            Client.PvpSevenMgr.SevenPkAward.SetValues(battleEndData);

            Client.PvpSevenMgr.SevenData.LoseCount = battleEndData.lose_count;
            Client.PvpSevenMgr.SevenData.WinCount = battleEndData.win_count;


            Client.PvpSevenMgr.SevenPKState = ENUM_SEVENPK_STATE.None;
            Client.PvpSevenMgr.BattleExitType = ENUM_BATTLE_EXIT_TYPE.None;

            Singleton<Client>.Instance.AsyncLoadLevel("PVPsenven", EClientState.E_CS_SevenPK);
        }
    }


    private void HandleRedEquipChange(CNetRecvMsg msg)
    {
        PBEquipView Data = msg.DeSerializeProtocol<PBEquipView>();
        Singleton<Client>.Instance.RedEquipView = Data;

        Client.DoRedEquipChangeEve();

        return;
    }
    private void HandleRedEquipUpdate(CNetRecvMsg msg)
    {
        PBIntList Data = msg.DeSerializeProtocol<PBIntList>();
        Singleton<Client>.Instance.RedEquipOpenList = Data.item;

        return;
    }

    #region 魂之领域阵法相关逻辑
    /// <summary>
    /// 魂之领域开始战斗
    /// </summary>
    private void HandleGhostPVPEnter(CNetRecvMsg msg)
    {
        S2CSoulCollectBattleBegin soulCollecBattleBegin = msg.DeSerializeProtocol<S2CSoulCollectBattleBegin>();

        if (soulCollecBattleBegin != null)
        {


            // The one opponent is wrapped in a list so that PlayerList keeps the same list shape
            // the 7v7 start assigns.
            List<PlayerAttr> playerAttr = new List<PlayerAttr>();
            playerAttr.Add(soulCollecBattleBegin.other_player_attr);
            Client.PlayerList = playerAttr;
            Client.SoulManager.GhostIdList = soulCollecBattleBegin.soul_equip_ids;
            Client.SoulManager.BattleGhostPower = soulCollecBattleBegin.soul_combat_power_percent;
            // The scene id and PvpType both come from SCENE_TYPE, and Type is set to the
            // world-boss battle value as the 7v7 start does.
            Client.CurrentScene.ID = (int)SCENE_TYPE.GHOST_BATTLE;
            Client.CurrentScene.Type = (int)ENTER_SCENE_TYPE.WORLD_BOSS_BATTLE;
            Client.CurrentScene.PvpType = (int)SCENE_TYPE.SOUL_PVP;
            Singleton<Client>.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVPAsync);
        }
    }

    /// <summary>
    /// 魂之领域战斗结束
    /// </summary>
    private void HandleGhostPVPEnd(CNetRecvMsg msg)
    {
        if (SceneControl.mSelf != null)
        {
            // The center object is turned back on before the end handling. Whether the battle
            // ended comes from SoulManager, not from the message.
            SceneControl.mSelf.CenterObj.gameObject.SetActive(true);
            SceneControl.mSelf.HandleActivityBossEnd(Client.SoulManager.IsBattleEnd);
        }
    }

    /// <summary> 
    /// 复仇刷新 
    /// </summary> 
    private void HandleSoulRevenge(CNetRecvMsg msg)
    {
        S2CSoulCollectBattleDefendResultList defendResultList = msg.DeSerializeProtocol<S2CSoulCollectBattleDefendResultList>();
        Client.DoOnSoulRevengeRecord(defendResultList.battle_defend_results);
    }

    /// <summary>
    /// 偷袭
    /// </summary> 
    private void HandleSoulSneak(CNetRecvMsg msg)
    {
        S2CSoulCollectBattleMatch battleMatchList = msg.DeSerializeProtocol<S2CSoulCollectBattleMatch>();
        Client.DoOnSoulSneak(battleMatchList);
    }

    /// <summary>
    /// 购买复仇对象次数
    /// </summary>
    private void HandleSoulRevengeBuy(CNetRecvMsg msg)
    {
        Client.DoOnRevengeBuyCount();
    }
    #endregion

    #region ChallengeBoss
    /// <summary>
    /// 挑战boss主界面数据
    /// </summary>
    private void HandleChallengeInfo(CNetRecvMsg msg)
    {
        S2CChallenge data = msg.DeSerializeProtocol<S2CChallenge>();
        if (Client.ChallengeBossMgr != null)
        {
            // The challenge level loads even when ChallengeBossMgr is null. In that case the data
            // is dropped.
            Client.ChallengeBossMgr.ChallengeInfo = data;
        }
        Singleton<Client>.Instance.AsyncLoadLevel("ChallengeBoss", EClientState.E_CS_ChallengeBoss);
       
    }

    private void HandleChallengeBox(CNetRecvMsg msg)
    {
        S2CChallenge data = msg.DeSerializeProtocol<S2CChallenge>();
        Client.DoChallengeBoxRewards(data);
    }
    /// <summary>
    /// 领取宝箱中连击奖励
    /// </summary>
    private void HandleChallengeRewards(CNetRecvMsg msg)
    {
        S2CChallenge data = msg.DeSerializeProtocol<S2CChallenge>();
        Client.DoChallengeRewards(data);
    }

    private void HandleChallengeOpen(CNetRecvMsg msg)
    {
        PBBool isopen = msg.DeSerializeProtocol<PBBool>();
    }

    /// <summary>
    /// 进入战斗场景执行战斗
    /// </summary>
    private void HandleChallengeBegin(CNetRecvMsg msg)
    {
        // Nothing is deserialized here. The scene fields are set directly and the level is loaded.
        Client.CurrentScene.ID = 801;
        Client.CurrentScene.Type = (int)SCENE_TYPE.SOUL_MATH;
        Client.CurrentScene.PveOne_Type = (int)ENTER_SCENE_TYPE.CHALLENGE_BOSS;
        Singleton<Client>.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_ChallengeBoss);
        
    }

    private void HandleChallengeEnd(CNetRecvMsg msg)
    {
        S2CChallengeEnd data = msg.DeSerializeProtocol<S2CChallengeEnd>();
         if (Client.ChallengeBossMgr != null)
         {
             Client.ChallengeBossMgr.EndData = data;
             // The end message carries an updated challenge block, which replaces the main-screen
             // data. The scene end is then always treated as a win.
             Client.ChallengeBossMgr.ChallengeInfo = data.challenge;
         }
        SceneControl.mSelf.HandleActivityBossEnd(true);
    }
    #endregion
    /// <summary>
    /// 每日签到信息获取
    /// </summary>
    private void HandleEverydayInfo(CNetRecvMsg msg)
    {
        S2CTaskInfo info = msg.DeSerializeProtocol<S2CTaskInfo>();
        Client.DoEverydayInfo(info);
    }
    /// <summary>
    /// 每日签到
    /// </summary>
    private void HandleEverydayAward(CNetRecvMsg msg)
    {
        PBTaskInfo info = msg.DeSerializeProtocol<PBTaskInfo>();
        Client.DoEverydayAward(info);
    }
    //星座
    private void HandleConsLevel(CNetRecvMsg msg)
    {
        S2CConstellationLevel data = msg.DeSerializeProtocol<S2CConstellationLevel>();
        if (Client.RuneMgr != null)
        {
            Client.RuneMgr.ConsLevelData = data.constellation_level_list;
            // The loop runs over an array copy and raises a constellation-up event for each level,
            // the same event a single level-up raises.
            foreach (PBConstellationLevel level in data.constellation_level_list.ToArray())
            {
                Client.DoOnConstellationUp(level);
            }
        }
    }

    private void HandleConsUp(CNetRecvMsg msg)
    {
        PBConstellationLevel data = msg.DeSerializeProtocol<PBConstellationLevel>();
        Client.DoOnConstellationUp(data);
    }

    /// <summary>
    /// 英雄制衡状态
    /// </summary>
    private void HandleBalanceShop(CNetRecvMsg msg)
    {
        S2CHeroBalanceShop shopData = msg.DeSerializeProtocol<S2CHeroBalanceShop>();
        if (shopData == null)
        {
            return;
        }

        NewShopData newData = new NewShopData(shopData.item);
        if (newData == null)
        {
            return;
        }

        Client.DoBalanceShop(newData);
        
    }
    /// <summary>
    /// 英雄制衡购买
    /// </summary>
    private void HandleBalanceShopBuy(CNetRecvMsg msg)
    {
        PBInt buyResult = msg.DeSerializeProtocol<PBInt>();
        if (buyResult == null)
        {
            return;
        }

        Client.DoBalanceShopBuy(buyResult.int_value);
    }

    /// <summary>
    /// 添加清档返回消息的处理
    /// </summary>
    /// <param name="msg"></param>
    private void HandleClearRole(CNetRecvMsg msg)
    {
        // The message id is logged before the role data is cleared.
        Debug.Log("S2C msg->" + msg.m_nMsgID.ToString());
        // The flag is saved right away so that it is on disk before QuitGame runs.
        PlayerPrefs.SetInt("ShowClause", 1);
        PlayerPrefs.Save();
        // The login state is set to unregistered before quitting.
        Singleton<Client>.Instance.LoginState = EClientLoginState.E_UNREGISTER;
        
        Singleton<Client>.Instance.QuitGame();
    }

    void HandleAwardDailyStamina(CNetRecvMsg msg)
    {
        PBInt dailyResult = msg.DeSerializeProtocol<PBInt>();

        Client.DoAwardDailyStamina(dailyResult.int_value);

        // Once the stamina amount is passed on, the daily award-gain entry is released.
        Client.DoReleaseAwardGainItem((int)AwardGainItemType.DAIYLY);
    }


    /// <summary>
    /// 充值夺宝消息处理函数
    /// </summary>
    /// <param name="msg"></param>
    void HandleRechargeIndianaInfo(CNetRecvMsg msg)
    {
        PBChargeChoice choice = msg.DeSerializeProtocol<PBChargeChoice>();

        // Store
        Client.RechargeMgr.mRechargeChoice = choice;

        // Back
        Client.DoGetRechargeIndianaReward(choice);
    }

    void HandleLoginAwardDays(CNetRecvMsg msg)
    {
        S2CLoginDaysXml loginDays = msg.DeSerializeProtocol<S2CLoginDaysXml>();

        // Update
        Singleton<Client>.Instance.CurrentLoginIndex = loginDays.current_day;
        // CurrentLoginIndex is set before the update event fires, so listeners see the new day.
        Client.DoLoginAwardsUpdate(loginDays.item);
    }

    void HandleLoginAwardGainSucc(CNetRecvMsg msg)
    {
        PBInt gainDays = msg.DeSerializeProtocol<PBInt>();

        Client.DoLoginAwardGainSucc(gainDays.int_value);
    }

    /// <summary>
    /// 雇佣兵覆盖判断
    /// </summary>
    void HandleMercenarySoulOpen(CNetRecvMsg msg)
    {
        PBInt soultypeData = msg.DeSerializeProtocol<PBInt>();
        Client.DoMercenarySoulOpen(soultypeData.int_value);
    }

    /// <summary>
    /// Mercenary Attr
    /// </summary>
    void HandleMercenarySoulAttr(CNetRecvMsg msg)
    {
        PlayerBattleAttr mercenaryAttr = msg.DeSerializeProtocol<PlayerBattleAttr>();
        Client.DoMercenarySoulAttr(mercenaryAttr);
    }
    #region 雇佣兵装备
    private void HandleMerEquipList(CNetRecvMsg msg)
    {
        S2CEquipStarList Data = msg.DeSerializeProtocol<S2CEquipStarList>();
        Singleton<Client>.Instance.EquipPartStarMgr.SetMerEquipStarList(Data);
    }
    private void HandleMerEquipUpStar(CNetRecvMsg msg)
    {
        S2CEquipStarUp Data = msg.DeSerializeProtocol<S2CEquipStarUp>();
        Singleton<Client>.Instance.EquipPartStarMgr.UpdateEquipPartStar(Data.equip_star);
    }
    #endregion
    private void HandleHeroBalanceMessage(CNetRecvMsg msg)
    {
        PBHeroBalanceMsg info = msg.DeSerializeProtocol<PBHeroBalanceMsg>();
        Client.DoHeroBalanceMessage(info);
    }

    private void HandleBalanceTowerScore(CNetRecvMsg msg)
    {
        PBInt towerScore = msg.DeSerializeProtocol<PBInt>();

        // The score is written straight onto the role. The shop-buy event is then raised with -1
        // in place of a server result value.
        Client.ClientRole.hero_balance_score = towerScore.int_value;

        Client.DoBalanceShopBuy(-1);
    }

    private void HandleBalanceLife(CNetRecvMsg msg)
    {
        S2CHeroBalanceLife res = msg.DeSerializeProtocol<S2CHeroBalanceLife>();

        // The model is looked up by the monster id from the message. An id with no model is
        // ignored.
        ModelGameObject go = SceneControl.mSelf.GetModelGo(res.monster_id);

        if (go != null)
        {
            // The server life is written both to the attack data and to the Life property.
            go.CUnderAttack.Data.Life = res.life;
            go.CUnderAttack.Life = res.life;
        }

        return;
    }

}





/// <summary>
/// Holds the client's estimate of the server clock in DateTime ticks (100 ns each). It needs
/// HandleGetServerTimeResp for every reply and Update every frame to go on sampling.
/// </summary>
public class FServerTime
{
    private long m_lLocalTimeAdjust;            //和服务器的差值
    private long m_lServerTicks;                //服务器当前Ticks
    private long m_lNetWorkDeltaTicks;          //网络传输中的时间差(单向)
    /// <summary>
    /// Holds boxed long half-round-trip samples in ticks. The capacity of 5 is only a starting
    /// size.
    /// </summary>
    private System.Collections.ArrayList m_DeltaArray = new System.Collections.ArrayList(5);
    private int m_nGetServerTimeCountRemain;    //获取时间的倒数计数器
    private float m_fTickTime;                  //定时器用的倒数计时

    /// <summary>
    /// The Unix epoch, used to turn server milliseconds into DateTime ticks and back.
    /// </summary>
    static readonly System.DateTime time197011 = new System.DateTime(1970, 1, 1);

	public	FServerTime()
	{
        clear();
	}

    public void clear()
    {
        m_lLocalTimeAdjust = 0;
        m_lServerTicks = 0;
        m_lNetWorkDeltaTicks = 0;
        // After a clear the next response sets a new anchor, because m_lServerTicks is 0 again,
        // and five new samples are taken. The timer is set idle.
        m_nGetServerTimeCountRemain = 5;
        m_DeltaArray.Clear();
        m_fTickTime = -1.0f;
    }

    /// <summary>
    /// 设置服务器时间,单位为毫秒
    /// </summary>
    public void SetServerTimeMills(long time)
    {
        // Only the first response after clear sets the anchor. Later ones add only delay samples,
        // so the clock does not jump back and forth.
        if (m_lServerTicks == 0)
        {
            m_lLocalTimeAdjust = DateTime.UtcNow.Ticks;
            // 1 ms is 10,000 ticks. For example, a server time of 1000 ms gives 10,000,000 ticks
            // plus the epoch ticks.
            m_lServerTicks = time * 10000 + time197011.Ticks;
        }
    }

    /// <summary>
    /// 返回当前服务器的Ticks
    /// </summary>
    public long GetServerTimeTicks()
    {
        // Local time passed since the anchor, plus the server time at the anchor, plus the
        // estimated one-way delay. For example, 2 s after an anchor of S with a delay D this gives
        // S + 20,000,000 + D.
        return DateTime.UtcNow.Ticks - m_lLocalTimeAdjust + m_lServerTicks + m_lNetWorkDeltaTicks;
    }

    /// <summary>
    /// 返回1970年1月1日以来的时间,单位为Ticks.
    /// </summary>
    public long GetServerTimeTicks1970()
    {
        // The result is in ticks, not milliseconds: divide by 10,000 to get Unix milliseconds.
        return GetServerTimeTicks() - time197011.Ticks;
    }
    public DateTime GetServerTime()
    {
        return new DateTime(GetServerTimeTicks());
    }

    /// <summary>
    /// 返回中国的本地时间
    /// </summary>
    public DateTime GetServerTimeChina()
    {
        //英国时区本地时间比东时区时间慢
        double time = 8.0;
        try
        {
            // China's own offset, whatever the device's zone. The 8 is used only if the lookup
            // throws.
            time = TimeZoneInfo.FindSystemTimeZoneById("China Standard Time").GetUtcOffset(DateTime.UtcNow).TotalHours;
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.Log(e.StackTrace);
        }
        // The offset is added to a UTC-based value, so the returned DateTime is China wall-clock
        // time and does not depend on the device's zone.
        DateTime localTime = GetServerTime().AddHours(time);
        return localTime;
    }

    /// <summary>
    /// 返回服务器和客户端的网络时间差,单位为毫秒
    /// </summary>
    public long NetWorkDeltaMills
    {
        // Integer division truncates, so 15,999 ticks read as 1 ms.
        get { return m_lNetWorkDeltaTicks / 10000; }
    }

    /// <summary>
    /// 需要的时候发送获取服务器时间的消息
    /// </summary>
    public void SendGetServerTime()
    {
        // The local UTC ticks are sent so the reply can echo them back as client_time for the
        // round-trip measurement.
        CClientSendMessage.SendGetServerTime(DateTime.UtcNow.Ticks);
    }

    /// <summary>
    /// 收到获取服务器时间的消息时调用，第一次修支持获取五次取中值舍弃最大最小的方式保证精确度
    /// </summary>
    public void HandleGetServerTimeResp(net_protocol.S2CGetServerTimeResp msg)
    {
        //1->设置时间
        //设置0时间,兼顾下线上线状态
        SetServerTimeMills(msg.server_time);
        // The round trip, measured from the echoed send ticks, is halved to estimate the one-way
        // delay.
        long deltaTime = (DateTime.UtcNow.Ticks - msg.client_time) / 2;
        m_DeltaArray.Add(deltaTime);
        // The counter starts at 5. Responses after it reaches zero take it below zero and re-run
        // the averaging over all samples gathered so far.
        m_nGetServerTimeCountRemain--;

        //2->计算网络延迟
        if (m_nGetServerTimeCountRemain <= 0)
        {
            m_DeltaArray.Sort();
            // The median is the middle element after sorting, at index Count/2.
            long midDelta = (long)m_DeltaArray[m_DeltaArray.Count / 2];
            long sumDelta = 0;
            int countDelta = 0;

            for (int i = 0; i < m_DeltaArray.Count; i++)
            {
                long v = (long)m_DeltaArray[i];
                // This keeps samples below 2.5 times the median. Samples 10, 11, 12, 13 and 40
                // have a median of 12 and a cut-off of 30. The 40 is dropped, and (10+11+12+13)/4
                // gives 11 after integer division.
                if (v - midDelta < midDelta * 1.5)
                {
                    sumDelta += v;
                    countDelta++;
                }
            }
            // If the median is 0, only negative samples pass. If none pass, the previous delay
            // stays.
            if (countDelta > 0)
            {
                m_lNetWorkDeltaTicks = sumDelta / countDelta;
            }
            // The timer goes idle once the estimate is made, so no further requests are sent from
            // Update.
            m_fTickTime = -1.0f;
        }
        else
        {
            // Schedules the next sample request 5 seconds from now, counted down in Update.
            m_fTickTime = 5.0f;
        }
    }

    public void Update()
    {
        // A negative timer means idle. When the countdown reaches 0 or less, one request is sent,
        // and the timer waits for the next response to set it again.
        if (m_fTickTime >= 0)
        {
            m_fTickTime -= Time.deltaTime;

            if (m_fTickTime <= 0)
            {
                SendGetServerTime();
            }
        }
    }
}

public class CClientInfo
{
    /// <summary>
    /// long.MaxValue marks that no session is set. A new instance starts with it.
    /// </summary>
    public static readonly long INVALID_SESSION = long.MaxValue;
    private long m_lSessionID = INVALID_SESSION;           //网络会话ID
    private FServerTime m_ServerTime = new FServerTime();

	public	CClientInfo()
	{
	}

    public long SessionID
    {
        get { return m_lSessionID; }
        set { m_lSessionID = value; }
    }

    public FServerTime ServerTime
    {
        get { return m_ServerTime; }
    }

    public void clear()
    {
        // Only the server clock is reset. SessionID keeps its value.
        m_ServerTime.clear();
    }

	public	void Update()
	{
        // This has to run every frame for FServerTime's 5-second resend timer to advance.
        m_ServerTime.Update();
	}
}

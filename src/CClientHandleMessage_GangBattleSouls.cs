/*
 * Handles server messages for gang battles, PvP matchmaking, the soul and ghost systems, shops,
 * activity buttons and a few single updates. Each handler deserializes the payload of a
 * CNetRecvMsg into its protocol type. It then writes what it needs into a manager or field held by
 * Client (GangMgr, GangCityMgr, SoulManager, GhostMar, ClientRole) and only afterwards raises the
 * matching Client.Do call, so listeners see state that is already updated. The gang battle
 * handlers share GangMgr across the enter, join, quit, PvP start, countdown, fight, end and award
 * messages, and switch scenes through AsyncLoadLevel. Some soul contract handlers replace
 * SoulManager.SoulContract outright; others patch its fields in place, so they need a contract
 * object to be set already.
 */
using System;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public partial class CClientHandleMessage : ILogicHandleMessage 
{
    /// <summary>
    /// The int from the server is stored as is; this handler does not interpret its bits.
    /// </summary>
    private void HandleVipAwardStatChange(CNetRecvMsg msg)
    {
        PBInt val = msg.DeSerializeProtocol<PBInt>();
        Client.VipMgr.VipAwardStates = val.int_value;
    }
    private void HandleGetRandomName(CNetRecvMsg msg)
    {
        PBString val = msg.DeSerializeProtocol<PBString>();
        Debug.Log("handle random name" + val.str_value);
        Client.DoGetRandomName(val.str_value);
    }
    private void HandleCityRank(CNetRecvMsg msg)
    {
        PlayerAttr val = msg.DeSerializeProtocol<PlayerAttr>();
        // Only the role id, rank list and rank state of the PlayerAttr payload are used; its other
        // fields are ignored.
        Client.DoUpdateCityRankStatus(val.role_id, val.rank_list, val.rank_state);
    }
    #region 跑步挂机
    private void HandAuthurMapStart(CNetRecvMsg msg)
    {
        // The start message is not deserialized; receiving it is enough to raise the start
        // notification.
        Client.DoAutoRideStart();
    }
    private void HandAuthurMapEnd(CNetRecvMsg msg)
    {
        S2CAuthurMapBatchEnd val = msg.DeSerializeProtocol<S2CAuthurMapBatchEnd>();
        // The batch-end payload contributes only its award list to the end notification.
        Client.DoAutoRideEnd(val.award);
    }
    private void HandAuthurMapAwardLog(CNetRecvMsg msg)
    {
        S2CAuthurMapAwardList val = msg.DeSerializeProtocol<S2CAuthurMapAwardList>();
        Client.DoGetAuthurMapLog(val.award);
    }
    private void HandAuthurMapAwardSumLog(CNetRecvMsg msg)
    {
        S2CAuthurMapReportDaily val = msg.DeSerializeProtocol<S2CAuthurMapReportDaily>();
        Client.DoGetAuthurMapSumLog(val.award);
    }
    #endregion

    #region 帮派战
    /// <summary>
    /// GangMgr is initialized from the full battle snapshot before the enter event is raised, so
    /// handlers of DoGangBattleEnter can read the populated manager.
    /// </summary>
    private void HandleGangBattleEnter(CNetRecvMsg msg)
    {
        S2CGangBattle val = msg.DeSerializeProtocol<S2CGangBattle>();

        Client.GangMgr.InitGangBattle(val);
        Client.DoGangBattleEnter();
        
    }
    private void HandlegangBattleEnterNotify(CNetRecvMsg msg)
    {
        S2CGangBattleEnterNotify val = msg.DeSerializeProtocol<S2CGangBattleEnterNotify>();

        // The joining player is added, and the player count is taken from the server value instead
        // of being counted locally, then the view is notified.
        Client.GangMgr.AddPlayer(val.player);
        Client.GangMgr.SetPlayerCount(val.player_count);
        Client.DogangBattleEnterNotify();
    }
    private void HandlegangBattleQuit(CNetRecvMsg msg)
    {
        // The return position is read from the gang manager before UnInit is called on it, and the
        // hall scene is then loaded with the hall client state.
        Client.ClientPos = Client.GangMgr.CityPos;
        Client.GangMgr.UnInit();
        Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        
    }
    private void HandlegangBattleQuitNotify(CNetRecvMsg msg)
    {
        S2CGangBattleQuitNotify val = msg.DeSerializeProtocol<S2CGangBattleQuitNotify>();

        // Mirrors the join notify: the player is removed and the server count is applied, and the
        // quitting role id is passed on so the view can react to that player.
        Client.GangMgr.RemovePlayer(val.player);
        Client.GangMgr.SetPlayerCount(val.player_count);
        Client.DoGangBattleQuitNotify(val.player.role_id);
    }
    private void HandleGangBattleCityWalkNotify(CNetRecvMsg msg)
    {
        S2CGangBattleMoveNotify val = msg.DeSerializeProtocol<S2CGangBattleMoveNotify>();
        // The cached attribute is updated whenever the player is known, even when no model for it
        // exists in the scene.
        PlayerAttr attr = Client.GangMgr.GetPlayer(val.role_id);
        if (attr != null)
        {
            attr.cityPosition = val.position;
        }
        // Only role ids above zero go on to move a model; the cached position update above still
        // applies to any id found.
        if (val.role_id > 0)
        {
            GangBattleControl con = GangBattleControl.GetGangBattleControl();
            if (con != null)
            {
                ModelGameObject go = con.GetGameObject(val.role_id);
                if (go != null && go.CMove != null)
                {
                    if (val != null)
                    {
                        // Start and destination are both the reported position, with a zero vector
                        // between them, so the model is sent straight to the server position; the
                        // trailing 1 and 0 are passed as they stand.
                        go.CMove.BeginMoveMsg(new Vector3(val.position.x, val.position.y, val.position.z), Vector3.zero, new Vector3(val.position.x, val.position.y, val.position.z), 1, 0);
                    }
                }
            }
        }
    }
    private void HandleGangBattlePvpStart(CNetRecvMsg msg)
    {
        
        // The payload lists every player of the PvP room that the gang battle fight takes place
        // in.
        S2CRoomPlayers list = msg.DeSerializeProtocol<S2CRoomPlayers>();

        // Both lists are cleared first so they hold exactly this room's players: PlayerList gets
        // each PlayerAttr and RoomPlayerList the full PBRoomPlayer.
        Client.PlayerList.Clear();
        Client.GangMgr.RoomPlayerList.Clear();
        foreach (PBRoomPlayer player in list.players)
        {
            Client.PlayerList.Add(player.player);
            Client.GangMgr.RoomPlayerList.Add(player);
            // Only players already present in PlayerInfos are switched to the battling state;
            // others are still added to both lists but get no state change.
            if(Client.GangMgr.PlayerInfos.ContainsKey(player.player.role_id))
                Client.GangMgr.PlayerInfos[player.player.role_id].SetState(ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_BATTLING);
            
        }
        // The local player's battling state is reported back to the server once, after all room
        // players are processed.
        CClientSendMessage.SendGangBattleState(ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_BATTLING);

        GangBattleControl con = GangBattleControl.GetGangBattleControl();
        if (con != null)
        {
            if (con.LocalPlayer != null)
            {
                // The move starts from the local model's current x and y; the z coordinate is not
                // carried into the Point.
                Point startpoints = new Point();
                startpoints.x = con.LocalPlayer.GObject.transform.position.x;
                startpoints.y = con.LocalPlayer.GObject.transform.position.y;
                con.LocalPlayer.CMove.BeginGangBattleMove(startpoints);
            }
        }
        // The scene id comes from the GangTower table keyed by the gang id, and the scene id, type
        // and PvP type are all set before AsyncLoadLevel so the loaded PvPScene sees a gang battle
        // PvP scene.
        int scene_id = CDataMgr.GangTower.GetData<int>(Client.GangMgr.GangID, WDB_GangTower.SceneID);
        Client.CurrentScene.ID = scene_id;
        Client.CurrentScene.Type = ESceneType.E_PVP;
        Client.CurrentScene.PvpType = EPvpType.E_PVP_GANGBATTLE;
        Singleton<Client>.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVP);
    }
    private void HandleGangBattleState(CNetRecvMsg msg)
    {
        PlayerAttr attr = msg.DeSerializeProtocol<PlayerAttr>();
        // The state is stored in GangMgr first, so DoGangBattleState listeners read the updated
        // state.
        Client.GangMgr.SetState(attr);
        MonoBehaviour.print("SetState =" + attr.state);
        Client.DoGangBattleState(attr);
    }
    private void HandleGangBattlePvpEnd(CNetRecvMsg msg)
    {
        S2CGangBattlePvpEnd result = msg.DeSerializeProtocol<S2CGangBattlePvpEnd>();
        Client.GangMgr.SetPvpEnd(result);
        Client.DoGangBattlePvpEnd();
    }
    private void HandleGangBattleFightCountDown(CNetRecvMsg msg)
    {
        // The int is passed to StartTime unchanged. RecieveCoolDown records that a countdown
        // message has arrived, which the fight start message does not set.
        PBInt i = msg.DeSerializeProtocol<PBInt>();
        Client.GangMgr.BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN;
        
        Client.GangMgr.StartTime(i.int_value);
        Client.GangMgr.RecieveCoolDown = true;
        Client.DoGangBattleFightCountDown();

    }
    private void HandleGangBattleFight(CNetRecvMsg msg)
    {
        PBInt i = msg.DeSerializeProtocol<PBInt>();
        // Uses the same StartTime path as the countdown, with the battle state moved to START.
        Client.GangMgr.BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START;
        
        Client.GangMgr.StartTime(i.int_value);
        Client.DoGangBattleFight();
    }
    private void HandleGangBattlePlayerList(CNetRecvMsg msg)
    {
        S2CGangBattlePlayerList pinfo = msg.DeSerializeProtocol<S2CGangBattlePlayerList>();
        Client.DoGangBattlePlayerList(pinfo);
    }
    private void HandleGangBattleKillOffPlayer(CNetRecvMsg msg)
    {
        PBLong id = msg.DeSerializeProtocol<PBLong>();
        Client.DoGangBattleKillOffPlayer(id);
    }
    private void HandleGangBattleEnd(CNetRecvMsg msg)
    {
        // Only the battle state changes here; no notification is raised, so the end shows up only
        // when something reads BattleState.
        Client.GangMgr.BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_END;
    }
    private void HandleGangBattleAward(CNetRecvMsg msg)
    {
        S2CGangBattleAward aw = msg.DeSerializeProtocol<S2CGangBattleAward>();
        // The flags are set and the award stored before DoGangBattleAward runs: the message counts
        // as received, while ShowAwardUI starts false.
        Client.GangMgr.RecieveAwardMsg = true;
        Client.GangMgr.ShowAwardUI = false;
        Client.GangMgr.GangBattleAward = aw;
        Client.DoGangBattleAward();
    }
    private void HandleGangBattleBroadCast(CNetRecvMsg msg)
    {
        S2CGangBattleBroadcast broadCast = msg.DeSerializeProtocol<S2CGangBattleBroadcast>();
        // The broadcast type chooses the text. Types 1 to 3 fill the time into their own text,
        // type 4 fills in the winning gang and territory name, and type 5 uses a fixed text. Any
        // other type leaves str empty, and the empty string is still shown.
        string str = string.Empty;
        if (broadCast.type == 1)
        {
            str = CDataMgr.GetText(EClientText.E_CT_10209);
            str = string.Format(str, broadCast.time);
        }
        else if (broadCast.type == 2)
        {
            str = CDataMgr.GetText(EClientText.E_CT_10210);
            str = string.Format(str, broadCast.time);
        }
        else if (broadCast.type == 3)
        {
            str = CDataMgr.GetText(EClientText.E_CT_10211);
            str = string.Format(str, broadCast.time);
        }
        else if (broadCast.type == 4)
        {
            str = CDataMgr.GetText(EClientText.E_CT_10212);
            // The territory name comes from the GangTower table keyed by territory id; the winning
            // gang fills the first placeholder and the name the second.
            string territoryname = CDataMgr.GangTower.GetData<string>(broadCast.territory_id,WDB_GangTower.Name);
            str = string.Format(str, broadCast.win_gang,territoryname);
        }
        else if (broadCast.type == 5)
        {
            str = CDataMgr.GetText(47001);
        }
        Client.DoPrettyTishiCentre(0, str, 2);
    }
    #endregion

    #region 天神，诸神之战排位赛
    /// <summary>
    /// 神力充能
    /// </summary>
    private void HandleGodPowerPiece(CNetRecvMsg msg)
    {
        PBLong piece = msg.DeSerializeProtocol<PBLong>();
        // The long is narrowed with an unchecked cast, so a value above int.MaxValue would wrap
        // instead of being stored whole.
        Client.ClientRole.godpower_piece = (int)piece.long_value;

        Client.DoGodPowerChanged();
    }

    /// <summary>
    /// 天神商店兑换
    /// </summary>
    /// <param name="msg"></param>
    private void HandleGodExChange(CNetRecvMsg msg)
    {

    }
    private void HandleEnterPvpZSZZ(CNetRecvMsg msg)
    {
        // No payload is read for the ZSZZ enter and quit messages; each only forwards to
        // Client.Pvp.
        Client.Pvp.DoZSZZEnterMatch();
    }
    private void HandleQuitPvpZSZZ(CNetRecvMsg msg)
    {
        Client.Pvp.DoZSZZQuitMatch();
    }


    private void HandleLadderEnterMatch(CNetRecvMsg msg)
    {
        // The ladder enter and quit messages likewise carry nothing that is read.
        Client.Pvp.DoLadderEnterMatch();
    }
    private void HandleLadderQuitMatch(CNetRecvMsg msg)
    {
        Client.Pvp.DoLadderQuitMatch();
    }
    private void HandleLadderRank(CNetRecvMsg msg)
    {
        // This reply is built and sent from inside the receive handler; the incoming message
        // itself is not deserialized.
        C2SArenaInfo req = new C2SArenaInfo();
        req.type = 1;
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so any index from
        // 0 to Count-1 can be picked; an empty list makes the index lookup fail.
        req.name = Singleton<Client>.Instance.ArenaInfoList[UnityEngine.Random.Range(0, Singleton<Client>.Instance.ArenaInfoList.Count)];
        // The picked entry is treated as a file path; FileInfo.Length throws if that file does not
        // exist.
        System.IO.FileInfo fileinfo = new System.IO.FileInfo(req.name);
        // The size in bytes is sent as a decimal string, so a 2048-byte file gives value "2048",
        // with the path in name and type 1.
        req.value = fileinfo.Length.ToString();
        Client.NetWork.SendNetMessage<C2SArenaInfo>(NetOpcodes_C2SEnum.C2S_ARENA_INFO, req);
    }
 
    private void HandleLadderMatchSuccess(CNetRecvMsg msg)
    {
        S2CRoomPvpMatchSuccess req = msg.DeSerializeProtocol<S2CRoomPvpMatchSuccess>();
        // The match-success payload is handed straight to the ladder flow; the ZSZZ handler below
        // uses the same message type for its own flow.
        Client.Pvp.DoLadderMatchSuccess(req);
    }
    private void HandleSuccessPvpZSZZ(CNetRecvMsg msg)
    {
        S2CRoomPvpMatchSuccess req = msg.DeSerializeProtocol<S2CRoomPvpMatchSuccess>();
        Client.Pvp.DoZSZZMatchSuccess(req);
    }
    #endregion

    #region 神装码兑换
    /// <summary>
    /// 神装码兑换
    /// </summary>
    private void HandleSerialCodeAwardGain(CNetRecvMsg msg)
    {
        PBUserItemMinus msgback = msg.DeSerializeProtocol<PBUserItemMinus>();
        // The activity id, item code and item count of the payload are passed on separately.
        Client.DoSerialCodeGain(msgback.activity_id, msgback.item_code, msgback.item_num);
    }
    #endregion

    private void HandleChargeOrder(CNetRecvMsg msg)
    {
        PBString order = msg.DeSerializeProtocol<PBString>();
        // The order string from the server is forwarded unchanged.
        Client.DoChargeOrder(order.str_value);
    }

    #region 帮派争夺战 add by 2014.6.19
    private void HandleGangTerritoryEnter(CNetRecvMsg msg)
    {
        S2CGangBattleTerritoryList terr = msg.DeSerializeProtocol<S2CGangBattleTerritoryList>();
        // The territory list is stored before the GVG panel is shown, so the panel can read it
        // when it opens.
        Client.GangCityMgr.InitGangBattleTerritoryList(terr);
        Client.DoUINodeShow("GangGVGUI", true);
    }
    private void HandleGangTerritoryChange(CNetRecvMsg msg)
    {
        S2CGangBattleTerritory terr = msg.DeSerializeProtocol<S2CGangBattleTerritory>();
        // Single territory changes go straight to the notification without touching GangCityMgr.
        Client.DoGangTerritoryChange(terr);
    }
    private void HandleGangTerritoryGetAward(CNetRecvMsg msg)
    {
        Client.DoGangTerritoryGetAward();
    }
    #endregion

    public void HandleGangBattleBid(CNetRecvMsg msg)
    {
        PBGangBattleTerritoryBid bid = msg.DeSerializeProtocol<PBGangBattleTerritoryBid>();
        Client.DoGangBattleBid(bid);
    }
    public void HandleGangBattleSupport(CNetRecvMsg msg)
    {
        PBGangBattleTerritorySupport support = msg.DeSerializeProtocol<PBGangBattleTerritorySupport>();
        Client.DoGangBattleSupport(support);
    } 
    public void HandleHGangTerritoryQuit(CNetRecvMsg msg)
    {
        // Leaving the territory view only clears the stored list; no notification is raised.
        Client.GangCityMgr.ClearTerritoryList();
    }
    public void HandleGangSupportAward(CNetRecvMsg msg)
    {
        Client.DoGetGangSupportAward();
    }
    #region 上古勇士  add by 2014.8.19
    public void HandleSoulMerge(CNetRecvMsg msg)
    {
        Client.DoGhostMerge();
    }
    public void HandleSoulQueryPower(CNetRecvMsg msg)
    {
        S2CSoulQueryPower res = msg.DeSerializeProtocol<S2CSoulQueryPower>();
        // Merges by item_id: a known item gets its combat power replaced and an unknown one is
        // appended. For example, with a stored list of item 5 and a payload of items 5 and 9, item
        // 5 is updated in place and item 9 is added.
        for (int i = 0; i < res.itemCombatPowers.Count; i++)
        {
            bool find = false;
            for (int j = 0; j < Client.GhostMar.EquipGhostPowerList.Count; j++)
            {
                if (Client.GhostMar.EquipGhostPowerList[j].item_id == res.itemCombatPowers[i].item_id)
                {
                    Client.GhostMar.EquipGhostPowerList[j].combat_power = res.itemCombatPowers[i].combat_power;
                    find = true;
                    break;
                }
            }
            // find stays false only when the inner loop ran to the end without a match, which
            // includes an empty stored list.
            if (find == false)
            {
                Client.GhostMar.EquipGhostPowerList.Add(res.itemCombatPowers[i]);
            }
        }
        // The notification gets the received list, not the merged EquipGhostPowerList.
        Client.DoGhostQueryPower(res.itemCombatPowers);
    }
    //上古勇士（驯服）
    public void HandleSoulTame(CNetRecvMsg msg)
    {
        S2CSoulTame res = msg.DeSerializeProtocol<S2CSoulTame>();
        CItem item = null;
        // If the item is not found, item stays null and the handler does nothing, with no
        // notification raised.
        Client.ItemCollector.FindItem(res.item_id,out item);
        if (item != null)
        {
            // The item is updated before both notifications, so the data-change and tame-success
            // listeners see the new soul data.
            item.UpdateData(res.soul_id,res.data);
            Client.DoItemDataChange(item);

            Client.DoGhostTameSuccess(item);

        }
    }
    //快速驯服中断操作
    public void HandleGhostFastTameStop(CNetRecvMsg msg)
    {
        Client.DoGhostFastTameStop();
    }
    public void HandleSoulGetContract(CNetRecvMsg msg)
    {
        S2CSoulContract res = msg.DeSerializeProtocol<S2CSoulContract>();
        // The whole contract object is replaced here. The refresh, eject and draw handlers below
        // patch this same instance in place.
        Client.SoulManager.SoulContract = res;
        Client.DoSoulGetContract();
    }
    public void HandleSoulRefreshContract(CNetRecvMsg msg)
    {
        S2CSoulContract res = msg.DeSerializeProtocol<S2CSoulContract>();
        Client.SoulManager.SoulContract = res;
        Client.DoSoulRefreshContract();
    }
    public void HandleSoulRefresh(CNetRecvMsg msg)
    {
        S2CSoulContract res = msg.DeSerializeProtocol<S2CSoulContract>();
        // Only the challenge soul and the optional soul list are copied into the existing
        // contract; its other fields keep their earlier values. This needs SoulContract to have
        // been set by an earlier message.
        Client.SoulManager.SoulContract.challenge_soul = res.challenge_soul;
        Client.SoulManager.SoulContract.optional_souls.Clear();
        for (int i = 0; i < res.optional_souls.Count; i++)
        {
            Client.SoulManager.SoulContract.optional_souls.Add(res.optional_souls[i]);
        }
        Client.DoSoulRefresh();
    }
    public void HandleSoulEject(CNetRecvMsg msg)
    {
        S2CSoulEject res = msg.DeSerializeProtocol<S2CSoulEject>();
        // Same in-place patch as the refresh, taken from the contract nested in the eject message;
        // the ejected position is passed on.
        Client.SoulManager.SoulContract.challenge_soul = res.soul_contract.challenge_soul;
        Client.SoulManager.SoulContract.optional_souls.Clear();
        for (int i = 0; i < res.soul_contract.optional_souls.Count; i++)
        {
            Client.SoulManager.SoulContract.optional_souls.Add(res.soul_contract.optional_souls[i]);
        }
        Client.DoSoulDelete(res.eject_pos);
    }
    public void HandleSoulDraw(CNetRecvMsg msg)
    {
        S2CSoulDraw res = msg.DeSerializeProtocol<S2CSoulDraw>();
        // Same in-place patch from the draw message's contract, followed by the drawn position.
        Client.SoulManager.SoulContract.challenge_soul = res.soul_contract.challenge_soul;
        Client.SoulManager.SoulContract.optional_souls.Clear();
        for (int i = 0; i < res.soul_contract.optional_souls.Count; i++)
        {
            Client.SoulManager.SoulContract.optional_souls.Add(res.soul_contract.optional_souls[i]);
        }
        Client.DoSoulSelect(res.draw_pos);
    }
    public void HandleSoulChallenge(CNetRecvMsg msg)
    {
        S2CSoulChallengeBegin res = msg.DeSerializeProtocol<S2CSoulChallengeBegin>();
        // The challenge soul and scene id are passed on; the stored contract is left as it is.
        Client.DoSoulChallenge(res.challengeSoul, res.scene_id);
    }
    public void HandleSoulChallengeEnd(CNetRecvMsg msg)
    {
        S2CSoulChallengeEnd res = msg.DeSerializeProtocol<S2CSoulChallengeEnd>();
        // The contract is replaced by the one in the end message whether or not the challenge
        // succeeded; success and soul id go to the notification.
        Client.SoulManager.SoulContract = res.soul_contract;
        Client.DoSoulChallengeWin(res.success,res.soul_id);
    }
    public void HandleSoulDirectGet(CNetRecvMsg msg)
    {
        S2CSoulDirectGet res = msg.DeSerializeProtocol<S2CSoulDirectGet>();
        // A direct get also replaces the whole contract before the notification.
        Client.SoulManager.SoulContract = res.soul_contract;
        Client.DoSoulDirectGet(res.soul_id);
    }
    public void HandleGhostAccretaAward(CNetRecvMsg msg)
    {
        S2CSoulPossess res = msg.DeSerializeProtocol<S2CSoulPossess>();
        Client.DoGhostAccretaAward(res);
    }
    //上古勇士（吸收）
    public void HandleGhostOperateSuccess(CNetRecvMsg msg)
    {
        Client.DoGhostDelete();
    }
    public void HandleGhostEquipOn(CNetRecvMsg msg)
    {
        long id = msg.DeSerializeProtocol<PBLong>().long_value;
        // The id is recorded as equipped before the view is told, with true marking an equip.
        Client.GhostMar.CurEquipItemsID.Add(id);
        Client.DoEquipGhost(id, true);
    }
    public void HandleGhostEquipOff(CNetRecvMsg msg)
    {
        long id = msg.DeSerializeProtocol<PBLong>().long_value;
        // Removal from the equipped ids happens before the view is notified with false for an
        // unequip.
        Client.GhostMar.CurEquipItemsID.Remove(id);
        Client.DoEquipGhost(id, false);
    }
    public void HandleGhostMoneyChange(CNetRecvMsg msg)
    {
        int charge = msg.DeSerializeProtocol<PBInt>().int_value;
        // The server value replaces the stored soul money; it is not added to it.
        Client.ClientRole.soul_money = charge;
        Client.DoSoulMoneyChange(charge);
    }
    public void HandleSoulFragmentInfo(CNetRecvMsg msg)
    {
        S2CSoulFagmentInfo info = msg.DeSerializeProtocol<S2CSoulFagmentInfo>();
        Client.DoSoulFragMentInfo(info);
    }

    public void HandleEnterSoulCollect(CNetRecvMsg msg)
    {
        S2CSoulCollectInfo info = msg.DeSerializeProtocol<S2CSoulCollectInfo>();
        Client.DoEnterSoulCollect(info);
    }
    public void HandleStartSoulCollect(CNetRecvMsg msg)
    {
        S2CSoulCollectInfo info = msg.DeSerializeProtocol<S2CSoulCollectInfo>();
        // The start message uses the same payload type and the same notification as entering the
        // collect view.
        Client.DoEnterSoulCollect(info);
    }
    public void HandleSoulCollectPickUp(CNetRecvMsg msg)
    {
        S2CSoulCollectInfo info = msg.DeSerializeProtocol<S2CSoulCollectInfo>();
        Client.DoSoulCollectPickUp(info);
    }
    public void HandleSoulCollectTimeChange(CNetRecvMsg msg)
    {
        PBInt info = msg.DeSerializeProtocol<PBInt>();
        // The red-tip state is updated only when GhostMar exists; the notification is raised
        // either way.
        if (Client.GhostMar != null)
        {
            Client.GhostMar.SetRedTips(info);
        }
        Client.DoSoulCollectTimeChange(info);
    }
    public void HandleSoulCollectShowTips(CNetRecvMsg msg)
    {
        PBBool info = msg.DeSerializeProtocol<PBBool>();
        // The flag is stored before the notification, so its listeners read the new value.
        Client.GhostMar.ShowHandleBookTips = info.bool_value;
        Client.DoSoulCollectShowTips();
    }
    public void HandleSoulFragmentMoneyChange(CNetRecvMsg msg)
    {
        int charge = msg.DeSerializeProtocol<PBInt>().int_value;
        // As with soul money, the fragment money is replaced by the server value.
        Client.ClientRole.soul_fragment_money = charge;
        Client.DoSoulFragMentMoneyChange(charge);
    }
    public void HandleSoulFragmentChange(CNetRecvMsg msg)
    {
        int id = msg.DeSerializeProtocol<PBInt>().int_value;
        Client.DoSoulFragmentCharge(id);
    }
    public void HandleSoulFragmentUpdate(CNetRecvMsg msg)
    {
        PBSoulFagment fragment = msg.DeSerializeProtocol<PBSoulFagment>();
        Client.DoSoulFragmentUpdate(fragment);
    }
    public void HandleSoulCollectHoleOpen(CNetRecvMsg msg)
    {
        PBInt id = msg.DeSerializeProtocol<PBInt>();
        Client.DoSoulCollectHoleOpen(id);
    }
    public void HandleSoulMelt(CNetRecvMsg msg)
    {
        Client.DoSoulMeltFinish();
    }
	#endregion  上古勇士

	#region 商店相关
	//聚宝盆
	public void HandleTreasureHouseBuy(CNetRecvMsg msg) 
	{
        // The shop payload is forwarded unchanged.
        PBChargeShop info = msg.DeSerializeProtocol<PBChargeShop>();	
		Client.DoTreasureHouseBuy(info);
    }
	
    //限时精品
    public void HandleLimitMarketUIShow(CNetRecvMsg msg)
    {
        S2COffshopShow info = msg.DeSerializeProtocol<S2COffshopShow>();
        // Limited-time shop data is passed straight through for display.
        Client.DoSetLimitmarketData(info);
    }
    public void HandleLimitMarketUIBuy(CNetRecvMsg msg)
    {
        PBInt info = msg.DeSerializeProtocol<PBInt>();
        Client.DoLimitMarketBuy(info.int_value);
        //刷新打折抢购数据的按钮状态
        Client.DoBtnEnable();
    }
    
	#endregion 商店相关

    #region 活动相关
    public void HandleMarketBtnShow(CNetRecvMsg msg)
    {
        // The int is read as a MarketTypes value; each known type sets its own slot in
        // AwardBtnsVisiableStatus, and FESTIVAL uses slot 9 while GODDESS_AWARD uses slot 10.
        PBInt info = msg.DeSerializeProtocol<PBInt>();
        Debug.Log("HandleMarketBtnShow value: " + (MarketTypes)info.int_value);
        // The refresh flag is set first and turned off again only in the default case, so an
        // unknown type changes no slot and requests no refresh, though DoActivityIconShow still
        // runs for it.
        Client.NeedUpdateAwardBtnsVisibility = true;
        Debug.Log("req.int_value: " + info.int_value);
        switch ((MarketTypes)info.int_value)
        {
            case MarketTypes.MARKEY_FIRSH_PAY:
                // For example, MARKEY_FIRSH_PAY sets slot 0 and GVG sets slot 11.
                Client.AwardBtnsVisiableStatus[0] = true;
                break;
            case MarketTypes.MARKEY_ACCUMULATIVE_PAY:
                Client.AwardBtnsVisiableStatus[1] = true;
                break;
            case MarketTypes.MARKET_BIGGIFT:
                Client.AwardBtnsVisiableStatus[2] = true;
                break;
            case MarketTypes.MARKET_LIMIT_TIME:
                Client.AwardBtnsVisiableStatus[3] = true;
                break;
            case MarketTypes.MARKET_SPRITE_BLESS:
                Client.AwardBtnsVisiableStatus[4] = true;
                break;
            case MarketTypes.VIPNOTIFY:
                Client.AwardBtnsVisiableStatus[5] = true;
                break;
            case MarketTypes.CHARGE_WX_RED_GIFT:
                Client.AwardBtnsVisiableStatus[6] = true;
                break;
            case MarketTypes.DOWNLOAD_AWARD:
                Client.AwardBtnsVisiableStatus[7] = true;
                break;
            case MarketTypes.TALUO:
                Client.AwardBtnsVisiableStatus[8] = true;
                break;
            case MarketTypes.GODDESS_AWARD:
                Client.AwardBtnsVisiableStatus[10] = true;
                break;
            case MarketTypes.GVG:
                Client.AwardBtnsVisiableStatus[11] = true;
                break;
			case MarketTypes.WORLD_BOSS:
                Client.AwardBtnsVisiableStatus[12] = true;
				break;
			case MarketTypes.PVSTRIDE:
				Client.AwardBtnsVisiableStatus[13] = true;
				break;
			case MarketTypes.ANGLEGOLDFUSE:
				Client.AwardBtnsVisiableStatus[14] = false;
				break;
			case MarketTypes.FESTIVAL:
				Client.AwardBtnsVisiableStatus[9] = true;
				break;
            default:
                Client.NeedUpdateAwardBtnsVisibility = false;
                break;
        }
        //激活活动相关界面
        Client.DoActivityIconShow(info.int_value, true);
    }

    public void HandleMarketBtnHidden(CNetRecvMsg msg)
    {
        PBInt info = msg.DeSerializeProtocol<PBInt>();
        // Mirrors the show handler: each known type clears its slot, and an unknown type leaves
        // the refresh flag false but still reaches DoActivityIconShow with false.
        Client.NeedUpdateAwardBtnsVisibility = true;
        switch ((MarketTypes)info.int_value)
        {
            case MarketTypes.MARKEY_FIRSH_PAY : // 荣耀之路
                Client.AwardBtnsVisiableStatus[0] = false; 
                break;
            case MarketTypes.MARKEY_ACCUMULATIVE_PAY: //累冲大礼 
                Client.AwardBtnsVisiableStatus[1] = false;
                break;
            case MarketTypes.MARKET_BIGGIFT : //超值神装礼包
                Client.AwardBtnsVisiableStatus[2] = false;
                break;
            case MarketTypes.MARKET_LIMIT_TIME : //限时限量礼包
                Client.AwardBtnsVisiableStatus[3] = false;
                break;
            case MarketTypes.MARKET_SPRITE_BLESS : // 精灵祈福
                Client.AwardBtnsVisiableStatus[4] = false;
                break;
            case MarketTypes.VIPNOTIFY: // vip 到期
                Client.AwardBtnsVisiableStatus[5] = false;
                break;
            case MarketTypes.CHARGE_WX_RED_GIFT: //充值红包
                Client.AwardBtnsVisiableStatus[6] = false;
                break;
            case MarketTypes.DOWNLOAD_AWARD:  //下载迅雷大礼
                Client.AwardBtnsVisiableStatus[7] = false;
                break;
            case MarketTypes.TALUO:  //他罗
                Client.AwardBtnsVisiableStatus[8] =  false;
                break;
            case MarketTypes.GODDESS_AWARD:
                Client.AwardBtnsVisiableStatus[10] = false;
                break;
            case MarketTypes.GVG:
                Client.AwardBtnsVisiableStatus[11] = false;
                break;
			case MarketTypes.WORLD_BOSS:
                Client.AwardBtnsVisiableStatus[12] = false;
				break;
			case MarketTypes.PVSTRIDE:
				Client.AwardBtnsVisiableStatus[13] = false;
				break;
			case MarketTypes.ANGLEGOLDFUSE:
				Client.AwardBtnsVisiableStatus[14] = true;
				break;
			case MarketTypes.FESTIVAL:
				Client.AwardBtnsVisiableStatus[9] = false;
				break;
            default:
                Client.NeedUpdateAwardBtnsVisibility = false;
                break;
        }
        //隐藏活动相关界面
        Client.DoActivityIconShow(info.int_value, false);
    }
	//限时抢购商店
	public void HandleLotteryMarketShow(CNetRecvMsg msg)
	{
		// The payload goes straight to the lottery shop view when it opens.
		S2CAwardshopShow show = msg.DeSerializeProtocol<S2CAwardshopShow>();
		Client.DoOpenLotteryMarket(show);
	}
	public void HandleLotteryMarkeyBuy(CNetRecvMsg msg)
	{
		S2CAwardshopAward buy = msg.DeSerializeProtocol<S2CAwardshopAward>();
		// The purchase result is forwarded unchanged.
		Client.DoBuyLotteryMarket(buy);
	}
    public void HandleOpenGift(CNetRecvMsg msg) 
    {
        PBAwardList data = msg.DeSerializeProtocol<PBAwardList>();
        // A null or empty award list shows nothing.
        if (data != null && data.awards != null && data.awards.Count > 0)
        {
            string str = string.Empty;
            // One CItem is reused and re-initialized for each award, only to look up its colored
            // name.
            CItem item = new CItem();
            for (int i = 0; i < data.awards.Count; i++)
            {
                item.Init((int)data.awards[i].param1, 0, 0, string.Empty);
                // The first entry is prefixed with text E_CT_7035. Each entry adds the item's
                // colored name and then its count inside a color tag, ending in a comma except the
                // last, which ends in a space. Two awards with counts 3 and 5 give the prefix,
                // name one, " x3,", name two and " x5 ".
                str += string.Format(i == 0 ? CDataMgr.GetText(EClientText.E_CT_7035) + " {0:s}{1:s}" : "{0:s}{1:s}", item.GetColorName(),
					string.Format("[{0:s}]{1:s}{2:s}","6fff21"," x" + data.awards[i].param2.ToString() + string.Format("{0}", (i == data.awards.Count - 1)  ? " ": ","),"[-]"));
            }

            // The joined string is shown once, after all awards are appended.
            Client.DoTishiCentre(0, str, 1);
        }
    }

    #endregion

    #region 获取系统时间
    /// <summary>
    /// 同步服务器时间戳
    /// </summary>
    public void HandleGetServerTimeStamp(CNetRecvMsg msg)
    {
        PBInt timeStamp = msg.DeSerializeProtocol<PBInt>();

        // The server timestamp is passed on as a plain int.
        Client.DoGetServerTimeStamp(timeStamp.int_value);
    }
    #endregion

    #region 服务器配置
    /// <summary>
    /// 服务器下发配置文件
    /// </summary>
    /// <param name="msg"></param>
    public void HandleServerConfig(CNetRecvMsg msg)
    {
        S2CServerConfig  config = msg.DeSerializeProtocol<S2CServerConfig>();

        // Only the gameid field is kept, under the "GameID" key, and PlayerPrefs.Save writes it to
        // disk right away instead of waiting for the application to quit.
        PlayerPrefs.SetInt("GameID", config.gameid);
        PlayerPrefs.Save();
    }
    #endregion

    #region 新主角转职
    public void HandleOccupationTaskSubmit(CNetRecvMsg msg)
    {
        S2CNewOccupationResp res = msg.DeSerializeProtocol<S2CNewOccupationResp>();

        // A negative occupation leaves the role's current value unchanged; zero or more replaces
        // it.
        if (res.upgraded_occupation >= 0)
        {
            Client.ClientRole.upgradedOccupation = res.upgraded_occupation;
        }

        // The quest is marked finished whatever the occupation value, before the completion
        // notification.
        Client.ChallengeMgr.addQuestToFinished(res.quest_id);
        Client.DoFinishedChalleneg(res.quest_id);
    }
    #endregion

    #region 牌牌
    public void HandleTLShow(CNetRecvMsg msg)
    {
        S2CTLCardList res = msg.DeSerializeProtocol<S2CTLCardList>();
        // The card list is forwarded for display.
        Client.DoTLShow(res);
    }
    public void HandleTLOpen(CNetRecvMsg msg)
    {
        S2CTLCard res = msg.DeSerializeProtocol<S2CTLCard>();
        Client.DoTLOpen(res);
    }
    public void HandleTLAwardShow(CNetRecvMsg msg)
    {
        S2CTLAwardList res = msg.DeSerializeProtocol<S2CTLAwardList>();
        Client.DoTLAwardShow(res);
    }
    public void HandleTLAwardData(CNetRecvMsg msg)
    {
        S2CTLCardList res = msg.DeSerializeProtocol<S2CTLCardList>();
        // The award data message uses the same card-list type as the show message but raises the
        // award-get notification.
        Client.DoTLAwardGet(res);
    }
    #endregion

    public void HandleEquipSoul(CNetRecvMsg msg)
    {
        net_protocol.PlayerAttr attr = msg.DeSerializeProtocol<net_protocol.PlayerAttr>();
        // Only another player's cached attributes are updated here; DoEquipSoul runs for every
        // role, the local one included.
        if (attr.role_id == Client.ClientRole.role_id)
        {
        }
        else
        {
            net_protocol.PlayerAttr player = Client.GetPlayer(attr.role_id);
            if (player != null)
            {
                // Both the equipped soul and the displayed soul are copied only when that player
                // is cached.
                player.equipSoul = attr.equipSoul;
                player.displaySoul = attr.displaySoul;
            }
        }
        Client.DoEquipSoul(attr);
    }

    public void HandleSoulDisplay(CNetRecvMsg msg)
    {
        PBLong display = msg.DeSerializeProtocol<PBLong>();
        // The displayed soul id is stored before the notification, so its listeners read the new
        // id.
        Client.GhostMar.ShowSoulId = display.long_value;
        Client.DoSoulDisplay(display.long_value);
    }
}

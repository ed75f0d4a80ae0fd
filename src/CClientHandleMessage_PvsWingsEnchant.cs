/*
 * Turns server protocol messages into client state changes for many game features: ticket and
 * award notices, gem and rune resonance, the mystery box, weapons, cross-server battle rooms,
 * convoys, rings, wings, roulette, forging and skills. Most handlers decode the payload with
 * msg.DeSerializeProtocol<T>, write any lasting values into Client or one of its managers, and
 * then raise a Client.DoXxx notification so the interface can react. Several handlers write state
 * before notifying, so listeners read the new values. A few handlers read nothing from the
 * message, one reads the raw buffer as a struct, and one overload works out skill points from a
 * level change instead of a message.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using net_protocol;

/// <summary>
/// 执行服务器发来的协议详细内容
/// </summary>
public partial class CClientHandleMessage : ILogicHandleMessage
{
    #region 客户端

    public void HandleTLReSet(CNetRecvMsg msg)
    {
        //星魂石显示
        S2CTLRefresh response = msg.DeSerializeProtocol<S2CTLRefresh>();
        // Passes the two decoded counters straight through and stores nothing here.
        Client.DoTLReSet(response.rest,response.limted);
    }
    /// <summary>
    /// The payload is not read; the call alone is the signal.
    /// </summary>
    public void HandleTLSell(CNetRecvMsg msg) { Client.DoTLSell(); }
    #endregion

    #region 宝石共鸣
    /// <summary>
    /// 处理宝石共鸣信息
    /// </summary>
    /// <param name="msg"></param>
    public void HandleGemResonance(CNetRecvMsg msg)
    {
        // The server sends the full resonance list, not a change to it.
        S2CGemResonance response = msg.DeSerializeProtocol<S2CGemResonance>();

        // If the player's resonance list has not been created yet, the message is dropped and no
        // notification fires.
        if (Client.CurPlayerBattleAttr.gem_resonance == null)
            return;
        // Clearing and then adding replaces the contents in server order. Merging instead would
        // leave entries the server no longer reports.
        Client.CurPlayerBattleAttr.gem_resonance.Clear();
        foreach (PBGemResonance gemResonance in response.gem_resonance)
        {
            Client.CurPlayerBattleAttr.gem_resonance.Add(gemResonance);
        }
        // Fires only after the local list matches the response, so listeners read the updated
        // entries.
        Client.DoGemResonance(response);
    }
    /// <summary>
    /// 处理共鸣等级损失
    /// </summary>
    /// <param name="msg"></param>
    public void HandleGemResonanceCost(CNetRecvMsg msg)
    {
        S2CGemResonanceCost response = msg.DeSerializeProtocol<S2CGemResonanceCost>();
        // The level-loss payload is handed whole to the gem stone manager, which does all the
        // handling.
        Client.GemStoneMgr.DoGemResonanceCost(response);
    }
    #endregion

    #region 职业
    /// <summary>
    /// 更换职业
    /// </summary>
    /// <param name="msg"></param>
    public void HandleUpdateOccupation(CNetRecvMsg msg)
    {

        PlayerAttr pa = msg.DeSerializeProtocol<PlayerAttr>();
        // The message carries a whole PlayerAttr record rather than just the new occupation.
        Client.DoUpdateOccupation(pa);

    }
    #endregion

    #region 星魂领取

    public void HandeTarotAward(CNetRecvMsg msg)
    {
        S2CTLAwardSend response = msg.DeSerializeProtocol<S2CTLAwardSend>();
        // Nothing is shown for a null response, a null award list or an empty award list.
        if (response != null && response.award != null && response.award.Count > 0)
        {
            string str = "";
            string awardText = "";
            // One CItem is re-initialised for each award instead of creating one per entry. Only
            // its colored name is used.
            CItem item = new CItem();
            for (int i = 0; i < response.award.Count; i++)
            {
                // Only param1 is used, cast to int, as the item id for naming. param2 becomes the
                // count in the text.
                item.Init((int)response.award[i].param1, 0, 0, string.Empty, null);
                //--- 生成字符串
                awardText = string.Format(i == 0 ? CDataMgr.GetText(EClientText.E_CT_7035)+" {0:s}{1:s}" : "{0:s}" + "{1:s}", item.GetColorName(),
                                      string.Format("[{0:s}]{1:s}{2:s}", "6fff21", " x" + response.award[i].param2.ToString()
                                      + string.Format("{0}", i == response.award.Count - 1 ? " ":","), "[-]")
                                     );
                str += awardText;
            }
            // All awards appear in one combined notice instead of one notice per award.
            Client.DoTishiCentre(0, str, 1);
        }
    }
    #endregion

    #region 潘多拉之盒
    //打开神秘魔盒
    public void HandleMagicBoxOpen(CNetRecvMsg msg)
    {
        // Open, drag and compose all send the same box snapshot. Each one reloads the manager
        // first and then fires its own notification.
        PBPandoraBoxSmelt response = msg.DeSerializeProtocol<PBPandoraBoxSmelt>();
        Client.MagicBoxManager.InitData(response);
        Client.DoMagicBoxOpen();
    }
    //拖动物品
    public void HandleMagicBoxDrag(CNetRecvMsg msg)
    {
        PBPandoraBoxSmelt response = msg.DeSerializeProtocol<PBPandoraBoxSmelt>();
        Client.MagicBoxManager.InitData(response);
        Client.DoMagicItemDrag();

    }
    //魔盒合成
    public void HandleMagicBoxCompose(CNetRecvMsg msg)
    {
        PBPandoraBoxSmelt response = msg.DeSerializeProtocol<PBPandoraBoxSmelt>();
        Client.MagicBoxManager.InitData(response);
        Client.DoMagicBoxCompose();
    }
    //增加钻石
    public void HandleMagicBoxAdd(CNetRecvMsg msg)
    {
        S2CPandoraBoxAddDiamond response = msg.DeSerializeProtocol<S2CPandoraBoxAddDiamond>();
        // Only a times value higher than the stored one is accepted. With AddTimes 2, a message
        // with times 2 is ignored, so late or repeated messages cannot roll the state back. A
        // message with times 3 stores the diamond count and notifies.
        if (response.times > Client.MagicBoxManager.AddTimes)
        {
            Client.MagicBoxManager.AddDiomind = response.diamond;
            Client.MagicBoxManager.AddTimes = response.times;
            Client.DoMagicBoxAdd();
        }
    }
    #endregion

    #region 神兵
    public void HandleGodWeaponEmbed(CNetRecvMsg msg)
    {
        S2CGodWeapon data = msg.DeSerializeProtocol<S2CGodWeapon>();
        // Embedding adds the weapon to the manager before the weapon interface refreshes.
        Client.GodWeaponMgr.AddGodWeapon(data);
        Client.DoRefreshWeaponUI();
    }
    public void HandleGodWeaponOffload(CNetRecvMsg msg)
    {
        S2CGodWeapon data = msg.DeSerializeProtocol<S2CGodWeapon>();
        // Offloading mirrors embedding: the weapon is removed first, then the interface refreshes.
        Client.GodWeaponMgr.RemoveGodWeapon(data);
        Client.DoRefreshWeaponUI();
    }
    public void HandleGodWeaponEnterScene(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // The scene is switched before listeners are told, and both get the same id.
        Client.CurrentScene.EnterGodPowerScene(data.int_value);
        Client.DoGodWeaponEnterScene(data.int_value);
    }
    public void HandleGodWeaponHang(CNetRecvMsg msg)
    {
        S2CGodWeaponHang data = msg.DeSerializeProtocol<S2CGodWeaponHang>();
        Client.DoGodWeaponHang(data);
    }
    public void HandleGodWeaponOpen(CNetRecvMsg msg)
    {
        S2CGodWeapon data = msg.DeSerializeProtocol<S2CGodWeapon>();
        // Opening records the weapon but, unlike embed and offload, fires no interface refresh.
        Client.GodWeaponMgr.AddGodWeapon(data);
    }

    #endregion

    #region 早期活动
    public void HandleEarlyActivityDisplay(CNetRecvMsg msg)
    {
        PBString data = msg.DeSerializeProtocol<PBString>();
        // The string payload is passed through unchanged.
        Client.DoEarlyActivityDisplay(data.str_value);
    }
    public void HandleGetEarlyActivityInfo(CNetRecvMsg msg)
    {
        S2CEarlyActivityDataList data = msg.DeSerializeProtocol<S2CEarlyActivityDataList>();
        Client.DoGetEarlyActivityList(data.data);
    }
    public void HandleEarlyActivityDraw(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        Client.DoEarlyActivityDraw(data.int_value);
    }
    public void HandleEarlyActivityBtnDisplay(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // Any positive value shows market button 5. Zero or a negative value hides it.
        if (data.int_value > 0)
            Client.DoOpenMarketBtn(5);
        else
            Client.DoHideMarketBtn(5);
    }
    #endregion

    #region pvs
    public void HandleEnterPvStrideNoBattle(CNetRecvMsg msg)
    {
        WorldS2CLockUIData data = msg.DeSerializeProtocol<WorldS2CLockUIData>();
        // The PvS entry, state and rank messages below pass their decoded payload to the matching
        // notification and keep nothing here.
        Client.DoEnterPvStrideNoBattle(data);
    }
    public void HandleEnterPvStrideIntegral(CNetRecvMsg msg)
    {
        WorldS2CScoreUIData data = msg.DeSerializeProtocol<WorldS2CScoreUIData>();
        Client.DoEnterPvStrideIntegral(data);
    }
    public void HandleEnterPvStrideRankBattle(CNetRecvMsg msg)
    {
        WorldS2CRankingUIData data = msg.DeSerializeProtocol<WorldS2CRankingUIData>();
        Client.DoEnterPvStrideRankBattle(data);
    }
    public void HandleQuitPvStride(CNetRecvMsg msg)
    {
        // Quit messages carry no payload that is read.
        Client.DoQuitPvStride();
    }
    public void HandlePvStrideStateChange(CNetRecvMsg msg)
    {
        WorldS2CChangeUIData data = msg.DeSerializeProtocol<WorldS2CChangeUIData>();
        Client.DoPvStrideStateChange(data);
    }
    public void HandleEnterPvsIntergralRoom(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // Only the room number inside the PBInt is passed on.
        Client.DoEnterPvsIntergralRoom(data.int_value);
    }
    public void HandleEnterPvsRankRoom(CNetRecvMsg msg)
    {
        WorldS2CRankingReady data = msg.DeSerializeProtocol<WorldS2CRankingReady>();
        Client.DoEnterPvsRankRoom(data);
    }
    public void HandleQuitPvsIntegralRoom(CNetRecvMsg msg)
    {
        Client.DoQuitPvsIntergralRoom();
    }
    public void HandleQuitPvsRankRoom(CNetRecvMsg msg)
    {
        Client.DoQuitPvsRankRoom();
    }
    public void HandlePvsRankOrderChange(CNetRecvMsg msg)
    {
        WorldS2CRankingUIData data = msg.DeSerializeProtocol<WorldS2CRankingUIData>();
        Client.DoPvsRankOrderChange(data);
    }
    public void HandleRefreshPvsNoBattleUI(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        Client.DoRefreshNoBattleUI(data.int_value);
    }
    #endregion

    #region 遗魂光环继承
    /// <summary>
    /// 遗魂光环继承
    /// </summary>
    /// <param name="msg"></param>
    public void HandleGhostHeritage(CNetRecvMsg msg)
    {
        // Moves a ghost aura from a source item to a destination item. The server sends both
        // sides' new soul ids.
        S2CSoulInherit data = msg.DeSerializeProtocol<S2CSoulInherit>();

        //更新光环数据
        CItem item = null;
        // FindItem reports through its out parameter. An item that is not in the local collection
        // stays null and is skipped.
        Client.ItemCollector.FindItem(data.src_item_id, out item);
        if (item != null)
        {
            // Each item is updated and announced on its own, so a missing source does not stop the
            // destination from updating.
            item.UpdateGhostData(data.src_soul_id);
            Client.DoItemDataChange(item);
        }
        CItem item1 = null;
        Client.ItemCollector.FindItem(data.dest_item_id, out item1);
        if (item1 != null)
        {
            item1.UpdateGhostData(data.dest_soul_id);
            Client.DoItemDataChange(item1);
        }

        // The success notification fires whether or not either item was found locally.
        Client.DoGhostHeritageSuccess(data.src_item_id, data.dest_item_id, data.src_soul_id, data.dest_soul_id);
    }
    #endregion

    #region 圣痕系统

    /// <summary>
    /// 刷新圣痕共鸣等级
    /// </summary>
    /// <param name="msg"></param>
    public void HandleRuneResponanceLevel(CNetRecvMsg msg)
    {
        S2CRuneResonanceLevel response = msg.DeSerializeProtocol<S2CRuneResonanceLevel>();
        // If the resonance container does not exist, the whole message is ignored.
        if (Client.RuneMgr.ResonanceLevel != null)
        {
            //将list的数据刷新
            for (int i = 0; i < Client.RuneMgr.ResonanceLevel.rune_resonance.Count; i++)
            {
                for (int j = 0; j < response.rune_resonance.Count; j++)
                {
                    if (Client.RuneMgr.ResonanceLevel.rune_resonance[i].item_id == response.rune_resonance[j].item_id)
                    {
                        Client.RuneMgr.ResonanceLevel.rune_resonance[i] = response.rune_resonance[j];
                        Client.DoResonanceLevel();
                        return;
                    }
                }
            }

            // Reached only when no item_id matched. In that case every response entry is appended.
            for (int i = 0; i < response.rune_resonance.Count; i++)
                Client.RuneMgr.ResonanceLevel.rune_resonance.Add(response.rune_resonance[i]);
            Client.DoResonanceLevel();
        }
       
    }
    #endregion

    public void HandleAuthurDataLoad(CNetRecvMsg msg)
    {
        S2CAuthurMapRecoveryNotify response = msg.DeSerializeProtocol<S2CAuthurMapRecoveryNotify>();
        
        // Only the value 1 selects the senior boat. Any other value, including 0, writes the
        // junior boat.
        if (response.isBigBoat == 1)
        {
            // A new BoatStat replaces the previous one, so nothing from the earlier state carries
            // over.
            Client.StoreHouseMgr.seniorBoat = new BoatStat(response.life, response.buff, response.position);
        }
        else
        {
            Client.StoreHouseMgr.juniorBoat = new BoatStat(response.life, response.buff, response.position);
        }
    }
    public void HandleWorldWarEnterPvP(CNetRecvMsg msg)
    {
        WORLDS2CEnterPvpRoom response = msg.DeSerializeProtocol<WORLDS2CEnterPvpRoom>();
        // Entering a world-war PvP room is handed entirely to the PvS manager.
        Client.PvStrideMgr.EnterPvsBattle(response);
    }
    public void HandleMedalChange(CNetRecvMsg msg)
    {
        PBLong response = msg.DeSerializeProtocol<PBLong>();
        // The long is narrowed to int, so only values within int range keep their meaning.
        Client.ClientRole.medal = (int)response.long_value;
        Client.DoMedalChanged();
    }
    public void HandlePlayerEnterPvsRoom(CNetRecvMsg msg)
    {
        WorldS2CRankingReady data = msg.DeSerializeProtocol<WorldS2CRankingReady>();
        Client.DoPlayerEnterPvsRoom(data);
    }
    public void HandlePlayerLeaveRoom(CNetRecvMsg msg)
    {
        // Leaving a room carries no payload that is read.
        Client.DoPlayerLeavePvsRoom();
    }
    public void HandlePvsScoreRankData(CNetRecvMsg msg)
    {
        WorldS2CRank data = msg.DeSerializeProtocol<WorldS2CRank>();
        Client.DoRefreshPvsScoreRankData(data);
    }
    #region 国战跨服系统
    public void HandleCheckGangSupportAward(CNetRecvMsg msg)
    {
        S2CGangBattleSupportResult data = msg.DeSerializeProtocol<S2CGangBattleSupportResult>();
        Client.DoCheckGangSupportAward(data);
    }
    public void HandleCreshEnterGameHall(CNetRecvMsg msg)
    {
        // The payload is ignored. The message only starts an async load of the GameHall level in
        // hall state.
        Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
    }
    #endregion
    #region 商路系统
    /// <summary>
    /// 进入动画
    /// </summary>
    /// <param name="msg"></param>
    public void HandleConvoyEnter(CNetRecvMsg msg)
    {
        S2CConvoyPlayers data = msg.DeSerializeProtocol<S2CConvoyPlayers>();
        // The player's own convoy is refreshed before the list of other convoy players.
        Client.DoRefreshMySelfConvoy(data.player);
        Client.DoRefreshConvoyPlayer(data.convoy_players);
        
    }
    public void HandleConvoyRefresh(CNetRecvMsg msg)
    {
        S2CConvoyPlayers data = msg.DeSerializeProtocol<S2CConvoyPlayers>();
        // Movement control is set to false before the player list is redrawn.
        Client.DoControlMovePeople(false);
        Client.DoRefreshConvoyPlayer(data.convoy_players);
    }
    public void HandleConvoyBegin(CNetRecvMsg msg)
    {
        PBConvoyPlayer data = msg.DeSerializeProtocol<PBConvoyPlayer>();
        // The decoded player is passed to replace the first entry shown.
        Client.DoReplaceFirstPeople(data);
    }
    /// <summary>
    /// 立即完工，啥都不返回
    /// </summary>
    /// <param name="msg"></param>
    public void HandleConvoyDirectComplete(CNetRecvMsg msg)
    {
        // The server sends nothing with this message. It only triggers the completion
        // notification.
        Client.DoConvoyDirectComplete();
    }
    public void HandleConvoyDrawAward(CNetRecvMsg msg)
    {
        S2CConvoyDrawAward data = msg.DeSerializeProtocol<S2CConvoyDrawAward>();
        // Text E_CT_3210 is filled with six values in this order: base money, base exp, wrested
        // money, wrested exp, final money, final exp. Its placeholders must follow that order.
        string str = string.Format(CDataMgr.GetText(EClientText.E_CT_3210), data.money, data.exp,
            data.wrest_money,data.wrest_exp,data.final_money,data.final_exp);
        Client.DoObtainConvoyAwardSuccess(str);
    }
    /// <summary>
    /// 商路劫船
    /// </summary>
    /// <param name="msg"></param>
    public void HandleConvoyWrest(CNetRecvMsg msg)
    {
        S2CConvoyWrest response = msg.DeSerializeProtocol<S2CConvoyWrest>();

        // The player list is replaced with a list holding only the opponent, so the PvP scene sees
        // exactly one rival.
        Client.PlayerList = new List<PlayerAttr>();
        Client.PlayerList.Add(response.player_attr);

        // Scene id and type are set before the load is requested.
        Client.CurrentScene.ID = Client.Instance.GetPVPAsyncScene();
        Client.CurrentScene.Type = ESceneType.E_PVPAsync;

        Client.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVPAsync);

        // Earlier async PvP awards are cleared, and the convoy target and battle flag are recorded
        // for the coming fight.
        Client.Pvp.AsyncAwards = null;
        Client.CSMgr.ConvoyObject = response.convoy_obj;
        Client.CSMgr.EnterBattle = true;

        Client.DoConvoyWrest();
    }
    public void HandleConvoyWrestEnd(CNetRecvMsg msg)
    {
        S2CConvoyWrestEnd data = msg.DeSerializeProtocol<S2CConvoyWrestEnd>();
        // The end-of-robbery result goes to the PvP handler rather than to a general notification.
        Client.Pvp.DoConovyWrestEnded(data);
    }
    public void HandleConvoyLog(CNetRecvMsg msg)
    {
        S2CConvoyLog data = msg.DeSerializeProtocol<S2CConvoyLog>();
        Client.DoConvoyLogs(data.log_list);
    }
    #endregion
    #region 星魂(符文)
    public void HandleEnterMagicRingPanel(CNetRecvMsg msg)
    {
        S2CRingInfo data = msg.DeSerializeProtocol<S2CRingInfo>();
        Client.DoEnterMagicRingPanel(data);
    }
    public void HandleMagicRingUp(CNetRecvMsg msg)
    {
        S2CRingUpdate data = msg.DeSerializeProtocol<S2CRingUpdate>();
        // A ring is matched on both slot and id. There is no break, so every matching entry is
        // replaced. The notification fires even when nothing matched.
        for (int i = 0; i < Client.MagicRingMgr.ring_list.Count; i++)
        {
            if(Client.MagicRingMgr.ring_list[i].slot == data.ring.slot && 
                Client.MagicRingMgr.ring_list[i].id == data.ring.id)
            {
                Client.MagicRingMgr.ring_list[i] = data.ring;// 这里没有添加ringList中不存在的那种情况，把忽略掉了
            }
        }
        Client.DoMagicRingUp(data);
    }
    public void HandleMagicRingOpen(CNetRecvMsg msg)
    {
        PBRing data = msg.DeSerializeProtocol<PBRing>();

        // Uses the same slot-and-id match as the upgrade handler, with the single decoded ring as
        // the replacement.
        for (int i = 0; i < Client.MagicRingMgr.ring_list.Count; i++)
        {
            if (Client.MagicRingMgr.ring_list[i].slot == data.slot &&
                Client.MagicRingMgr.ring_list[i].id == data.id)
            {
                Client.MagicRingMgr.ring_list[i] = data;// 这里没有添加ringList中不存在的那种情况，把忽略掉了
            }
        }
        Client.DoMagicRingOpen();
    }
    public void HandleBreakDiamond(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // Shows text 47564 with the decoded value in its placeholder, then passes the whole PBInt
        // on.
        Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(47564), data.int_value), 1);
        Client.DoBreakDiamond(data);
    }
    #endregion
    public void HandleWorldWarPviEnd(CNetRecvMsg msg)
    {
        S2CWorldWarPviEnd data = msg.DeSerializeProtocol<S2CWorldWarPviEnd>();
        // The result goes to the PvP handler.
        Client.Pvp.DoWorldWarPviEnd(data);
    }
    #region popGmUi
    public void HandlePopGmUI(CNetRecvMsg msg)
    {
        S2CSendMail data = msg.DeSerializeProtocol<S2CSendMail>();

        // Only this type passes the mail body on. Every other type opens the generic GM button
        // without it.
        if (data.type == 36/*邮件*/)
        {
            Client.DoPopGmMailBtn(data.body);
        }
        else
        {
            Client.DoPopGmBtn();
        }
    }
    #endregion
    #region 称号
    public void HandleTitleChange(CNetRecvMsg msg)
    {
        net_protocol.PBLong data = msg.DeSerializeProtocol<PBLong>();
        // The player's own title is stored on Client, then announced with the player's own role
        // id.
        Client.PlayerTitle = data.long_value;
        Client.DoPlayerTitleChange(Client.ClientRole.role_id, data.long_value);
    }
    public void HandleCityTitleChange(CNetRecvMsg msg)
    {
        net_protocol.PlayerAttr data = msg.DeSerializeProtocol<PlayerAttr>();
        // A title change for another player in the city is only announced. No state is stored.
        Client.DoPlayerTitleChange(data.role_id, data.title);
    }
    #endregion
    #region 魔神
    public void HandleGodPowerCraft(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // Nothing happens until the angel manager exists. Its current mode then decides whether
        // the value feeds the fusion bag or the merge selection.
        if (Client.AngelMgr != null)
        {
            if (Client.AngelMgr.AngelType == AngelType.FusionEnum)
            {
                Client.DoFusionBagKindPower(data.int_value);

            }
            else
            {
                Client.DoSelectAngelForMerge(data.int_value);
            }
        }
    }
    public void HandleGodPowerBreak(CNetRecvMsg msg)
    {
        // The payload is not read. Text 47683 is shown before the break notification.
        Client.DoTishiCentreSimple(47683, 1);
        Client.DoBreakPower();
    }
    #endregion
    #region 勇者之翼
    public void HandleEnterWingScene(CNetRecvMsg msg)
    {
        S2CWingData data = msg.DeSerializeProtocol<S2CWingData>();
        // The wing manager takes the whole payload to set up the scene.
        Client.WingMgr.EnterWingScene(data);
    }
    public void HandleWingBattleBegin(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // Old wing data is cleared, the return-from-battle flag is set, and the page to return to
        // is taken from the battle's boss level. All of this happens before the scene switch, so
        // the manager is ready when the battle ends.
        Client.WingMgr.ClearData();
        Client.WingMgr.bOutFromBattle = true;
        Client.WingMgr.TurntoPage = WDB_WingBattle.GetBossLevel(data.int_value);
        Client.CurrentScene.EnterWingScene(data.int_value);
    }
    public void HandleUpgradeWingVirtue(CNetRecvMsg msg)
    {
        S2CUpgradeVirtue data = msg.DeSerializeProtocol<S2CUpgradeVirtue>();
        // Virtue upgrades pass the full payload. The bless handler below uses the int overload of
        // the same method.
        Client.WingMgr.RefreshVirtueData(data);
    }
    public void HandleUseWingBless(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        Client.WingMgr.RefreshVirtueData(data.int_value);
    }
    public void HandleSelectWingLight(CNetRecvMsg msg)
    {
        S2CCollectGodLight data = msg.DeSerializeProtocol<S2CCollectGodLight>();
        // Collected light data is handed to the wing manager.
        Client.WingMgr.RefreshMapLightData(data);
    }
    public void HandleCreateBullet(CNetRecvMsg msg)
    { 
        if (GetSceneControl()==null)//注意此函数需要在副本之后监听
            return;

        // Unlike the other handlers, this one reads the raw message buffer as a fixed struct
        // rather than decoding a protocol object.
        UsBulletCreateNotify data = (UsBulletCreateNotify)UsStructTo.BytesToStuct(
            msg.m_DataMsg.GetBuffer(), typeof(UsBulletCreateNotify));

        // A bullet is created only when the creator session id is positive and the message's
        // RoleSessionId differs from the player's own role id.
        if (data.CreaterSessionId > 0 && data.RoleSessionId != Client.ClientRole.role_id)
        {
            // The creator model may not be loaded in this scene. In that case the message is
            // dropped.
            ModelGameObject go = GetSceneControl().GetModelGo(data.CreaterSessionId);
            if (go != null)
            {
                go.CAttack.CreateBulletMsg(data.BulletSessionId, data.BulletId, data.BulletCreateId,
                    data.XPos, data.YPos, data.SelfHeight, data.Direction,data.Angle);
            }
        }
    }
    #endregion
    #region 女神活动
    /// <summary>
    /// 获取真正的女神描述信息
    /// </summary>
    /// <param name="msg"></param>
    public void HandleGoddessPrice(CNetRecvMsg msg)
    {
        S2CLakessPrice data = msg.DeSerializeProtocol<S2CLakessPrice>();
        // Four decoded fields are passed on unchanged and nothing is stored.
        Client.DoGetGoddessPrice(data.duration, data.lakessId, data.price,data.prayed);
    }
    /// <summary>
    /// 获取女神祝福对应的奖励信息
    /// </summary>
    /// <param name="msg"></param>
    public void HandleGoddessAward(CNetRecvMsg msg)
    {
        S2CLakessAwards data = msg.DeSerializeProtocol<S2CLakessAwards>();
        // The manager is filled before the success notification, so listeners read the new award
        // list.
        Client.GoddessMgr.InitAwardData(data.awards);
        Client.DoGoddessGetAwardSuccess();
    }
    /// <summary>
    /// 成功领取女神奖励
    /// </summary>
    /// <param name="msg"></param>
    public void HandleObtainGoddessAward(CNetRecvMsg msg)
    {
        S2CLakessAwardIncome data = msg.DeSerializeProtocol<S2CLakessAwardIncome>();
        // Only the goddess id and the day are passed on.
        Client.DoObtainGoddessAwardSuccess(data.lakessId,data.day);
    }
    /// <summary>
    /// 祈祷女神成功
    /// </summary>
    /// <param name="msg"></param>
    public void HandleGoddessPray(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // The prayed flag is set before the notification.
        Client.GoddessMgr.isPrayed = true;
        Client.DoGoddessPraySuccess(data.int_value);
    }
    #endregion
    #region 翅膀点亮
    public void HandleRefreshWingLight(CNetRecvMsg msg)
    {
        S2CRefreshHeaven data = msg.DeSerializeProtocol<S2CRefreshHeaven>();
        // The refreshed light list is handed to the wing manager.
        Client.WingMgr.RefreshMapLightList(data);
    }
    #region 翅膀不隐藏
    public void HandleHideWing(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // Skipped if there is no wing manager or no current wing.
        if(Client.WingMgr != null && Client.WingMgr.CurWing != null)
        {
            // Any positive value shows the wing. The raw value is also kept in DisPlayWing. The
            // hide call is static and takes no arguments.
            Client.WingMgr.CurWing.bShow = data.int_value>0;
            Client.WingMgr.CurWing.DisPlayWing = data.int_value;
            WingManager.DoHideWing();
        }
    }
    #endregion
    #region 神族羽翼
    public void HandleUpdateWingGodFeather(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // The feather count is written straight to the current wing and no notification fires.
        Client.WingMgr.CurWing.GodFeatherNum = data.int_value;
    }
    public void HandleCityWingChanged(CNetRecvMsg msg)
    {
        PlayerAttr data = msg.DeSerializeProtocol<PlayerAttr>();
        // A wing change by a player in the city is forwarded as a whole PlayerAttr.
        Client.DoCityChangeWing(data);
    }
    #endregion
    #endregion
    #region 石像
    public void HandleCityStatue(CNetRecvMsg msg)
    {
        S2CStatueList data = msg.DeSerializeProtocol<S2CStatueList>();
        // The statue list reference is replaced wholesale before the update notification.
        Client.CityStatus = data.statue_list;
        Client.DoCityStatueUpdate();
    }
    #endregion
    #region 领取玩家通关副本奖励
    void HandleWingScenePassed(CNetRecvMsg msg)
    {
        S2CScenePassed data = msg.DeSerializeProtocol<S2CScenePassed>();
        // Four award fields are copied onto the current scene without any notification. Later code
        // reads them from there.
        Client.CurrentScene.Award = data.sceneAwards;
        Client.CurrentScene.IsAwarded = data.isAwarded;
        Client.CurrentScene.Extra = data.extra;
        Client.CurrentScene.MercenaryExpMultiple = data.mercenary_exp_multiple;
    }
    #endregion
    #region 礼包内容
    void HandleGiftInfoContent(CNetRecvMsg msg)
    {
        PBString data = msg.DeSerializeProtocol<PBString>();
        // The gift content string is passed through unchanged.
        Client.DoGiftInfoReceive(data.str_value);
    }
    #endregion

    #region 开场战斗

    void HandlePlayFight(CNetRecvMsg msg)
    {
        // Returns early when no scene control exists. Otherwise the opening fight starts playing.
        if (GetSceneControl() == null)
            return;
        GetSceneControl().PlayScene();
    }

    #endregion

    #region 创建角色成功
    void HandleCreateUser(CNetRecvMsg msg)
    {
        // Only the created user's name is used, and it goes to the reporting call below.
        S2CCreateUser data = msg.DeSerializeProtocol<S2CCreateUser>();

        //统计相关
        Singleton<AdvertCall>.Instance.Call("CallInmobiReport", data.user_name);
    }
    #endregion

    #region 国战几分几秒后开启
    void HandleGetGangCityTimeCount(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // Passes on the countdown value from the payload.
        Client.DoGetGangCityTimeCountDown(data.int_value);
    }
    #endregion
    #region 大转盘
    /// <summary>
    /// 大转盘系统
    /// </summary>
    /// <param name="msg"></param>
    void HandleRouletteShow(CNetRecvMsg msg)
    {
        S2CRouletteShow data = msg.DeSerializeProtocol<S2CRouletteShow>();
        // The score is stored before the wheel is shown, so the view can read it.
        Client.RouletteMgr.MyScore = data.score;
        Client.DoShowRouletteItem(data.pos, data.freeTime,data.cost,data.maxPayTime,data.itemList);
    }
    /// <summary>
    /// 购买成功之后的消息
    /// </summary>
    /// <param name="msg"></param>
    void HandleRouletteBuy(CNetRecvMsg msg)
    {
        S2CRouletteBuy data = msg.DeSerializeProtocol<S2CRouletteBuy>();
        // Start and end positions, direction and awards drive the spin animation.
        Client.DoBeginRoulette(data.posStart, data.posEnd, data.direct,data.awardList);
    }
    void HandleRouletteScore(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // The stored score is updated before the score notification.
        Client.RouletteMgr.MyScore = data.int_value;
        Client.DoUpdateRouletteScore();
    }
    void HandleGetRouletteLog(CNetRecvMsg msg)
    {
        S2CRouletteawardLog data = msg.DeSerializeProtocol<S2CRouletteawardLog>();
        Client.DoGetRouletteLog(data.award);
    } 
    void HandleRouletteAwardShow(CNetRecvMsg msg)
    {
        S2CRouletteLevels data = msg.DeSerializeProtocol<S2CRouletteLevels>();
        // The award levels are stored without a notification.
        Client.RouletteMgr.awardList = data.awards;
    }
    void HandleRouletteAwardGet(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // The interface is notified before the manager marks the award status.
        Client.DoGetRouletteAward(data.int_value);
        Client.RouletteMgr.UpdateAwardStatus(data.int_value);
    }
    #endregion

    #region 锻造系统
    /// <summary>
    /// 锻造结果信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleEnchantRefine(CNetRecvMsg msg)
    {
        S2CEnchantRefine data = msg.DeSerializeProtocol<S2CEnchantRefine>();
        // Single refines and batch refines share this same handling.
        Client.DoHardening(data.process,data.isSuc,data.awards);
    }
    /// <summary>
    /// 锻造晶石打磨
    /// </summary>
    /// <param name="msg"></param>
    private void HandleEnchantPower(CNetRecvMsg msg)
    {
        S2CEnchantAttr data = msg.DeSerializeProtocol<S2CEnchantAttr>();
        // Process, power and type are passed in that order.
        Client.DoEnchantPower(data.process, data.enchantPower,data.type);
    }
    /// <summary>
    /// 锻造晶石打磨
    /// </summary>
    /// <param name="msg"></param>
    private void HandleEnchantStoneBreakDown(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // The new power is kept on the Client singleton before the notification.
        Singleton<Client>.Instance.enchantPower = data.int_value;
        Client.DoEnchantCrystalBreakDown(data.int_value);
    }
    /// <summary>
    /// 锻造结果信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleEnchantRefineBatch(CNetRecvMsg msg)
    {
        S2CEnchantRefine data = msg.DeSerializeProtocol<S2CEnchantRefine>();
        Client.DoHardening(data.process, data.isSuc, data.awards);
    }
    /// <summary>
    /// 锻造晶石打磨
    /// </summary>
    /// <param name="msg"></param>
    private void HandleEnchantPowerInfusion(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // Uses process 0 and type 1 together with the decoded power.
        Client.DoEnchantPower(0, data.int_value,1);
    }
    /// <summary>
    /// 主动去点击锻造
    /// </summary>
    /// <param name="msg"></param>
    private void HandleEnchantProgressActive(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // Here the decoded value is passed as the type argument, and process and power are both 0.
        Client.DoEnchantPower(0, 0, data.int_value);
    }
    /// <summary>
    /// 增加包裹格子数
    /// </summary>
    /// <param name="msg"></param>
    private void HandleIncreaseStoneBag(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // The size is stored on the role first, and the inventory is resized from that stored
        // value. Then both the bag-size listeners and the general inventory listeners are
        // notified.
        Client.ClientRole.stone_bag_size = data.int_value;
        Client.Inventory.SetStoneBagMagSize(Client.ClientRole.stone_bag_size);

        Client.DoCrystalBagSizeChanged();
        Client.DoInventoryChange();
    }
    /// <summary>
    /// 进入游戏后检查是否游戏卡住
    /// </summary>
    /// <param name="msg"></param>
    private void HandleCheatCheck(CNetRecvMsg msg)
    {
        S2CCheatCheck data = msg.DeSerializeProtocol<S2CCheatCheck>();
        // Server time and interval are handed to the client's check logic.
        Client.Instance.DoCheatCheck(data.server_time, data.interval);
    }
    /// <summary>
    /// 在规定时间内收到此协议说明客户端无异常，倒计时继续计时
    /// 如果在规定时间内不收此协议，说明客户端卡死，直接踢下线
    /// </summary>
    /// <param name="msg"></param>
    private void HandleCheatCatch(CNetRecvMsg msg)
    {
        // Receiving this message is the signal itself. The payload is not read.
        Client.Instance.DoCheatCatch();
    }
    /// <summary>
    /// 处理批量锻造
    /// </summary>
    /// <param name="msg"></param>
    private void HandleEnchantRefineBatchEnd(CNetRecvMsg msg)
    {
        // Batch end carries no payload that is read.
        Client.Instance.DoEnchantRefineBatchEnd();
    }
    #endregion

    #region 装备精通
    /// <summary>
    /// 装备精通列表（首次获取）
    /// </summary>
    /// <param name="msg"></param>
    private void HandleEquipMasterShow(CNetRecvMsg msg)
    {
        S2CEquipMasterList data = msg.DeSerializeProtocol<S2CEquipMasterList>();
        // The full list comes with the overall resonance level.
        Client.DoEquipMasterShow(data.resonanceLevel,data.items);
    }
    /// <summary>
    /// 装备精通升级
    /// </summary>
    /// <param name="msg"></param>
    private void HandleEquipMasterLevelUp(CNetRecvMsg msg)
    {
        S2CEquipMasterItem data = msg.DeSerializeProtocol<S2CEquipMasterItem>();
        // Only the slot position and new level are sent for a single upgrade.
        Client.DoEquipMasterLevelUp(data.pos, data.level);
    }
    /// <summary>
    /// 装备精通总的共鸣等级
    /// </summary>
    /// <param name="msg"></param>
    private void HandleEquipMasterResonanceLevel(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // Passes on the overall resonance level alone.
        Client.DoEquipMasterResonanceLevel(data.int_value);
    }
    #endregion

    #region 技能系统
    private void HandleSkillPointsCount(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // The server's count overwrites the local skill point total.
        Client.RoleSkills.SkillCount = data.int_value;
        Client.DoRefreshSkillPoint();
    }
    /// <summary>
    /// This overload is not a message handler. It works out skill points locally from a level
    /// change and grants one point for each odd level in the range from oldLevel (exclusive) to
    /// newLevel (inclusive). Examples: 3 to 4 gives 0 points, 3 to 6 gives 1, 4 to 5 gives 1, and 4
    /// to 7 gives 2.
    /// </summary>
    private void HandleSkillPointsCount(int oldLevel, int newLevel)
    {
        int lvChanged = newLevel - oldLevel;
        int addSkillCount = 0;
        //奇数等级升级时可能获得一个技能点
        if (oldLevel % 2 == 1)
        {
            if (lvChanged > 1)
            {
                addSkillCount = lvChanged / 2;
            }
        }
        else
        {
            // With an even starting level, the point count is (change + 1) / 2. A change of 0
            // gives 0.
            addSkillCount = (lvChanged + 1) / 2;
        }
        Client.RoleSkills.SkillCount += addSkillCount;
        Client.DoRefreshSkillPoint();
    }
    private void HandleSkillPointsReset(CNetRecvMsg msg)
    {
        // Resets locally and then notifies. The payload is not read.
        Client.RoleSkills.SkillReset();
        Client.DoResetSkillPoint();
    }
    private void HandleSkillPointsRoleLevelup(CNetRecvMsg msg)
    {
        net_protocol.Skill data = msg.DeSerializeProtocol<net_protocol.Skill>();
        // A skill id that is unknown locally is ignored.
        RoleSkillData skillData = Client.RoleSkills.GetSkillDataById(data.skill_id);
        if (skillData != null)
        {
            skillData.skill_level = data.level;
            skillData.skillPos = data.pos;
            Client.DoSkillUpdate();
            // A skill at level 1 with no parent is recorded as a newly opened skill.
            if ((int)skillData.skill_level == 1 && skillData.Parent == null)//技能树中第一个技能
            {
                Client.Instance.OpenNewSkill = skillData;
            }
        }
    }
    private void HandleSkillDelete(CNetRecvMsg msg)
    {
        PBInt data = msg.DeSerializeProtocol<PBInt>();
        // Only clears the local data for the skill. No notification fires.
        RoleSkillData skillData = Client.RoleSkills.GetSkillDataById(data.int_value);
        if (skillData != null)
        {
            skillData.Clear();
        }
    }
    #endregion
}

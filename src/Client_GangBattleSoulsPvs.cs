/*
 * Relays named notifications to the handlers attached to the Client singleton. Each static Do
 * method checks the matching delegate field and, when at least one handler is attached, invokes it
 * synchronously with the same arguments; otherwise the notification is dropped without error. The
 * market-button methods also keep m_OpenMarketBtn in step with the buttons shown, and one of them
 * sends a gift-content request. The PvStride methods first write the incoming data, the current
 * phase, the rank-battle order and the in-room flag into PvStrideMgr's static fields, and the room
 * methods then call PvStrideManager.DoRoomStateChange, so handlers raised afterwards read
 * already-updated state. Because invocation is synchronous, an exception thrown by a handler
 * reaches the caller and skips any later handlers on the same delegate.
 */
using net_protocol;
using System.Collections.Generic;
using UnityEngine;

public partial class Client : Singleton<Client>
{
    /// <summary>
    /// Most relays below follow this shape: read the delegate through the singleton, invoke it only
    /// if something is attached, and otherwise return quietly. A notification that arrives before
    /// any handler has subscribed is lost rather than queued.
    /// </summary>
    public static void DoCloseFriendMenu()
    {
        if(Instance.CloseFriendMenu != null)
        {
            Instance.CloseFriendMenu();
        }
    }

    public static void DoLoginInOtherPlace()
    {
        if(Instance.LoginInOtherPlace != null)
        {
            Instance.LoginInOtherPlace();
        }
    }

    public static void DoVesionChange()
    {
        if (Instance.VersionChange != null)
        {
            instance.VersionChange();
        }
    }


    /// <summary>
    /// Unlike its neighbours this is an instance method. It must be called on a Client object,
    /// raises RoomPingNotify on that object, and passes the role id and time through unchanged.
    /// </summary>
    public void DoRoomPingNotify(long roleid, int time)
    {
        if(RoomPingNotify != null)
        {
            RoomPingNotify(roleid, time);
        }
    }

    public static void DoBindSuccess()
    {
        if (Instance.BindSuccess != null)
        {
            instance.BindSuccess();
        }
    }

    public static void DoSetHp(int count)
    {
        if (instance.SetHp != null)
        {
            instance.SetHp(count);
        }
    }

    /// <summary>
    /// All seven values are ints passed positionally to MoveBoat in the same order, so the compiler
    /// cannot catch two swapped arguments. Any change to the order must be made here and in every
    /// handler together.
    /// </summary>
    public static void DoMoveBoat(int pos, int boultNum, int awardValue,int hp,int buff,int buffAward,int endBtach)
    {
        if (Instance.MoveBoat != null)
        {
            Instance.MoveBoat(pos, boultNum, awardValue, hp, buff, buffAward, endBtach);
        }
    }

    /// <summary>
    /// The awards list reaches the handler as the same object, not a copy, so a handler that
    /// changes it changes it for any handler invoked after it.
    /// </summary>
    public static void DoHardening(int process, int issuc, List<PBAward> awards)
    {
        if (Instance.Hardening != null)
        {
            Instance.Hardening(process, issuc, awards);
            // Runs only after the handler returns, and only when one is attached, so the log line
            // marks a delivered notification. It records countTime, not the process, result or
            // awards.
            print("Client.Instance.Hardening " + Instance.countTime);
        }
    }
    public static void DoEnchantPower(int process, int enchantPower, int type)
    {
        if (Instance.EnchantPower != null)
        {
            Instance.EnchantPower(process, enchantPower, type);
        }
    }

    /// <summary>
    /// Reuses the EnchantPower delegate instead of a separate one, fixing process at 0 and type at
    /// 1. For example, DoEnchantCrystalBreakDown(50) reaches handlers as EnchantPower(0, 50, 1), so
    /// handlers can tell it apart from DoEnchantPower only through those two fixed values.
    /// </summary>
    public static void DoEnchantCrystalBreakDown(int enchantPower)
    {
        if (Instance.EnchantPower != null)
        {
            Instance.EnchantPower(0, enchantPower, 1);
        }
    }
    /// <summary>
    /// The four values go straight to EnterStoreHouse and nothing is stored here, so a handler
    /// attached later never sees an earlier call.
    /// </summary>
    public static void DoEnterStoreHouse(bool buff, int life, int room, int recovery)
    {
        if (Instance.EnterStoreHouse != null)
        {
            Instance.EnterStoreHouse(buff, life, room, recovery);
        }
    }

    public static void DoChangePwdSuccess()
    {
        if (Instance.ChangePwdSuccess != null)
        {
            Instance.ChangePwdSuccess();
        }
    }

    public static void DoConnectServerOk()
    {
        if (instance.ConnectServerOk != null)
        {
            instance.ConnectServerOk();
        }
    }
    /// <summary>
    /// SerialCodeGain, CompensationGain and ChargeAwardGain share the same id, item code and count
    /// signature but are separate delegates, so a handler attached to one is not called for the
    /// others.
    /// </summary>
    public static void DoSerialCodeGain(long activiyuId, string itemCode, int itemNum)
    {
        if (instance.SerialCodeGain != null)
        {
            instance.SerialCodeGain(activiyuId, itemCode, itemNum);
        }
    }

    public static void DoCompensationGain(long activiyuId, string itemCode, int itemNum)
    {
        if (instance.CompensationGain != null)
        {
            instance.CompensationGain(activiyuId, itemCode, itemNum);
        }
    }
    /// <summary>
    /// The result list is forwarded as is. An empty list still raises CompensationQuery, so
    /// handlers must cope with zero entries.
    /// </summary>
    public static void DoCompensationQuery(List<S2CActivityItemQueryResult> results)
    {
        if (instance.CompensationQuery != null)
        {
            instance.CompensationQuery(results);
        }
    }
    public static void DoChargeAwardGain(long activiyuId, string itemCode, int itemNum)
    {
        if (instance.ChargeAwardGain != null)
        {
            instance.ChargeAwardGain(activiyuId, itemCode, itemNum);
        }
    }
    public static void DoServerAwardGain(int id)
    {
        if (instance.ServerAwardGain != null)
        {
            instance.ServerAwardGain(id);
        }
    }

    public static void DoChargeAwardQuery(List<S2CActivityItemQueryResult> results)
    {
        if (instance.ChargeAwardQuery != null)
        {
            instance.ChargeAwardQuery(results);
        }
    }

    /// <summary>
    /// Unlike DoChargeAwardQuery, this one carries PBChargeAward items rather than
    /// S2CActivityItemQueryResult, and it raises ServerAwardQuery.
    /// </summary>
    public static void DoServerAwardQuery(List<PBChargeAward> results)
    {
        if (instance.ServerAwardQuery != null)
        {
            instance.ServerAwardQuery(results);
        }
    }

    public static void DoGetRandomName(string Name)
    {
        if (instance.GetRandomName != null)
        {
            instance.GetRandomName(Name);
        }
    }

    public static void DoGetSlotMachineState(S2CSlotMachineStatus state)
    {
        if (instance.GetSlotMachineState != null)
        {
            instance.GetSlotMachineState(state);
        }
    }

    public static void DoBankBalance(int number)
    {
        if (instance.BankBalance != null)
        {
            instance.BankBalance(number);
        }
    }

    public static void DoBankDraw()
    {
        if (instance.BankDraw != null)
        {
            instance.BankDraw();
        }
    }

    /// <summary>
    /// Raises NetDisconnect, whose name does not match this method's, so subscribers must attach to
    /// NetDisconnect. The method itself changes no connection state.
    /// </summary>
    public static void DoDisConnect()
    {
        if (Instance.NetDisconnect != null)
        {
            Instance.NetDisconnect();
        }
    }

    public static void DoTotalCharge()
    {
        if (instance.TotalCharge != null)
        {
            instance.TotalCharge();
        }
    }

    //点结算
    public static void DoTigerStopRoll()
    {
        if (instance.TigerStopRoll != null)
        {
            instance.TigerStopRoll();
        }
    }
    //通关日志
    public static void DoGetAuthurMapLog(List<S2CAuthurMapAward> awards)
    {
        if (instance.GetAuthurMapLog != null)
        {
            instance.GetAuthurMapLog(awards);
        }
    }

    //通关总日志
    public static void DoGetAuthurMapSumLog(List<S2CAuthurMapAward> awards)
    {
        if (instance.GetAuthurMapSumLog != null)
        {
            instance.GetAuthurMapSumLog(awards);
        }
    }

    public static void DoGangBattleEnter()
    {
        if (instance.GangBattleEnter != null)
        {
            instance.GangBattleEnter();
        }
    }

    /// <summary>
    /// Callers must match the lowercase g in this method's name exactly. It raises
    /// GangBattleEnterNotify, a delegate separate from the one DoGangBattleEnter raises.
    /// </summary>
    public static void DogangBattleEnterNotify()
    {
        if (instance.GangBattleEnterNotify != null)
        {
            instance.GangBattleEnterNotify();
        }
    }

    public static void DoGangBattleQuitNotify(long sessid)
    {
        if (instance.GangBattleQuitNotify != null)
        {
            instance.GangBattleQuitNotify(sessid);
        }
    }

    public static void DoGangBattleState(net_protocol.PlayerAttr player)
    {
        if (instance.GangBattleState != null)
        {
            instance.GangBattleState(player);
        }
    }

    public static void DoGangBattlePvpEnd()
    {
        if (instance.GangBattlePvpEnd != null)
        {
            instance.GangBattlePvpEnd();
        }
    }

    public static void DoGangBattlePlayerList(S2CGangBattlePlayerList list)
    {
        if (instance.GangBattlePlayerList != null)
        {
            instance.GangBattlePlayerList(list);
        }
    }

    /// <summary>
    /// The role id stays wrapped in its PBLong message, so handlers receive the wrapper, not a
    /// plain long.
    /// </summary>
    public static void DoGangBattleKillOffPlayer(PBLong roleid)
    {
        if (instance.GangBattleKillOffPlayer != null)
        {
            instance.GangBattleKillOffPlayer(roleid);
        }
    }

    public static void DoGangBattleFight()
    {
        if(instance.GangBattleFight != null)
        {
            instance.GangBattleFight();
        }
    }

    public static void DoGangBattleFightCountDown()
    {
        if (instance.GangBattleFightCountDown != null)
        {
            instance.GangBattleFightCountDown();
        }
    }

    public static void DoGangBattleAward()
    {
        if (instance.GangBattleAward != null)
        {
            instance.GangBattleAward();
        }
    }

    public static void DoVipSingleStart(int awardType, long awardCount, bool isContinue)
    {
        if (instance.VipSingleStart != null)
        {
            instance.VipSingleStart(awardType, awardCount, isContinue);
        }
    }

    public static void DoTigerLog(List<S2CSlotAward> awards)
    {
        if (instance.TigerLog != null)
        {
            instance.TigerLog(awards);
        }
    }

    public static void DoAutoRideStart()
    {
        if (instance.AutoRideStart != null)
        {
            instance.AutoRideStart();
        }
    }

    public static void DoAutoRideEnd(List<S2CAuthurMapAward> awards)
    {
        if (instance.AutoRideEnd != null)
        {
            instance.AutoRideEnd(awards);
        }
    }

    public static void DoAutoBtnOpen(bool isOpen)
    {
        if (instance.AutoBtnOpen != null)
        {
            instance.AutoBtnOpen(isOpen);
        }
    }

    public static void DoOpenShop(int type)
    {
        if (instance.OpenShop != null)
        {
            instance.OpenShop(type);
        }
    }
    //充值返回订单号
    public static void DoChargeOrder(string order)
    {
        if (instance.ChargeOrder != null)
        {
            instance.ChargeOrder(order);
        }
    }

    /// <summary>
    /// GangTerritoryEnter receives the whole S2CGangBattleTerritoryList, while
    /// DoGangTerritoryChange below delivers a single S2CGangBattleTerritory. No copy of either is
    /// kept here.
    /// </summary>
    public static void DoGangTerritoryEnter(S2CGangBattleTerritoryList data)
    {
        if (instance.GangTerritoryEnter != null)
        {
            instance.GangTerritoryEnter(data);
        }
    }

    public static void DoGangTerritoryChange(S2CGangBattleTerritory data)
    {
        if (instance.GangTerritoryChange != null)
        {
            instance.GangTerritoryChange(data);
        }
    }
    public static void DoGangTerritoryGetAward()
    {
        if(instance.GangTerritoryGetAward != null)
        {
            instance.GangTerritoryGetAward();
        }
    }
    public static void DoGangBattleBid(PBGangBattleTerritoryBid data)
    {
        if(instance.GangBattleBid != null)
        {
            instance.GangBattleBid(data);
        }
    }
    public static void DoGangBattleSupport(PBGangBattleTerritorySupport data)
    {
        if(instance.GangBattleSupport != null)
        {
            instance.GangBattleSupport(data);
        }
    }
    public static void DoGetGangSupportAward()
    {
        if(instance.GetGangSupportAward != null)
        {
            instance.GetGangSupportAward();
        }
    }
    public static void DoEquipGhost(long itemId, bool isEquipOn)
    {
        if (instance.EquipGhost != null)
        {
            instance.EquipGhost(itemId, isEquipOn);
        }
    }
    /// <summary>
    /// itemIds is forwarded as the same list object, and an empty list still raises SelectedGhost.
    /// </summary>
    public static void DoSelectedGhost(List<long> itemIds)
    {
        if(instance.SelectedGhost != null)
        {
            instance.SelectedGhost(itemIds);
        }
    }
    public static void DoSelectFinish()
    {
        if (instance.SelectFinish != null)
        {
            instance.SelectFinish();
        }
    }
    public static void DoGhostMerge()
    {
        if(instance.GhostMerge != null)
        {
            instance.GhostMerge();
        }
    }
    public static void DoGhostFastTameStop()
    {
        if(instance.GhostFastTameStop != null)
        {
            instance.GhostFastTameStop();
        }
    }
    public static void DoSoulGetContract()
    {
        if(instance.SoulGetContract != null)
        {
            instance.SoulGetContract();
        }
    }
    public static void DoSoulRefreshContract()
    {
        if(instance.SoulRefreshContract != null)
        {
            instance.SoulRefreshContract();
        }
    }
    public static void DoSoulRefresh()
    {
        if(instance.SoulRefresh != null)
        {
            instance.SoulRefresh();
        }
    }
    /// <summary>
    /// pos is forwarded without a range check, so validating it is left to the SoulSelect handlers.
    /// DoSoulDelete below passes its position the same way.
    /// </summary>
    public static void DoSoulSelect(int pos)
    {
        if(instance.SoulSelect != null)
        {
            instance.SoulSelect(pos);
        }
    }
    public static void DoSoulDelete(int pos)
    {
        if(instance.SoulDelete != null)
        {
            instance.SoulDelete(pos);
        }
    }
    public static void DoSoulChallenge(int soul, int sceneId)
    {
        if(instance.SoulChallenge != null)
        {
            instance.SoulChallenge(soul, sceneId);
        }
    }
    public static void DoSoulDirectGet(int monster)
    {
        if(instance.SoulDirectGet != null)
        {
            instance.SoulDirectGet(monster);
        }
    }
    public static void DoSoulChallengeWin(int win, int monsterid)
    {
        if(instance.SoulChallengeWin != null)
        {
            instance.SoulChallengeWin(win, monsterid);
        }
    }
    public static void DoGhostAccretaAward(S2CSoulPossess data)
    {
        if(instance.GhostAccretaAward != null)
        {
            instance.GhostAccretaAward(data);
        }
    }
    public static void DoGhostOperateSuccess()
    {
        if(instance.GhostOperateSuccess != null)
        {
            instance.GhostOperateSuccess();
        }
    }
    //打开限时商店
    public static void DoLimitMarketOpen(int type)
    {
        if(instance.LimitMarketOpen != null)
        {
            instance.LimitMarketOpen(type);
        }
    }
    public static void DoSetLimitmarketData(S2COffshopShow data)
    {
        if(instance.SetLimitmarketData != null)
        {
            instance.SetLimitmarketData(data);
        }
    }
    public static void DoLimitMarketBuy(int index)
    {
        if(instance.LimitMarketBuy != null)
        {
            instance.LimitMarketBuy(index);
        }
    }
    /// <summary>
    /// Records the value in m_OpenMarketBtn before anything else, so a handler raised at the end
    /// already finds it there. The record is made even when no OpenMarketBtn handler is attached.
    /// </summary>
    public static void DoOpenMarketBtn(int data)
    {
        instance.m_OpenMarketBtn.Add(data);
        // Only value 1 also sends a gift-content request through CClientSendMessage, and that
        // request goes out before OpenMarketBtn handlers run. Any other value is only recorded and
        // relayed.
        if (data == 1)
        {
            CClientSendMessage.SendGetGiftContentRequest();
        }
        if(instance.OpenMarketBtn != null)
        {
            instance.OpenMarketBtn(data);
        }
    }
    /// <summary>
    /// Mirror of DoOpenMarketBtn: the value is removed from m_OpenMarketBtn before HideMarketBtn is
    /// raised, and no request is sent whatever the value.
    /// </summary>
    public static void DoHideMarketBtn(int data)
    {
        instance.m_OpenMarketBtn.Remove(data);
        if (instance.HideMarketBtn != null)
        {
            instance.HideMarketBtn(data);
        }
    }
    public static void DoOpenLotteryMarket(S2CAwardshopShow data)
    {
        if(instance.OpenLotteryMarket != null)
        {
            instance.OpenLotteryMarket(data);
        }
    }
    public static void DoBuyLotteryMarket(S2CAwardshopAward data)
    {
        if(instance.BuyLotteryMarket != null)
        {
            instance.BuyLotteryMarket(data);
        }
    }
    /// <summary>
    /// The timestamp is only forwarded. Nothing here stores it, so code that needs it later must
    /// keep it in a handler.
    /// </summary>
    public static void DoGetServerTimeStamp(int time)
    {
        if(instance.GetServerTimeStamp != null)
        {
            instance.GetServerTimeStamp(time);
        }
    }
    public static void DoTLShow(S2CTLCardList data)
    {
        if (instance.TLShow != null)
        {
            instance.TLShow(data);
        }
    }
    public static void DoTLOpen(S2CTLCard data)
    {
        if(instance.TLOpen != null)
        {
            instance.TLOpen(data);
        }
    }
    public static void DoTLAwardShow(S2CTLAwardList data)
    {
        if(instance.TLAwardShow != null)
        {
            instance.TLAwardShow(data);
        }
    }
    /// <summary>
    /// Carries an S2CTLCardList, the same type DoTLShow sends, but raises TLAwardGet. Handlers are
    /// therefore selected by which method was called, not by the payload type.
    /// </summary>
    public static void DoTLAwardGet(S2CTLCardList data)
    {
        if(instance.TLAwardGet != null)
        {
            instance.TLAwardGet(data);
        }
    }
    /// <summary>
    /// Raises FinishedChallenge. The method name is spelled differently, so search for both forms
    /// when tracing callers.
    /// </summary>
    public static void DoFinishedChalleneg(int taskID)
    {
        if(instance.FinishedChallenge != null)
        {
            instance.FinishedChallenge(taskID);
        }
    }
    public static void DoEquipSoul(PlayerAttr player)
    {
        if(instance.EquipSoul != null)
        {
            instance.EquipSoul(player);
        }
    }
    public static void DoSoulDisplay(long showSoulId)
    {
        if(instance.SoulDisplay != null)
        {
            instance.SoulDisplay(showSoulId);
        }
    }
    public static void DoTLReSet(int less, int totle)
    {
        if(instance.TLReSet != null)
        {
            instance.TLReSet(less, totle);
        }
    }
    public static void DoTLSell()
    {
        if(instance.TLSell != null)
        {
            instance.TLSell();
        }
    }
    public static void DoFestivalShow(S2CHolidayAwardList holidayInfo)
    {
        if(instance.FestivalShow != null)
        {
            instance.FestivalShow(holidayInfo);
        }
    }
    /// <summary>
    /// FestivalItem and FestivalReward take the same award-list type but are separate delegates, so
    /// subscribing to one does not deliver the other.
    /// </summary>
    public static void DoFestivalItem(List<PBAward> awards)
    {
        if(instance.FestivalItem != null)
        {
            instance.FestivalItem(awards);
        }
    }
    public static void DoFestivalReward(List<PBAward> awards)
    {
        if(instance.FestivalReward != null)
        {
            instance.FestivalReward(awards);
        }
    }
    public static void DoTameUpStar(int num, bool bShow)
    {
        if(instance.TameUpStar != null)
        {
            instance.TameUpStar(num, bShow);
        }
    }
    public static void DoGemResonance(S2CGemResonance grs)
    {
        if(instance.GemResonance != null)
        {
            instance.GemResonance(grs);
        }
    }
    public static void DoUpdateOccupation(PlayerAttr player)
    {
        if(instance.UpdateOccupation != null)
        {
            instance.UpdateOccupation(player);
        }
    }
    public static void DoMagicItemDrag()
    {
        if(instance.MagicItemDrag != null)
        {
            instance.MagicItemDrag();
        }
    }
    public static void DoMagicBoxOpen()
    {
        if(instance.MagicBoxOpen != null)
        {
            instance.MagicBoxOpen();
        }
    }
    public static void DoMagicBoxAdd()
    {
        if(instance.MagicBoxAdd != null)
        {
            instance.MagicBoxAdd();
        }
    }
    public static void DoMagicBoxCompose()
    {
        if(instance.MagicBoxCompose != null)
        {
            instance.MagicBoxCompose();
        }
    }
    public static void DoRefreshWeaponUI()
    {
        if(instance.RefreshWeaponUI != null)
        {
            instance.RefreshWeaponUI();
        }
    }
    public static void DoGodWeaponEnterScene(int sceneId)
    {
        if(instance.GodWeaponEnterScene != null)
        {
            instance.GodWeaponEnterScene(sceneId);
        }
    }
    public static void DoGodWeaponHang(S2CGodWeaponHang gwh)
    {
        if(instance.GodWeaponHang != null)
        {
            instance.GodWeaponHang(gwh);
        }
    }
    public static void DoCloseGodSoulDetail(int weaponID)
    {
        if(instance.CloseGodSoulDetail != null)
        {
            instance.CloseGodSoulDetail(weaponID);
        }
    }
    /// <summary>
    /// Raises EarlyActivityList; the delegate's name drops the Get in this method's name.
    /// </summary>
    public static void DoGetEarlyActivityList(List<S2CEarlyActivityData> list)
    {
        if(instance.EarlyActivityList != null)
        {
            instance.EarlyActivityList(list);
        }
    }
    public static void DoEarlyActivityDraw(int activityID)
    {
        if(instance.EarlyActivityDraw != null)
        {
            instance.EarlyActivityDraw(activityID);
        }
    }
    public static void DoEarlyActivityDisplay(string content)
    {
        if(instance.EarlyActivityDisplay != null)
        {
            instance.EarlyActivityDisplay(content);
        }
    }
    public static void DoOpenGiftInfo(GiftInfoTypes giftType, string content)
    {
        if(instance.OpenGiftInfo != null)
        {
            instance.OpenGiftInfo(giftType, content);
        }
    }
    //PvStride
    public static void DoEnterPvStrideNoBattle(WorldS2CLockUIData data)
    {
        // A null payload returns before any PvStrideMgr field is touched, so the previous phase
        // and data stay in place and no handler runs.
        if (data == null)
            return;
        // Data is stored first and the phase second, then OnEnterPvStrideUI is called. Both that
        // call and the EnterPvStrideNoBattle handlers therefore see the new data and phase.
        PvStrideMgr.Pvs_NoBattle_Data = data;
        PvStrideMgr.CurPvsState = PVS_State.Pvs_NoBattle;
        PvStrideMgr.OnEnterPvStrideUI();
        if (instance.EnterPvStrideNoBattle != null)
        {
            instance.EnterPvStrideNoBattle();
        }
    }
    /// <summary>
    /// Follows the same null guard and order of steps as DoEnterPvStrideNoBattle, storing score
    /// data and fixing the phase to Pvs_IntegralBattle.
    /// </summary>
    public static void DoEnterPvStrideIntegral(WorldS2CScoreUIData data)
    {
        if (data == null)
            return;
        PvStrideMgr.Pvs_IntegralBattleData = data;
        PvStrideMgr.CurPvsState = PVS_State.Pvs_IntegralBattle;
        PvStrideMgr.OnEnterPvStrideUI();
        if (instance.EnterPvStrideIntegral != null)
        {
            instance.EnterPvStrideIntegral();
        }
    }
    /// <summary>
    /// Unlike the two enter methods above, the phase here is chosen from data.state rather than
    /// fixed.
    /// </summary>
    public static void DoEnterPvStrideRankBattle(WorldS2CRankingUIData data)
    {
        if (data == null)
            return;
        PvStrideMgr.Pvs_RankBattleData = data;
        // state 2 selects Pvs_RankBattle and 3 selects Pvs_FinalBattle. Any other value leaves
        // CurPvsState as it was, while the data and order are still stored and the UI is still
        // entered.
        if (data.state == 2)
        {
            PvStrideMgr.CurPvsState = PVS_State.Pvs_RankBattle;
        }
        else if (data.state == 3)
        {
            PvStrideMgr.CurPvsState = PVS_State.Pvs_FinalBattle;
        }
        // curr_order is cast straight to PvS_BattOrder with no range check. The order is set
        // unconditionally here and, unlike in DoPvsRankOrderChange, bAtPvsRoom is never cleared.
        PvStrideMgr.CurPvsRankBattOrder = (PvS_BattOrder)data.curr_order;

        PvStrideMgr.OnEnterPvStrideUI();
        if (instance.EnterPvStrideRankBattle != null)
        {
            instance.EnterPvStrideRankBattle();
        }
    }


    public static void DoQuitPvStride()
    {
        if (instance.QuitPvStride != null)
        {
            instance.QuitPvStride();
        }
    }
    /// <summary>
    /// Unlike the rank enter method, data.state is cast directly to PVS_State instead of being
    /// mapped from 2 or 3, so the incoming value must follow the enum's numbering.
    /// </summary>
    public static void DoPvStrideStateChange(WorldS2CChangeUIData data)
    {
        if (data == null)
            return;
        // The phase is set before the switch and is kept even when the value matches no case. In
        // that case no data is stored, bAtPvsRoom is untouched, and PvStrideStateChange is still
        // raised.
        PvStrideMgr.CurPvsState = (PVS_State)data.state;
        switch (PvStrideMgr.CurPvsState)
        {
            // Moving into either non-rank phase always leaves the room, clearing bAtPvsRoom.
            case PVS_State.Pvs_NoBattle:
                PvStrideMgr.Pvs_NoBattle_Data = data.lock_data;
                PvStrideMgr.bAtPvsRoom = false;
                break;
            case PVS_State.Pvs_IntegralBattle:
                PvStrideMgr.Pvs_IntegralBattleData = data.score_data;
                PvStrideMgr.bAtPvsRoom = false;
                break;
            // In rank phases the room flag is cleared only when the order changes: an equal stored
            // order keeps bAtPvsRoom, and a different one clears it. The new order is stored
            // afterwards, so the comparison must come before that assignment.
            case PVS_State.Pvs_RankBattle:
                PvStrideMgr.Pvs_RankBattleData = data.ranking_data;
                if (PvStrideMgr.CurPvsRankBattOrder != (PvS_BattOrder)data.ranking_data.curr_order)
                {
                    PvStrideMgr.bAtPvsRoom = false;
                }
                PvStrideMgr.CurPvsRankBattOrder = (PvS_BattOrder)data.ranking_data.curr_order;
                break;
            // Handled the same way as Pvs_RankBattle: it reads ranking_data and compares orders in
            // the same way.
            case PVS_State.Pvs_FinalBattle:
                PvStrideMgr.Pvs_RankBattleData = data.ranking_data;
                if (PvStrideMgr.CurPvsRankBattOrder != (PvS_BattOrder)data.ranking_data.curr_order)
                {
                    PvStrideMgr.bAtPvsRoom = false;
                }
                PvStrideMgr.CurPvsRankBattOrder = (PvS_BattOrder)data.ranking_data.curr_order;
                break;
        }
        // Raised after the switch so handlers see the updated phase, data and room flag.
        if (instance.PvStrideStateChange != null)
        {
            instance.PvStrideStateChange();
        }
    }
    /// <summary>
    /// Takes a plain int, so there is no null guard. The flag and type are set before
    /// DoRoomStateChange, so that call sees the player inside the room with the chosen type.
    /// </summary>
    public static void DoEnterPvsIntergralRoom(int type)
    {
        PvStrideMgr.bAtPvsRoom = true;
        // type is cast to PvS_Type without a range check.
        PvStrideMgr.CurPvsType = (PvS_Type)type;
        PvStrideManager.DoRoomStateChange();


        if (instance.EnterPvsIntergralRoom != null)
        {
            instance.EnterPvsIntergralRoom();
        }
    }
    /// <summary>
    /// Clears the flag without resetting CurPvsType, so the last type is still readable after
    /// leaving.
    /// </summary>
    public static void DoQuitPvsIntergralRoom()
    {
        PvStrideMgr.bAtPvsRoom = false;
        PvStrideManager.DoRoomStateChange();
        if (instance.QuitPvsIntergralRoom != null)
        {
            instance.QuitPvsIntergralRoom();
        }
    }
    /// <summary>
    /// A null payload changes nothing. Otherwise the roster is stored and the flag set before
    /// DoRoomStateChange, so that call and the handlers see the player in the room with its player
    /// list.
    /// </summary>
    public static void DoEnterPvsRankRoom(WorldS2CRankingReady data)
    {
        if (data == null)
            return;
        PvStrideMgr.PvsRankRoomPlayers = data;
        PvStrideMgr.bAtPvsRoom = true;
        PvStrideManager.DoRoomStateChange();


        if (instance.EnterPvsRankRoom != null)
        {
            instance.EnterPvsRankRoom();
        }
    }
    /// <summary>
    /// Leaves PvsRankRoomPlayers in place; only the flag changes before DoRoomStateChange and the
    /// event.
    /// </summary>
    public static void DoQuitPvsRankRoom()
    {
        PvStrideMgr.bAtPvsRoom = false;
        PvStrideManager.DoRoomStateChange();
        if (instance.QuitPvsRankRoom != null)
        {
            instance.QuitPvsRankRoom();
        }
    }
    /// <summary>
    /// Maps the phase the same way as DoEnterPvStrideRankBattle, but this method leaves the room
    /// when the order changes and does not call OnEnterPvStrideUI.
    /// </summary>
    public static void DoPvsRankOrderChange(WorldS2CRankingUIData data)
    {
        if (data == null)
            return;
        PvStrideMgr.Pvs_RankBattleData = data;
        if (data.state == 2)
        {
            PvStrideMgr.CurPvsState = PVS_State.Pvs_RankBattle;
        }
        else if (data.state == 3)
        {
            PvStrideMgr.CurPvsState = PVS_State.Pvs_FinalBattle;
        }
        // For example, a stored order of 1 with an incoming curr_order of 2 clears bAtPvsRoom, and
        // 2 then becomes the stored order. A repeat call with 2 leaves the flag alone.
        if (PvStrideMgr.CurPvsRankBattOrder != (PvS_BattOrder)data.curr_order)
        {
            PvStrideMgr.bAtPvsRoom = false;
        }
        PvStrideMgr.CurPvsRankBattOrder = (PvS_BattOrder)data.curr_order;
        if (instance.PvsRankOrderChange != null)
        {
            instance.PvsRankOrderChange();
        }
    }

    /// <summary>
    /// Pure relay that touches no PvStrideMgr field.
    /// </summary>
    public static void DoRefreshNoBattleUI(int count)
    {
        if (instance.RefreshNoBattleUI != null)
        {
            instance.RefreshNoBattleUI(count);
        }
    }

    public static void DoHeritageGhost(long itemID)
    {
        if (instance.HeritageGhost != null)
        {
            instance.HeritageGhost(itemID);
        }
    }

    /// <summary>
    /// Source values come before destination values in both pairs, and all four pass through
    /// unchanged.
    /// </summary>
    public static void DoGhostHeritageSuccess(long srcID, long destID, int srcSoulID, int destSoulID)
    {
        if (instance.GhostHeritageSuccess != null)
        {
            instance.GhostHeritageSuccess(srcID, destID,srcSoulID,destSoulID);
        }
    }

    public static void DoPvSRankList()
    {
        if (instance.PvSRankList != null)
        {
            instance.PvSRankList();
        }
    }
    public static void DoPvSRankConfig()
    {
        if (instance.PvSRankConfig != null)
        {
            instance.PvSRankConfig();
        }
    }
    public static void DoResonanceLevel()
    {
        if (instance.ResonanceLevel != null)
        {
            instance.ResonanceLevel();
        }
    }

    /// <summary>
    /// Five ints are passed in a fixed order, and swapping any two still compiles. Keep the order
    /// in step with the ConsumeStepInfo handlers.
    /// </summary>
    public static void DoConsumeStepInfo(int step, int rankIndex, int hastime, int btnStatus, int lastPoint)
    {
        if (instance.ConsumeStepInfo != null)
        {
            instance.ConsumeStepInfo(step, rankIndex, hastime, btnStatus,lastPoint);
        }
    }
    public static void DoChangePointState(int status, float ratio, int diamond)
    {
        if (instance.ChangePointState != null)
        {
            instance.ChangePointState(status, ratio,diamond);
        }
    }
    public static void DoGetAwardSuccess(int step, int score)
    {
        if (instance.GetAwardSuccess != null)
        {
            instance.GetAwardSuccess(step, score);
        }
    }
    /// <summary>
    /// Replaces the roster in PvsRankRoomPlayers without touching bAtPvsRoom or calling
    /// DoRoomStateChange, unlike DoEnterPvsRankRoom. The list is updated while the player's own
    /// room state stays as it was.
    /// </summary>
    public static void DoPlayerEnterPvsRoom(WorldS2CRankingReady data)
    {
        if (data == null)
            return;

        PvStrideMgr.PvsRankRoomPlayers = data;

        if (instance.PlayerEnterPvsRoom != null)
        {
            instance.PlayerEnterPvsRoom();
        }
    }
    /// <summary>
    /// Only raises PlayerLeavePvsRoom. PvsRankRoomPlayers is not updated here, so the stored roster
    /// stays as last set until DoPlayerEnterPvsRoom or DoEnterPvsRankRoom replaces it.
    /// </summary>
    public static void DoPlayerLeavePvsRoom()
    {
        if (instance.PlayerLeavePvsRoom != null)
        {
            instance.PlayerLeavePvsRoom();
        }
    }
}

/*
 * Collects handlers for PVE castle waves, world boss end and death CD, forced disconnects, double
 * charge amount, month card, titles, equip groups, fashion, guild battle support, book merging,
 * ladder, and the balance and push tower modes. The castle handlers need SceneControl.mSelf. The
 * title handlers rebuild Client.TitleList and keep TitleShowId for the local role only. Both tower
 * begin-battle handlers clear the PVE session state, store players and scene settings, then
 * async-load "PVPScene" with a mode-specific client state. Tower end-battle copies the results
 * into PushTowerBattleControl.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_protocol;
using System.Diagnostics;

/// <summary>
/// logic处理消息
/// </summary>
public partial class CClientHandleMessage : ILogicHandleMessage
{
    #region 异域梦境关卡

    private void HandlePveCastleGroup(CNetRecvMsg msg)
    {
        // Castle wave messages are dropped when there is no active scene control.
        if (SceneControl.mSelf == null)
        {
            return;
        }
        PBInt pbInt = msg.DeSerializeProtocol<PBInt>();
        Client.PveCastle.GetBrushGroupMsg(pbInt.int_value);
    }

    private void HandleWorldBossEnded(CNetRecvMsg msg)
    {
        // The icon flag is cleared and the manager reset before the event, so listeners see the
        // closed state.
        Singleton<Client>.Instance.ActivityBossMgr.IsShowWorldBossIcon = false;                                  //关闭大图标显示 
        Singleton<Client>.Instance.ActivityBossMgr.Reset();
        Client.DoWorldBossFightEnded();                                                                           //回复关闭状态
    }

    void HandleActivityBossDeadCD(CNetRecvMsg msg)
    {
        PBInt pbLong = msg.DeSerializeProtocol<PBInt>();
        Client.DoWorldBossDeadCD(pbLong.int_value);
    }

    private void HandleForceDisconnect(CNetRecvMsg msg)
    {
        // The connection is closed right away and the payload is not read.
        Client.NetWork.DisConnect();
    }

    private void HandlePveCastleResoult(CNetRecvMsg msg)
    {
        if (SceneControl.mSelf == null)
        {
            return;
        }
        PBInt pbInt = msg.DeSerializeProtocol<PBInt>();
        Client.PveCastle.PveCastleResoult(pbInt.int_value);
    }

    private void HandlePveCastlePassMonster(CNetRecvMsg msg)
    {
        if (SceneControl.mSelf == null)
        {
            return;
        }
        PBInt pbInt = msg.DeSerializeProtocol<PBInt>();
        Client.PveCastle.SetPassMonsterCount(pbInt.int_value);
    }
    #endregion

    #region 充值双倍额度
    void HandleChargeDoubleAmount(CNetRecvMsg msg)
    {
        S2CChargeDoubleAmount s2CChargeDouble = msg.DeSerializeProtocol<S2CChargeDoubleAmount>();
        Client.DoChargeDoubleAmount(s2CChargeDouble);
    }
    #endregion

    #region 月卡相关

    void HandleMonthCardCharge(CNetRecvMsg msg)
    {
        Client.DoMonthCardCharge();
    }

    void HandleGetMondthCardData(CNetRecvMsg msg)
    {
        S2CMonthcardData s2CMondthCardData = msg.DeSerializeProtocol<S2CMonthcardData>();
        Client.DoGetMonthCardData(s2CMondthCardData.end_time,s2CMondthCardData.award_count);
    }

    void HandleMonthCardGainSuccess(CNetRecvMsg msg)
    {
        Client.DoGainMonthCardAwardSuccess();
        // Month card awards are released through the MonthCard channel after the success event,
        // then tip 41513 is shown.
        Client.DoReleaseAwardGainItem((int)AwardChannel.MonthCard);

        Client.DoTishiCentreSimple(41513, (int)EnumNetError.RequestSucc);
    }


    #endregion


    #region 头衔系统
    void HandleTitleData(CNetRecvMsg msg)
    {
        S2CTitleName s2CTitleData = msg.DeSerializeProtocol<S2CTitleName>();
        // The title list is rebuilt from scratch, so an empty item list leaves it empty.
        Singleton<Client>.Instance.TitleList.Clear();
        for (int i = 0; i < s2CTitleData.item.Count; i++)
        {
            Singleton<Client>.Instance.TitleList.Add(new CTitle(s2CTitleData.item[i]));
        }
        Client.DoGetTitleData();
    }
    void HandleTitleEquipOn(CNetRecvMsg msg)
    {
        PlayerAttr pbPlayer = msg.DeSerializeProtocol<PlayerAttr>();
        // Only the local role's ids are added to TitleShowId, and ids already in it are skipped.
        // The event fires for any role, even with an empty list.
        if (pbPlayer.equip_title_list.Count > 0)
        {
            if (Client.ClientRole != null)
            {
                if (pbPlayer.role_id == Client.ClientRole.role_id)
                {
                    foreach (int titleId in pbPlayer.equip_title_list)
                    {
                        if (!Singleton<Client>.Instance.TitleShowId.Contains(titleId))
                        {
                            Singleton<Client>.Instance.TitleShowId.Add(titleId);
                        }
                    }
                }
            }
        }
        // Other roles' equip messages only reach listeners through this event.
        Client.DoTitleEquipOn(pbPlayer.role_id, pbPlayer.equip_title_list);
    }
    void HandleTitleEquipOff(CNetRecvMsg msg)
    {
        PlayerAttr pbPlayer = msg.DeSerializeProtocol<PlayerAttr>();
        if (pbPlayer.equip_title_list.Count > 0)
        {
            if (Client.ClientRole != null)
            {
                if (pbPlayer.role_id == Client.ClientRole.role_id)
                {
                    // Each id in the message that is also in TitleShowId is removed. Ids not in it
                    // are left alone.
                    for (int i = 0; i < pbPlayer.equip_title_list.Count; i++)
                    {
                        for (int j = 0; j < Singleton<Client>.Instance.TitleShowId.Count; j++)
                        {
                            if (pbPlayer.equip_title_list[i] == Singleton<Client>.Instance.TitleShowId[j])
                            {
                                Singleton<Client>.Instance.TitleShowId.Remove(pbPlayer.equip_title_list[i]);
                            }
                        }
                    }
                }
            }
        }
        Client.DoTitleEquipOff(pbPlayer.role_id, pbPlayer.equip_title_list);
    }
    void HandleTitleAdd(CNetRecvMsg msg)
    {
        PBTitle pbPlayer = msg.DeSerializeProtocol<PBTitle>();
        Client.DoTitleAdd(pbPlayer);
    }
    void HandleTitleExpire(CNetRecvMsg msg)
    {
        PBTitle pbPlayer = msg.DeSerializeProtocol<PBTitle>();
        Client.DoTitleExpire(pbPlayer);
    }
    void HandleGetTitleValue(CNetRecvMsg msg)
    {
        S2CTitleCurrentValue s2CTitleCurrentValue = msg.DeSerializeProtocol<S2CTitleCurrentValue>();
        Client.DoGetTitleValue(s2CTitleCurrentValue.title_id, s2CTitleCurrentValue.value);
    }
    #endregion

    #region 玩家群变化消息

    void HandleEquipGroupIdUpdate(CNetRecvMsg msg)
    {
        S2CGroupUpdate s2CEquipUpdate = msg.DeSerializeProtocol<S2CGroupUpdate>();
        // The local role's record is updated directly. Any other role is looked up, and an unknown
        // role id raises no event.
        if (s2CEquipUpdate.role_id == Client.ClientRole.role_id)
        {
            Client.ClientRole.equipGroupId = s2CEquipUpdate.group_id;
            Client.DoEquipGroupIdUpdateEve(s2CEquipUpdate.role_id, s2CEquipUpdate.group_id);
        }
        else
        {
            PlayerAttr playerAttr = Client.GetPlayer(s2CEquipUpdate.role_id);
            if (playerAttr != null)
            {
                playerAttr.equipGroupId = s2CEquipUpdate.group_id;
                Client.DoEquipGroupIdUpdateEve(s2CEquipUpdate.role_id, s2CEquipUpdate.group_id);
            }
        }
    }
    #endregion

    #region 时装
    //切换幻化时装返回
    void HandleFashionUpdate(CNetRecvMsg msg)
    {
        S2CFashionUpdate s2CFashion = msg.DeSerializeProtocol<S2CFashionUpdate>();
        Client.DoFashionUpdateEve(s2CFashion.role_id, s2CFashion.fashion_id);
    }

    //切换幻化时装返回
    void HanleBattleFashionUpdate(CNetRecvMsg msg)
    {
        PBInt pBInt = msg.DeSerializeProtocol<PBInt>();
        Client.DoBattleFashionUpdate(pBInt.int_value);
    }
    //是否必须用绑钻购买
    void HandleIsMustBindToCharge(CNetRecvMsg msg)
    {
        PBBool pBool = msg.DeSerializeProtocol<PBBool>();
        // The flag is only stored and no event is raised.
        Client.IsMustBindToCharge = pBool.bool_value;
    }

    void HandleFashionUpdateNotify(CNetRecvMsg msg)
    {
        S2CFashionUpdateNotify s2CFashionUpdateNotify = msg.DeSerializeProtocol<S2CFashionUpdateNotify>();
        // The role's own list object is cleared and refilled in place, so anything holding a
        // reference to it sees the new contents.
        List<PBFashionInfo> listID = Client.ClientRole.fashionInfo_list;
        listID.Clear();
        for (int i = 0; i < s2CFashionUpdateNotify.fashionInfo_list.Count; i++)
        {
            listID.Add(s2CFashionUpdateNotify.fashionInfo_list[i]);
        }
        Client.ClientRole.fashion_id = s2CFashionUpdateNotify.fashion_id;
        // This records when fashion info arrived, in seconds since startup from Time.time.
        Singleton<Client>.Instance.TimeGetFashionInfo = UnityEngine.Time.time;
        Client.DoFashionUpdateEve(Client.ClientRole.role_id, s2CFashionUpdateNotify.fashion_id);
    }
    #endregion



    #region 主动改变 界面
    //接胜者图腾成功
    void HandleGangBattleHaveSupportAward(CNetRecvMsg msg)
    {
        Client.DoGangBattleHaveSupportAward();
    }
    //合并图鉴
    void HandleMergeBook(CNetRecvMsg msg)
    {
        PBInt pbInt = msg.DeSerializeProtocol<PBInt>();
        Client.DoMergeBook(pbInt.int_value);
    }
    #endregion

    #region 大逃杀
    void HandleLadderInfoChanged(CNetRecvMsg msg)
    {
        PBLadderInfo pbLadderInfo = msg.DeSerializeProtocol<PBLadderInfo>();
        Client.LadderManager.RefreshLadderInfo(pbLadderInfo);
    }
    #endregion

    #region 通天塔
    void HandleBalanceTowerBeginMatch(CNetRecvMsg msg)
    {
        Client.DoBalanceTowerBeginMatch();
    }
    void HandleBalanceTowerEndMatch(CNetRecvMsg msg)
    {
        UnityEngine.Debug.Log("Handle begin match");
        Client.DoBalanceTowerEndMatch();
    }
    void HandleBalanceTowerBeginBattle(CNetRecvMsg msg)
    {
        S2CPveRoomStart pbRoomStart = msg.DeSerializeProtocol<S2CPveRoomStart>();
        // The server flag is cleared and both PVE session ids are zeroed, the same way as the push
        // tower begin-battle handler.
        Client.CurrentScene.IsPveMoreServer = false;
        Singleton<Client>.Instance.PveLocalSessionID = 0;
        Singleton<Client>.Instance.PveSessionID = 0;
        Client.PlayerList = pbRoomStart.player_attrs;
        Client.CurrentScene.PushTowerLevelAreaIndex = pbRoomStart.tower_index;
        Client.CurrentScene.ID = pbRoomStart.scene_id;
        Client.CurrentScene.Type = ESceneType.E_PVE_MORE;
        // This mode differs from push tower only in PveMoreType and the client state passed to
        // AsyncLoadLevel.
        Client.CurrentScene.PveMoreType = EPveMoreType.E_PVE_BALANCE_TOWER;
        Singleton<Client>.Instance.AsyncLoadLevel("PVPScene", EClientState.E_CS_BalanceTower);
    }
    void HandleBalanceTowerEndBattle(CNetRecvMsg msg)
    {
        UnityEngine.Debug.Log("Handle end Battle");
        // The end result needs both the scene control and its tower battle control; otherwise the
        // message is dropped.
        if (SceneControl.mSelf == null || SceneControl.mSelf.PushTowerBattleControl == null)
        {
            return;
        }

        S2CHeroTowerBattleEnd s2CPushTowerBattleEnd = msg.DeSerializeProtocol<S2CHeroTowerBattleEnd>();
        Client.CurrentScene.Award = s2CPushTowerBattleEnd.award;
        SceneControl.mSelf.PushTowerBattleControl.DeadCount = s2CPushTowerBattleEnd.dead_count;
        SceneControl.mSelf.PushTowerBattleControl.KillCount = s2CPushTowerBattleEnd.kill_count;
        SceneControl.mSelf.PushTowerBattleControl.SummaryScore = s2CPushTowerBattleEnd.score;
        SceneControl.mSelf.PushTowerBattleControl.Result = s2CPushTowerBattleEnd.result;

        //PVE场景中获取结算信息
        SceneControl.mSelf.ResultState = s2CPushTowerBattleEnd.result;
    }
    #endregion


    #region 推塔
    void HandlePushTowerBeginMatch(CNetRecvMsg msg)
    {
        Client.DoPushTowerBeginMatch();
    }
    void HandlePushTowerEndMatch(CNetRecvMsg msg)
    {
        Client.DoPushTowerEndMatch();
    }
    void HandlePushTowerBeginBattle(CNetRecvMsg msg)
    {
        S2CPveRoomStart pbRoomStart = msg.DeSerializeProtocol<S2CPveRoomStart>();
        Client.CurrentScene.IsPveMoreServer = false;
        Singleton<Client>.Instance.PveLocalSessionID = 0;
        Singleton<Client>.Instance.PveSessionID = 0;
        Client.PlayerList = pbRoomStart.player_attrs;
        Client.CurrentScene.PushTowerLevelAreaIndex = pbRoomStart.tower_index;
        Client.CurrentScene.ID = pbRoomStart.scene_id;
        Client.CurrentScene.Type = ESceneType.E_PVE_MORE;
        Client.CurrentScene.PveMoreType = EPveMoreType.E_PVE_MORE_PUSH_TOWER;
        Singleton<Client>.Instance.AsyncLoadLevel("PVPScene", EClientState.E_CS_PushTower);

    }

    void HandlePushTowerDestroy(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)                                                              //通过init进入副本时，没有Control
            return;

        PBLong pbPushTowerDestroy = msg.DeSerializeProtocol<PBLong>();
        // Tower ids of zero or less are ignored.
        if (pbPushTowerDestroy.long_value <= 0)
            return;

        ModelGameObject modelGo = GetSceneControl().GetModelGo(pbPushTowerDestroy.long_value);
        // Only a living tower is killed, so a repeated destroy message has no effect.
        if (modelGo != null && !modelGo.IsDead)
        {
            // 同步炸弹塔死亡
            modelGo.CUnderAttack.DeathMsg(1);
        }
    }
    #endregion


}

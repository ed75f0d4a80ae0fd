/*
 * Handles server-to-client messages for push-tower battles, relive timers, convoys, group battles,
 * equipment washing, card draws, flowers, notices, job transfer, fairies and field bosses. Each
 * handler decodes its payload in one of two ways: `DeSerializeProtocol<T>`, or a fixed-layout
 * struct read from the raw buffer by `UsStructTo.BytesToStuct`. It then writes the result into a
 * `Client` manager (`ConvoyMgr`, `FieldBossMgr`, `GangGvGMgr`, `FairyMgr`, `FriendMgr`), into the
 * active `SceneControl.mSelf`, or both, and usually raises a matching `Client.Do*` event
 * afterwards. Many handlers return early when no scene control exists, so scene-bound updates are
 * dropped outside battle, while manager-only updates still apply. `HandleFieldBossEnter` seeds
 * `FieldBossMgr.PlayerDic` and the boss session id. `HandleGroupGameEnterNotify` and
 * `HandleGroupGameBattleQuit` then add and remove players from that roster and the gang rosters,
 * and `HandleFieldBossDie` relies on the stored session id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 处理客户端收到服务端下发的消息。
/// </summary>
public partial class CClientHandleMessage : ILogicHandleMessage
{
    /// <summary>
    /// 推塔战中推塔伤害
    /// </summary>
    /// <param name="msg"></param>
    private void HandlePushTowerDamage(CNetRecvMsg msg)
    {
        // The damage targets an object in the scene, so with no scene control the packet is
        // dropped before it is parsed.
        if (GetSceneControl() == null)
        {
            return;
        }

        // This payload is a fixed-layout struct copied out of the raw message buffer, not a
        // protocol message.
        UsPushTowerDamage pTD = (UsPushTowerDamage)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPushTowerDamage));
        // Only a positive tower session id is looked up; zero or negative ids leave everything
        // unchanged.
        if (pTD.TowerSessionId > 0)
        {
            ModelGameObject go = GetSceneControl().GetModelGo(pTD.TowerSessionId);
            // Dead or missing towers are skipped, so damage arriving after death has no effect.
            if (go != null && !(go.IsDead))
            {
                // Life is clamped to at least 1, so this damage path never brings a tower to zero;
                // for example, Life 30 with Damage 50 gives max(-20, 1) = 1.
                go.CUnderAttack.Life = Mathf.Max(go.CUnderAttack.Life - pTD.Damage, 1);
                // The life bar is refreshed only after Life has been assigned, so it shows the new
                // value.
                go.CUnderAttack.RefreshLifeUI();
            }
        }
    }

    /// <summary>
    /// 推塔战评价
    /// </summary>
    /// <param name="msg"></param>
    private void HandlePushTowerGrade(CNetRecvMsg msg)
    {
        // The grade is written into the push-tower controller, so both the scene and that
        // controller must exist.
        if (SceneControl.mSelf == null || SceneControl.mSelf.PushTowerBattleControl == null)
        {
            return;
        }
        net_protocol.S2CHeroTowerKillStat killInfo = msg.DeSerializeProtocol<net_protocol.S2CHeroTowerKillStat>();

        // The kill count and death count are passed in that order.
        SceneControl.mSelf.PushTowerBattleControl.RefreshGrade(killInfo.kill_count, killInfo.dead_count);
    }

    /// <summary>
    /// For each session id in the list, clears common protection on body and core towers; ids not
    /// found in the scene and actors of other types are skipped.
    /// </summary>
    private void HandlePushTowerCanAttack(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }

        net_protocol.PBLongList tower = msg.DeSerializeProtocol<net_protocol.PBLongList>();
        for (int i = 0; i < tower.long_value.Count; i++)
        {
            // The lookup goes through `SceneControl.mSelf`, the same scene object
            // `GetSceneControl` was checked against above.
            ModelGameObject go = SceneControl.mSelf.GetModelGo(tower.long_value[i]);
            if (go != null)
            {
                if (go.ActorType == (int)EActorType.E_Entity_Body_Tower || go.ActorType == (int)EActorType.E_Entity_Core_Tower)
                {
                    go.CUnderAttack.CommonProtecting = false;
                }
            }
        }
    }

    /// <summary>
    /// 推塔战结算最终信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandlePushTowerEndBattle(CNetRecvMsg msg)
    {
        // The summary is stored on the push-tower controller, so the handler does nothing without
        // it.
        if (SceneControl.mSelf == null || SceneControl.mSelf.PushTowerBattleControl == null)
        {
            return;
        }
        net_protocol.S2CHeroTowerBattleEnd pvp = msg.DeSerializeProtocol<net_protocol.S2CHeroTowerBattleEnd>();

        // The award list goes on the current scene record, not on the controller.
        Client.CurrentScene.Award = pvp.award;
        SceneControl.mSelf.PushTowerBattleControl.DeadCount = pvp.dead_count;
        SceneControl.mSelf.PushTowerBattleControl.KillCount = pvp.kill_count;
        SceneControl.mSelf.PushTowerBattleControl.SummaryScore = pvp.score;
        SceneControl.mSelf.PushTowerBattleControl.Result = pvp.result;

        // The same result value is also stored as the scene's result state, written after all
        // summary fields are filled.
        SceneControl.mSelf.ResultState = pvp.result;
    }

    private void HandlePushTowerKillHint(CNetRecvMsg msg)
    {
        if (SceneControl.mSelf == null || SceneControl.mSelf.PushTowerBattleControl == null)
        {
            return;
        }
        net_protocol.S2CHeroTowerKillMessage killInfo = msg.DeSerializeProtocol<net_protocol.S2CHeroTowerKillMessage>();

        // Shows a hint built from the killer id and the dead id in that order.
        SceneControl.mSelf.PushTowerBattleControl.ShowKillAndDestroyHint(killInfo.killer_id, killInfo.dead_id);
    }

    /// <summary>
    /// 处理推塔战端游复活时间提示
    /// </summary>
    /// <param name="msg"></param>
    private void HandleGroupGameReliveTimeHint(CNetRecvMsg msg)
    {
        // Without a scene there is no scene type to test, so the message is ignored.
        if (SceneControl.mSelf == null)
        {
            return;
        }
        // Only field scenes are handled, and the PVE mode picks the target. `landElimination` and
        // `BalanceTower` both show the wait time on the push-tower controller, `crossBoss` sends
        // it to the field-boss view, and any other combination is ignored without parsing.
        if (SceneControl.mSelf.SceneType == (int)EScene_Enum.E_Core_Field && Client.CurrentScene.PveMoreType == (int)Ghost_Pve_Type.landElimination)
        {
            if (SceneControl.mSelf.PushTowerBattleControl == null)
            {
                return;
            }
            // Deserialization happens only after the controller check, so an unusable message is
            // never decoded.
            net_protocol.S2CGroupGameReliveTime timeInfo = msg.DeSerializeProtocol<net_protocol.S2CGroupGameReliveTime>();
            SceneControl.mSelf.PushTowerBattleControl.ShowWaitReliveTime(timeInfo.relive_time);
        }
        else if (SceneControl.mSelf.SceneType == (int)EScene_Enum.E_Core_Field && Client.CurrentScene.PveMoreType == (int)Ghost_Pve_Type.BalanceTower)
        {
            if (SceneControl.mSelf.PushTowerBattleControl == null)
            {
                return;
            }
            net_protocol.S2CGroupGameReliveTime timeInfo = msg.DeSerializeProtocol<net_protocol.S2CGroupGameReliveTime>();
            SceneControl.mSelf.PushTowerBattleControl.ShowWaitReliveTime(timeInfo.relive_time);
        }

        else if (SceneControl.mSelf.SceneType == (int)EScene_Enum.E_Core_Field && Client.CurrentScene.PveMoreType == (int)Ghost_Pve_Type.crossBoss)
        {
            if (SceneControl.mSelf.SceneFieldBossControl == null)
            {
                return;
            }
            // The cross-boss branch checks the field-boss controller but passes the time to a
            // method on the scene itself.
            net_protocol.S2CGroupGameReliveTime timeInfo = msg.DeSerializeProtocol<net_protocol.S2CGroupGameReliveTime>();
            SceneControl.mSelf.SetReliveTimeInFieldBoss(timeInfo.relive_time);
        }
    }

    /// <summary>
    /// 收到帮派GVG复活时间
    /// </summary>
    /// <param name="msg"></param>
    private void HandleGangGvGReliveTime(CNetRecvMsg msg)
    {
        // Stored only in the gang manager, so the value is kept even when no battle scene is
        // loaded.
        net_protocol.PBInt reliveTimeInfo = msg.DeSerializeProtocol<net_protocol.PBInt>();
        Client.GangGvGMgr.ReliveTimes = reliveTimeInfo.int_value;
    }

    /// <summary>
    /// 镖车打胜利进入结算
    /// </summary>
    /// <param name="msg"></param>
    private void HandleConvoyBattleEnd(CNetRecvMsg msg)
    {
        // Only the experience gain travels in this message; the outcome passed to the scene comes
        // from `ConvoyMgr.BattleResult`, which this handler does not set.
        net_protocol.PBInt int32Msg = msg.DeSerializeProtocol<net_protocol.PBInt>();
        Client.ConvoyMgr.ExpGet = int32Msg.int_value;

        // The experience is stored before the scene check, so it is kept even when no scene
        // exists.
        if (SceneControl.mSelf != null)
        {
            SceneControl.mSelf.ConvoyBattleEnd(Client.ConvoyMgr.BattleResult);
        }
    }

    /// <summary>
    /// 镖车品阶，镖车开始
    /// </summary>
    /// <param name="msg"></param>
    private void HandleConvoyStart(CNetRecvMsg msg)
    {
        // The star level is stored before the three calls, which run in a fixed order: refresh
        // start, main info, then click start.
        net_protocol.S2CConvoyInfo startMsg = msg.DeSerializeProtocol<net_protocol.S2CConvoyInfo>();
        Client.ConvoyMgr.CurConvoyStar = startMsg.star;
        Client.DoRefreshConvoyStart(startMsg);
        Client.DoConvoyMainInfo(startMsg);
        Client.DoConvoyClickStart();
    }

    /// <summary>
    /// 镖车进入地图
    /// </summary>
    /// <param name="msg"></param>
    private void HandleConvoyBattleBegin(CNetRecvMsg msg)
    {
        // `Client.PlayerList` is replaced by a new one-element list holding only the received
        // player.
        net_protocol.PlayerAttr player = msg.DeSerializeProtocol<net_protocol.PlayerAttr>();
        List<net_protocol.PlayerAttr> playerList = new List<net_protocol.PlayerAttr>();
        playerList.Add(player);
        Client.PlayerList = playerList;

        // Scene id, core type and PVP type are all assigned before `AsyncLoadLevel` starts the
        // load.
        Client.CurrentScene.ID = (int)EScene_Enum.E_Scene_Convoy;
        Client.NextScene = "PvpScene";
        Client.CurrentScene.Type = (int)EScene_Enum.E_Core_Pvp;
        Client.CurrentScene.PvpType = (int)EPvp_Enum.E_Entity_PvpType_Convoy;
        Singleton<Client>.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVPAsync);
    }

    /// <summary>
    /// 镖车升品
    /// </summary>
    /// <param name="msg"></param>
    private void HandleConvoyStarUp(CNetRecvMsg msg)
    {
        // The payload's single int is the new star level; it updates the manager and the star
        // display.
        net_protocol.PBInt startMsg = msg.DeSerializeProtocol<net_protocol.PBInt>();
        Client.ConvoyMgr.CurConvoyStar = startMsg.int_value;
        Client.DoRefreshConvoyStar(startMsg.int_value);
    }

    /// <summary>
    /// 镖车查看收获
    /// </summary>
    /// <param name="msg"></param>
    private void HandleConvoyRewards(CNetRecvMsg msg)
    {
        // The whole convoy info message is forwarded for the rewards view.
        net_protocol.S2CConvoyInfo pack = msg.DeSerializeProtocol<net_protocol.S2CConvoyInfo>();
        Client.DoConvoyRewards(pack);
    }

    /// <summary>
    /// 镖车查看复仇
    /// </summary>
    /// <param name="msg"></param>
    private void HandleConvoyBattleInfo(CNetRecvMsg msg)
    {
        // Only the battle result list is forwarded for the revenge view.
        net_protocol.S2CConvoyBattleResult pack = msg.DeSerializeProtocol<net_protocol.S2CConvoyBattleResult>();
        Client.DoConvoyRevengeData(pack.battleResults);
    }

    /// <summary>
    /// 镖车同步可复仇玩家信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleConvoyRefreshMap(CNetRecvMsg msg)
    {
        // Only the player list is forwarded to refresh the map.
        net_protocol.S2CPBConvoyPlayers pack = msg.DeSerializeProtocol<net_protocol.S2CPBConvoyPlayers>();
        Client.DoConvoyRefreshMap(pack.players);
    }

    /// <summary>
    /// 镖车镖车信息-请求
    /// </summary>
    /// <param name="msg"></param>
    private void HandleConvoyMainInfo(CNetRecvMsg msg)
    {
        // Keeps `CurConvoyStar` in step with the main info, as `HandleConvoyStart` does.
        net_protocol.S2CConvoyInfo pack = msg.DeSerializeProtocol<net_protocol.S2CConvoyInfo>();
        Client.ConvoyMgr.CurConvoyStar = pack.star;
        Client.DoConvoyMainInfo(pack);
    }

    /// <summary>
    /// 镖车打劫数请求
    /// </summary>
    /// <param name="msg"></param>
    private void HandleConvoySneakedCount(CNetRecvMsg msg)
    {
        // Forwards the full convoy info for the robbery count display.
        net_protocol.S2CConvoyInfo pack = msg.DeSerializeProtocol<net_protocol.S2CConvoyInfo>();
        Client.DoConvoySneakedCount(pack);
    }

    /// <summary>
    /// 玩家退出多人战斗
    /// </summary>
    /// <param name="msg"></param>
    public void HandleGroupGameBattleQuit(CNetRecvMsg msg)
    {
        // The role id of the player leaving the group battle.
        net_protocol.PBLong quitMsg = msg.DeSerializeProtocol<net_protocol.PBLong>();
        long roleId = quitMsg.long_value;
        // Checks the PVE mode first. A return inside this block also skips the PVP checks below,
        // while falling through lets a single message reach both chains.
        if (Client.CurrentScene.PveMoreType == (int)Ghost_Pve_Type.landElimination || Client.CurrentScene.PveMoreType == (int)Ghost_Pve_Type.BalanceTower)
        {
            // Push-tower modes need a field scene with a push-tower controller; otherwise nothing
            // is removed.
            if (SceneControl.mSelf == null || SceneControl.mSelf.SceneType != (int)EScene_Enum.E_Core_Field || SceneControl.mSelf.PushTowerBattleControl == null)
            {
                return;
            }
            // If the local role is leaving, the whole mode is exited; otherwise only that player
            // is removed.
            if (roleId == Client.ClientRole.role_id)
            {
                if (Client.CurrentScene.PveMoreType == (int)Ghost_Pve_Type.landElimination)
                {
                    SceneControl.mSelf.QuitPushTower();
                    Debug.Log("QuitPushTower");
                }
                else
                {
                    SceneControl.mSelf.QuitBalanceTower();
                    Debug.Log("QuitBalanceTower");
                }
            }
            else
            {
                // Another player is removed by group, enemies through `RemoveEnemy` and everyone
                // else through `RemoveFriend`, and then their UI entry is removed; players without
                // a scene object are left alone.
                ModelGameObject go = GetSceneControl().GetModelGo(roleId);
                if (go != null)
                {
                    if (go.GroupType == (int)EGroupType.E_Group_Enemy)
                    {
                        GetSceneControl().RemoveEnemy(roleId);
                    }
                    else
                    {
                        GetSceneControl().RemoveFriend(roleId, true);
                    }
                    SceneControl.mSelf.RemoveUIPlayerInfo(roleId);
                }
            }
        }
        else if (Client.CurrentScene.PveMoreType == (int)Ghost_Pve_Type.crossBoss)
        {
            // The roster entry is removed before the scene check, so the cross-boss roster stays
            // current even without a field-boss scene.
            if (Client.FieldBossMgr.PlayerDic.ContainsKey(roleId))
            {
                Client.FieldBossMgr.PlayerDic.Remove(roleId);
            }
            if (SceneControl.mSelf == null || SceneControl.mSelf.SceneType != (int)EScene_Enum.E_Core_Field || SceneControl.mSelf.SceneFieldBossControl == null)
            {
                return;
            }
            // Here the local-role check runs only after the model object is found, so if the local
            // model is absent nothing is quit.
            ModelGameObject go = SceneControl.mSelf.GetModelGo(roleId);
            if (go != null)
            {
                if (roleId == Client.ClientRole.role_id)
                {
                    SceneControl.mSelf.QuitFieldBoss();
                }
                else
                {
                    SceneControl.mSelf.RemovePlayerInFieldBoss(roleId);
                }
            }
        }

        // The gang roster is a list searched from the front; only the first entry with this role
        // id is removed before the loop stops.
        if (Client.CurrentScene.PvpType == (int)EPvp_Enum.E_Entity_PvpType_GangGvG)
        {
            for (int i = 0; i < Client.GangGvGMgr.PlayerDic.Count; i++)
            {
                if (Client.GangGvGMgr.PlayerDic[i].role_id == roleId)
                {
                    Client.GangGvGMgr.PlayerDic.RemoveAt(i);
                    break;
                }
            }
            // Scene removal requires a PVP scene with a gang controller; the roster update above
            // has already happened either way.
            if (SceneControl.mSelf == null || SceneControl.mSelf.SceneType != (int)EScene_Enum.E_Core_Pvp || SceneControl.mSelf.GangGvGControl == null)
            {
                return;
            }
            ModelGameObject go = SceneControl.mSelf.GetModelGo(roleId);
            if (go != null)
            {
                if (roleId == Client.ClientRole.role_id)
                {
                    SceneControl.mSelf.QuitGangGvG();
                }
                else
                {
                    SceneControl.mSelf.RemovePlayerInGangGvG(roleId);
                }
            }
        }
        else if (Client.CurrentScene.PvpType == (int)EPvp_Enum.E_Entity_PvpType_Seven)
        {
            // The seven-player PK state is reset to None on every quit in that mode, whoever
            // leaves and whether or not a scene is loaded.
            if (Client.PvpSevenMgr != null)
            {
                Client.PvpSevenMgr.SevenPKState = ENUM_SEVENPK_STATE.None;
            }
            // Unlike the other modes, no mode-specific controller is required here, only a PVP
            // scene.
            if (SceneControl.mSelf == null || SceneControl.mSelf.SceneType != (int)EScene_Enum.E_Core_Pvp)
            {
                return;
            }
            ModelGameObject go = SceneControl.mSelf.GetModelGo(roleId);
            if (go != null)
            {
                if (roleId == Client.ClientRole.role_id)
                {
                    SceneControl.mSelf.QuitPVPSeven();
                }
                else
                {
                    // Removal mirrors the push-tower branch: group decides enemy or friend
                    // removal, followed by UI cleanup.
                    if (go.GroupType == (int)EGroupType.E_Group_Enemy)
                    {
                        GetSceneControl().RemoveEnemy(roleId);
                    }
                    else
                    {
                        GetSceneControl().RemoveFriend(roleId, true);
                    }
                    SceneControl.mSelf.RemoveUIPlayerInfo(roleId);
                }
            }
        }
    }

    /// <summary>
    /// 星灵主人更改
    /// </summary>
    /// <param name="msg"></param>
    private void HandleStarFairyUpdate(CNetRecvMsg msg)
    {
    }

    /// <summary>
    /// 装备洗练
    /// </summary>
    /// <param name="msg"></param>
    public void HandleEquipRefactorResult(CNetRecvMsg msg)
    {
        // Only raises the wash-result event with item and property ids; item data is changed only
        // by the save handler below.
        net_protocol.S2CEquipWashAddEffect equipW = msg.DeSerializeProtocol<net_protocol.S2CEquipWashAddEffect>();

        Client.DoEquipRefactorEve(equipW.item_id, equipW.pro_id);
    }

    /// <summary>
    /// 装备洗练更改保存
    /// </summary>
    /// <param name="msg"></param>
    public void HandleEquipRefactorSave(CNetRecvMsg msg)
    {
        net_protocol.S2CEquipWashAddEffect equipW = msg.DeSerializeProtocol<net_protocol.S2CEquipWashAddEffect>();

        CItem foundItem = null;
        // `FindItem` reports the match through its out parameter; when no item has this id, the
        // save is ignored and no event fires.
        Client.ItemCollector.FindItem(equipW.item_id, out foundItem);
        if (foundItem != null)
        {
            CEquipItem item = foundItem as CEquipItem;
            // Stores the new extra-effect id and drops the cached extra effects along with the
            // change.
            item.mExtraEffectId = equipW.pro_id;
            item.mCacheExtraEffects = null;
            // The event fires only after the item has been updated.
            Client.DoEquipRefactorSaveEve();
        }
    }


    //抽奖
    public void HandleOpenCardGetAllAward(CNetRecvMsg msg)
    {
        // Card draw results are shown only while a scene is loaded; otherwise the message is
        // ignored unparsed.
        if (SceneControl.mSelf == null)
        {
            return;
        }
        net_protocol.S2CCardAwardShow cardAward = msg.DeSerializeProtocol<net_protocol.S2CCardAwardShow>();
        Client.DoOpenCardGetAllAward(cardAward);
    }

    public void HandleOpenCardGetAward(CNetRecvMsg msg)
    {
        // Same scene requirement as the full award display above.
        if (SceneControl.mSelf == null)
        {
            return;
        }
        net_protocol.S2CCardAward cardAward = msg.DeSerializeProtocol<net_protocol.S2CCardAward>();
        Client.DoOpenCardGetAward(cardAward);
    }

    //主界面大礼包图标显示
    public void HandleGiftPkgIcon(CNetRecvMsg msg)
    {
        // The message carries no payload that is read; it only triggers the icon display.
        Client.DoOnBigGiftIconShow();
    }

    //新增VIP弹框
    public void HandleVipNotifyContent(CNetRecvMsg msg)
    {
        // Forwards the string content of the VIP popup.
        net_protocol.PBString getString = msg.DeSerializeProtocol<net_protocol.PBString>();
        Client.DoGetVipNotifyContent(getString.str_value);

    }

    //竞技场排行相关
    public void HandleLadderLeftTime(CNetRecvMsg msg)
    {
        // Forwards the remaining arena time as a single int.
        net_protocol.PBInt getInt = msg.DeSerializeProtocol<net_protocol.PBInt>();
        Client.DoOnLadderLeftTime(getInt.int_value);
    }

    public void HandlCurrentGradePlayer(CNetRecvMsg msg)
    {
        // Only the items of the ladder display list are forwarded.
        net_protocol.PBLadderDisplayList getPlayer = msg.DeSerializeProtocol<net_protocol.PBLadderDisplayList>();
        Client.DoCurrentGradePlayer(getPlayer.items);
    }

    //鲜花
    /// <summary>
    /// 鲜化存报成功
    /// </summary>
    /// <param name="msg"></param>
    private void HandleFlower(CNetRecvMsg msg)
    {
        // The stored flower list is replaced wholesale, and the event still gets the whole
        // message.
        net_protocol.S2CGrantFlowerList itemList = msg.DeSerializeProtocol<net_protocol.S2CGrantFlowerList>();
        Client.FriendMgr.FlowerMgr.FlowerList = itemList.item;
        Client.DoGetFlowerPresent(itemList);
    }

    /// <summary>
    /// 领取鲜花成功
    /// </summary>
    /// <param name="msg"></param>
    private void HandleFlowerCheck(CNetRecvMsg msg)
    {
        // No payload is read; this only signals that collection succeeded.
        Client.DoFlowerPresentCheck();
    }

    private void HandleRefreshTotleFlower(CNetRecvMsg msg)
    {
        net_protocol.PBLong getMsg = msg.DeSerializeProtocol<net_protocol.PBLong>();
        // The long count is cast to int, which in the default unchecked context keeps only the low
        // 32 bits for values outside int range.
        int flowerCount = (int)getMsg.long_value;
        Client.DoRefreshTotleFlower(flowerCount);
    }

    private void HandleRefreshFlowerSel(CNetRecvMsg msg)
    {
        // Forwards the selected flower value as a single int.
        net_protocol.PBInt getMsg = msg.DeSerializeProtocol<net_protocol.PBInt>();
        Client.DoRefreshFlowerSel(getMsg.int_value);
    }

    private void HandlePressentFlower(CNetRecvMsg msg)
    {
        // No payload is read; this only raises the present event.
        Client.DoPresentFlower();
    }

    /// <summary>
    /// Receives the message and changes nothing.
    /// </summary>
    public void HandleObtainFlowerAwardSucc(CNetRecvMsg msg)
    {
    }

    public void HandleFlowerGet(CNetRecvMsg msg)
    {
        net_protocol.S2CGrantFlowerItem flow = msg.DeSerializeProtocol<net_protocol.S2CGrantFlowerItem>();
        // The manager is updated before the event so listeners see the added or updated item.
        Client.FriendMgr.FlowerMgr.AddOrUpdateFlowerItem(flow);
        Client.DoFlowerGet(flow);
    }

    //浮动文字
    private void HandleFlowerEffect(CNetRecvMsg msg)
    {
        // No payload is read; this only raises the float-text removal event.
        Client.DoFlowerEffectDel();
    }

    private void HandleServerDoTishiCenter(CNetRecvMsg msg)
    {
        // Builds a notice from a text id and positional parameters.
        net_protocol.S2CNotice notice = msg.DeSerializeProtocol<net_protocol.S2CNotice>();
        if (notice != null)
        {
            // The text comes from the data table by message id; a missing or empty text drops the
            // notice.
            string text = CDataMgr.GetText(notice.message_id);

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // Each `{i}` placeholder is replaced by `param[i]` at every occurrence. For example,
            // "{0} got {1}" with params ["A", "B"] becomes "A got B", and placeholders with no
            // matching param stay literal.
            for (int i = 0; i < notice.param.Count; i++)
            {
                text = text.Replace("{" + i.ToString() + "}", notice.param[i]);
            }
            // The pretty notice type uses the highlighted display; every other type uses the
            // normal center tip, both with the same 0 and 1 arguments.
            if (notice.type == (int)ENUM_NOTICE_TYPE.ENUM_NOTICE_PRETTY)//凸显提示
            {
                Client.DoPrettyTishiCentre(0, text, 1);
            }
            else
            {
                Client.DoTishiCentre(0, text, 1);
            }
        }
    }

    private void HandleTransferActive(CNetRecvMsg msg)
    {

        // A null result skips the event.
        net_protocol.PBInt notice = msg.DeSerializeProtocol<net_protocol.PBInt>();
        if (notice != null)
        {
            Client.DoTransferActive(notice.int_value);
        }
    }

    private void HandleTransferAction(CNetRecvMsg msg)
    {
        // The logout is sent right after the transfer action, whatever the action value is.
        net_protocol.PBInt notice = msg.DeSerializeProtocol<net_protocol.PBInt>();
        if (notice != null)
        {
            Client.DoTransferAction(notice.int_value);//转职动作,1转职动画,2转职解冻
            CClientSendMessage.SendLogout();
        }
    }

    private void HandleTransferInfo(CNetRecvMsg msg)
    {
        // Forwards the occupation list and freeze times together as one call.
        net_protocol.S2CTransferGoInto notice = msg.DeSerializeProtocol<net_protocol.S2CTransferGoInto>();
        if (notice != null)
        {
            Client.DoTransferInfo(notice.occupations, notice.freezeTimes);//转职信息,转职职业列表,转职的冷却时间
        }
    }

    public void HandleRenameSuccess(CNetRecvMsg msg)
    {
        // The game is quit locally first, then the platform quit is requested by name.
        Singleton<Client>.Instance.QuitGame();
        Singleton<PlatformCall>.Instance.Call("U3dQuitGame");
    }

    public void HandleRenameFirendList(CNetRecvMsg msg)
    {
        net_protocol.S2CRenameRoleNotify notice = msg.DeSerializeProtocol<net_protocol.S2CRenameRoleNotify>();
        // Applies the new name to the matching friend by role id.
        Client.FriendMgr.RenameFriend(notice.role_id, notice.new_name);
    }

    private void HandlePvsOpen(CNetRecvMsg msg)
    {
        // The open flag is set before the refresh event so listeners read the new value.
        net_protocol.PBBool notice = msg.DeSerializeProtocol<net_protocol.PBBool>();
        Singleton<Client>.Instance.IsPvsOpen = notice.bool_value;
        Client.DoRefreshPvsOpen();
    }

    private void HandleWinPhoneComment(CNetRecvMsg msg)
    {
    }

    /// <summary>
    /// 处理下载大礼包说明信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleDownPKGContent(CNetRecvMsg msg)
    {
        // Forwards the download gift text only when the message decoded to a non-null object.
        net_protocol.PBString text = msg.DeSerializeProtocol<net_protocol.PBString>();
        if (text != null)
        {
            Client.DoDownPkgGiftContent(text.str_value);
        }
    }

    /// <summary>
    /// 处理微信大礼包说明信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleChargeWxContent(CNetRecvMsg msg)
    {
        // Title, content and the `got` flag are forwarded together for the WeChat gift panel.
        net_protocol.S2ChargeGetWXGiftContent text = msg.DeSerializeProtocol<net_protocol.S2ChargeGetWXGiftContent>();
        if (text != null)
        {
            Client.DoChargeWxGiftContent(text.title, text.content, text.got);
        }
    }
    //领取下载大礼包成功
    private void HandleDownPkgUpInfoCallback(CNetRecvMsg msg)
    {
        // No payload is read; this only signals a successful claim.
        Client.DoDownPkgUpInfoCallback();
    }
    /// <summary>
    /// 领取充值微信公众账号大礼包成功
    /// </summary>
    /// <param name="msg"></param>
    private void HnadleChargeWxUpInfoCallback(CNetRecvMsg msg)
    {
        // No payload is read; this only signals a successful claim.
        Client.DoChargeWxUpInfoCallback();
    }

    private void HandleCheckQuickBuyOpen(CNetRecvMsg msg)
    {
        // `is_open` chooses the quick-buy UI or the item-source tips, both for the same item id.
        net_protocol.S2CItemBuy getInfo = msg.DeSerializeProtocol<net_protocol.S2CItemBuy>();
        if (getInfo.is_open)
        {
            ClientOperator.DoQuickBuyIndexBuyUI(getInfo.id);
        }
        else
        {
            ClientOperator.DoItemGetTips(getInfo.id);
        }
    }

    private void HandleFairyInfo(CNetRecvMsg msg)
    {
        net_protocol.S2CFairy fairyMsg = msg.DeSerializeProtocol<net_protocol.S2CFairy>();
        // The manager is filled before the event.
        Singleton<Client>.Instance.FairyMgr.SetFairyInfo(fairyMsg);
        //列表信息返回之后，推送Event，访问星灵铁塔
        Client.DoGetAllFairyInfo();
    }

    public void HandleFairyTreeAddExp(CNetRecvMsg msg)
    {
        net_protocol.S2CTreeExp treeMsg = msg.DeSerializeProtocol<net_protocol.S2CTreeExp>();

        // The stored tree experience is overwritten before the event receives the whole message.
        Singleton<Client>.Instance.FairyMgr.CurrentTreeExp = treeMsg.exp;

        Client.DoFairyTreeAddExpEve(treeMsg);
    }

    public void HandleFairyEquipCraft(CNetRecvMsg msg)
    {
        // Only the crafted id is forwarded; no fairy state is stored here.
        net_protocol.PBInt id = msg.DeSerializeProtocol<net_protocol.PBInt>();

        Client.DoFairyEquipCraftEve(id.int_value);
    }

    public void HandleFairyEquipLevelUp(CNetRecvMsg msg)
    {
        net_protocol.PBFairy fairy = msg.DeSerializeProtocol<net_protocol.PBFairy>();

        // The upgraded fairy is stored, the total info is refreshed, and then the level-up event
        // fires, in that order.
        Singleton<Client>.Instance.FairyMgr.AddFairy(fairy);

        //刷新总信息
        Client.DoGetAllFairyInfo();

        Client.DoFairyEquipLevelUp(fairy);
    }

    public void HandleFairyEquipPutOn(CNetRecvMsg msg)
    {
        //装备穿戴
        net_protocol.PBFairyEquipPutOn putOn = msg.DeSerializeProtocol<net_protocol.PBFairyEquipPutOn>();

        // The equip change is applied to the manager before the event.
        Singleton<Client>.Instance.FairyMgr.PutFairyEquipOn(putOn);

        Client.DoFairyEquipPutOnEve(putOn);
    }

    public void HandleFairyStarUp(CNetRecvMsg msg)
    {
        net_protocol.PBFairy fairy = msg.DeSerializeProtocol<net_protocol.PBFairy>();

        // Same order as the level-up handler: store, refresh totals, then the star-up event.
        Singleton<Client>.Instance.FairyMgr.AddFairy(fairy);

        //刷新总信息
        Client.DoGetAllFairyInfo();

        Client.DoFairyStarUpEve(fairy);
    }

    public void HandleFairyDisplay(CNetRecvMsg msg)//更改其他人的星灵
    {
        net_protocol.PlayerAttr player = msg.DeSerializeProtocol<net_protocol.PlayerAttr>();

        // For the local player, the role record is updated. For other players, the cached record
        // is updated only if `Client.GetPlayer` finds it, and the equip event fires only when a
        // record changed.
        if (player.role_id == Client.ClientRole.role_id)
        {
            Client.ClientRole.fairy_display_id = player.fairy_display_id;//同步玩家的信息
            Client.DoEquipStarFairyEve(player.role_id, player.fairy_display_id);
        }
        else
        {
            net_protocol.PlayerAttr netPlayer = Client.GetPlayer(player.role_id);
            if (netPlayer != null)
            {
                netPlayer.fairy_display_id = player.fairy_display_id;

                Client.DoEquipStarFairyEve(player.role_id, player.fairy_display_id);
            }
        }

        // The display event fires in every case, even when no player record was found.
        Client.DoFairyDisplayEve(player.role_id, player.fairy_display_id);
    }

    public void HandleFairySkillEquip(CNetRecvMsg msg)
    {
        net_protocol.S2CSkills skills = msg.DeSerializeProtocol<net_protocol.S2CSkills>();

        // The decoded skills message is passed to the equip event as is.
        Client.DoFairySkillEquipEve(skills);   //替换星灵技能
    }

    public void HandleFairyAdd(CNetRecvMsg msg)
    {
        net_protocol.PBFairy fairy = msg.DeSerializeProtocol<net_protocol.PBFairy>();

        Singleton<Client>.Instance.FairyMgr.AddFairy(fairy);

        //刷新总信息
        Client.DoGetAllFairyInfo();
    }

    public void HandleFairySkillList(CNetRecvMsg msg)
    {
        net_protocol.PBIntList skillList = msg.DeSerializeProtocol<net_protocol.PBIntList>();
        // The skill list is replaced, and the same equip event is raised with null to refresh from
        // the stored list.
        Singleton<Client>.Instance.FairyMgr.FairySkillList = skillList.item;
        Client.DoFairySkillEquipEve(null);
    }

    public void HandleFairyRank(CNetRecvMsg msg)
    {
        net_protocol.S2CFairyRank list = msg.DeSerializeProtocol<net_protocol.S2CFairyRank>();
        // The stored rank list is replaced before the rank event.
        Singleton<Client>.Instance.FairyMgr.FairyRankList = list.fairyRank;

        Client.DoFairyRank();
    }

    public void HandleFairyCoin(CNetRecvMsg msg)
    {
        net_protocol.PBLong coin = msg.DeSerializeProtocol<net_protocol.PBLong>();
        // The coin total on the role is overwritten, not added to.
        Client.ClientRole.fairy_coin = coin.long_value;

        Client.DoFairyCoinChangeEve(coin.long_value);
    }

    /// <summary>
    /// 进入野外BOSS场景
    /// </summary>
    /// <param name="msg"></param>
    private void HandleFieldBossEnter(CNetRecvMsg msg)
    {
        // Prepares the field-boss state, then enters the scene.
        net_protocol.S2CFieldBossEnter enter = msg.DeSerializeProtocol<net_protocol.S2CFieldBossEnter>();
        // The manager is cleared first so state from an earlier boss room does not carry over.
        Client.FieldBossMgr.Clear();
        Client.CurrentScene.IsPveMoreServer = false;
        // The boss session id stored here is what `HandleFieldBossDie` later uses to find the
        // boss.
        Client.FieldBossMgr.BossId = enter.boss_id;
        Client.FieldBossMgr.BossSessionId = enter.boss_session;
        Client.FieldBossMgr.SceneLineId = enter.group_room.room_id;
        Client.CurrentScene.ID = (int)enter.group_room.scene_id;
        // Players are keyed by role id, and a repeated id keeps the first entry.
        foreach (net_protocol.PlayerAttr player in enter.group_room.players)
        {
            if (!Client.FieldBossMgr.PlayerDic.ContainsKey(player.role_id))
            {
                Client.FieldBossMgr.PlayerDic.Add(player.role_id, player);
            }
        }
        // Entering happens last, after the boss, room, scene id and roster are all set.
        Client.CurrentScene.EnterFieldBoss();
    }

    /// <summary>
    /// 推塔战玩家信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleGroupGameEnterNotify(CNetRecvMsg msg)
    {
        net_protocol.S2CGroupGameEnterNotify enter = msg.DeSerializeProtocol<net_protocol.S2CGroupGameEnterNotify>();
        // Gang GvG keeps players in lists checked with `Contains`, which uses the element type's
        // equality; all other modes use the field-boss dictionary keyed by role id.
        if (Client.CurrentScene.Type == (int)EScene_Enum.E_Core_Pvp && Client.CurrentScene.PvpType == (int)EPvp_Enum.E_Entity_PvpType_GangGvG)
        {
            if (!Client.GangGvGMgr.PlayerDic.Contains(enter.player))
            {
                Client.GangGvGMgr.PlayerDic.Add(enter.player);
            }
            if (!Client.PlayerList.Contains(enter.player))
            {
                Client.PlayerList.Add(enter.player);
            }
            // The rosters are updated even without a scene; only the scene spawn depends on it.
            if (SceneControl.mSelf != null)
            {
                SceneControl.mSelf.AddPlayerInGangGvG(enter.player);
            }
        }
        else
        {
            if (!Client.FieldBossMgr.PlayerDic.ContainsKey(enter.player.role_id))
            {
                Client.FieldBossMgr.PlayerDic.Add(enter.player.role_id, enter.player);
            }
            if (SceneControl.mSelf != null)
            {
                SceneControl.mSelf.AddPlayerInFieldBoss(enter.player);
            }
        }
    }

    /// <summary>
    /// 收到野外BOSS信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleFieldBossInfo(CNetRecvMsg msg)
    {
        // Boss spawning needs a scene, so the message is dropped unparsed without one.
        if (SceneControl.mSelf == null)
        {
            return;
        }

        net_protocol.PBInt info = msg.DeSerializeProtocol<net_protocol.PBInt>();
        SceneControl.mSelf.AddBossInFieldBoss(info.int_value);
    }

    /// <summary>
    /// 野外BOSS转发其他客户端玩家信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleGroupRequestSyncPlayer(CNetRecvMsg msg)
    {
        // Handles a request for one player's state, decoded from a raw struct.
        if (SceneControl.mSelf == null)
        {
            return;
        }
        UsFieldBossRequestSyncPlayer rsp = (UsFieldBossRequestSyncPlayer)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsFieldBossRequestSyncPlayer));

        // When this client is the target and has a role model, it replies to the requester with
        // its position, life and protection flag, using the gang route in Gang GvG and the
        // field-boss route otherwise.
        if (rsp.TarSessionId == Client.ClientRole.role_id && SceneControl.mSelf.RoleModelGo != null)
        {
            //增加判断，如果是帮派据点战，走帮派同步信息!
            if (Client.CurrentScene.PvpType == (int)EPvp_Enum.E_Entity_PvpType_GangGvG)
            {
                CClientSendMessage.SendGangGvGSyncPlayer(Client.ClientRole.role_id, rsp.SrcSessionId,
                    SceneControl.mSelf.RoleModelGo.GObject.transform.position, SceneControl.mSelf.RoleModelGo.CUnderAttack.Life,
                    SceneControl.mSelf.RoleModelGo.CUnderAttack.CommonProtecting);
            }
            else
            {
                CClientSendMessage.SendFieldBossSyncPlayer(Client.ClientRole.role_id, rsp.SrcSessionId,
                    SceneControl.mSelf.RoleModelGo.GObject.transform.position, SceneControl.mSelf.RoleModelGo.CUnderAttack.Life,
                    SceneControl.mSelf.RoleModelGo.CUnderAttack.CommonProtecting);
            }
        }

        // In Gang GvG the requester also pushes its own state to the target, so both sides
        // exchange data; for example, A asking for B makes B send to A and A send to B.
        if (Client.CurrentScene.PvpType == (int)EPvp_Enum.E_Entity_PvpType_GangGvG)
        {
            if (SceneControl.mSelf.RoleModelGo != null)
            {
                if (rsp.SrcSessionId == Client.ClientRole.role_id)
                {
                    CClientSendMessage.SendGangGvGSyncPlayer(Client.ClientRole.role_id, rsp.TarSessionId,
                        SceneControl.mSelf.RoleModelGo.GObject.transform.position,
                        SceneControl.mSelf.RoleModelGo.CUnderAttack.Life,
                        SceneControl.mSelf.RoleModelGo.CUnderAttack.CommonProtecting);
                }
            }
        }
    }

    /// <summary>
    /// 客户端之间同步玩家信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleGruopSyncPlayer(CNetRecvMsg msg)
    {
        if (SceneControl.mSelf == null)
        {
            return;
        }

        // State from another client, decoded from a raw struct.
        UsFieldBossSyncPlayer rsp = (UsFieldBossSyncPlayer)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsFieldBossSyncPlayer));
        // Applies when addressed to this client or broadcast with -1.
        if (rsp.TarSessionId == Client.ClientRole.role_id || rsp.TarSessionId == -1)               //-1表示全屏广播复活信息
        {
            ModelGameObject go = SceneControl.mSelf.GetModelGo(rsp.SrcSessionId);
            // Dead or unknown players are skipped.
            if (go != null && !go.IsDead)
            {
                // Life of zero or below triggers the death message, and the life value is still
                // applied afterwards.
                if (rsp.Life <= 0)
                {
                    go.CUnderAttack.DeathMsg(1);
                }
                go.CUnderAttack.AddLifeMsg(0, 0, false, rsp.Life);
                // Only x and y are taken from the message; z is always set to 0.
                go.GObject.transform.position = new Vector3(rsp.Position.x, rsp.Position.y, 0f);
                // Depth is updated after the position change, and an attached fairy is moved to
                // follow.
                go.CAction.UpdateDepth();
                if (go.CFairy != null)
                {
                    go.CFairy.FollowDirect();
                }
                // Lack of protection clears common protection, and alpha blend is set only if
                // relive protection is also off.
                if (!rsp.IsProtecting)
                {
                    go.CUnderAttack.CommonProtecting = false;
                    if (!go.CUnderAttack.ReliveProtecting)
                    {
                        go.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 野外BOSS房间列表
    /// </summary>
    /// <param name="msg"></param>
    private void HandleFieldBossRoomList(CNetRecvMsg msg)
    {
        // The room list is forwarded unchanged.
        net_protocol.S2CFieldBossRoomList list = msg.DeSerializeProtocol<net_protocol.S2CFieldBossRoomList>();
        Client.DoFieldBossRoomList(list);
    }

    /// <summary>
    /// 野外BOSS受到攻击
    /// </summary>
    /// <param name="msg"></param>
    private void HandleFieldBossUnderAttack(CNetRecvMsg msg)
    {
        // Boss damage needs a scene to find the boss.
        if (SceneControl.mSelf == null)
        {
            return;
        }

        UsFieldBossDamage damage = (UsFieldBossDamage)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsFieldBossDamage));

        ModelGameObject bossGo = GetSceneControl().GetModelGo(damage.BossSessionId);
        if (bossGo != null && !bossGo.IsDead)
        {
            // Same clamp as tower damage; for example, Life 10 and Damage 25 leave 1, so this path
            // never kills the boss.
            bossGo.CUnderAttack.Life = Mathf.Max(bossGo.CUnderAttack.Life - damage.Damage, 1);
            bossGo.CUnderAttack.RefreshLifeUI();
        }
    }

    /// <summary>
    /// 野外BOSS结束
    /// </summary>
    /// <param name="msg"></param>
    private void HandleFieldBossEnd(CNetRecvMsg msg)
    {
        // With no scene, the client sends a quit and returns to the hall, skipping the load when
        // already in the hall state; the end message itself is not parsed.
        if (SceneControl.mSelf == null)
        {
            CClientSendMessage.SendFieldBossQuit();
            if (Singleton<Client>.Instance.CurrentState != EClientState.E_CS_Hall)
            {
                Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
            }

            return;
        }

        net_protocol.S2CFieldBossEnd end = msg.DeSerializeProtocol<net_protocol.S2CFieldBossEnd>();
        // Awards go on the current scene; the killer flag and name go on the field-boss
        // controller.
        Client.CurrentScene.Award = end.awards;
        SceneControl.mSelf.SceneFieldBossControl.IsKiller = end.kill_boss;
        SceneControl.mSelf.SceneFieldBossControl.KillerName = end.killer_name;
        // The result state is set to win whether or not this player killed the boss.
        SceneControl.mSelf.ResultState = (int)ERESULT_STATE.E_Result_Win;
    }

    /// <summary>
    /// 野外BOSS死亡
    /// </summary>
    /// <param name="msg"></param>
    private void HandleFieldBossDie(CNetRecvMsg msg)
    {
        // The boss death needs a scene object to act on.
        if (SceneControl.mSelf == null)
        {
            return;
        }

        // The boss is found by the session id stored at enter time and killed only if it is a
        // field boss that is not already dead.
        ModelGameObject go = SceneControl.mSelf.GetModelGo(Client.FieldBossMgr.BossSessionId);
        if (go != null && go.ActorType == (int)EActorType.E_Entity_FieldBoss && !go.IsDead)
        {
            go.CUnderAttack.DeathMsg(1);
        }
    }

    /// <summary>
    /// 野外BOSS房间切换CD
    /// </summary>
    /// <param name="msg"></param>
    private void HandleFieldBossSwitchCD(CNetRecvMsg msg)
    {
        // Stores the line-switch cooldown; no event is raised.
        net_protocol.PBInt cd = msg.DeSerializeProtocol<net_protocol.PBInt>();
        Client.FieldBossMgr.ChangeLineCD = cd.int_value;
    }

    /// <summary>
    /// 野外BOSS伤害自己的排名信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleFieldBossRankSelf(CNetRecvMsg msg)
    {
        // The player's own damage rank is forwarded unchanged.
        net_protocol.PBDamageRank begSetInfo = msg.DeSerializeProtocol<net_protocol.PBDamageRank>();
        Client.DoFieldBossDamageSelf(begSetInfo);
    }
}

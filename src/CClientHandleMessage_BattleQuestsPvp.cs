/*
 * Routes server messages for combat, quests, achievements, login, errors and PVP rooms into client
 * state and scene objects. Combat handlers read fixed-layout structs from the raw buffer with
 * UsStructTo.BytesToStuct, while the rest deserialize protocol messages through
 * DeSerializeProtocol. Most scene-bound handlers return early when GetSceneControl() yields null,
 * and several also stop once IsPVPWin is set, so hits that arrive after a win are dropped. Targets
 * are found by session id through GetModelGo or GetCBullet, and only existing, live objects get
 * the update. Shared state lives on Client, BattleDetail and the scene control, and many handlers
 * end by firing a Client.Do... event so listeners refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CClientHandleMessage:ILogicHandleMessage
{
    #region [!!!]连招&&CD
    /// <summary>
    /// Applies a server-reported hit to the damaged model and, in some cases, adds the damage to
    /// BattleDetail.mEnemyDam. The scene-null and IsPVPWin checks run before decoding, so nothing
    /// is parsed once the match is won.
    /// </summary>
    private void HandleUnderAttackNotify(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
		if(GetSceneControl().IsPVPWin)
        {
            return;
        }
        UsUnderAttackNotify req = (UsUnderAttackNotify)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsUnderAttackNotify));
        // Sessions of zero or below are skipped; only positive ids are looked up.
        if (req.session > 0)
        {
            ModelGameObject go = GetSceneControl().GetModelGo(req.session);
            // A missing or already dead model is ignored, so a hit arriving after death does not
            // replay the hit reaction or add to the tally.
            if (go != null && !go.IsDead)
            {
                go.CUnderAttack.UnderAttackMsg(req.attack_session, req.damage, req.dir, req.effect_id, req.attack_bullet_id, req.CurrentLife);
                // The tally compares the number of decimal digits in the two session ids: attacker
                // 12 and target 1003 give 2 < 4, so the damage is added; attacker 1003 and target
                // 12 give 4 > 2, so it is not.
                if(req.attack_session.ToString().Length < req.session.ToString().Length)
                {
                    BattleDetail.mEnemyDam += req.damage;
                }
                else if(req.attack_session.ToString().Length == 1 && req.session.ToString().Length == 1)
                {
                    // Equal lengths count only when both ids are single-digit, such as attacker 3
                    // and target 7; attacker 45 and target 67 add nothing.
                    BattleDetail.mEnemyDam += req.damage;
                }
            }
        }
    }

    /// <summary>
    /// Flushes any PVP report left pending in BattleDetail.WiatState, then copies the record's
    /// damage breakdown into BattleDetail.mEnemyRecord and raises Client.DoOnReceiverRecored.
    /// </summary>
    public void HandleDamageRecord(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }

        // WiatState holds one value and each branch resets it to None, so at most one of the two
        // sends runs per call and a later record does not resend it.
        if (BattleDetail.WiatState == PVPWaitState.SendtimeOut)
        {
            CClientSendMessage.SendPvpBattleInfoList();
            BattleDetail.WiatState = PVPWaitState.None;
        }

        if (BattleDetail.WiatState == PVPWaitState.SendDead)
        {
            CClientSendMessage.SendPvpDeath(BattleDetail.DeadSessionId);
            BattleDetail.WiatState = PVPWaitState.None;
        }

        net_protocol.PBDamageRecord info = msg.DeSerializeProtocol<net_protocol.PBDamageRecord>();

        // info.role_id only gates the update; the defend value is written to the local player's
        // model, found by Client.ClientRole.role_id.
        if (info.role_id > 0)
        {
            ModelGameObject go = GetSceneControl().GetModelGo(Client.ClientRole.role_id);
            if (go != null && go.CDamageRecord != null)
            {
                go.CDamageRecord.GeDangDefend = info.defend;
            }
        }
        // The record is created on first use and reused afterwards, so each message overwrites all
        // seven damage fields instead of adding to them.
        if (BattleDetail.mEnemyRecord == null)
        {
            BattleDetail.mEnemyRecord = new DamageRecord();
        }
        BattleDetail.mEnemyRecord.BaseDamage = info.base_damage;
        BattleDetail.mEnemyRecord.FireDamage = info.fire;
        BattleDetail.mEnemyRecord.IceDamage = info.ice;
        BattleDetail.mEnemyRecord.PoFangDamgage = info.pojia;
        BattleDetail.mEnemyRecord.BaoJiDamage = info.baoji;
        BattleDetail.mEnemyRecord.LightDamage = info.light;
        BattleDetail.mEnemyRecord.DarkDamage = info.dark;
        Client.DoOnReceiverRecored();
    }

    /// <summary>
    /// Plays an attack effect of the given type at the x,y point from the struct; no target lookup
    /// is involved.
    /// </summary>
    private void HandlePlayEffectNotify(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
        UsPlayEffectNotify req = (UsPlayEffectNotify)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPlayEffectNotify));
        GetSceneControl().PlayAttackEffect(req.type, req.x, req.y);
    }
    /// <summary>
    /// Starts knock-back movement on a hit model, passing direction, speeds, distance, bullet and
    /// self heights and the attacker's session to CUnderAttack.UnderAttackMoveMsg, with the same
    /// early exits as HandleUnderAttackNotify.
    /// </summary>
    private void HandleUnderAttackMoveNotify(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
		if(GetSceneControl().IsPVPWin)
        {
            return;
        }
        UsUnderAttackMoveNotify req = (UsUnderAttackMoveNotify)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsUnderAttackMoveNotify));
        if (req.session > 0)
        {
            ModelGameObject go = GetSceneControl().GetModelGo(req.session);
            if (go != null && !go.IsDead)
            {
                // The wire position is copied field by field into a Unity Vector3; the local is
                // named startSpeed but holds req.position.
                Vector3 startSpeed = new Vector3();
                startSpeed.x = req.position.x;
                startSpeed.y = req.position.y;
                startSpeed.z = req.position.z;
                go.CUnderAttack.UnderAttackMoveMsg(req.dir, req.xSpeed, req.dis, req.ySpeedWhenFly, startSpeed, req.bullet_id, req.AttackBulletHeight, req.SelfHeight, req.attackerSessionId);
            }
        }
    }
    /// <summary>
    /// Launches a hit model into the air with horizontal and vertical speeds; unlike the move
    /// variant it passes no distance and no attacker session.
    /// </summary>
    private void HandleUnderAttackFlyNotify(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
		if(GetSceneControl().IsPVPWin)
        {
            return;
        }
        UsUnderAttackFlyNotify req = (UsUnderAttackFlyNotify)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsUnderAttackFlyNotify));
        if (req.session > 0)
        {
            ModelGameObject go = GetSceneControl().GetModelGo(req.session);
            if (go != null && !go.IsDead)
            {
                Vector3 startSpeed = new Vector3();
                startSpeed.x = req.position.x;
                startSpeed.y = req.position.y;
                startSpeed.z = req.position.z;
                go.CUnderAttack.UnderAttackFlyMsg(req.dir, req.xSpeed, req.ySpeed, startSpeed, req.bullet_id, req.AttackBulletHeight, req.SelfHeight);
            }
        }
    }
    /// <summary>
    /// Stops a bullet the server reports as ended, handing start_session_id and iNext to
    /// BulletControl.StopMsg.
    /// </summary>
    private void HandleBulletClearNotify(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
        UsBulletClearNotify req = (UsBulletClearNotify)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsBulletClearNotify));

        // Clears whose role_session equals the local role id are dropped before the bullet is
        // looked up.
        if (req.role_session == Client.ClientRole.role_id)
        {
            return;
        }
        if (req.bullet_id > 0)
        {
            BulletControl control = GetSceneControl().GetCBullet(req.bullet_id);
            // A bullet whose Working flag is already false is left alone, so a repeated clear for
            // the same bullet does nothing.
            if (control != null && control.Working)
            {
                control.StopMsg(req.start_session_id, req.iNext);
            }
        }
    }
    #endregion 

    /// <summary>
    /// Plays the death of a still-living model in the attack direction; a model already marked dead
    /// is skipped, so a repeated death notice has no effect.
    /// </summary>
    private void HandleDeathNotify(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
        UsDeathNotify req = (UsDeathNotify)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsDeathNotify));
        if (req.session > 0)
        {
            ModelGameObject go = GetSceneControl().GetModelGo(req.session);
            if (go != null && !go.IsDead)
            {
                go.CUnderAttack.DeathMsg(req.attack_dir);
            }
        }
    }

    /// <summary>
    /// Applies healing to a living model, passing the added amount, effect id, whether to show the
    /// number and the resulting life total to AddLifeMsg.
    /// </summary>
    private void HandleAddLife(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
        UsAddLife req = (UsAddLife)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsAddLife));
        if (req.session > 0)
        {
            ModelGameObject go = GetSceneControl().GetModelGo(req.session);
            if (go != null && !go.IsDead)
            {
                go.CUnderAttack.AddLifeMsg(req.addedLife, req.effectId, req.needShowNum, req.CurrentLife);
            }
        }
    }

    /// <summary>
    /// Redirects a working bullet to a new target session with the server's move speed, copied into
    /// a Vector3; non-positive bullet ids and stopped bullets are ignored.
    /// </summary>
    private void HandleBulletChangeTarget(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
        UsBulletChangeTarget req = (UsBulletChangeTarget)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsBulletChangeTarget));
        if (req.BulletSessionId > 0)
        {
            BulletControl bullet = GetSceneControl().GetCBullet(req.BulletSessionId);
            if (bullet != null && bullet.Working)
            {
                Vector3 startSpeed = new Vector3();
                startSpeed.x = req.MoveSpeed.x;
                startSpeed.y = req.MoveSpeed.y;
                startSpeed.z = req.MoveSpeed.z;
                bullet.ChangeTargetFromServer(req.TargetSessionId, startSpeed);
            }
        }
    }
    /// <summary>
    /// Pulls a living model toward the synced position through CMove.AdsorbMoveMsg, passing its
    /// SelfHeight as well.
    /// </summary>
    private void HandleSyncAdsorbPosition(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
        UsSyncAdsorbPosition req = (UsSyncAdsorbPosition)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsSyncAdsorbPosition));
        if (req.SessionId > 0)
        {
            ModelGameObject go = GetSceneControl().GetModelGo(req.SessionId);
            if (go != null && !go.IsDead)
            {
                Vector3 startSpeed = new Vector3();
                startSpeed.x = req.Position.x;
                startSpeed.y = req.Position.y;
                startSpeed.z = req.Position.z;
                go.CMove.AdsorbMoveMsg(startSpeed, req.SelfHeight);
            }
        }
    }

    /// <summary>
    /// 处理添加克隆人消息
    /// </summary>
    private void HandleAddCloneMan(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
        // The caller is looked up directly by CallerSessionId; if it is absent or dead, no clone
        // is added.
        UsAddCloneMan req = (UsAddCloneMan)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsAddCloneMan));

        ModelGameObject go = GetSceneControl().GetModelGo(req.CallerSessionId);
        if (go != null && !go.IsDead)
        {
            Vector3 startSpeed = new Vector3();
            startSpeed.x = req.Position.x;
            startSpeed.y = req.Position.y;
            startSpeed.z = req.Position.z;
			// The clone is added through the static SceneControl.mSelf rather than
			// GetSceneControl(), with the caller, spawn position, PropertiesTimes and the clone's
			// own session id.
			SceneControl.mSelf.AddCloneManMsg(go, startSpeed, req.PropertiesTimes, req.CloneManSessionId);
        }
        
    }

    /// <summary>
    /// Forwards a room ping's role id and time to DoRoomPingNotify; it needs no scene and runs in
    /// any state.
    /// </summary>
    private void HandleRoomPingNotify(CNetRecvMsg msg)
    {
        UsPingNotify req = (UsPingNotify)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPingNotify));
        Client.Instance.DoRoomPingNotify(req.role_id, req.time);
    }

    /// <summary>
    /// Revives a model at the server position facing req.dir and adds a relive camera for it. It
    /// does not test IsDead, so it acts on any model found for the session.
    /// </summary>
    private void HandleReliveNotify(CNetRecvMsg msg)
    {
		Debug.Log("HandleReliveNotify ~~~");
        if (GetSceneControl() == null)
        {
            return;
        }
        
        UsPvePlayerReliveNotify req = (UsPvePlayerReliveNotify)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(),typeof(UsPvePlayerReliveNotify));
		Debug.Log("req.session: " + req.session);
        if (req.session > 0)
        {
            ModelGameObject go = GetSceneControl().GetModelGo(req.session);
            if (go != null)
            {
				UnityEngine.Vector3 reliveurScreenDir;
				reliveurScreenDir = new UnityEngine.Vector3();
				reliveurScreenDir.x = req.position.x;
				reliveurScreenDir.y = req.position.y;
				reliveurScreenDir.z = req.position.z;

				// The facing vector is (req.dir, 1, 0): y is fixed at 1 and x takes dir, so dir -1
				// gives (-1, 1, 0).
				UnityEngine.Vector3 dirz = UnityEngine.Vector3.zero;
				dirz.y = 1;
                dirz.x = req.dir;
				// Relive runs before AddReliveCam, so the camera is attached to a model already
				// placed at the new position.
				go.CUnderAttack.Relive(dirz, reliveurScreenDir);
				GetSceneControl().AddReliveCam(go);
            }
        }

    }

    /// <summary>
    /// 处理进入场景的返回
    /// </summary>
    private void HandleSceneEntered(CNetRecvMsg msg)
    {
        // The reply carries a scene id; only when it matches Client.CurrentScene.ID does the guide
        // hook run and the scene enter, so a reply for another scene is ignored.
        net_protocol.PBInt scenelen = msg.DeSerializeProtocol<net_protocol.PBInt>();
        if (scenelen.int_value == Client.CurrentScene.ID)
        {
            Client.GuideMgr.OnEnterPVPScene();

            Client.CurrentScene.Enter();
        }

    }

    /// <summary>
    /// 处理英雄副本信息
    /// </summary>
    private void HandleHeroCount(CNetRecvMsg msg)
    {
        // Merges per-scene daily counts into m_HeroDayCountList: a matching id has count and
        // count2 overwritten, an unseen id is appended, and ids of zero or below are skipped.
        net_protocol.S2CSceneDayCount heroNeedDiamondNetInfo = msg.DeSerializeProtocol<net_protocol.S2CSceneDayCount>();
        if (heroNeedDiamondNetInfo.scene_day_count != null)
        {
            // The list is created on first use so the merge loop below always has a list to
            // search.
            if (Singleton<Client>.Instance.m_HeroDayCountList == null)
            {
                Singleton<Client>.Instance.m_HeroDayCountList = new List<net_protocol.PBCount>();
            }
            foreach (var heroDayContInfo in heroNeedDiamondNetInfo.scene_day_count)
            {
                if (heroDayContInfo.id > 0)
                {
                    bool isExist = false;
                    foreach (var myInfo in Singleton<Client>.Instance.m_HeroDayCountList)
                    {
                        if (heroDayContInfo.id == myInfo.id)
                        {
                            myInfo.count = heroDayContInfo.count;
                            myInfo.count2 = heroDayContInfo.count2;
                            isExist = true;
                            break;
                        }
                    }
                    if (!isExist)
                    {
                        // The received PBCount object itself is stored, so a later message with
                        // the same id updates that instance in place.
                        Singleton<Client>.Instance.m_HeroDayCountList.Add(heroDayContInfo);
                    }
                }
            }
            // The buy-count event fires only when the message carried a list; a null
            // scene_day_count leaves the list and listeners untouched.
            Client.DoBuySceneCount();
        }

    }

    /// <summary>
    /// 注销
    /// </summary>
    private void Handllogout(CNetRecvMsg msg)
    {
        // Clears boss, award-guide and cached data before Client.DoLogout, then resets bEnterResp;
        // the login scene is loaded only when isUsedDefaultQuiteGame is set.
        Singleton<Client>.Instance.ActivityBossMgr.ClearAll();
        Singleton<Client>.Instance.ClearAwardGuide();
        Singleton<Client>.Instance.ClearCache();
        Client.DoLogout();
        Singleton<Client>.Instance.SecurityMgr.bEnterResp = false;
        if (Singleton<Client>.Instance.isUsedDefaultQuiteGame)
        {
            Singleton<Client>.Instance.AsyncLoadLevel("LoginUI", EClientState.E_CS_Login);
        }
    }
    /// <summary>
    ///处理PVE胜利回应
    /// </summary>

    private void HandleScenePassed(CNetRecvMsg msg)
    {
        // Classifies the current scene: 1 for the listed normal PVE subtypes, 2 for the tower
        // subtype, 0 otherwise. Only type 0 forwards pass info to BattleMgr and GuideMgr; type 2
        // refreshes sweep awards instead.
        net_protocol.S2CScenePassed passResp = msg.DeSerializeProtocol<net_protocol.S2CScenePassed>();
        //判断副本类型是否是新手副本 
        int Isassignpve = 0;
        //新手副本
        if (Client.CurrentScene.Type == (int)WGType_pb.E_WEGAME_SCENE_NORMAL
            && (Client.CurrentScene.PveOne_Type == (int)WgType_NorMal.CHANPVE_NEW
                || Client.CurrentScene.PveOne_Type == (int)WgType_NorMal.CHANPVE_HUODONG
                || Client.CurrentScene.PveOne_Type == (int)WgType_NorMal.PV_TEST
                || Client.CurrentScene.PveOne_Type == (int)WgType_NorMal.CHANPVE_HOME
                || Client.CurrentScene.PveOne_Type == (int)WgType_NorMal.PV_NORMAL
                || Client.CurrentScene.PveOne_Type == (int)WgType_NorMal.CHANPVE_ELITE))
        {
            Isassignpve = 1;
        }
        //扫荡副本
        else if (Client.CurrentScene.Type == (int)WGType_pb.E_WEGAME_SCENE_NORMAL
            && Client.CurrentScene.PveOne_Type == (int)WgType_NorMal.CHANPVE_TOWER)
        {
            Isassignpve = 2;
            // Sweep awards are refreshed with the passed scene id and the award list from the same
            // reply.
            Client.DoFreshSweepAwards(passResp.pass_scene_info.scene_id, passResp.sceneAwards);
        }

        if (passResp.pass_scene_info != null && Isassignpve == 0)
        {
            Client.BattleMgr.OnScenePassed(passResp.pass_scene_info);
        }

        // These four fields are stored for every scene type, between the two type-0 calls, so
        // GuideMgr.OnScenePassed runs after the award is already on the current scene.
        Client.CurrentScene.Award = passResp.sceneAwards;
        Client.CurrentScene.IsAwarded = passResp.isAwarded;
        Client.CurrentScene.Extra = passResp.extra;
        Client.CurrentScene.MercenaryExpMultiple = passResp.mercenary_exp_multiple;

        if (passResp.pass_scene_info != null && Isassignpve == 0)
        {
            Client.GuideMgr.OnScenePassed(passResp.pass_scene_info.scene_id, passResp.sceneAwards);
        }
    }

    private void HandleQuestAccepted(CNetRecvMsg msg)
    {
        net_protocol.PBInt questValueTem = msg.DeSerializeProtocol<net_protocol.PBInt>();
        // Records the accepted quest id in QuestMgr, then raises the quest-change event.
        Client.QuestMgr.OnQuestAccepted(questValueTem.int_value);
        Client.DoQuestChange();
    }

    private void HandleQuestFinished(CNetRecvMsg msg)
    {
        net_protocol.PBInt questFinishValueTem= msg.DeSerializeProtocol<net_protocol.PBInt>();
        // After a finish, the quest-change and quest-complete events fire, in that order.
        Client.QuestMgr.OnQuestFinished(questFinishValueTem.int_value);
        Client.DoQuestChange();
        Client.DoQuestComplete();
    } 
    private void HandleDailyQuestAbandon(CNetRecvMsg msg)
    {
        net_protocol.PBInt vale = msg.DeSerializeProtocol<net_protocol.PBInt>();
        // Passes the abandoned daily quest id to QuestMgr and raises quest change.
        Client.QuestMgr.OnAbandonDailyQuest(vale.int_value);
        Client.DoQuestChange();
    }


    /// <summary>
    /// 每日任务完成信息返回。
    /// </summary>
    private void HandleDailyQuestFinished(CNetRecvMsg msg)
    {
        net_protocol.PBInt questId = msg.DeSerializeProtocol<net_protocol.PBInt>();
        // The centre tip keyed by 40358 is shown before QuestMgr records the finished daily quest.
        Client.DoTishiCentreSimple(40358, 1);
        Client.QuestMgr.OnFinishedDailyQuest(questId.int_value);
        Client.DoQuestChange();
    }

    /// <summary>
    /// 重置每日任务等级。
    /// </summary>
    private void HandleDailyQuestRefreshed(CNetRecvMsg msg)
    {

        net_protocol.PBQuestState questState = msg.DeSerializeProtocol<net_protocol.PBQuestState>();
        // Quest id, state and level from PBQuestState go straight to QuestMgr.OnRefreshDailyQuest.
        Client.QuestMgr.OnRefreshDailyQuest(questState.quest_id, questState.state, questState.level);
        Client.DoQuestChange();
    }

    /// <summary>
    /// 领取每日任务
    /// </summary>
    private void HandleDailyQuestAccepted(CNetRecvMsg msg)
    {
        net_protocol.PBQuestState questState = msg.DeSerializeProtocol<net_protocol.PBQuestState>();
        // Takes the same PBQuestState fields as the refresh handler but routes them to
        // OnAcceptedDailyQuest.
        Client.QuestMgr.OnAcceptedDailyQuest(questState.quest_id, questState.state, questState.level);
        Client.DoQuestChange();
    }

    /// <summary>
    /// 判断是否有每日任务
    /// </summary>
    private void HandleGetDailyQuest(CNetRecvMsg msg)
    {
        net_protocol.S2CDailyQuest dailyQuest = msg.DeSerializeProtocol<net_protocol.S2CDailyQuest>();
        // Hands the whole daily quest list to QuestMgr, then raises quest change.
        Client.QuestMgr.OnGetDailyQuest(dailyQuest.quest);
        Client.DoQuestChange();
    }
    /// <summary>
    /// 获取充值月卡信息
    /// </summary>
    private void HandleGetAccumulativePay(CNetRecvMsg msg)
    {
        net_protocol.S2CActivityTotalChargeInfo chargeInfo = msg.DeSerializeProtocol<net_protocol.S2CActivityTotalChargeInfo>();
        int pay = chargeInfo.amount;
        int left_time = chargeInfo.left_time;
        // Note the argument order: left_time comes first and the charged amount second.
        Client.DoGetAccumulativePay(left_time, pay);
    }

    /// <summary>
    /// 获取充值信息
    /// </summary>
    private void HandleChargeInfoRefresh(CNetRecvMsg msg)
    {
        net_protocol.S2CActivityChargeInfo chargeInfo = msg.DeSerializeProtocol<net_protocol.S2CActivityChargeInfo>();
        // The whole charge-info message is forwarded unchanged.
        Client.DoChargeInfoRefresh(chargeInfo);
    }


    /// <summary>
    /// 处理城市声望值变更
    /// </summary>
    private void HandleCityPrestige(CNetRecvMsg msg)
    {
        net_protocol.PlayerAttr cpInfo = msg.DeSerializeProtocol<net_protocol.PlayerAttr>();
        // The three city handlers read the same PlayerAttr message but each uses one field:
        // prestige here, then level and vip in the next two.
        Client.DoUpdateCityPrestige(cpInfo.role_id, cpInfo.prestige);
    }

    private void HandleCityLevelUp(CNetRecvMsg msg)
    {
        net_protocol.PlayerAttr cl = msg.DeSerializeProtocol<net_protocol.PlayerAttr>();
        Client.DoUpdateCityLevel(cl.role_id, cl.level);
    }

    private void HandleCityVip(CNetRecvMsg msg)
    {
        net_protocol.PlayerAttr cv = msg.DeSerializeProtocol<net_protocol.PlayerAttr>();
        Client.DoUpdateCityVip(cv.role_id, cv.vip);
    }

    private void HandleQuestCondition(CNetRecvMsg msg)
    {
        net_protocol.S2CQuestData quest = msg.DeSerializeProtocol<net_protocol.S2CQuestData>();
        // A null result from DeSerializeProtocol is logged instead of processed; the condition and
        // quest-change events fire only on success.
        if (quest != null)
        {
            Client.QuestMgr.OnQuestCondition(quest.questData);
            Client.DoConditionUpdate();
            Client.DoQuestChange();
        }
        else
        {
            Debug.Log("Error HandleQuestCondition DeSerialize failed !!!");
        }
    }

    private void HandleQuestState(CNetRecvMsg msg)
    {
        net_protocol.S2CQuests quest = msg.DeSerializeProtocol<net_protocol.S2CQuests>();
        // Passes the full quest list to QuestMgr.OnUpdateQuestState before raising quest change.
        Client.QuestMgr.OnUpdateQuestState(quest.quests);

        Client.DoQuestChange();
    }
    /// <summary>
    /// 登录
    /// </summary>
    private void HandleAuthSuccess(CNetRecvMsg msg)
    {
        net_protocol.S2CPassport passport = msg.DeSerializeProtocol<net_protocol.S2CPassport>();
        // Stores the passport's name, password, type, id, bind and GM flag through CreatePassport
        // before the login success event fires.
        Singleton<CreatePassport>.Instance.OnCreateResp(passport.user_name, passport.password, passport.user_type, passport.user_id,passport.bind,passport.isGM);
        Debug.Log("HandleAuthSuccess msg= " + msg);

        Client.DoLoginSuccess();

    }
    /// <summary>
    /// 错误信息
    /// </summary>
    private void HandleErrorCode(CNetRecvMsg msg)
    {
        net_protocol.S2CErrorCode serverError = msg.DeSerializeProtocol<net_protocol.S2CErrorCode>();
        // Reports the code to DoServerError first, then picks the display: a code with no text in
        // CDataMgr is shown by enum name as a centre tip and unique system text; otherwise it is
        // cast to EClientText and shown. Three codes then trigger follow-up actions.
        Client.Instance.DoServerError(serverError.error_code);

        //Info的翻译
        string backInfor = CDataMgr.GetText(serverError.error_code);
        //Info未翻译
        if (backInfor == null)
        {
            // Formatting an enum yields the member name when the value is defined and the plain
            // number otherwise, so an undefined code -99999 is shown as "-99999".
            backInfor = string.Format("{0}", (Constants)serverError.error_code);
            //提示
            Client.DoTishiCentre(0, backInfor ,2);
            Client.ShowUniqueSystemText(backInfor, 2);
        }
        else
        {
            Debug.Log("error_code=" + serverError.error_code);
            Client.ShowSystemText((EClientText)serverError.error_code);
        }
        
        
        if (serverError.error_code == -21007)
        {
            // This code opens the UI named Dymond2Money.
            Client.DoOpenUI(null, "Dymond2Money");
        }
        //体力消耗完
        if (serverError.error_code == -25200)
        {
            // Stamina purchase is started with both flags false.
            ClientOperator.BuyStamina(false, false);
        }

        if(serverError.error_code == -25510)
        {
			// The tip is the Desc column of the last GemPhysics record: with 5 records, row index
			// 4 is read.
			int recordCount = CDataMgr.GemPhysics.GetRecordCount();
			string tip = CDataMgr.GemPhysics.GetDataByNumber<string>(recordCount-1 ,CEquipGem_Physics.Desc);
			MessageBox messagebox = new MessageBox();
			messagebox.ShowSingleBtn(tip, null);
        }
    }

    private void HandleBulletIn(CNetRecvMsg msg)
    {
        net_protocol.PBString string_value = msg.DeSerializeProtocol<net_protocol.PBString>();
        // The message id travels with the text so DoGMNotification can tell which message
        // delivered it.
        Client.DoGMNotification(string_value.str_value, msg.m_nMsgID);
    }

    private void HandlePingTime(CNetRecvMsg msg)
    {
        // Any ping reply resets the client's ping state; the payload is never read.
        Singleton<Client>.Instance.ResetPing();
    }


    #region[!!!]AchievementHandle

    private void HandleAchiAllComplete(CNetRecvMsg msg)
    {
        // Marks each listed achievement complete, then fires DoAchiChanged once with null rather
        // than once per achievement.
        net_protocol.S2CAchievements AchiInfo = msg.DeSerializeProtocol<net_protocol.S2CAchievements>();
        foreach(net_protocol.PBAchievement info in AchiInfo.achievements)
        {
            Client.AchiMgr.CompleteAchi(info.achi_id,info.complete_time);
        }

        Client.DoAchiChanged(null);
    }

    private void HandleAchiComplete(CNetRecvMsg msg)
    {
        net_protocol.PBAchievement AchiInfo = msg.DeSerializeProtocol<net_protocol.PBAchievement>();

        // Only a non-null result from CompleteAchi shows the completion text with the achievement
        // name and fires the change event with that achievement.
        AchiDataClient CompleteAchi = Client.AchiMgr.CompleteAchi(AchiInfo.achi_id, AchiInfo.complete_time);
        if (CompleteAchi != null)
        {
            Client.ShowSystemText(EClientText.E_CT_5202, CompleteAchi.GetData(WDB_Achi.Name));
            Client.DoAchiChanged(CompleteAchi);
        }
    }

    private void HandleBroadcastAchi(CNetRecvMsg msg)
    {
        net_protocol.S2CBroadcastAchi info = msg.DeSerializeProtocol<net_protocol.S2CBroadcastAchi>();

        // Shows another player's name with the achievement name looked up by id in CDataMgr.Achi.
        Client.ShowSystemText(EClientText.E_CT_5203, info.role_name, CDataMgr.Achi.GetData(info.achievement.achi_id, WDB_Achi.Name));
    }
    #endregion

    #region Pvp
    private void HandlePvpRoomOpened(CNetRecvMsg msg)
    {
        net_protocol.PBInt res = msg.DeSerializeProtocol<net_protocol.PBInt>();
        // The single int in the reply is passed to Pvp.DoRoomCreated.
        Client.Pvp.DoRoomCreated(res.int_value);
    }

    private void HandlePvpRoomFastEntered(CNetRecvMsg msg)
    {
        net_protocol.S2CRoomFastEntered res = msg.DeSerializeProtocol<net_protocol.S2CRoomFastEntered>();
        // Fast entry delivers the room and its player list together in one call.
        Client.Pvp.DoRoomFastEntered(res.room, res.players);
    }

    private void HandlePvpRoomPlayers(CNetRecvMsg msg)
    {
        net_protocol.S2CRoomPlayers res = msg.DeSerializeProtocol<net_protocol.S2CRoomPlayers>();
        Client.Pvp.DoRoomPlayers(res.players);
    }

    private void HandlePvpRoomOuted(CNetRecvMsg msg)
    {
        net_protocol.S2CRoomOuted res = msg.DeSerializeProtocol<net_protocol.S2CRoomOuted>();
        // Both the leaving role id and the master id are forwarded.
        Client.Pvp.DoRoomOuted(res.role_id, res.master_id);
    }
    private void HandlePvpRoomKickRole(CNetRecvMsg msg)
    {
        net_protocol.PBLong res = msg.DeSerializeProtocol<net_protocol.PBLong>();
        // The long value is the role id passed to DoKickRole.
        Client.Pvp.DoKickRole(res.long_value);
    }

    //再pvp练习模式下开始后，客户端接受到该消息来进行切换场景
    private void HandlePvpPracticeStarted(CNetRecvMsg msg)
    {
        //准备玩家信息，跳到PVP1V1场景后需要使用这些玩家信息
        Client.PlayerList.Clear();
        // Clearing first ensures no players from an earlier room remain in Client.PlayerList.
        foreach (PVPRoomPlayer p in PVPController.mSelf.PvpMgr.Players)
        {
            Client.PlayerList.Add(p.m_Attr);
        }

        net_protocol.PBInt sceneId = msg.DeSerializeProtocol<net_protocol.PBInt>();
        // Scene id, type and PvpType are all set before AsyncLoadLevel is started.
        Client.CurrentScene.ID = sceneId.int_value;
        Client.CurrentScene.Type = (int)WGType_pb.E_WEGAME_SCENE_PVP;
        Client.CurrentScene.PvpType = (int)ENUM_PVP_TYPE.Norm_PVP_Old;
        Singleton<Client>.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVP);
    }

    private void HandleS2CCityEnter(CNetRecvMsg msg)
    {
        // Clears the other-player list, then stores city id and position; GameHall loads only once
        // newbie scenes are passed, otherwise only the state changes.
        if (Client.NetCityPlayerList.Count > 0)
            Client.NetCityPlayerList.Clear();

        net_protocol.S2CCityEnter cityEnter = msg.DeSerializeProtocol<net_protocol.S2CCityEnter>();
        Client.CurrentMapID = cityEnter.city_id;
        Client.ClientPos = new Vector3(cityEnter.position.x, cityEnter.position.y, cityEnter.position.z);

        //判断是否是通过新手副本
        if(Client.BattleMgr.IsPassedNewbieScenes)
        {
            Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        }
    }

    ///返回同一个城市玩家进入的消息
    private void HandleEnterNotify(CNetRecvMsg msg)
    {
        net_protocol.S2CCityEnterNotify enterNotify = msg.DeSerializeProtocol<net_protocol.S2CCityEnterNotify>();
        // Each notice appends one entry, so a repeated notice for the same player adds a second
        // entry.
        Client.NetCityPlayerList.Add(enterNotify.player_attr);
        Client.DoCityEnterNotify();
    }
    //返回同一个城市玩家注销的消息。
    private void HandleQuitNotify(CNetRecvMsg msg)
    {
        net_protocol.S2CCityQuitNotify quitNotify = msg.DeSerializeProtocol<net_protocol.S2CCityQuitNotify>();
       // Only role_id is forwarded; NetCityPlayerList is not changed in this handler.
       Client.DoCityQuit(quitNotify.role_id);
    }
    //返回房间列表
    private void HandlePvpRoomList(CNetRecvMsg msg)
    {
        net_protocol.S2CRoomList roomListNetInfo= msg.DeSerializeProtocol<net_protocol.S2CRoomList>();
        // Passes the page index, rooms and room type to DoRoomList.
        Client.Pvp.DoRoomList(roomListNetInfo.index, roomListNetInfo.rooms, roomListNetInfo.room_type);
    }

    /// <summary>
    /// 返回房间内更改房间座位消息。
    /// </summary>
    private void HandlePvpRoomSeatMoved(CNetRecvMsg msg)
    {
        net_protocol.S2CSeatMoved seatMoveNetInfo = msg.DeSerializeProtocol<net_protocol.S2CSeatMoved>();
        // The moved player and the new seat are forwarded together.
        Client.Pvp.DoSeatMoved(seatMoveNetInfo.player, seatMoveNetInfo.seat);
    }

    /// <summary>
    /// 返回准备消息
    /// </summary>
    private void HandlePvpPlayerReadyed(CNetRecvMsg msg)
    {
        net_protocol.PBLong roleIdNetInfo = msg.DeSerializeProtocol<net_protocol.PBLong>();
        // Ready and unready share DoPlayerReadyed and differ only in the boolean passed first.
        Client.Pvp.DoPlayerReadyed(true, roleIdNetInfo.long_value);
    }
    /// <summary>
    /// 返回取消准备消息。
    /// </summary>
    private void HandlePvpPlayerUnreadyed(CNetRecvMsg msg)
    {
        net_protocol.PBLong roleIdNetInfo1 = msg.DeSerializeProtocol<net_protocol.PBLong>();
        Client.Pvp.DoPlayerReadyed(false, roleIdNetInfo1.long_value);
    }

    /// <summary>
    /// 返回多人房间游戏开始消息。
    /// </summary>
    private void HandlePvpGameLoaded(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
        // The int value is handed to PlayPvp, and DoEnterPVP fires after play has started.
        net_protocol.PBInt time = msg.DeSerializeProtocol<net_protocol.PBInt>();
        GetSceneControl().PlayPvp(time.int_value);
        Client.DoEnterPVP();
    }
    /// <summary>
    /// 返回该玩家死亡消息。
    /// </summary>
    private void HandlePvpPlayerDeath(CNetRecvMsg msg)
    {
        // Only dead_type 2 changes the scene: a TO_BE_LOST model is removed as an enemy, any other
        // as a friend, and its UI info is removed; other types only log.
        Debug.Log("----------HandlePvpPlayerDeath");
        if (GetSceneControl() == null)
        {
            return;
        }
        net_protocol.S2CPlayerDead roleid_dead = msg.DeSerializeProtocol<net_protocol.S2CPlayerDead>();
        if (roleid_dead.dead_type == 2)
        {
            ModelGameObject go = GetSceneControl().GetModelGo(roleid_dead.role_id);
            if (go != null)
            {
                if (go.GroupType == (int)ENUM_PVP_GROUPTYPE.TO_BE_LOST)
                {
                    GetSceneControl().RemoveEnemy(roleid_dead.role_id);
                }
                else
                {
                    GetSceneControl().RemoveFriend(roleid_dead.role_id, true);
                }
                GetSceneControl().RemoveUIPlayerInfo(roleid_dead.role_id);
            }
        }
    }
    /// <summary>
    /// 返回多人房间游戏被中断没有开始消息。
    /// </summary>
    private void HandlePvpGameLoaderCanceled(CNetRecvMsg msg)
    {
        // The tie is recorded before the scene check, so it is set even with no scene. With a
        // scene, it quits the room and then goes to GangBattle, re-enters world war, or loads
        // PvPUI, in that priority.
        if (Client.GangMgr.BattleState != ENUM_OWN_BATTLEINFO.ENUM_OWN_BATTLEINFO_NO)
        {
            Client.GangMgr.WinType = (int)WinTag_pb._TIE;
        }
        if (GetSceneControl() == null)
        {
            return;
        }

        CClientSendMessage.SendPvpRoomQuit();
        if (Client.GangMgr.BattleState != ENUM_OWN_BATTLEINFO.ENUM_OWN_BATTLEINFO_NO)
        {
            Client.GangMgr.EnterGangBattleType = ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_PVP;
            Client.NextScene = "GangBattle";
            Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_GangScene);
        }
        else if (Client.PvStrideMgr.bPvsBattle)
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_ENTER);
            // The flag is cleared so a later non-gang cancel falls through to the PvPUI branch.
            Client.PvStrideMgr.bPvsBattle = false;
        }
        else
        {
            Client.NextScene = "PvPUI";
            Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_PVPUI);
        }
        //切换场景后关闭砍杀加速
        Client.NetWork.SetSocketSendNoDeley(false);
    }
    /// <summary>
    /// 返回多人房间游戏完成回应消息。
    /// </summary>
    private void HandlePvpGameEnded(CNetRecvMsg msg)
    {
        // Win type is copied to GangMgr before the scene check, as in the cancel handler, so it is
        // stored even without a scene.
        net_protocol.S2CRoomPvpGameEnded roomPvpGameEndedNetInfo = msg.DeSerializeProtocol<net_protocol.S2CRoomPvpGameEnded>();
        
        if (Client.GangMgr.BattleState != ENUM_OWN_BATTLEINFO.ENUM_OWN_BATTLEINFO_NO)
        {
            Client.GangMgr.WinType = roomPvpGameEndedNetInfo.win;
        }

        if (GetSceneControl() == null)
        {
            return;
        }

        long moneyTem = 0;
        long contributionTem = 0;
        long pvsScoreTem = 0;
        long pvsKillPlayerNumTem = 0;
        if (roomPvpGameEndedNetInfo.awards != null)
        {
            // Each recognised award type overwrites its slot with param1, so with two gold awards
            // only the last counts; null entries and other types are skipped.
            foreach (net_protocol.PBAward award in roomPvpGameEndedNetInfo.awards)
            {
                if (award != null)
                {
                    //决斗场场采金币
                    if (award.type == (int)EnumAwardType.AT_PVP_OLD)
                    {
                        contributionTem = award.param1;
                    }
                    //pvp金币
                    else if (award.type == (int)EnumAwardType.AT_GOLD)
                    {
                        moneyTem = award.param1;
                    }
                    //世界争霸积分
                    else if (award.type == (int)EnumAwardType.AT_WORLDWAR_SCORE)
                    {
                        pvsScoreTem = award.param1;
                    }
                    //PVS击杀玩家数目
                    else if (award.type == (int)EnumAwardType.AT_WORLDWAR_KILL_COUNT)
                    {
                        pvsKillPlayerNumTem = award.param1;
                    }
                }
            }
        }
        // Slots without an award stay 0: a reply with only a gold award of 300 calls
        // PvpGameEnd(win, 300, 0, 0, 0).
        GetSceneControl().PvpGameEnd(roomPvpGameEndedNetInfo.win, moneyTem, contributionTem, pvsKillPlayerNumTem, pvsScoreTem);
    }

    private void HandlerPvpTimeEnd(CNetRecvMsg msg)
    {
        if (GetSceneControl() == null)
        {
            return;
        }
        GetSceneControl().PvpTimeEnd();
    }

    /// <summary>
    /// 处理进入Pve副本的开始消息
    /// </summary>
    private void HandlePveEnterScene(CNetRecvMsg msg)
    {

        // Tower scenes enter by the received scene id; other scenes ignore it and use the room and
        // scene ids stored on PveMoreSceneMgr.
        net_protocol.PBInt sceneId = msg.DeSerializeProtocol<net_protocol.PBInt>();

        if (Client.CurrentScene.IsTower)
        {
            Client.CurrentScene.EnterPveTower(sceneId.int_value);
        }
        else
        {
            Client.CurrentScene.EnterPveMoreGame(Client.PveMoreSceneMgr.CurrBattleRoomId, Client.PveMoreSceneMgr.CurrBattleSceneId);
        }
    }

	private void HandleCastleEnterScene( CNetRecvMsg msg )
	{
		// The message body is not read; room and scene ids come from PveMoreSceneMgr.
		Client.CurrentScene.EnterCastleScene(Client.PveMoreSceneMgr.CurrBattleRoomId, Client.PveMoreSceneMgr.CurrBattleSceneId);
	}

    private void HandleRoomPlayerAttr(CNetRecvMsg msg)
    {
        // Client.PlayerList is cleared before filling, so it ends up holding exactly the players
        // in this reply.
        Client.PlayerList.Clear();
        net_protocol.S2CRooomPlayerAttr roomPlayerAttrNetInfo = msg.DeSerializeProtocol<net_protocol.S2CRooomPlayerAttr>();
        foreach (net_protocol.PlayerAttr playerattrTem in roomPlayerAttrNetInfo.players)
        {
            Client.PlayerList.Add(playerattrTem);
        }
    }

    private void HandlePvpCount(CNetRecvMsg msg)
    {
        net_protocol.PBInt count = msg.DeSerializeProtocol<net_protocol.PBInt>();
        // The new PVP count is passed on to Pvp.DoPvpCountChanged.
        Client.Pvp.DoPvpCountChanged(count.int_value);
    }
    #endregion

    /// <summary>
    /// 处理返回打开擂台安排。
    /// </summary>
    private void HandleArenaOpened(CNetRecvMsg msg)
    {
        net_protocol.S2CArenaOpened arenaOpened = msg.DeSerializeProtocol<net_protocol.S2CArenaOpened>();
        // The adversary list is forwarded as received.
        Client.Pvp.DoArenaOpened(arenaOpened.adversarys);
    }

    /// <summary>
    /// 处理返回打开擂台排名。
    /// </summary>
    private void HandleArenaRank(CNetRecvMsg msg)
    {
    }

    /// <summary>
    /// 处理返回擂台战自己的记录。
    /// </summary>
    private void HandleArenaRecord(CNetRecvMsg msg)
    {
        net_protocol.S2CArenaRecord arenaRecord = msg.DeSerializeProtocol<net_protocol.S2CArenaRecord>();
        // The record list is forwarded as received.
        Client.Pvp.DoArenaRecord(arenaRecord.arenaRecords);
    }
}

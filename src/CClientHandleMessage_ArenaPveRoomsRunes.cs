/*
 * Handles server-to-client messages for the arena, god powers, multi-player PVE rooms and scenes,
 * city players, stamina, daily counters, gems and runes. Each handler decodes its payload in one
 * of two ways: DeSerializeProtocol into a net_protocol class, or UsStructTo.BytesToStuct, which
 * copies raw bytes into a fixed struct. It then writes the result into shared client state
 * (Client, Singleton<Client>.Instance and their managers) and usually raises a Client.Do...
 * notification so listeners can refresh. Most scene handlers return early when GetSceneControl()
 * is null, so their messages are dropped until a scene control exists. HandleRoomBroadcast unwraps
 * a nested message and re-dispatches it through the m_HandleMap table, indexed by message id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public partial class CClientHandleMessage : ILogicHandleMessage
{

    #region 竞技场消息处理
    //更新竞技场地图资源更新数据
    private void HandleArenaInfo(CNetRecvMsg msg)
    {
        // The payload is a single string holding a comma-separated list of relative resource
        // paths.
        net_protocol.PBString protoMsg = msg.DeSerializeProtocol<net_protocol.PBString>();
        Debug.Log("HandleArenaInfo req.str_value = " + protoMsg.str_value);

        // The stored list is replaced on every message, not merged with the previous one.
        Singleton<Client>.Instance.ArenaInfoList = StringParser.ParseCommaSymbol(protoMsg.str_value);

        for (int id = 0; id < Singleton<Client>.Instance.ArenaInfoList.Count; id++)
        {
            // The log runs before the entry is rewritten, so it shows the relative path as sent by
            // the server.
            Debug.Log("Client.Instance.ArenaInfoList[id] = " + Singleton<Client>.Instance.ArenaInfoList[id]);
            // Plain concatenation adds no separator, so an entry "x" becomes exactly
            // persistentDataPath + "x". Any path separator must already be present in the prefix
            // or in the entry.
            Singleton<Client>.Instance.ArenaInfoList[id] = PluginTool.persistentDataPath + Singleton<Client>.Instance.ArenaInfoList[id];
        }
    }

    //处理挑战结束
    private void HandleArenaEnded(CNetRecvMsg msg)
    {
        net_protocol.S2CArenaEnded protoMsg = msg.DeSerializeProtocol<net_protocol.S2CArenaEnded>();
        // The Pvp module processes the end result first, and the activity boss manager is reset
        // afterwards.
        Client.Pvp.DoArenaEnded(protoMsg);
		Singleton<Client>.Instance.ActivityBossMgr.Reset();
    }

    //挑战剩余次数
    private void HandleArenaCount(CNetRecvMsg msg)
    {
        net_protocol.PBInt protoMsg = msg.DeSerializeProtocol<net_protocol.PBInt>();
        // A null result means deserialization failed; the count is forwarded only when a message
        // was decoded.
        if (protoMsg != null)
        {
            Client.Pvp.DoArenaCountChanged(protoMsg.int_value);
        }
        else
        {
            Debug.Log("Error HandleArenaCount DeSerialize failed !!!");
        }
    }

    //发送排名奖励
    private void HandleArenaRankAwards(CNetRecvMsg msg)
    {
        net_protocol.S2CArenaRankAwards protoMsg = msg.DeSerializeProtocol<net_protocol.S2CArenaRankAwards>();

        // Builds one text line per award: a label followed directly by param1, with no space. For
        // example, a Money award with param1 500 adds "Money500\n". Award types not listed in the
        // switch add nothing.
        string s = string.Empty;
        foreach (net_protocol.PBAward award in protoMsg.award)
        {
            switch ((AwardType)award.type)
            {
                case AwardType.AT_Money: s += "Money" + award.param1.ToString() + "\n"; break;
                case AwardType.AT_EXP: s += "EXP" + award.param1.ToString() + "\n"; break;
                case AwardType.AT_Item: s += "EXP" + award.param1.ToString() + "\n"; break;
                case AwardType.AT_DragonStone: s += "Star" + award.param1.ToString() + "\n"; break;
				case AwardType.AT_Honour: s += "Honour" + award.param1.ToString() + "\n"; break;
            }
        }

        // The whole accumulated text is shown once, after every award has been appended.
        Client.ShowUniqueSystemText(s, 1);
    }

    //处理可以开始竞技
    private void HandleArenaStarted(CNetRecvMsg msg)
    {
        // The payload carries the attribute records of the players taking part in the asynchronous
        // match.
        net_protocol.S2CPlayerAttrs protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPlayerAttrs>();
        if (protoMsg != null)
        {
            // The player list and the scene id and type are stored before the level load is
            // started.
            Client.PlayerList = protoMsg.player_attrs;
            Client.CurrentScene.ID = Singleton<Client>.Instance.GetPVPAsyncScene();
            Client.CurrentScene.Type = ESceneType.E_PVPAsync;
			Singleton<Client>.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVPAsync);	
            // Clears the async award data once the load has been requested for this match.
            Client.Pvp.AsyncAwards = null;
        }
        else
        {
            Debug.Log("DeSerialize pvp start data failed !!!!");
        }
    }

    #endregion

    #region 神灵系统
    private void HandleGodPowerResp(CNetRecvMsg msg)
    {
        // Carries the full god power state: flags are rebuilt from the npc and power lists, then
        // an update is raised with no change object and the NONE operation.
        net_protocol.S2CPowers protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPowers>();
        Client.AngelMgr.InitFlag(protoMsg.npc, protoMsg.power);
        Client.DoGodPowerUpdate(null, ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_NONE);
    }

    private void HandlePowerGeneratePatch(CNetRecvMsg msg)
    {
        net_protocol.S2CPowerGenerateBatchResp protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPowerGenerateBatchResp>();
        // The power lists are refreshed before the result is checked, so the UI reflects the batch
        // even when the chain stops.
        Client.AngelMgr.InitFlag(protoMsg.powers.npc, protoMsg.powers.power);
        Client.DoGodPowerUpdate(null, ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_NONE);

        // A result of 1 makes the client send another generate request at once, so batch
        // generation repeats until the server returns a different value. That value is cast to
        // EClientText and shown as a system message.
        if (protoMsg.result == 1)
        {
            CClientSendMessage.SendRequestGeneratePatch();
        }
        else
        {
            Client.ShowSystemText((EClientText)protoMsg.result);
        }
    }

    private void HandlePowSellResp(CNetRecvMsg msg)
    {
        // Selling and picking up share the S2CGodPowerResp message. They differ only in the
        // operation value passed along with the change data.
        net_protocol.S2CGodPowerResp protoMsg = msg.DeSerializeProtocol<net_protocol.S2CGodPowerResp>();
        Client.AngelMgr.InitFlag(protoMsg.godPower.npc, protoMsg.godPower.power);
        Client.DoGodPowerUpdate(protoMsg.change, ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_SELL);
    }

    private void HandlePowPickUp(CNetRecvMsg msg)
    {
        net_protocol.S2CGodPowerResp protoMsg = msg.DeSerializeProtocol<net_protocol.S2CGodPowerResp>();
        Client.AngelMgr.InitFlag(protoMsg.godPower.npc, protoMsg.godPower.power);
        Client.DoGodPowerUpdate(protoMsg.change, ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_PICKUP);
    }

    private void HandlePowerEquip(CNetRecvMsg msg)
    {
        // The equip state is replaced first, then the equip update and DoBreakPower are raised in
        // that order.
        net_protocol.S2CGodPowerEquip protoMsg = msg.DeSerializeProtocol<net_protocol.S2CGodPowerEquip>();
        Client.AngelMgr.InitPowerEqip(protoMsg.godPowerEquips);
        Client.DoGodPowerEquipUpdate();
        Client.DoBreakPower();
    }

    private void HandlePowerGodPowerMerge(CNetRecvMsg msg)
    {
        net_protocol.S2CGodPowerMergeMessage protoMsg = msg.DeSerializeProtocol<net_protocol.S2CGodPowerMergeMessage>();
        Client.DoGodPowerMerge(protoMsg);
    }

    /// <summary>
    /// 处理装备容量
    /// </summary>
    /// <param name="msg"></param>
    private void HandlePowerOpenSize(CNetRecvMsg msg)
    {
        // Only the open equip capacity changes here; the equip update is raised so views can show
        // the new size.
        net_protocol.S2CGodPowerEquipOpenSize protoMsg = msg.DeSerializeProtocol<net_protocol.S2CGodPowerEquipOpenSize>();
        Client.AngelMgr.ChangeOpenSize(protoMsg.equipOpenSize);
        Client.DoGodPowerEquipUpdate();
    }
    #endregion

    #region 多人副本信息
    // 房间列表
    private void HandlerS2CPveRoomList(CNetRecvMsg msg)
    {
		// The room handlers deserialize first and forward only when PVEMoreControl.mSelf exists;
		// otherwise the decoded message is discarded.
		net_protocol.S2CPveRoomList protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPveRoomList>();
        if (PVEMoreControl.mSelf != null)
        {
            PVEMoreControl.mSelf.AddRoomList(protoMsg);
        }
    }

    // 创建房间
    private void HandlerS2CPveCreateRoom(CNetRecvMsg msg)
    {
		net_protocol.S2CPveCreateRoom protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPveCreateRoom>();
        if (PVEMoreControl.mSelf != null)
        {
            PVEMoreControl.mSelf.CreateRoom(protoMsg);
        }
    }

    // 进入房间
    private void HandlerS2CPveEnterRoom(CNetRecvMsg msg)
    {
		net_protocol.S2CPveEnterRoom protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPveEnterRoom>();
        if (PVEMoreControl.mSelf != null)
        {
            PVEMoreControl.mSelf.EnterRoom(protoMsg);
        }
    }
    private void HandlerS2CPveEnterRoomSeat(CNetRecvMsg msg)
    {
		// Forwards a seat assignment inside a room, under the same mSelf guard as the other room
		// handlers.
		net_protocol.S2CPveEnterRoomSeat protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPveEnterRoomSeat>();
        if (PVEMoreControl.mSelf != null)
        {
            PVEMoreControl.mSelf.EnterRoomSeat(protoMsg);
        }
    }

    // 退出房间
    private void HandlerS2CPveOperateRoomSeat(CNetRecvMsg msg)
    {
		net_protocol.S2CPveOperateRoomSeat protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPveOperateRoomSeat>();
        if (PVEMoreControl.mSelf != null)
        {
            PVEMoreControl.mSelf.OperateRoomSeat(protoMsg);
        }
    }

    // 房间开始
    private void HandlerS2CPveRoomStart(CNetRecvMsg msg)
    {
		net_protocol.S2CPveRoomStart protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPveRoomStart>();
        if (PVEMoreControl.mSelf != null)
        {			
            PVEMoreControl.mSelf.RoomStart(protoMsg);
        }
    }

    // 场景加载完成
    private void HandlerS2CPveGameSceneLoaded(CNetRecvMsg msg)
    {
        // GetSceneControl() is called once for the guard and again for the call itself.
        if (null == GetSceneControl())
		{
			return;
		}
        GetSceneControl().StartPveMore();
    }

    // 副本配置
    private void HandlerS2CPveLoadSceneConfig(CNetRecvMsg msg)
    {
        if (null == GetSceneControl())
		{
			return;
		}
        // GetBuffer returns the MemoryStream's whole underlying array, and the struct is read from
        // its start. The struct layout must match the server's byte layout exactly.
        UsPveLoadSceneConfig protoMsg = (UsPveLoadSceneConfig)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveLoadSceneConfig));
        GetSceneControl().LoadSceneConfig(protoMsg.scene_name);
    }
    // 切换前的场景消息
    private void HandlerS2CPveBeforeInit(CNetRecvMsg msg)
    {
        if (null == GetSceneControl())
		{
			return;
		}
        UsPveBeforeInit protoMsg = (UsPveBeforeInit)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveBeforeInit));
        // Only type 2 is acted on; every other type is ignored.
        switch (protoMsg.type)
        {
            case 2:
                // AddCrossMsg takes order_id before session, and the struct position is copied
                // field by field into a Vector3.
                GetSceneControl().AddCrossMsg(protoMsg.id, protoMsg.order_id, protoMsg.session, new Vector3(protoMsg.position.x, protoMsg.position.y, protoMsg.position.z), protoMsg.out_type, protoMsg.dir, protoMsg.zoom, protoMsg.next_scene);
                break;
            default:
                break;
        }
    }
    // 切换场景消息
	private void HandlerS2CPveCross(CNetRecvMsg msg)
	{
        if (null == GetSceneControl())
		{
			return;
		}
        UsPveCross protoMsg = (UsPveCross)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveCross));
		// Unlike AddCrossMsg above, AddSceneCross takes session before order_id and ends with a
		// count instead of a next scene.
		GetSceneControl().AddSceneCross(protoMsg.id, protoMsg.session, protoMsg.order_id, new Vector3(protoMsg.position.x, protoMsg.position.y, protoMsg.position.z), protoMsg.out_type, protoMsg.dir, protoMsg.zoom, protoMsg.count);
	}
    // 切换前的场景删除传输点
    private void HandlerS2CPveClearCross(CNetRecvMsg msg)
    {
        if (null == GetSceneControl())
		{
			return;
		}
        UsPveClearCross protoMsg = (UsPveClearCross)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveClearCross));
        // Passes both the current session and the target session so the scene control can find the
        // transfer point to remove.
        GetSceneControl().SceneClearCross(protoMsg.id, protoMsg.session, protoMsg.target_session);
    }
    // 角色死亡消息
	private void HandlerS2CPvePlayerDead(CNetRecvMsg msg)
	{
        if (null == GetSceneControl())
		{
			return;
		}
        net_protocol.S2CPvePlayerDead protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPvePlayerDead>();
        // Only dead_type 2 removes the model; other death types are not handled here.
        if (protoMsg.dead_type == 2)
        {
            ModelGameObject go = GetSceneControl().GetModelGo(protoMsg.role_id);
            if (go != null)
            {
                // 删除登录时的敌人
                if (go.GroupType == SceneGroupType.EnemyGroup)
                {
                    GetSceneControl().RemoveEnemy(protoMsg.role_id);
                }
                else
                {
                    GetSceneControl().RemoveFriend(protoMsg.role_id, true);                    
                }
                // 删除血条
                // 多人主城
                if (SceneControl.mSelf.SceneType == ESceneType.E_PVE_MORE && Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_PUSH_TOWER)
                {
                    SceneControl.mSelf.RemoveUIPlayerInfo(protoMsg.role_id);
                }
                //组队副本
                else if (SceneControl.mSelf.SceneType == ESceneType.E_PVE_MORE && Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_BALANCE_TOWER)
                {
					SceneControl.mSelf.RemoveUIPlayerInfo(protoMsg.role_id);
                }
                // 野外Boss场景
                else if (SceneControl.mSelf.SceneType == ESceneType.E_PVE_MORE && Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_FIELD_BOSS)
                {
                    SceneControl.mSelf.RemovePlayerInFieldBoss(protoMsg.role_id);
                }
                else
                {
                    SceneControl.mSelf.RemoveUIPlayerInfo(protoMsg.role_id, GetSceneControl().UILPlayerPanel);
                }
            }
        }
	}
    // 下一个场景连接SERVER TIMER消息
    private void HandlerS2CPveGameSceneMainAi(CNetRecvMsg msg)
    {
        net_protocol.S2CPveGameSceneMainAi protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPveGameSceneMainAi>();
        // With no scene control yet, the message only sets IsPveMoreServer on the current scene.
        // With one, main_ai and curr_order are passed straight on.
        if (null == GetSceneControl())
        {
            Client.CurrentScene.IsPveMoreServer = true;            
        }
        else
        {
            GetSceneControl().PveMoreMainAi(protoMsg.main_ai, protoMsg.curr_order);            
        }
    }
    // 创建剧情
    private void HandlerS2CPveGameInitScene(CNetRecvMsg msg)
    {
        if (null == GetSceneControl())
		{
			return;
		}
        UsPveGameInitScene protoMsg = (UsPveGameInitScene)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveGameInitScene));
		// Negative order ids are ignored, so no scene is initialised for them.
		if(protoMsg.order_id >= 0)
		{		
			GetSceneControl().InitScene(protoMsg.order_id);	
		}
    }
    // 添加怪物
    private void HandlerS2CPveAddMonster(CNetRecvMsg msg)
    {
        if (null == GetSceneControl())
		{
			return;
		}

        UsPveAddMonster protoMsg = (UsPveAddMonster)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveAddMonster));
        // Only positive session ids spawn a monster; zero or negative values are dropped.
        if (protoMsg.session > 0)
        {
			Vector3 p;
			p = new Vector3();
			p.x = protoMsg.position.x;
			p.y = protoMsg.position.y;
			p.z = protoMsg.position.z;
            GetSceneControl().AddMonsterMsg(protoMsg.brush_monster_index, protoMsg.session, protoMsg.model_id, protoMsg.order_id, p, protoMsg.dir, protoMsg.Batch);   
        }       
    }
	// 添加怪物(守城)
    private void HandleS2CPveCastleBrushMonster(CNetRecvMsg msg)
    {
		// The castle handlers test SceneControl.mSelf directly rather than GetSceneControl().
		if (null == SceneControl.mSelf)
		{
			return;
		}
		
        UsPveCastleBrushMonster protoMsg = (UsPveCastleBrushMonster)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveCastleBrushMonster));
        if (protoMsg.session > 0)
        {
            Vector3 position = new Vector3(protoMsg.position.x, protoMsg.position.y, protoMsg.position.z);
            SceneControl.mSelf.CastleBrushMonsterMsg(protoMsg.session, protoMsg.model_id, position, protoMsg.dir, protoMsg.Batch);
        }
    }
	// 怪物统计(守城)
    private void HandleS2CPveCastlePassMonster(CNetRecvMsg msg)
    {
		if (null == SceneControl.mSelf)
		{
			return;
		}

		UsPveCastlePassMonster protoMsg = (UsPveCastlePassMonster)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveCastlePassMonster));
		if (protoMsg.session > 0)
		{
			// The counts go to Client.PveCastle, not to the scene control, but the handler still
			// requires SceneControl.mSelf to be non-null.
			Client.PveCastle.PassMonsterMsg(protoMsg.session, protoMsg.passCount, protoMsg.deathCount, protoMsg.totleCount, protoMsg.brushGroup);
		}

    }
	
    //副本中的go消息 无论是录制副本还是主城副本 都需要播放go动画
    private void HandlerS2CPveGo(CNetRecvMsg msg)
    {
        if (null == GetSceneControl())
		{
			return;
		}

        UsPveGoGo protoMsg = (UsPveGoGo)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveGoGo));
        GetSceneControl().PlayGoAndSetSceneOrder(protoMsg.scene_order);
    }

    //录制副本服务器发送此消息告诉客户端可以开启剧情，播放go。主城副本中录制的副本都是编辑器里
    //自动去触发，因为不需要网络消息
    private void HandlerS2CPveGameSceneOrderStart(CNetRecvMsg msg)
    {
        if (null == GetSceneControl())
		{
			return;
		}

        net_protocol.S2CPveGameSceneOrderStart protoMsg = msg.DeSerializeProtocol<net_protocol.S2CPveGameSceneOrderStart>();
        GetSceneControl().StartOrderMsg(protoMsg.scene_order);
    }

    // 副本通关
    private void HandlerS2CPveEnd(CNetRecvMsg msg)
    {
        if (null == GetSceneControl())
		{
			return;
		}

        // The result value from the struct is handed unchanged to PveEnd.
        UsPveEnd protoMsg = (UsPveEnd)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPveEnd));
        GetSceneControl().PveEnd(protoMsg.result);
    }
    // 下一场景人物位置
    private void HandlerS2CPvePlayerPosition(CNetRecvMsg msg)
    {
        if (null == GetSceneControl())
		{
			return;
		}
        // Carries a session, the target scene id and the position to use in that next scene.
        UsPvePosition protoMsg = (UsPvePosition)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(UsPvePosition));
        GetSceneControl().NextSceneMsg(protoMsg.session, protoMsg.scene_id, new Vector3(protoMsg.position.x, protoMsg.position.y, protoMsg.position.z));
    }

 
    #endregion

    #region
    private void HandlePrestige(CNetRecvMsg msg)
    {
        net_protocol.PBLong protoMsg = msg.DeSerializeProtocol<net_protocol.PBLong>();
        // The difference is computed before the role's prestige is overwritten. For example, old
        // 120 and new 150 store 30 in Pvp.Prestige. The long value is cast to int.
        Client.Pvp.Prestige = (int)protoMsg.long_value - Client.ClientRole.prestige;
        Client.ClientRole.prestige = (int)protoMsg.long_value;
        Client.DoPrestigeChanged((int)protoMsg.long_value);
    }
    #endregion

    #region
    private void HandlePvpInfo(CNetRecvMsg msg)
    {
        net_protocol.PBPvpInfo protoMsg = msg.DeSerializeProtocol<net_protocol.PBPvpInfo>();
        Client.Pvp.DoPvpInfoChanged(protoMsg);
    }
    #endregion

    #region
    private void HandleIncreaseAngelBag(CNetRecvMsg msg)
    {
        net_protocol.PBInt protoMsg = msg.DeSerializeProtocol<net_protocol.PBInt>();
        // The new size is stored on the role and pushed into the inventory before both
        // notifications are raised.
        Client.ClientRole.godpower_bag_size = protoMsg.int_value;
        Client.Inventory.SetAngleMagSize(Client.ClientRole.godpower_bag_size);
        Client.DoAngelBagSizeChanged();
        Client.DoInventoryChange();
    }
    #endregion

    #region

    private void HandleCityWalkNotify(CNetRecvMsg msg)
    {
        net_protocol.S2CCityMoveNotify protoMsg = msg.DeSerializeProtocol<net_protocol.S2CCityMoveNotify>();
        // The cached attribute record is updated when the player is known; the model movement
        // below runs independently of that lookup.
        net_protocol.PlayerAttr player = Client.GetPlayer(protoMsg.role_id);
        if (null != player)
        {
            player.cityPosition = protoMsg.position;
        }

        // 主城角色移动
        if (protoMsg.role_id > 0)
        {
            CityControl CityCtrl = CityControl.GetCitySceneControl();
            if (CityCtrl != null)
            {
                ModelGameObject go = CityControl.GetCitySceneControl().GetGameObject(protoMsg.role_id);
                if (go != null)
                {
                        go.CMove.BeginMoveMsg(new Vector3(protoMsg.position.x, protoMsg.position.y, protoMsg.position.z), Vector3.zero, new Vector3(protoMsg.position.x, protoMsg.position.y, protoMsg.position.z), 1, 0);
                }
            }
        }
    }

    #endregion

    #region

    private void HandleOffLineExp(CNetRecvMsg msg)
    {
        net_protocol.PBLong protoMsg = msg.DeSerializeProtocol<net_protocol.PBLong>();
        Client.DoOffLineExp(protoMsg.long_value);
    }

    #endregion

    #region
    private void HandleCityEquip(CNetRecvMsg msg)
    {
        net_protocol.PlayerAttr protoMsg = msg.DeSerializeProtocol<net_protocol.PlayerAttr>();
        // The cached record's body and weapon are updated when present, but DoCityEquip is raised
        // even when the player is unknown.
        net_protocol.PlayerAttr player = Client.GetPlayer(protoMsg.role_id);
        if (null != player)
        {
            player.body = protoMsg.body;
            player.weapon = protoMsg.weapon;
        }
        Client.DoCityEquip(protoMsg.role_id, protoMsg.body, protoMsg.weapon);
    }
    #endregion
    #region
    private void HandleDisplayNetPlayer(CNetRecvMsg msg)
    {
        net_protocol.S2CCityEnter protoMsg = msg.DeSerializeProtocol<net_protocol.S2CCityEnter>();
        // The city player list is fully replaced with the incoming players, and the hidden flag is
        // reset to 0 so they are shown.
        if (Client.NetCityPlayerList.Count > 0)
        {
            Client.NetCityPlayerList.Clear();
        }
        foreach (net_protocol.PlayerAttr net_player in protoMsg.players)
        {
            Client.NetCityPlayerList.Add(net_player);
        }
        Client.HideNetPlayer = 0;
        Client.DoCityHideNetPlayer(0);
    }

    private void HandleHiddenNetPlayer(CNetRecvMsg msg)
    {
        // Reads no payload; it sets the hidden state to 1 and notifies.
        Client.HideNetPlayer = 1;
        Client.DoCityHideNetPlayer(1);
    }
    #endregion
    #region
    private void HandleStamina(CNetRecvMsg msg)
    {
        net_protocol.PBLong protoMsg = msg.DeSerializeProtocol<net_protocol.PBLong>();
        Client.DoStamina(protoMsg.long_value);
    }
    /// <summary>
    /// This overload computes a local stamina tick. The config value for key 125 is the cap and key
    /// 167 is the increment. Nothing happens when stamina is below 0 or above the cap. Otherwise
    /// the sum is clamped; for example, cap 100, increment 5 and stamina 98 give 103, clamped to
    /// 100.
    /// </summary>
    private void HandleStamina()
    {
        int staminamax = CDataMgr.GetGameConfig(125);
        if (Client.ClientRole.stamina < 0 || Client.ClientRole.stamina > staminamax)
        {
            return;
        }
        int staminaadd = CDataMgr.GetGameConfig(167);
        int newstamina = Client.ClientRole.stamina + staminaadd;
        newstamina = (newstamina > staminamax) ? staminamax : newstamina;
        Client.DoStamina(newstamina);
    }
    #endregion
    #region
    private void HandleVIPLevelUpdate(CNetRecvMsg msg)
    {
        net_protocol.PBLong protoMsg = msg.DeSerializeProtocol<net_protocol.PBLong>();
        Client.VipMgr.VipLevelUpdate(protoMsg.long_value);
        Client.DoVIPLevelUpdate(protoMsg.long_value);
    }
    #endregion
    #region  炼金
    private void HandleAlchemy(CNetRecvMsg msg)
    {
        net_protocol.S2CAlchemy protoMsg = msg.DeSerializeProtocol<net_protocol.S2CAlchemy>();
        // nextDisplayType is turned into a bool: 1 gives true and any other value gives false.
        Client.DoAlchemy(protoMsg.max_count, protoMsg.use_count, protoMsg.money, protoMsg.displayType, protoMsg.nextDisplayType == 1 ? true : false);
    }
    #endregion
    #region 每日领取情况

    private void HandleDailyAwardDraw(CNetRecvMsg msg)
    {
        net_protocol.PBInt protoMsg = msg.DeSerializeProtocol<net_protocol.PBInt>();
        // The draw state is updated first, then DoReleaseAwardGainItem is raised with 2.
        Client.DoDailyAwardDraw(protoMsg.int_value);
        Client.DoReleaseAwardGainItem(2);
    }
    #endregion

    #region 

    private void HandleHangAction(CNetRecvMsg msg)
    {
        net_protocol.S2CHang protoMsg = msg.DeSerializeProtocol<net_protocol.S2CHang>();

        Client.DoHangAction(protoMsg.scene_id, protoMsg.total_count, protoMsg.awards);
    }
    #endregion

    #region

    private void HandleSceneRelive(CNetRecvMsg msg)
	{
        // The log runs before the scene check, so it appears even when the relive is dropped.
        Debug.Log("relive");
		if (null == GetSceneControl())
		{
			return;
		}

        net_protocol.PBInt protoMsg = msg.DeSerializeProtocol<net_protocol.PBInt>();
        GetSceneControl().ReliveMsg(protoMsg.int_value);
	}
    #endregion


    #region 数据重置
    private void HandleDailyDataReset(CNetRecvMsg msg)
    {
        net_protocol.S2CDailyDataReset protoMsg = msg.DeSerializeProtocol<net_protocol.S2CDailyDataReset>();
        // The daily reset reapplies alchemy counts with display type 0 and false for the next
        // display flag.
        Client.DoAlchemy(protoMsg.alchemy.max_count, protoMsg.alchemy.use_count, protoMsg.alchemy.money, 0,false);
        Client.DoDayCountReset(protoMsg.day_count.day_count);

        // The per-scene counter list is created on first use, so the merge below can rely on it
        // existing.
        if (Singleton<Client>.Instance.m_HeroDayCountList == null)
        {
            Singleton<Client>.Instance.m_HeroDayCountList = new List<net_protocol.PBCount>();
        }

        // 全部数据刷新
        foreach (net_protocol.PBCount cCount in protoMsg.scene_day_count.scene_day_count)
        {
            // Entries with id 0 or below are skipped. A matching id updates count and count2 in
            // place; otherwise the incoming object is appended. For example, a stored entry {id 3,
            // count 1} plus incoming {3, 0} and {7, 2} leaves id 3 at 0 and adds id 7. Entries
            // absent from the message keep their old values.
            if (cCount.id > 0)
            {
                bool bFind = false;
                foreach (net_protocol.PBCount chCount in Singleton<Client>.Instance.m_HeroDayCountList)
                {
                    if (cCount.id == chCount.id)
                    {
                        chCount.count = cCount.count;
                        chCount.count2 = cCount.count2; // 已购买数量
                        bFind = true; // 找到
                        break;
                    }
                }
                if (!bFind)
                {
                    Singleton<Client>.Instance.m_HeroDayCountList.Add(cCount);
                }
            }
        }
        Client.DoBuySceneCount(); // 相应每日场景购买数量
    }

    private void HandleDataCount(CNetRecvMsg msg)
    {
        net_protocol.PBCount protoMsg = msg.DeSerializeProtocol<net_protocol.PBCount>();
        // A null result means deserialization failed, and only a successful decode is forwarded.
        if (protoMsg != null)
        {
            Singleton<Client>.Instance.DoUpdateDataCount(protoMsg);
        }
        else
        {
            Debug.Log("Error HandleDataCount DeSerialize failed !!!");
        }
    }
    #endregion

    #region 刷新角色BUFF状态
    private void HandleBuffers(CNetRecvMsg msg)
    {
        if (null == GetSceneControl())
		{
			return;
		}
        // The struct holds three fixed buffer slots, and number says how many are valid. Slots are
        // processed in order, stopping when the processed count reaches number. So number 0
        // applies none, 2 applies buffer0 and buffer1, and any value above 3 applies all three.
        NewUsBuffers protoMsg = (NewUsBuffers)UsStructTo.BytesToStuct(msg.m_DataMsg.GetBuffer(), typeof(NewUsBuffers));
        if (protoMsg.session_id > 0)
        {
            // A missing or dead role ignores the whole message, as does a session id of 0 or
            // below.
            ModelGameObject RoleObj = GetSceneControl().GetModelGo(protoMsg.session_id);
            if (RoleObj != null && !RoleObj.IsDead)
            {
                int nCount = 0;
                if (nCount == protoMsg.number)
                {
                    return;
                }
                ModelBuffer mBuffer = new ModelBuffer();
                mBuffer.ParseBuffer(protoMsg.buffer0);
                // Each buffer is marked as server-originated before ProcessBuffer receives it.
                mBuffer.IsFromServer = true;
                RoleObj.CBuffer.ProcessBuffer(mBuffer, 0);
                ++nCount;

                if (nCount == protoMsg.number)
                {
                    return;
                }
                mBuffer = new ModelBuffer();
                mBuffer.ParseBuffer(protoMsg.buffer1);
                mBuffer.IsFromServer = true;
                RoleObj.CBuffer.ProcessBuffer(mBuffer, 0);
                ++nCount;

                if (nCount == protoMsg.number)
                {
                    return;
                }
                mBuffer = new ModelBuffer();
                mBuffer.ParseBuffer(protoMsg.buffer2);
                mBuffer.IsFromServer = true;
                RoleObj.CBuffer.ProcessBuffer(mBuffer, 0);
            }
        }
    }
    #endregion

    private void HandleDayCountUpdate(CNetRecvMsg msg)
    {
        net_protocol.PBDayCount protoMsg = msg.DeSerializeProtocol<net_protocol.PBDayCount>();
        if (protoMsg != null)
        {
            Client.DoDayCountUpdate(protoMsg);
        }
        else
        {
            Debug.Log("Error HandleDayCountUpdate DeSerialize failed!!!");
        }
    }

	/// <summary>
	/// 处理玩家通告
	/// </summary>
	private void HandleSplurge(CNetRecvMsg msg)
	{
		net_protocol.S2CSplurge protoMsg = msg.DeSerializeProtocol<net_protocol.S2CSplurge>();
		
		// The announcement fields are forwarded as received, with no local state change.
		Client.DoSplurge(protoMsg.role_name, protoMsg.type, protoMsg.param1, protoMsg.param2, protoMsg.param3);
	}

    #region 宝石系统
	/// <summary>
	/// 宝石合成
	/// </summary>
	/// <param name="msg"></param>
	private void HandleGemMerge(CNetRecvMsg msg)
	{
		net_protocol.S2CGemMerge protoMsg = msg.DeSerializeProtocol<net_protocol.S2CGemMerge>();
		
		// The merge notification is raised first. The tip text is then formatted from E_CT_101,
		// with the item's table name as {0} and item_count as {1}.
		Client.DoGemMerge(protoMsg.item_id);

        string name = CDataMgr.Item.GetData<string>(protoMsg.item_id, CItemTableField.ItemName);
        string result = string.Format(CDataMgr.GetText(EClientText.E_CT_101), name, protoMsg.item_count);
        Client.DoTishiCentre(0, result, 0);
	}

	/// <summary>
	/// 宝石镶嵌
	/// </summary>
	/// <param name="msg"></param>
	private void HandleGemEmbed(CNetRecvMsg msg)
	{
		net_protocol.S2CGemSlot protoMsg = msg.DeSerializeProtocol<net_protocol.S2CGemSlot>();
		// Embed, unload and slot-making all use S2CGemSlot. Each one updates the gem map before
		// raising its notification with the same slot fields.
		Client.GemStoneMgr.UpdateGemMap(protoMsg);
		
		Client.DoGemEmbed(protoMsg.mercenary_slot, protoMsg.part_id, protoMsg.gem_slot, protoMsg.gem_id, protoMsg.is_red_equip_gem);
	}

	/// <summary>
	/// 宝石初始化
	/// </summary>
	/// <param name="msg"></param>
	private void HandleGemEnter(CNetRecvMsg msg)
	{
		net_protocol.S2CGem protoMsg = msg.DeSerializeProtocol<net_protocol.S2CGem>();
		// Builds the gem map from the full gem state sent by the server.
		Client.GemStoneMgr.InitGemMap(protoMsg);
	}

	/// <summary>
	/// 宝石卸载
	/// </summary>
	/// <param name="msg"></param>
	private void HandleGemUnLoad(CNetRecvMsg msg)
	{
		net_protocol.S2CGemSlot protoMsg = msg.DeSerializeProtocol<net_protocol.S2CGemSlot>();
		Client.GemStoneMgr.UpdateGemMap(protoMsg);
		Client.DoGemUnLoad(protoMsg.mercenary_slot, protoMsg.part_id, protoMsg.gem_slot, protoMsg.gem_id, protoMsg.is_red_equip_gem);
	}

	/// <summary>
	/// 宝石打孔
	/// </summary>
	/// <param name="msg"></param>
	private void HandleGemMakeSlot(CNetRecvMsg msg)
	{
		net_protocol.S2CGemSlot protoMsg = msg.DeSerializeProtocol<net_protocol.S2CGemSlot>();
		Client.GemStoneMgr.UpdateGemMap(protoMsg);
		
		Client.DoGemMakeSlot(protoMsg.mercenary_slot, protoMsg.part_id, protoMsg.gem_slot, protoMsg.gem_id, protoMsg.is_red_equip_gem);
	}
    #endregion

	#region 添加房间广播返回处理
	/// <summary>
	/// Handles the room broadcast.
	/// </summary>
	/// <param name="msg">Message.</param>
	private void HandleRoomBroadcast(CNetRecvMsg msg)
	{
		// The payload starts with a 4-byte inner message id, read with BitConverter in the
		// machine's byte order, followed by the inner message body.
		byte[] bytes = new byte[4];
		// The position is reset because the stream may already sit at its end after being filled.
		msg.m_DataMsg.Position = 0;
		msg.m_DataMsg.Read(bytes, 0, 4);

		CNetRecvMsg innerMsg = new CNetRecvMsg();
		innerMsg.m_nMsgID = BitConverter.ToInt32(bytes, 0);
		innerMsg.m_DataMsg = new MemoryStream();
		
		// The rest of the stream, Length minus 4 bytes, is copied into a fresh stream for the
		// inner message. A payload shorter than 4 bytes gives a negative array size, which throws.
		bytes = new byte[msg.m_DataMsg.Length - 4];
		msg.m_DataMsg.Read(bytes, 0, bytes.Length);
		innerMsg.m_DataMsg.Write(bytes, 0, bytes.Length);

		// Ids outside the handler table are dropped silently; ids inside it with no handler are
		// logged.
		if (innerMsg.m_nMsgID < 0 || innerMsg.m_nMsgID >= m_HandleMap.Length)
			return;

		OnHandleOneMessage handler = m_HandleMap[innerMsg.m_nMsgID];
		if (handler != null)
		{
			handler(innerMsg);
		}
		else
		{
			MonoBehaviour.print("This Message could not be processed :" + msg.m_nMsgID);
		}
	}
    #endregion

    #region 野外Boss活动处理
    private void HandleMonterActive(CNetRecvMsg msg)
    {    
        // Receiving this message only sends a request back to the server; no payload is read.
        CClientSendMessage.SendMonterActive();
    }
    #endregion
    #region //星图属性处理
    /// <summary>
    /// 星图信息
    /// </summary>
    /// <param name="msg"></param>
    private void HandleConstellationIn(CNetRecvMsg msg)
    {
        net_protocol.S2CConstellationGoInto protoMsg = msg.DeSerializeProtocol<net_protocol.S2CConstellationGoInto>();
        // The constellation and both rune maps are reset before being rebuilt from the message.
        Client.RuneMgr.InitConstellation();         //初始化星图
        Client.RuneMgr.RuneDataMap.Clear();         //清空符文信息
        Client.RuneMgr.RedRuneDataMap.Clear();      //清空红色符文信息
        net_protocol.S2CRuneResonanceLevel m_Level = new net_protocol.S2CRuneResonanceLevel();
        for (int i = 0; i < protoMsg.constellation_runes.Count; i++)
        {
            Client.RuneMgr.RuneDataMap.Add(protoMsg.constellation_runes[i].id, protoMsg.constellation_runes[i].rune_slots);
            // A red rune slot is applied only when the constellation carries one.
            if (protoMsg.constellation_runes[i].red_rune_slot != null)
                Client.RuneMgr.UpdateRedRuneSlot(protoMsg.constellation_runes[i].red_rune_slot);

            // Builds one resonance record per constellation, copying its id, level and every rune
            // slot.
            net_protocol.PBRuneResonanceLevel rArr = new net_protocol.PBRuneResonanceLevel();
            rArr.item_id = protoMsg.constellation_runes[i].id;
            rArr.level = protoMsg.constellation_runes[i].level;
            for (int j = 0; j < protoMsg.constellation_runes[i].rune_slots.Count; j++)
            {
                rArr.rune_star.Add(protoMsg.constellation_runes[i].rune_slots[j]);
            }
            m_Level.rune_resonance.Add(rArr);

            // MaxOpenCons is raised to id + 1 and capped at MaxOpenNum. It is not reset at the
            // start, so it never decreases here. For example, ids 0, 1 and 2 give 3, or 2 if
            // MaxOpenNum is 2.
            if ((protoMsg.constellation_runes[i].id + 1) > Client.RuneMgr.MaxOpenCons) //星图最大开放数量控制
            {
                int key = (protoMsg.constellation_runes[i].id + 1);
                Client.RuneMgr.MaxOpenCons = (key > RuneManagerSystem.MaxOpenNum) ? RuneManagerSystem.MaxOpenNum : key;
            }
        }
        Client.RuneMgr.ResonanceLevel = m_Level;
        Client.RuneMgr.ConsScene = protoMsg.constellation_scene; //星图场景
        Client.DoConstellationGoIn();
        // Unused assets are unloaded after the notification has been raised.
        Resources.UnloadUnusedAssets();
    }
    #endregion
    #region 星图挑战
    //星图挑战处理
    private void HandleConstellationPassed(CNetRecvMsg msg)
    {
        net_protocol.PBConstellationScene protoMsg = msg.DeSerializeProtocol<net_protocol.PBConstellationScene>();
        // The same message object is assigned to both ConsScene and TempScene.
        Client.RuneMgr.ConsScene = protoMsg;
        Client.RuneMgr.TempScene = protoMsg;
    }
    #endregion
    #region 符文能量变化
    //能量变化处理
    private void HandleRuneStoneChange(CNetRecvMsg msg)
    {
        net_protocol.PBInt protoMsg = msg.DeSerializeProtocol<net_protocol.PBInt>();
        // The new rune stone amount replaces the role's value before listeners are notified.
        Client.ClientRole.rune_stone = protoMsg.int_value;
        Client.DoRuneStoneChange();
    }
    #endregion
    #region 符文镶嵌
    //镶嵌符文处理
    private void HandleRuneEmmed(CNetRecvMsg msg)
    {
        net_protocol.S2CRuneSlot protoMsg = msg.DeSerializeProtocol<net_protocol.S2CRuneSlot>();
        Client.RuneMgr.UpdateSlot(protoMsg);
        // Embedding raises the rune update with 1, while unload and slot attribute changes pass 0.
        Client.DoRuneUpdate(1);
    }
    #endregion
    #region 符文卸载
    //符文卸载处理
    private void HandleRuneUnLoad(CNetRecvMsg msg)
    {
        net_protocol.S2CRuneUnload protoMsg = msg.DeSerializeProtocol<net_protocol.S2CRuneUnload>();
        // The unload is keyed by the equipped item id and the rune slot from the message.
        Client.RuneMgr.UpLoadSlot(protoMsg.equip_item_id, protoMsg.rune_slot);
        Client.DoRuneUpdate(0);
    }
    #endregion
    #region 符文槽属性处理
    //符文槽属性处理
    private void HandleRuneSlotUpdate(CNetRecvMsg msg)
    {
        net_protocol.S2CRuneSlot protoMsg = msg.DeSerializeProtocol<net_protocol.S2CRuneSlot>();
        // Only slot attributes change here, through UpdateSlotAttr rather than UpdateSlot.
        Client.RuneMgr.UpdateSlotAttr(protoMsg);
        Client.DoRuneUpdate(0);
    }
    #endregion
}

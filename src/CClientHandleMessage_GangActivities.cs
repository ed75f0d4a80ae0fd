/*
 * Handles server-to-client messages for runes, skills, shop purchases, VIP and charge awards, PvE
 * rooms, guild data and guild war, timed activities, ranks and some account notices. Each handler
 * deserializes the message body with DeSerializeProtocol into one protocol type. Most then write
 * fields into shared state on Client (RuneMgr, ItemCollector, VipMgr, GangGvGMgr, ActivityMgr,
 * ClientRole, CurrentScene, ClientRanks) and call a Client.Do* method that notifies the rest of
 * the client, so the state is already updated when listeners run. Some handlers also drive the
 * active scene directly through SceneControl.mSelf, GetSceneControl or RoomSceneControl, and skip
 * that part when it is null. The activity handlers that check the role level return before
 * deserializing when it is below ActivityMgr.OpenLevel.
 */
using System;
using net_protocol;
using UnityEngine;

//所有的数据和交互操作都在这里处理
public partial class CClientHandleMessage : ILogicHandleMessage
{
  private void HandleRuneHeritage(CNetRecvMsg msg)
  {
    // S2CRuneInherit carries two slot payloads, one for the equipment item and one for the other
    // item; each is repacked into its own S2CRuneSlot so the existing RuneMgr update methods can
    // take it.
    S2CRuneInherit ret = msg.DeSerializeProtocol<S2CRuneInherit>();
    S2CRuneSlot rune_slot = new S2CRuneSlot();
    //处理装备上的符文数据
    rune_slot.equip_item_id = ret.equip_item_id;
    rune_slot.rune_slot = ret.equip_rune_data;
    // The equipment side goes through UpdateSlot, while the inventory side below goes through
    // UpdateSlotAttr.
    Client.RuneMgr.UpdateSlot(rune_slot);
    //处理背包里的符文数据
    net_protocol.S2CRuneSlot rune_slot_inventory = new net_protocol.S2CRuneSlot();
    rune_slot_inventory.equip_item_id = ret.item_id;
    rune_slot_inventory.rune_slot = ret.rune_data;
    // equip_item_id is filled with ret.item_id here because S2CRuneSlot has only one item id field
    // for whichever item is being updated.
    Client.RuneMgr.UpdateSlotAttr(rune_slot_inventory);

    //补丁 
    Client.DoRuneUpdate(0);
  }
  private void HandleRuneLock(CNetRecvMsg msg)
  {
    S2CRuneSlot ret = msg.DeSerializeProtocol<S2CRuneSlot>();

    CItem item;
    // FindItem may leave item null; the lock flag is then not stored, but DoRuneLock still fires.
    Client.ItemCollector.FindItem(ret.equip_item_id, out item);
    if (null != item)
      item.Rune_slots[0].isLocked = ret.rune_slot.isLocked;
    Client.DoRuneLock();
  }
  private void HandleRuneUnlock(CNetRecvMsg msg)
  {
    // The body matches HandleRuneLock: isLocked is copied from the message and not set here, so
    // the same code serves both lock and unlock replies.
    S2CRuneSlot ret = msg.DeSerializeProtocol<S2CRuneSlot>();

    CItem item;
    Client.ItemCollector.FindItem(ret.equip_item_id, out item);
    if (null != item) 
      item.Rune_slots[0].isLocked = ret.rune_slot.isLocked;
    Client.DoRuneLock();
  }

  private void HandleRuneOneKeySell(CNetRecvMsg msg)
  {
    PBInt price = msg.DeSerializeProtocol<PBInt>();
    // The sell price is formatted into the localized text with id 46007 and shown as a centre tip.
    string tipText = string.Format(CDataMgr.GetText(46007), price.int_value);
    Client.DoTishiCentre(0, tipText, 0);
  }
  private void HandleRuneStarPower(CNetRecvMsg msg)
  {
    PBLong rune_starpower = msg.DeSerializeProtocol<PBLong>();
    // Stored before DoRuneSwallow so the swallow listeners read the new star power.
    Client.RuneMgr.RuneStarPower = rune_starpower.long_value;
    Client.DoRuneSwallow();
  }

  private void HandleBuyItemSuccess(CNetRecvMsg msg)
  {
    PBInt item = msg.DeSerializeProtocol<PBInt>();
    // The int from the message goes to DoBuyItemSuccess before the congratulation tip is raised.
    Client.DoBuyItemSuccess(item.int_value);
    //弹出祝贺购买某物品成功
    Client.DoTipsBtnBuySuccess();
  }

  private void HandleSkillEquip(CNetRecvMsg msg)
  {
    Skill equip = msg.DeSerializeProtocol<Skill>();
    // Equip and unload both store skill id, level and pos from the message through SetSkillInfo;
    // they differ only in which notification follows.
    Client.RoleSkills.SetSkillInfo(equip.skill_id, equip.level, equip.pos);
    Client.DoSkillEquip();
  }

  private void HandleSkillUnload(CNetRecvMsg msg)
  {
    Skill unload = msg.DeSerializeProtocol<Skill>();
    Client.RoleSkills.SetSkillInfo(unload.skill_id, unload.level, unload.pos);
    // The unload notification gets the skill id, while the equip notification takes no argument.
    Client.DoSkillUnload(unload.skill_id);
  }

  // 领取VIP奖励
  private void HandleAwardVipGain(CNetRecvMsg msg)
  {
    PBInt vipLevel = msg.DeSerializeProtocol<PBInt>();
    Client.DoAwardVipGain(vipLevel.int_value);
    // The box resource enum is cast to int to say which award source released items; the
    // franchise, compensation and charge award handlers below follow the same pattern.
    Client.DoReleaseAwardGainItem((int)EBoxResource.E_BOX_RESOURCE_VIP_AWARD);
  }

  // 公共公告通知（服务器即将重启）
  private void HandleServerWillShutdown(CNetRecvMsg msg)
  {
    PBInt time = msg.DeSerializeProtocol<PBInt>();
    // The int from the message is formatted into text 9029 and shown through the same path as an
    // S2C_BULLETIN message.
    Client.DoGMNotification(String.Format(CDataMgr.GetText(9029), time.int_value), NetOpcodes_S2CEnum.S2C_BULLETIN);
  }

  // 更新累计充值
  private void HandleTotalCharge(CNetRecvMsg msg)
  {
    PBInt cost = msg.DeSerializeProtocol<PBInt>();
    // The total charge is kept on VipMgr before DoTotalCharge so VIP views read the new value.
    Client.VipMgr.CurCost = cost.int_value;
    Client.DoTotalCharge();
  }


  private void HandleFriendDetials(CNetRecvMsg msg)
  {
    S2CFriendDetail FD = msg.DeSerializeProtocol<S2CFriendDetail>();
    Client.DoSetFriendDetial(FD);
  }

  //公会商店选项设置
  private void HandleGangShopDataGet(CNetRecvMsg msg)
  {
    // GangShopList is emptied and refilled from every item in the message, so after this handler
    // it holds exactly the latest server list; an empty message leaves it empty.
    Client.GangShopList.Clear();
    S2CGangShopItemList itemdatas = msg.DeSerializeProtocol<S2CGangShopItemList>();
    Client.GangShopList.Clear();
    foreach (net_protocol.PBGangShopItem item in itemdatas.item)
    {
      Client.GangShopList.Add(item);
    }
    //发送刷新商品的消息
    Client.DoGangShopDataGet();
  }
  // 公会商店花钱
  private void HandleGangShopCharge(CNetRecvMsg msg)
  {
    PBInt r_ret = msg.DeSerializeProtocol<PBInt>();
    Client.DoGangShopCharge(r_ret.int_value);
  }
  // 公会商店刷新
  private void HandleGangShopFlush(CNetRecvMsg msg)
  {
  }
  //获得pvai排行
  private void HandleGetPvaiRank(CNetRecvMsg msg)
  {
    PBInt r_rank = msg.DeSerializeProtocol<PBInt>();
    Client.DoGetPvaiRank(r_rank.int_value);
  }
  //获得世界战积分十强排行
  private void HandleGetWorldWarScoreRank(CNetRecvMsg msg)
  {
    PBInt r_rank = msg.DeSerializeProtocol<PBInt>();
    Client.DoGetWorldWarScoreRank(r_rank.int_value);
  }
  //响应房间列表
  private void HandleRooomList(CNetRecvMsg msg)
  {
    S2CRoooms rooms = msg.DeSerializeProtocol<S2CRoooms>();
    // Each room handler first notifies Client and then, when a room scene control exists, forwards
    // the same data to it.
    Client.DoGetPveMoreRoomList(rooms);





    if (Client.RoomSceneControl != null)
      Client.RoomSceneControl.AddRoomList(rooms);

  }

  //响应创建房间的消息
  private void HandlerS2CCreateRoom(CNetRecvMsg msg)
  {
    PBRooom rooom = msg.DeSerializeProtocol<PBRooom>();
    Client.DoCreatePveMoreRoom(rooom);


    if (Client.RoomSceneControl != null)
      Client.RoomSceneControl.CreateRoom(rooom);

  }


  //响应进入房间的消息
  private void HandlerS2cRoomEnter(CNetRecvMsg msg)
  {
    S2CRooomPlayers players = msg.DeSerializeProtocol<S2CRooomPlayers>();
    Client.DoEnterPveMoreRoom(players);


    if (Client.RoomSceneControl != null)
      Client.RoomSceneControl.EnterRoom(players);

  }

  //响应退出房间的消息
  private void HandlerS2cRoomQuit(CNetRecvMsg msg)
  {
    S2CRooomPlayers players = msg.DeSerializeProtocol<S2CRooomPlayers>();
    // A quit reply is handled with the same calls as an enter reply, passing the player list from
    // the message.
    Client.DoEnterPveMoreRoom(players);


    if (Client.RoomSceneControl != null)
      Client.RoomSceneControl.EnterRoom(players);

  }

  //响应请出玩家的消息
  private void HandlerS2cKickPlayer(CNetRecvMsg msg)
  {
    PBLong playerid = msg.DeSerializeProtocol<PBLong>();
    // DoKickPveRoomPlayer receives the whole PBLong, while the room scene control receives only
    // long_value.
    Client.DoKickPveRoomPlayer(playerid);


    if (Client.RoomSceneControl != null)
      Client.RoomSceneControl.KickPlayer(playerid.long_value);

  }
  //玩家改变状态的消息
  private void HandleS2cPlayerReady(CNetRecvMsg msg)
  {
    S2CRooomPlayers players = msg.DeSerializeProtocol<S2CRooomPlayers>();
    Client.DoRefreshRoomSeatState(players);


    if (Client.RoomSceneControl != null)
      Client.RoomSceneControl.RefreshState(players);

  }
  private void HandleS2cPlayerUnReady(CNetRecvMsg msg)
  {
    S2CRooomPlayers players = msg.DeSerializeProtocol<S2CRooomPlayers>();
    Client.DoRefreshRoomSeatState(players);


    if (Client.RoomSceneControl != null)
      Client.RoomSceneControl.RefreshState(players);

  }

  private void HandleS2cPlayeFastEnter(CNetRecvMsg msg)
  {
    // A fast enter reply only refreshes the room scene control; no Client notification is raised.
    S2CRooomPlayers players = msg.DeSerializeProtocol<S2CRooomPlayers>();


    if (Client.RoomSceneControl != null)
      Client.RoomSceneControl.RefreshState(players);

  }


  //多人战场的响应
  private void HandleTowerAward(CNetRecvMsg msg)
  {
    //打开结算界面
    S2CRooomSceneAward req = msg.DeSerializeProtocol<S2CRooomSceneAward>();
    if (GetSceneControl() != null)
    {
      // The message is deserialized before ShowDialog; the callback captures req and runs when
      // ShowDialog hands back the dialog object.
      GetSceneControl().ShowDialog("Prefab/UI/Tower/TowerAward", delegate(GameObject gobj)
      {
        TowerAward ta = (gobj.GetComponent<TowerAward>());
        if (ta != null)
        {
          ta.SetAward(req);
          // When game_end is 0 the buttons are hidden and AutoClose, if present, closes the dialog
          // after 5.0 seconds; any other value shows the buttons and sets no timer.
          if (req.game_end == 0)
          {
            ta.ShowButton(false);
            AutoClose ac = gobj.GetComponent<AutoClose>();
            if (ac != null)
            {
              ac.EnableClose(5.0f);
            }
          }
          else
          {
            ta.ShowButton(true);
          }
        }
      });

    }

  }

  // 钻石余额
  private void HandleDiamondBalance(CNetRecvMsg msg)
  {
    S2CBalance ret = msg.DeSerializeProtocol<S2CBalance>();
    // Each balance entry is handled on its own: red or blue amounts are stored, and other subjects
    // fall through the switch but still recompute coin and raise DoDiamondChanged.
    foreach (PBBalance b in ret.balance)
    {
      switch ((EDiamondTypes)b.subject)
      {
        case EDiamondTypes.E_DIAMOND_RED:
          Client.RedDiamond = b.amount;
          break;
        case EDiamondTypes.E_DIAMOND_BLUE:
          Client.BlueDiamond = b.amount;
          break;
      }
      if (Client.ClientRole != null)
      {
        // coin is the sum of both kinds, recomputed after each entry; with red 100 and blue 20 it
        // becomes 120. After the first entry of a two-entry message it mixes the new amount with
        // the old other amount until the second entry is read.
        Client.ClientRole.coin = Client.RedDiamond + Client.BlueDiamond;
      }
      Client.DoDiamondChanged(b.subject);
    }
  }
  // 领取月卡奖励
  private void HandleAwardFranchiseGain(CNetRecvMsg msg)
  {
    Client.DoAwardFranchiseGain();
    Client.DoReleaseAwardGainItem((int)EBoxResource.E_BOX_RESOURCE_FRANCHISE);
  }

  // 查看公会
  private void HandleGetCurrentGang(CNetRecvMsg msg)
  {
    PBGang ret = msg.DeSerializeProtocol<PBGang>();
    if (ret != null)
    {
      // Only a non-null guild is passed on; a null result raises no notification.
      Client.DoGetCurrentGang(ret);
    }
  }
  // 公会数据改变（被操作者的信息）
  private void HandleGangDataChange(CNetRecvMsg msg)
  {
    PBGang ret = msg.DeSerializeProtocol<PBGang>();
    Client.DoGangDataChange(ret);
  }

  // 刷新主界面公会列表
  private void HandleGangList(CNetRecvMsg msg)
  {
    S2CGangList ret = msg.DeSerializeProtocol<S2CGangList>();
    Client.DoGangListInit(ret.gang);
  }

  // 刷新公会成员列表
  private void HanldeGangMemberList(CNetRecvMsg msg)
  {
    S2CGangMemberList ret = msg.DeSerializeProtocol<S2CGangMemberList>();
    //填充本公会的成员列表
    if (ret != null)
    {
      Client.DoInitGangMemberList(ret);
    }
    else
    {
      // A null member list raises no notification and is only logged.
      Debug.LogWarning("deserialize member list failed !!!");
    }
  }
  // 成员在线状态变化
  private void HandleGangConLose(CNetRecvMsg msg)
  {
    S2CGangMemberAttr ret = msg.DeSerializeProtocol<S2CGangMemberAttr>();
    if (ret == null) return;
    // Passes the role id with its contribution and aggregate contribution to DoGangMyContriChange.
    Client.DoGangMyContriChange(ret.role_id, ret.contribution, ret.contribution_aggregate);
  }
  // 成员捐献
  private void HandleGangDonate(CNetRecvMsg msg)
  {
    S2CGangMemberDonateData ret = msg.DeSerializeProtocol<S2CGangMemberDonateData>();
    if (ret == null) return;
    // Four notifications in a row: member aggregate, guild exp with both contribution values,
    // basic info refresh, and the donate log entry with offset and role name.
    Client.DoGangDonateSuccess(ret.role_id, ret.member_contribute_aggregate);
    Client.DoGangContributeManager(ret.gang_exp, ret.role_id,
                                   ret.member_contribute, ret.member_contribute_aggregate);
    Client.DoGangRefreshBasicInfo();
    Client.DoUpdateDonateList(ret.role_id, ret.offset, ret.role_name);
  }
  // 公会捐献记录列表
  private void HandleGangDonateList(CNetRecvMsg msg)
  {
    S2CGangDonateList DonateList = msg.DeSerializeProtocol<S2CGangDonateList>();
    // The record list is handed over before the refresh so the refreshed view reads it.
    Client.DoGangDonateList(DonateList.data);
    Client.DoGangRefreshDonateList();
  }
  //祈祷
  // 公会祈祷
  private void HandleGangPray(CNetRecvMsg msg)
  {
    S2CPrayData ret = msg.DeSerializeProtocol<S2CPrayData>();
    if (ret == null) return;
    Client.DoGangPraySuccess(ret);

  }
  // 祈祷列表
  private void HandleGangPrayList(CNetRecvMsg msg)
  {
    S2CGangPrayList ret = msg.DeSerializeProtocol<S2CGangPrayList>();
    if (ret != null)
    {
      // A null list raises nothing.
      Client.DoRefreshPrayList(ret);

    }
  }

  //已经获取到建筑列表
  private void HandleGangBuildingList(CNetRecvMsg msg)
  {
    S2CGangBuildingInitData pbJianzhus = msg.DeSerializeProtocol<S2CGangBuildingInitData>();

    Client.DoRefreshGangBuildingList(pbJianzhus);
  }
  private void HandleGangBuildingUpgrade(CNetRecvMsg msg)
  {
    S2CGangBuildingUpgrade ret = msg.DeSerializeProtocol<S2CGangBuildingUpgrade>();
    // The upgraded building and the new guild exp go out together in one call.
    Client.DoUpgradeGangBuilding(ret.building, ret.gang_exp);
  }
  //公会技能升级
  private void HandleGangSkillUpgrade(CNetRecvMsg msg)
  {
    Skill skill = msg.DeSerializeProtocol<Skill>();
    Client.DoUpgradeGangSkill(skill);
  }
  // 退出公会
  private void HandleGangQuit(CNetRecvMsg msg)
  {
    PBLong ret = msg.DeSerializeProtocol<PBLong>();
    if (ret != null)
    {
      // The long from the message goes to DoQuitGang only when it deserialized.
      Client.DoQuitGang(ret.long_value);
    }
  }
  // 拒绝某人加入公会
  private void HandleGangReject(CNetRecvMsg msg)
  {
    PBLong ret = msg.DeSerializeProtocol<PBLong>();
    if (ret == null) return;
    Client.DoGangMemberReject(ret.long_value);
  }
  // 批准某人加入公会
  private void HandleGangApprove(CNetRecvMsg msg)
  {
    PBGangMember ret = msg.DeSerializeProtocol<PBGangMember>();
    Client.DoApproveGangMenber(ret);

    // The guild list is refreshed after the approved member is added.
    Client.DoRefreshGangList();
  }
  // 任命公会职位
  private void HandleGangAppoint(CNetRecvMsg msg)
  {
    PBGangMember ret = msg.DeSerializeProtocol<PBGangMember>();
    if (ret == null) return;
    Client.DoGangAppoint(ret.member_role_id, ret.gang_position);
  }
  // 申请加入公会
  private void HandleGangApply(CNetRecvMsg msg)
  {
    PBGangMember ret = msg.DeSerializeProtocol<PBGangMember>();
    if (ret != null)
    {
      // On success the application is recorded and the guild list refreshed; a null result is only
      // logged.
      Client.DoGangApplyJoin(ret);

      Client.DoRefreshGangList();
    }
    else
    {
      Debug.LogWarning("gang apply failed !!!");
    }
  }
  // 解散公会
  private void HandleGangDisband(CNetRecvMsg msg)
  {
    Client.DoDisbandGang();
  }
  // 创建公会
  private void HandleGangCreate(CNetRecvMsg msg)
  {
    PBGang ret = msg.DeSerializeProtocol<PBGang>();
    Client.DoCreateGang(ret);
  }
  // 公会战开始
  private void HandleGangGvGStart(CNetRecvMsg msg)
  {
    Client.DoGangGvGStart(PvPGangOrSevenType.GangGvG);
  }
  // 公会战开启
  private void HandleGangGvGOpen(CNetRecvMsg msg)
  {
    S2CGvGGangOpen ret = msg.DeSerializeProtocol<S2CGvGGangOpen>();
    Client.DoGangGvGOpen(ret);
  }
  // 公会战准备
  private void HandleGangGvGReady(CNetRecvMsg msg)
  {
    S2CGvGGangOpen ret = msg.DeSerializeProtocol<S2CGvGGangOpen>();
    Client.DoGangGvGReady(ret);
  }
  // 公会战关闭
  private void HandleGangGvGClose(CNetRecvMsg msg)
  {
    Client.DoGangGvGClose();
  }
  private void HandleGangGvGEnter(CNetRecvMsg msg)
  {
    S2CGroupGameRoom ret = msg.DeSerializeProtocol<S2CGroupGameRoom>();
    // The room id, scene id and player set are kept on GangGvGMgr, and the players are also put in
    // Client.PlayerList.
    Client.GangGvGMgr.Room_id = ret.room_id;
    Client.GangGvGMgr.Scene_id = ret.scene_id;
    Client.GangGvGMgr.PlayerDic = ret.players;

    Client.PlayerList = ret.players;
    // The current scene is marked as a PvP scene of the GvG type before DoGangGvGEnter, so code
    // reacting to the enter sees the new scene settings.
    Client.CurrentScene.ID = (int)ret.scene_id;
    Client.CurrentScene.Type = ESceneType.E_PVP;
    Client.CurrentScene.PvpType = (int)EPVPTYPE.EPVP_GVG;
    Client.DoGangGvGEnter(ret);
  }
  private void HandleGangGvGEndTime(CNetRecvMsg msg)
  {
    PBLong ret = msg.DeSerializeProtocol<PBLong>();
    // A zero end time, or no active scene control, leaves the timer untouched; otherwise TotalTime
    // takes the value and UseTime restarts at 0.
    if (ret.long_value != 0 && SceneControl.mSelf != null)
    {
      SceneControl.mSelf.TotalTime = ret.long_value;
      SceneControl.mSelf.UseTime = 0;
    }

  }

  // 公会战结束
  private void HandleGangGvGEnd(CNetRecvMsg msg)
  {




    // Setting UseTime equal to TotalTime marks the timer as used up; without a scene control the
    // handler returns before reading the message.
    if (SceneControl.mSelf != null)
    {
      SceneControl.mSelf.UseTime = SceneControl.mSelf.TotalTime;
    }
    else return;







    if (msg != null)
    {
      S2CGvGEnd ret = msg.DeSerializeProtocol<S2CGvGEnd>();
      if (ret != null)
      {
        // The win field is passed to the scene's HandleActivityBossEnd.
        SceneControl.mSelf.HandleActivityBossEnd(ret.win);
      }
    }

  }
  private void HandleGangGvGAward(CNetRecvMsg msg)
  {
    PBAwardList ret = msg.DeSerializeProtocol<PBAwardList>();
  }

  // 公会战实时积分
  private void HandleGangGvGPoint(CNetRecvMsg msg)
  {
    PBLong ret = msg.DeSerializeProtocol<PBLong>();
    // The new point value is stored on the role before the point notification, then the buy
    // success tip is raised and buttons are enabled in that order.
    Client.ClientRole.gvg_point = ret.long_value;
    Client.DoGangGvGPointChange();

    //弹出祝贺兑换成功
    Client.DoTipsBtnBuySuccess();
    Client.DoBtnEnable();
  }
  // 更新公会战
	private void HandleGangGvGAndSevenPKBuffer(CNetRecvMsg msg)
	{
	    S2CBufferItemList ret = msg.DeSerializeProtocol<S2CBufferItemList>();
		// The list from the message is assigned to mBufferList and then DoGangGvGBufferChange is
		// raised.
		Client.GangGvGMgr.mBufferList = ret.buff_item_list;
		Client.DoGangGvGBufferChange();
	}

  private void HandleGangGvGKillCount(CNetRecvMsg msg)
  {


    // Kill counts are dropped when no scene control is active, since the refresh goes through its
    // GangGvGControl.
    if (SceneControl.mSelf == null)
    {
      return;
    }

    S2CKillCount ret = msg.DeSerializeProtocol<S2CKillCount>();
    SceneControl.mSelf.GangGvGControl.DoRefreshBattleDetail(ret);
  }

  // 公会战斗结束奖励
  private void HandleGangGvGAwardGet(CNetRecvMsg msg)
  {
    S2CGvGAward ret = msg.DeSerializeProtocol<S2CGvGAward>();
    Client.DoGangGvGEnd(ret);
  }
  private void HandleGroupGameTime(CNetRecvMsg msg)
  {
  }
  // 门派成员登录
  private void HandleGangMemberLogin(CNetRecvMsg msg)
  {
    PBLong ret = msg.DeSerializeProtocol<PBLong>();
    // DoGangMenberLogin receives the whole PBLong with no null check, as does the logout handler
    // below.
    Client.DoGangMenberLogin(ret);
  }
  // 门派成员退出
  private void HandleGangMemberLogout(CNetRecvMsg msg)
  {
    PBLong ret = msg.DeSerializeProtocol<PBLong>();
    Client.DoGangMenberLogout(ret);
  }
  // 门派成员升级
  private void HandleGangMemberLevelUp(CNetRecvMsg msg)
  {
    PBLong ret = msg.DeSerializeProtocol<PBLong>();
    if (ret == null) return;
    Client.DoMemberLevelUp(ret.long_value);
  }
  // 门派成员修改信息
  private void HandleGangMemberDataChange(CNetRecvMsg msg)
  {
    PBGangMember ret = msg.DeSerializeProtocol<PBGangMember>();
    Client.DoMemberDataChange(ret);
  }
  // 门派踢人
  private void HandleGangDismiss(CNetRecvMsg msg)
  {
    PBLong ret = msg.DeSerializeProtocol<PBLong>();
    if (ret == null) return;
    // The id goes to DoGangDismissMenber; a null result is ignored.
    Client.DoGangDismissMenber(ret.long_value);
  }
  // 公会申请加入队列
  private void HandleGangApplyList(CNetRecvMsg msg)
  {
    S2CGangMemberList ret = msg.DeSerializeProtocol<S2CGangMemberList>();
    if (ret != null)
    {
      Client.DoGangApplyList(ret);
    }
    else
    {
      Debug.LogWarning("apply list deserialize failed !!!");
    }

  }
  // 公会修改简介
  private void HandGangChangeIntro(CNetRecvMsg msg)
  {
    PBString ret = msg.DeSerializeProtocol<PBString>();
    if (ret == null) return;
    // The new intro text is passed on only when the message deserialized.
    Client.DoChangeGangInpro(ret.str_value);
  }
  // 公会升级
  private void HandleGangLevelUp(CNetRecvMsg msg)
  {
    PBGang ret = msg.DeSerializeProtocol<PBGang>();
    if (ret != null)
    {
      // Level and exp are applied first, then the basic info and main button views are refreshed
      // from them.
      Client.DoGangLevelUp(ret.gang_level, ret.gang_exp);
      Client.DoGangRefreshBasicInfo();
      Client.DoGangMainBtnInfoRefresh();
    }
  }

  // 公会已经签入队列
  private void HandleGangAppliedList(CNetRecvMsg msg)
  {
    S2CAppliedGangDataList pbAppileds = msg.DeSerializeProtocol<S2CAppliedGangDataList>();
    Client.DoGangAppliedList(pbAppileds);
  }

  // 修改公会领队
  private void HandleChangeGangLeaderSuccess(CNetRecvMsg msg)
  {
    S2CGangMakeOver ret = msg.DeSerializeProtocol<S2CGangMakeOver>();
    if (ret != null)
    {

      // The new leader id and name and the former leader id are applied before the member list is
      // refreshed.
      Client.DoChangeGangLeader(ret.curr_leader_id, ret.curr_leader_name, ret.ex_leader_id);
      Client.DoGangRefreshMemberList();
    }


  }

  //活动开始
  //活动开始
  private void HandleActivityStart(CNetRecvMsg msg)
  {
    // Below the open level the message is not even deserialized, so the activity is neither
    // tracked nor announced.
    if (Client.ClientRole.level < Client.ActivityMgr.OpenLevel)
      return;

    PBActivity ret = msg.DeSerializeProtocol<PBActivity>();

    //根据活动Id不同做不同的处理

    switch (ret.activity_id)
    {
      // Only the monster activity case has work: it marks the attack as running, clears the NPC
      // init flag and shows text 10002; the other listed ids do nothing in the switch.
      case (int)EACTIVITY_ID.E_ACI_MONSTER_CPPE:
        //设置活动Error
        Client.ActivityMgr.AttackCity.BDoing = true;
        Client.ActivityMgr.AttackCity.m_bInitActivityNpc = false;
        //在聊天框里面提示。
        Client.DoPrettyTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_10002), 2);
        break;
      case (int)EACTIVITY_ID.E_ACI_PVAI:
        break;
      case (int)EACTIVITY_ID.E_ACI_QUESTION:
        break;
      case (int)EACTIVITY_ID.E_ACI_WOLRD:
        break;
    }

    // Every activity id, listed in the switch or not, is added to the running list before
    // DoAcitivityStart.
    Client.ActivityMgr.AddRunActivity(ret);
    //更新状态
    Client.DoAcitivityStart(ret.activity_id);
  }

  //活动结束
  private void HandleActivityEnd(CNetRecvMsg msg)
  {
    if (Client.ClientRole.level < Client.ActivityMgr.OpenLevel)
      return;

    PBActivity ret = msg.DeSerializeProtocol<PBActivity>();

    //根据活动Id不同做不同的处理

    switch (ret.activity_id)
    {
      case (int)EACTIVITY_ID.E_ACI_MONSTER_CPPE:
        //设置活动Error
        Client.ActivityMgr.AttackCity.BDoing = false;
        // At end the attack is marked as not running and the NPC init flag is cleared, so a later
        // start begins with the flag false.
        Client.ActivityMgr.AttackCity.m_bInitActivityNpc = false;
        //在聊天框里面提示。
        Client.DoPrettyTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_10004), 2);

        break;
      case (int)EACTIVITY_ID.E_ACI_PVAI:
        break;
      case (int)EACTIVITY_ID.E_ACI_QUESTION:
        break;
      case (int)EACTIVITY_ID.E_ACI_WOLRD:
        break;
    }

    // Removal happens for any activity id, after the id-specific work.
    Client.ActivityMgr.RemoveRunActivity(ret);

    //更新状态
    Client.DoActivityEnd(ret.activity_id);
  }

  //活动进入场景
  private void HandleActivityEnterScene(CNetRecvMsg msg)
  {
    if (Client.ClientRole.level < Client.ActivityMgr.OpenLevel)
      return;

    S2CActivityEnterScene ret = msg.DeSerializeProtocol<S2CActivityEnterScene>();

    // Only the monster activity leads to a scene switch; other ids are ignored here.
    if (ret.activity_id == (int)EACTIVITY_ID.E_ACI_MONSTER_CPPE)
    {
      //请求切换场景
      Client.CurrentScene.EnterMonsterAttack(ret.scene_id);
    }
  }

  //活动退出场景
  private void HandleActivityQuitScene(CNetRecvMsg msg)
  {
    //弹出活动退出场景的对话框
    if (this.GetSceneControl() != null)
    {
      // All players are set to stand before the dialog opens; the message is deserialized inside
      // the callback.
      this.GetSceneControl().AllPlayerAction("stand");
      this.GetSceneControl().ShowDialog("Prefab/UI/Tower/TowerAward", delegate(GameObject gobj)
      {
        TowerAward ta = (gobj.GetComponent<TowerAward>());
        if (ta != null)
        {
          ta.ShowButton(true);
          if (msg != null)
          {
            S2CActivityOutScene request = msg.DeSerializeProtocol<S2CActivityOutScene>();
            ta.SetAward(request);
          }
        }
      });
    }
  }
  //活动即将结束
  private void HandleActivityWillEnd(CNetRecvMsg msg)
  {
    if (Client.ClientRole.level < Client.ActivityMgr.OpenLevel)
      return;

    PBActivity ret = msg.DeSerializeProtocol<PBActivity>();

    //根据活动Id不同做不同的处理
    switch (ret.activity_id)
    {
      case (int)EACTIVITY_ID.E_ACI_MONSTER_CPPE:
        //设置活动Error
        Client.ActivityMgr.AttackCity.BDoing = false;
        // Like the end handler this clears BDoing and the NPC flag, but it keeps the activity in
        // the running list and raises no end notification.
        Client.ActivityMgr.AttackCity.m_bInitActivityNpc = false;
        //在聊天框里面提示。
        Client.DoPrettyTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_10003), 2);
        break;
    }
  }

  //活动玩家状态
  private void HandleActivityPlayerState(CNetRecvMsg msg)
  {
    if (Client.ClientRole.level < Client.ActivityMgr.OpenLevel)
      return;

    PlayerAttr ret = msg.DeSerializeProtocol<PlayerAttr>();
    // The player state is stored on ActivityMgr before DoActivityChangeState.
    Client.ActivityMgr.SetState(ret);

    Client.DoActivityChangeState(ret);
  }

  //活动消息列表
  private void HandleActivityList(CNetRecvMsg msg)
  {
    if (Client.ClientRole.level < Client.ActivityMgr.OpenLevel)
      return;

    S2CActivity ret = msg.DeSerializeProtocol<S2CActivity>();
    // The list replaces the activity data on ActivityMgr without a notification.
    Client.ActivityMgr.SetActivityList(ret);
  }

  /// <summary>
  /// 符文背包格子数量增加
  /// </summary>
  /// <param name="msg"></param>
  private void HanleRuneInCreaseBag(CNetRecvMsg msg)
  {
    PBInt bag_size = msg.DeSerializeProtocol<PBInt>();

    // The size is kept on the role and then passed to the inventory, before the bag size and
    // inventory notifications.
    Client.ClientRole.rune_bag_size = bag_size.int_value;
    Client.Inventory.SetRuneBagMagSize(Client.ClientRole.rune_bag_size);
    Client.DoRuneBagSizeChanged();
    Client.DoInventoryChange();
  }

  /// <summary>
  /// 异地登陆的提示
  /// </summary>
  /// <param name="msg"></param>
  private void HanleLoginInOtherPlace(CNetRecvMsg msg)
  {
    Client.DoLoginInOtherPlace();
  }

    /// <summary>
    /// 版本差异
    /// </summary>
    /// <param name="msg"></param>
    private void HandleVersionDiff(CNetRecvMsg msg)
    {
        // On the login scene the client shows the version change and text 9041; on any other scene
        // it loads the login level asynchronously with the login state.
        if (Application.loadedLevelName.Equals("LoginUI") )
        {
            Client.DoVesionChange();
            Client.DoTishiCentre(0, CDataMgr.GetText(9041), 2);
        }
        else
        {
            Singleton<Client>.Instance.AsyncLoadLevel("LoginUI", EClientState.E_CS_Login);
        }
    }


    /// <summary>
    /// 购买风帆生命值的返回
    /// </summary>
    /// <param name="msg"></param>
    private void HandleBuyBoatHp(CNetRecvMsg msg)
    {
        PBInt hp = msg.DeSerializeProtocol<PBInt>();
        Client.DoSetHp(hp.int_value);
    }

    /// <summary>
    /// 扔骰子返回的消息
    /// </summary>
    /// <param name="msg"></param>
    private void HandlePlayBoult(CNetRecvMsg msg)
    {
        S2CAuthurMap response = msg.DeSerializeProtocol<S2CAuthurMap>();

        // All seven fields of the dice reply are forwarded in one call to DoMoveBoat.
        Client.DoMoveBoat(response.awardId, response.count, response.awardValue, response.dam, response.buff,response.buffAward,response.endBatch);
    }

    /// <summary>
    /// pve排行榜
    /// </summary>
    /// <param name="msg"></param>
    private void HandlePveRankList(CNetRecvMsg msg)
    {
        S2CRankListWithRoleData rankList = msg.DeSerializeProtocol<S2CRankListWithRoleData>();

        Singleton<Client>.Instance.DoPveRankingList(rankList);
    }



    /// <summary>
    /// pvestore提示
    /// </summary>
    /// <param name="msg"></param>
    private void HandleEnterStoreHouse(CNetRecvMsg msg)
    {
        S2CAuthurMapRecoveryNotify response = msg.DeSerializeProtocol<S2CAuthurMapRecoveryNotify>();

        // buff is turned into a bool by comparing with 1, so any other value counts as false.
        Client.DoEnterStoreHouse(response.buff==1,response.life,response.position, response.recovery);
    }

    /// <summary>
    /// pve星级奖励
    /// </summary>
    /// <param name="msg"></param>
    private void HandleBattleStarAward(CNetRecvMsg msg)
    {
        S2CSceneBattleAward award = msg.DeSerializeProtocol<S2CSceneBattleAward>();

        Singleton<Client>.Instance.DoBattleStarAward(award.battle, award.awards,award.allInfo);
    }

    /// <summary>
    /// 我的名次发生变化
    /// </summary>
    /// <param name="msg"></param>
    private void HandleRankUpdate(CNetRecvMsg msg)
    {
        S2CRankData request = msg.DeSerializeProtocol<S2CRankData>();

        bool isMatch = false;

        // The role's rank for this rank type is first set to -1, so it reads as unranked unless
        // the new list contains the role.
        foreach (PBRank r in Client.ClientRanks)
        {
            if (r.rank_type == request.rank_type)
            {
                r.rank = -1;
                break;
            }
        }


        // The rows are scanned for the role's id; on a match the first ClientRanks entry of that
        // type takes rank_index. With the role at index 5 the rank becomes 5, and if ClientRanks
        // has no entry of that type nothing is stored.
        foreach (S2CRankRowData rrd in request.rank_list.rank_rows)
        {
            if (Client.ClientRole.role_id == rrd.obj_id)
            {
                foreach (PBRank r in Client.ClientRanks)
                {
                    if (r.rank_type == request.rank_type)
                    {
                        r.rank = rrd.rank_index;
                        isMatch = true;
                        break;
                    }
                }

                // isMatch stops the row scan after the first stored match.
                if (isMatch)
                {
                    break;
                }
            }
        }

        // The full row list is passed on whether or not the role was found.
        Client.DoUpdateCityRank(request.rank_type, request.rank_list.rank_rows);
    }



    private void HandRankState(CNetRecvMsg msg)
    {
        PBInt ret = msg.DeSerializeProtocol<PBInt>();

        Singleton<Client>.Instance.DoPveRankState( ret);
        
    }


    /// <summary>
    /// 修改密码
    /// </summary>
    /// <param name="msg"></param>
    private void HandleChangePwd(CNetRecvMsg msg)
    {
        PBString password = msg.DeSerializeProtocol<PBString>();

        // The password string from the message goes to CreatePassport before the success
        // notification.
        Singleton<CreatePassport>.Instance.ChangePassword(password.str_value);
        Client.DoChangePwdSuccess();
    }



    /// <summary>
    /// 体验礼包查询
    /// </summary>
    /// <param name="msg"></param>
    private void HandleCompensationQuery(CNetRecvMsg msg)
    {
        S2CActivityItemQueryResultList ret = msg.DeSerializeProtocol<S2CActivityItemQueryResultList>();

        Client.DoCompensationQuery(ret.row);

    }


    /// <summary>
    /// 体验礼包领取
    /// </summary>
    /// <param name="msg"></param>
    private void HandleCompensationGain(CNetRecvMsg msg)
    {
        PBUserItemMinus ret = msg.DeSerializeProtocol<PBUserItemMinus>();

        // Activity id, item code and count go to DoCompensationGain before the award items are
        // released.
        Client.DoCompensationGain(ret.activity_id, ret.item_code, ret.item_num);
        Client.DoReleaseAwardGainItem((int)EBoxResource.E_BOX_COMPENSATION);
    }

    /// <summary>
    /// 累计充值奖励查询
    /// </summary>
    /// <param name="msg"></param>
    private void HandleChargeAwardQuery(CNetRecvMsg msg)
    {
        S2CActivityItemQueryResultList ret = msg.DeSerializeProtocol<S2CActivityItemQueryResultList>();

        Client.DoChargeAwardQuery(ret.row);

    }


    /// <summary>
    /// 应用宝充值奖励查询
    /// </summary>
    /// <param name="msg"></param>
    private void HandleServerAwardQuery(CNetRecvMsg msg)
    {
        S2CAwardServerCharge ret = msg.DeSerializeProtocol<S2CAwardServerCharge>();

        Client.DoServerAwardQuery(ret.awards);

    }


    /// <summary>
    /// 累计充值领取
    /// </summary>
    /// <param name="msg"></param>
    private void HandleChargeAwardGain(CNetRecvMsg msg)
    {
        PBUserItemMinus ret = msg.DeSerializeProtocol<PBUserItemMinus>();

        Client.DoChargeAwardGain(ret.activity_id, ret.item_code, ret.item_num);
        Client.DoReleaseAwardGainItem((int)EBoxResource.E_BOX_RESOURCE_CHARGE_AWARD);
    }
    /// <summary>
    /// 应用宝充值领取
    /// </summary>
    /// <param name="msg"></param>
    private void HandleServerChargeGain(CNetRecvMsg msg)
    {
        // The int value from the message goes to DoServerAwardGain, then items are released with
        // the charge award resource id, as in HandleChargeAwardGain.
        PBInt earlist = msg.DeSerializeProtocol<PBInt>();

        Client.DoServerAwardGain(earlist.int_value);
        Client.DoReleaseAwardGainItem((int)EBoxResource.E_BOX_RESOURCE_CHARGE_AWARD);
    }


}

/*
 * Builds outgoing client requests: each static method fills one net_protocol message or Us struct
 * from its arguments and hands it over in a single call. Most requests go to
 * Client.NetWork.SendNetMessage with a C2S opcode, or to SendNetEmptyMessage when there is no
 * body. Boss and tower damage go as struct bytes from UsStructTo.StructToBytes through
 * SendUnsafeNetMessage. The castle, skill-attack, monster-AI and trap methods pass S2C opcodes and
 * struct bytes to Client.BroadCastMessage. Each method returns the bool of the call it makes. A
 * few of them read Client managers or the current scene at call time, so that state must be set
 * first.
 */
using UnityEngine;

/// <summary>
/// 这里是用来封装发送消息的, 客户端不能存储数据, 但可以缓存基本数据
/// </summary>
public partial class CClientSendMessage
{
    /// <summary>
    /// 请求imba升级
    /// </summary>
    public static bool SendPokerUpGrade(int pokerId)
    {
        // The card id goes in the shared PBInt wrapper; the combine, gain, quest, buffer and title
        // requests below reuse the same wrapper, and only the opcode tells them apart.
        net_protocol.PBInt voIDInfo = new net_protocol.PBInt();
        voIDInfo.int_value = pokerId;

        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_POKER_UP_LEVEL, voIDInfo);
    }
    /// <summary>
    /// 请求夺取别人的imba
    /// </summary>
    public static bool SendPokerRobStart(long roleId)
    {
        net_protocol.PBLong pbLong = new net_protocol.PBLong();
        // Only the target role id is sent. The PBLong body has no other field, so this request
        // names no relic.
        pbLong.long_value = roleId;
        return Client.NetWork.SendNetMessage<net_protocol.PBLong>(net_protocol.NetOpcodes_C2SEnum.C2S_POKER_RELICS_SEIZE_ENTER, pbLong);
    }
    /// <summary>
    /// 请求夺宝界面的数据
    /// </summary>
    public static bool SendQueryRobInfo()
    {
        // Carries no body. The reply's contents depend only on the opcode.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_POKER_RELICS_SEIZE_MESSAGE);
    }
    /// <summary>
    /// 夺宝结束
    /// </summary>
    public static bool SendPokerRobBattleEnd(bool isWin)
    {
        net_protocol.C2SPokerRelicsSeize pbLong = new net_protocol.C2SPokerRelicsSeize();
        // The relic and the target come from Client.PokerMgr, not from arguments, so
        // PokerRelicNowRob and PlayerNowRob must still hold the rob in progress when this is
        // called. result is 1 for a win and 0 otherwise.
        pbLong.pokerRelicId = Client.PokerMgr.PokerRelicNowRob;
        pbLong.result = isWin ? 1 : 0;
        pbLong.seizeRoleId = Client.PokerMgr.PlayerNowRob;
        return Client.NetWork.SendNetMessage<net_protocol.C2SPokerRelicsSeize>(net_protocol.NetOpcodes_C2SEnum.C2S_POKER_RELICS_SEIZE, pbLong);
    }
    /// <summary>
    /// 请求卡牌合成
    /// </summary>
    public static bool SendPokerCombine(int pokerId)
    {
        net_protocol.PBInt voIDInfo = new net_protocol.PBInt();
        // Same wrapper as SendPokerUpGrade; only the opcode differs.
        voIDInfo.int_value = pokerId;

        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_POKER_COMPOSE, voIDInfo);
    }
    /// <summary>
    /// 发送消息 搜索朋友
    /// </summary>
    public static bool SendSearchFriend(string name)
    {
        net_protocol.PBString pbVoNameInfo = new net_protocol.PBString();
        // The name is passed as given: this method does no trimming, empty check or length check.
        pbVoNameInfo.str_value = name;
        return Client.NetWork.SendNetMessage<net_protocol.PBString>(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_SEARCH, pbVoNameInfo);
    }
    /// <summary>
    /// 发送消息 申请好友
    /// </summary>
    public static bool SendFriendApply(long roleId)
    {
        net_protocol.PBLong pbVoRoleIdInfo = new net_protocol.PBLong();
        // Apply, pass, refuse and remove all send a single role id in PBLong and differ only in
        // opcode.
        pbVoRoleIdInfo.long_value = roleId;
        return Client.NetWork.SendNetMessage<net_protocol.PBLong>(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_APPLY, pbVoRoleIdInfo);
    }
    /// <summary>
    /// 发送消息 获取好友申请列表
    /// </summary>
    public static bool SendGetFriendApplyList()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_APPLY_LIST);
    }
    /// <summary>
    /// 发送消息 通过好友申请
    /// </summary>
    public static bool SendFriendApplyPast(long roleId)
    {
        net_protocol.PBLong pbVoRoleIdInfo = new net_protocol.PBLong();
        pbVoRoleIdInfo.long_value = roleId;
        return Client.NetWork.SendNetMessage<net_protocol.PBLong>(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_APPLY_PASS, pbVoRoleIdInfo);
    }
    /// <summary>
    /// 发送消息 拒绝好友申请
    /// </summary>
    public static bool SendFriendApplyRefuse(long roleId)
    {
        net_protocol.PBLong pbVoRoleIdInfo = new net_protocol.PBLong();
        pbVoRoleIdInfo.long_value = roleId;
        return Client.NetWork.SendNetMessage<net_protocol.PBLong>(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_APPLY_REFUSE, pbVoRoleIdInfo);
    }
    /// <summary>
    /// 发送消息 请求好友列表
    /// </summary>
    public static bool SendGetFriendList()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_LIST);
    }
    /// <summary>
    /// 发送消息 请求删除好友
    /// </summary>
    public static bool SendRemoveFriend(long RoleID)
    {
        net_protocol.PBLong pbVoRoleIdInfo = new net_protocol.PBLong();
        pbVoRoleIdInfo.long_value = RoleID;
        return Client.NetWork.SendNetMessage<net_protocol.PBLong>(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_REMOVE, pbVoRoleIdInfo);
    }
    /// <summary>
    /// 发送消息 赠送礼物
    /// </summary>
    public static bool SendPresentGift(int itemId, long roleId)
    {
        net_protocol.C2SFriendSendBuyItem pbVoSendItemInfo = new net_protocol.C2SFriendSendBuyItem();
        // itemId goes into item_index unchanged, and roleId names the receiving role.
        pbVoSendItemInfo.item_index = itemId;
        pbVoSendItemInfo.to_role_id = roleId;
        return Client.NetWork.SendNetMessage<net_protocol.C2SFriendSendBuyItem>(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_SEND_BUY_ITEM, pbVoSendItemInfo);
    }
    /// <summary>
    /// 发送消息 请求领取体力礼物列表
    /// </summary>
    public static bool SendQueryFriendGift()
    {
        // No body: the request names no friend or gift.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_QUERY_PRESENT);
    }
    /// <summary>
    /// 发送消息 给某个好友赠送体力
    /// </summary>
    /// <param name="roleId">好友ID</param>
    public static bool SendPresntFriendStamina(long roleId)
    {
        net_protocol.PBLong pbVoRoleIdInfo = new net_protocol.PBLong();
        // roleId is the friend who receives stamina. The one-key variant below sends no id at all.
        pbVoRoleIdInfo.long_value = roleId;
        return Client.NetWork.SendNetMessage<net_protocol.PBLong>(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_SEND_STAMINA, pbVoRoleIdInfo);
    }
    /// <summary>
    /// 发送消息 获取好友详细信息
    /// </summary>
    public static bool SendGetFriendDetail(long roleId)
    {
        net_protocol.PBLong pbVoRoleIdInfo = new net_protocol.PBLong();
        // Friend detail, player detail and the world-war lookup below all wrap one long id and
        // differ only in opcode.
        pbVoRoleIdInfo.long_value = roleId;
        return Client.NetWork.SendNetMessage<net_protocol.PBLong>(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_INFO, pbVoRoleIdInfo);
    }
    public static bool SendGetPlayerDetail(long roleId)
    {
        net_protocol.PBLong pbVoRoleIdInfo = new net_protocol.PBLong();
        pbVoRoleIdInfo.long_value = roleId;
        return Client.NetWork.SendNetMessage<net_protocol.PBLong>(net_protocol.NetOpcodes_C2SEnum.C2S_PLAYER_INFO, pbVoRoleIdInfo);
    }
    public static bool SendPvsPlayerDetail(long ID)
    {
        net_protocol.PBLong pbVoRoleIdInfo = new net_protocol.PBLong();
        pbVoRoleIdInfo.long_value = ID;
        return Client.NetWork.SendNetMessage<net_protocol.PBLong>(net_protocol.NetOpcodes_C2SEnum.C2S_WORLDWAR_PLAYER_INFO, pbVoRoleIdInfo);
    }
    /// <summary>
    /// 发送消息 领取礼物
    /// </summary>
    /// <param name="friendId">好友ID</param>
    /// <param name="presentId">礼物ID</param>
    public static bool SendGetGift(long friendId, long presentId)
    {
        net_protocol.C2SFriendGetPresent pbReceGiftInfo = new net_protocol.C2SFriendGetPresent();
        // Both ids are required together: friendId fills friend_Role_Id and presentId fills
        // present_Id.
        pbReceGiftInfo.friend_Role_Id = friendId;
        pbReceGiftInfo.present_Id = presentId;
        return Client.NetWork.SendNetMessage<net_protocol.C2SFriendGetPresent>(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_GET_PRESENT, pbReceGiftInfo);
    }
    /// <summary>
    /// 发送消息 一键领取礼物
    /// </summary>
    public static bool SendOneKeyGetGift()
    {
        // The one-key collect and give requests carry no body, so they name no gift or friend.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_GET_PRESENT_QUICKLY);
    }
    /// <summary>
    /// 发送消息 一键赠送体力
    /// </summary>
    public static bool SendOneKeyGiveStamina()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_FRIEND_SEND_STAMINA_QUICKLY);
    }
    /// <summary>
    /// 发送消息 请求冲级有礼信息
    /// </summary>
    public static bool SendAwardGrowUpStatus()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_AWARD_GROW_UP_STATUS);
    }
    /// <summary>
    /// 发送消息 请求领取冲级礼包
    /// </summary>
    /// <param name="gainId">礼包ID</param>
    public static bool SendAwardGrowUpGain(int gainId)
    {
        net_protocol.PBInt pbInt = new net_protocol.PBInt();
        // gainId is passed as it is; the status request above carries no body and fetches the data
        // first.
        pbInt.int_value = gainId;
        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_AWARD_GROW_UP_GAIN, pbInt);
    }
    /// <summary>
    /// 发送消息 请求战力达标信息
    /// </summary>
    public static bool SendAwardBattleStatus()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_AWARD_BATTLE_STATUS);
    }
    /// <summary>
    /// 发送消息 请求领取战力礼包
    /// </summary>
    /// <param name="gainId">礼包ID</param>
    public static bool SendAwardBattleGain(int gainId)
    {
        net_protocol.PBInt pbInt = new net_protocol.PBInt();
        // Same shape as the grow-up gain request, under the battle-power opcode.
        pbInt.int_value = gainId;
        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_AWARD_BATTLE_GAIN, pbInt);
    }
    /// <summary>
    /// 发送消息 雇佣兵主动技能升级
    /// </summary>
    public static bool SendMercenarySkillIniTiativesLevelUp(int skillID)
    {
        net_protocol.C2SMercenarySkillLevelUP netMsg = new net_protocol.C2SMercenarySkillLevelUP();
        netMsg.skill_id = skillID;
        // slot is whatever Client.MercenaryMgr.ViewMercenarySlotId holds at call time. The talent
        // variant below fills the same message type and differs only in opcode.
        netMsg.slot = Client.MercenaryMgr.ViewMercenarySlotId;
        return Client.NetWork.SendNetMessage<net_protocol.C2SMercenarySkillLevelUP>(net_protocol.NetOpcodes_C2SEnum.C2S_MERCENARY_SKILL_INITIATIVES_LEVEL_UP, netMsg);
    }
    /// <summary>
    /// 发送消息 雇佣兵天赋技能升级
    /// </summary>
    public static bool SendMercenarySkillGeniusLevelUp(int skillID)
    {
        net_protocol.C2SMercenarySkillLevelUP netMsg = new net_protocol.C2SMercenarySkillLevelUP();
        netMsg.skill_id = skillID;
        netMsg.slot = Client.MercenaryMgr.ViewMercenarySlotId;
        return Client.NetWork.SendNetMessage<net_protocol.C2SMercenarySkillLevelUP>(net_protocol.NetOpcodes_C2SEnum.C2S_MERCENARY_SKILL_TALENT_LEVEL_UP, netMsg);
    }
    /// <summary>
    /// 发送消息 请求购买副本掉落次数
    /// </summary>
    /// <param name="sceneId">副本ID</param>
    /// <param name="rewardTimes">购买次数</param>
    public static bool SendBuyReward(int sceneId, int rewardTimes)
    {
        net_protocol.C2SBuyReward netMsg = new net_protocol.C2SBuyReward();
        // sceneId fills scene_id and rewardTimes fills buy_reward_times; this method checks
        // neither value.
        netMsg.scene_id = sceneId;
        netMsg.buy_reward_times = rewardTimes;
        return Client.NetWork.SendNetMessage<net_protocol.C2SBuyReward>(net_protocol.NetOpcodes_C2SEnum.C2S_BUY_REWARD, netMsg);
    }
    /// <summary>
    /// 发送消息 请求帮会的日常任务奖励
    /// </summary>
    public static bool SendGangQuestTake(int questId)
    {
        net_protocol.PBInt pbInt = new net_protocol.PBInt();
        pbInt.int_value = questId;
        // Uses the daily-quest take opcode, with the quest id in PBInt.
        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_QUEST_TAKE_DAILY_QUEST, pbInt);
    }
    /// <summary>
    /// 发送消息 请求帮会战的详细结果
    /// </summary>
    public static bool SendGangGvGWinOpen()
    {
        // The GvG open, ready, close, award and award-info requests carry no body and differ only
        // in opcode.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GANG_GVG_OPEN);
    }
    /// <summary>
    /// 发送消息 请求获取Buffer列表
    /// </summary>
    public static bool SendGetBufferList(int sceneId)
    {
        net_protocol.PBInt pbInt = new net_protocol.PBInt();
        pbInt.int_value = sceneId;
        // The buffer list is keyed by scene id alone, while SendBufferBuy below pairs the scene
        // with a buff_item_id.
        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_BUFFER_ITEM_LIST, pbInt);
    }
    /// <summary>
    /// 发送消息 请求帮会报名
    /// </summary>
    public static bool SendGangGvGReady()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GANG_GVG_READY);
    }
    /// <summary>
    /// 发送消息 请求关闭帮会战积分界面
    /// </summary>
    public static bool SendGangGvGClose()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GANG_GVG_CLOSE);
    }
    /// <summary>
    /// 发送消息 请求帮会战客户端加载完成
    /// </summary>
    public static bool SendGangGvGGameLoaded()
    {
        // The load-complete opcode is the generic group-game one, not a GvG-specific one.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GROUP_GAME_LOADED);
    }
    /// <summary>
    /// 发送消息 请求帮会战玩家复杂属性
    /// </summary>
    public static bool SendGangGvGPlayerAttribute()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_PLAYER_BATTLE_ATTR);
    }
    /// <summary>
    /// 发送消息 请求玩家复活
    /// </summary>
    public static bool SendGangGvGPlayerRelive()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SCENE_RELIVE);
    }
    /// <summary>
    /// 发送消息 退出帮会战
    /// </summary>
    public static bool SendGangGvGQuitBattle()
    {
        // C2S_GROUP_GAME_QUIT_BATTLE is also sent by SendPushTowerBattleQuit and
        // SendBattleQuiteMessage, so all three requests are the same on the wire.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GROUP_GAME_QUIT_BATTLE);
    }
    /// <summary>
    /// 发送消息 请求领取帮会战奖励
    /// </summary>
    public static bool SendGangGvGRewardGet()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GANG_GVG_AWARD);
    }
    /// <summary>
    /// 发送消息 请求查看帮会战奖励信息
    /// </summary>
    public static bool SendGangGvGRewardInfoGet()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GANG_GVG_AWARD_INFO);
    }
    /// <summary>
    /// 购买Buff
    /// </summary>
    public static bool SendBufferBuy(int scene_id, int bufferId)
    {
        net_protocol.C2SBufferItemBuy pbInt = new net_protocol.C2SBufferItemBuy();
        pbInt.scene_id = scene_id;
        pbInt.buff_item_id = bufferId;
        return Client.NetWork.SendNetMessage<net_protocol.C2SBufferItemBuy>(net_protocol.NetOpcodes_C2SEnum.C2S_BUFFER_ITEM_BUY, pbInt);
    }
    /// <summary>
    /// 寻宝购买按钮消息
    /// </summary>
    public static bool SendTreasureHouseBuyMsg(int costType, int costValue)
    {
        net_protocol.C2SChargeShop msg = new net_protocol.C2SChargeShop();
        // costType and costValue go into C2SChargeShop under the charge-shop buy opcode.
        msg.cost_type = costType;
        msg.cost_value = costValue;
        return Client.NetWork.SendNetMessage<net_protocol.C2SChargeShop>(net_protocol.NetOpcodes_C2SEnum.C2S_CHARGE_SHOP_BUY, msg);
    }
    /// <summary>
    /// 多玩家护送玩法
    /// </summary>
    public static bool SendAsyncTimeWithServerInGroupGame(int activityId)
    {
        net_protocol.PBInt pbActivityIdInfo = new net_protocol.PBInt();
        pbActivityIdInfo.int_value = activityId;
        return true;
    }
    //////////////////////////////////      神兵护送        //////////////////////////////
    /// <summary>
    /// 发送消息 发送护送战斗结果
    /// </summary>
    public static bool SendConvoyBattleEnd(bool win)
    {
        net_protocol.PBBool voCheckInfo = new net_protocol.PBBool();
        voCheckInfo.bool_value = win;
        // The win flag is the only content of the message.
        return Client.NetWork.SendNetMessage<net_protocol.PBBool>(net_protocol.NetOpcodes_C2SEnum.C2S_CONVOY_BATTLE_END, voCheckInfo);
    }

    /// <summary>
    /// 发送协议 进入护送
    /// </summary>
    public static bool SendConvoyStart()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_CONVOY_ACTION);
    }

    /// <summary>
    /// 发送协议 开始战斗
    /// </summary>
    public static bool SendConvoyBattleBegin(int type, long otherId, long resultId = 0)
    {
        net_protocol.C2SConvoyBattleBegin pbVoInfo = new net_protocol.C2SConvoyBattleBegin();
        pbVoInfo.type = type;
        pbVoInfo.other_id = otherId;
        // resultId defaults to 0, so callers may pass only type and otherId, and result_id is then
        // sent as 0.
        pbVoInfo.result_id = resultId;
        return Client.NetWork.SendNetMessage<net_protocol.C2SConvoyBattleBegin>(net_protocol.NetOpcodes_C2SEnum.C2S_CONVOY_BATTLE_BEGIN, pbVoInfo);
    }

    /// <summary>
    /// 护送升星
    /// </summary>
    public static bool SendConvoyStarUp(int moneyType)
    {
        net_protocol.PBInt msg = new net_protocol.PBInt();
        // moneyType is sent as a plain int in PBInt.
        msg.int_value = moneyType;
        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_CONVOY_STAR_UP, msg);
    }
    /// <summary>
    /// 护送积分商店购买
    /// </summary>
    public static bool SendScoreBoxOpen(int boxId)
    {
        net_protocol.PBInt msg = new net_protocol.PBInt();
        // The box id is sent as it is under the convoy score-box opcode.
        msg.int_value = boxId;
        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_CONVOY_SCORE_BOX_BUY, msg);
    }

    /// <summary>
    /// 发送消息 获取护送奖励
    /// </summary>
    public static bool SendGetRewards()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_CONVOY_AWARD);
    }

    /// <summary>
    /// 发送消息 浏览战报
    /// </summary>
    public static bool SendBattleInfo()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_CONVOY_RESULT);
    }

    /// <summary>
    /// 发送消息 刷新地图
    /// </summary>
    public static bool SendRefreshMap()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_CONVOY_MAP);
    }

    /// <summary>
    /// 请求刷新护送信息
    /// </summary>
    public static bool SendConvoyInfo()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_CONVOY_INFO);
    }
    public static bool SendBuyConvoyCountMessage()
    {
        // Buying attack counts and buying time both carry no body; the quantity is not part of
        // either request.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_CONVOY_ATTACK_TIMES_BUY);
    }
    /// <summary>
    /// 发送消息 购买挑战时间
    /// </summary>
    public static bool SendBuyConvoyTimeMessage()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_CONVOY_TIME_BUY);
    }
    /// <summary>
    /// 发送消息 王座防守提示 
    /// </summary>
    public static bool SendPveCastlePassMonster(long session, int passCount, int deathCount, int totleCount, int brushGroup)
    {
        UsPveCastlePassMonster msgInfo = new UsPveCastlePassMonster();
        // The castle progress is packed into a struct and its bytes go to Client.BroadCastMessage
        // with an S2C opcode, not through Client.NetWork.
        msgInfo.session = session;
        msgInfo.passCount = passCount;
        msgInfo.deathCount = deathCount;
        msgInfo.totleCount = totleCount;
        msgInfo.brushGroup = brushGroup;
        return Client.BroadCastMessage(net_protocol.NetOpcodes_S2CEnum.S2C_PVE_CASTLE_PASS_MONSTER, UsStructTo.StructToBytes(msgInfo));
    }
    /// <summary>
    /// 发送消息 大型副本 创建房间
    /// </summary>
    public static bool SendPveCreateRoom(int sceneId, int roomTp)
    {
        net_protocol.C2SRooomCreate netMsg = new net_protocol.C2SRooomCreate();
        // room_name is the scene id as decimal text and dest_id is the same id as a number; for
        // example, sceneId 3001 gives room_name "3001" and dest_id 3001.
        netMsg.room_name = sceneId.ToString();
        netMsg.room_type = roomTp;
        netMsg.dest_id = sceneId;
        return Client.NetWork.SendNetMessage<net_protocol.C2SRooomCreate>(net_protocol.NetOpcodes_C2SEnum.C2S_ROOOM_CREATE, netMsg);
    }
    /// <summary>
    /// 发送消息 王座防守游戏结束 
    /// </summary>
    public static bool SendPveCastleEnd(int resoult, int death, int group, int pass)
    {
        UsPveCastleEnd msgInfo = new UsPveCastleEnd();
        // Each argument is copied into the struct field of the same position: resoult, death,
        // group, pass.
        msgInfo.resoult = resoult;
        msgInfo.death = death;
        msgInfo.group = group;
        msgInfo.pass = pass;
        return Client.BroadCastMessage(net_protocol.NetOpcodes_S2CEnum.S2C_PVE_CASTLE_END, UsStructTo.StructToBytes(msgInfo));
    }
    /// <summary>
    /// 发送消息 王座防守下一波怪  经验翻倍提示
    /// </summary>
    public static bool SendPveCastleBrushGroup(int pass, int death, int totle, int group)
    {
        UsPveCastleBrushGroup msgInfo = new UsPveCastleBrushGroup();
        // The parameter order here is pass, death, totle, group, with no session, unlike
        // SendPveCastlePassMonster.
        msgInfo.passCount = pass;
        msgInfo.deathCount = death;
        msgInfo.totleCount = totle;
        msgInfo.brushGroup = group;
        return Client.BroadCastMessage(net_protocol.NetOpcodes_S2CEnum.S2C_PVE_CASTLE_BRUSH_GROUP, UsStructTo.StructToBytes(msgInfo));
    }

    public static bool SendConfirmRoleName(string name)
    {
        net_protocol.PBString nameMsgInfo = new net_protocol.PBString();
        // The chosen name goes as PBString under the name-bind opcode, unchanged.
        nameMsgInfo.str_value = name;
        return Client.NetWork.SendNetMessage<net_protocol.PBString>(net_protocol.NetOpcodes_C2SEnum.C2S_ROLE_NAME_BIND, nameMsgInfo);
    }
    public static bool SendActivityLeftSecond()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_ACTIVITY_LEFT_SECOND);
    }
    public static bool SendSkillAttackMsg(long sessionId, int modelId)
    {
        UsSkillAttackMsg skillMsg = new UsSkillAttackMsg();
        // modelId fills modelSkillId and sessionId fills session before the struct is turned into
        // bytes.
        skillMsg.session = sessionId;
        skillMsg.modelSkillId = modelId;
        return Client.BroadCastMessage(net_protocol.NetOpcodes_S2CEnum.S2C_SKILL_ATTACK_MSG, UsStructTo.StructToBytes(skillMsg));
    }

    #region 怪物AI相关
    /// <summary>
    /// 刷新怪物强度
    /// </summary>
    public static bool SendRefreshMonsterAi(long sessionId, int modelId, int enforceCount)
    {
        UsRefreshMonsterAICount msgInfo = new UsRefreshMonsterAICount();
        // enforceCount is carried together with the session and model id, in a struct sent by the
        // same broadcast path.
        msgInfo.session = sessionId;
        msgInfo.modelId = modelId;
        msgInfo.enforceCount = enforceCount;
        return Client.BroadCastMessage(net_protocol.NetOpcodes_S2CEnum.S2C_MONSTERAI_REFORCE_COUNT, UsStructTo.StructToBytes(msgInfo));
    }
    #endregion
    public static bool SendChargeOrderID()
    {
        // Carries no body; the order id is not sent from here.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_CHARGE_ORDERID);
    }

    /// <summary>
    /// 发送协议 陷阱开始
    /// </summary>
    public static bool SendPveTrapStart()
    {
        // The body is an empty byte array, so only the opcode is passed to BroadCastMessage.
        return Client.BroadCastMessage(net_protocol.NetOpcodes_S2CEnum.S2C_PVE_TRAP_START, new byte[0]);
    }
    /// <summary>
    /// 发送消息 请求副本额外增加组数
    /// </summary>
    public static bool SendPveGroupCoutAdd()
    {
        // The group-add, fairy day-count and money day-count requests carry no body and differ
        // only in opcode.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_PVE_GROUP_ADD_COUNT);
    }
    /// <summary>
    /// 发送消息 请求增加仙境副本每日次数
    /// </summary>
    public static bool SendFameCountAdd()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SCENE_FAIRY_ADD_DAYCOUNT);
    }
    /// <summary>
    /// 增加使用金币副本进入的次数
    /// </summary>
    public static bool SendMoneyCountAdd()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SCENE_MONEY_ADD_DAYCOUNT);
    }
    /// <summary>
    /// 发送消息 离开Boss场景
    /// </summary>
    public static bool SendActivityBossSceneOut()
    {
        // ret stays false when the current scene is neither GROUP_BOSS nor WORLD_BOSS; then
        // nothing is sent and the caller gets false.
        bool ret = false;
        //帮会首领战
        if (Client.CurrentScene.EBossSceneType == Client.Scene.BOSS_TYPE_ENUM.GROUP_BOSS)
        {
            ret = Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GANG_BOSS_SCENE_OUT);
        }
        //世界首领战
        else if (Client.CurrentScene.EBossSceneType == Client.Scene.BOSS_TYPE_ENUM.WORLD_BOSS)
        {
            ret = Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_WORLD_BOSS_SCENE_OUT);
        }

        return ret;
    }
    /// <summary>
    /// 发送消息 攻击活动Boss
    /// </summary>
    public static bool SendActivityBossUnderAttack(int bossId, int damage)
    {
        bool ret = false;
        //帮会首领战
        if (Client.CurrentScene.EBossSceneType == Client.Scene.BOSS_TYPE_ENUM.GROUP_BOSS)
        {
            // Both branches build the same UsActivityBossDamage from bossId and damage and differ
            // only in opcode. For any other scene type nothing is built and false is returned.
            UsActivityBossDamage pbVoDamageInfo = new UsActivityBossDamage();
            pbVoDamageInfo.BossId = bossId;
            pbVoDamageInfo.Damage = damage;
            ret = Client.NetWork.SendUnsafeNetMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GANG_BOSS_DAMAGE, UsStructTo.StructToBytes(pbVoDamageInfo));
        }
        //世界首领战
        else if (Client.CurrentScene.EBossSceneType == Client.Scene.BOSS_TYPE_ENUM.WORLD_BOSS)
        {

            UsActivityBossDamage pbVoDamageInfo = new UsActivityBossDamage();
            pbVoDamageInfo.BossId = bossId;
            pbVoDamageInfo.Damage = damage;
            ret = Client.NetWork.SendUnsafeNetMessage(net_protocol.NetOpcodes_C2SEnum.C2S_WORLD_BOSS_DAMAGE, UsStructTo.StructToBytes(pbVoDamageInfo));
        }

        return ret;
    }
    /// <summary>
    /// 刷新当前血量
    /// </summary>
    public static bool SendRefreshActivityBossBlood()
    {
        // Same scene-type choice as leaving the boss scene, with false when neither boss type
        // matches.
        bool ret = false;
        //帮会首领战
        if (Client.CurrentScene.EBossSceneType == Client.Scene.BOSS_TYPE_ENUM.GROUP_BOSS)
        {
            ret = Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GANG_BOSS_CURRENT_LIFE);
        }
        //世界首领战
        else if (Client.CurrentScene.EBossSceneType == Client.Scene.BOSS_TYPE_ENUM.WORLD_BOSS)
        {
            ret = Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_WORLD_BOSS_CURRENT_LIFE);
        }
        return ret;
    }

    /// <summary>
    /// 世界首领发送协议 使用主动技能
    /// </summary>
    public static bool SendUseUniqueSKill()
    {
        net_protocol.PBInt pbActivityIdInfo = new net_protocol.PBInt();
        // The request names no skill: only Client.CurrentScene.ID is sent, so whatever scene is
        // current at call time is the one reported.
        pbActivityIdInfo.int_value = Client.CurrentScene.ID;
        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_SKILL_UNIQUE, pbActivityIdInfo);
    }

    /// <summary>
    /// 玩家进入闯关副本的前置场景消息
    /// </summary>
    public static bool SendGoIntoSceneThrough()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_GO_INTO);
    }

    /// <summary>
    /// 玩家发送开始闯关消息
    /// </summary>
    public static bool SendEnterSceneThroughBattle(int sceneThroughIndex)
    {
        net_protocol.PBInt pbActivityIdInfo = new net_protocol.PBInt();
        // The stage index is the only value sent when entering.
        pbActivityIdInfo.int_value = sceneThroughIndex;
        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_ENTER, pbActivityIdInfo);
    }

    /// <summary>
    /// 闯关或者扫荡结束后,服务器结算
    /// </summary>
    public static bool SendSceneThroughPassed(bool isSuccessful, int sceneThroughIndex, int timeLevel)
    {
        net_protocol.C2SSceneThroughPassed pbVoInfo = new net_protocol.C2SSceneThroughPassed();
        // sceneThroughIndex goes into scene_no, timeLevel into time_level and isSuccessful into
        // isPassed.
        pbVoInfo.scene_no = sceneThroughIndex;
        pbVoInfo.time_level = timeLevel;
        pbVoInfo.isPassed = isSuccessful;
        return Client.NetWork.SendNetMessage<net_protocol.C2SSceneThroughPassed>(net_protocol.NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_PASSED, pbVoInfo);
    }

    /// <summary>
    /// 玩家扫荡
    /// </summary>
    public static bool SendSceneThroughFastPassing()
    {
        // The sweep request carries no body, so it names no stage.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_QUICK_PASSING);
    }

    /// <summary>
    /// 玩家发送退出闯关消息
    /// </summary>
    public static bool SendGoOutSceneThrough()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_GO_OUT);
    }

    public static bool SendChargeDoubleAmount()
    {
        // The double-amount, month-card and award-status requests carry no body.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_CHARGE_DOUBLE_AMOUNT);
    }

    /// <summary>
    /// 发送月卡领取消息
    /// </summary>
    public static bool SendMonthCardCharge()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_MONTHCARD_CHARGE);
    }

    /// <summary>
    /// 发送消息 奖励状态
    /// </summary>
    public static bool SendAwardStatus()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_AWARD_STATUS);
    }

    /// <summary>
    /// 发送消息 请求佩戴称号
    /// </summary>
    /// <param name="titleId">称号ID</param>
    public static bool SendTitleEquipOn(int titleId)
    {
        net_protocol.PBInt pbTitleIdInfo = new net_protocol.PBInt();
        // The title id to wear is sent in PBInt. The value request below uses the same wrapper
        // under a different opcode.
        pbTitleIdInfo.int_value = titleId;
        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_TITLE_EQUIP_ON, pbTitleIdInfo);
    }

    /// <summary>
    /// 发送消息 请求获取称号评价值
    /// </summary>
    /// <param name="titleId">普通称号为固定值</param>
    public static bool SendGetTitleValue(int titleId)
    {
        net_protocol.PBInt pbTitleIdInfo = new net_protocol.PBInt();
        pbTitleIdInfo.int_value = titleId;
        return Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_TITLE_CURRENT_VALUE, pbTitleIdInfo);
    }

    /// <summary>
    /// 发送消息 请求称号列表
    /// </summary>
    public static bool SendGetTitleList()
    {
        // The title list request carries no body.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_TITLE_DATA);
    }
    //帮会战相关接口
    /// <summary>
    /// 帮会战 查询是否有领奖
    /// </summary>
    public static bool CheckGangBattleSuportAward()
    {
        // Carries no body. The method name starts with Check, but it sends a request like the
        // others.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GANG_BATTLE_HAVE_SUPPORT_AWARD);
    }

    /// <summary>
    /// 天梯赛 开始匹配
    /// </summary>
    public static bool SendBalanceTowerBeginMatch()
    {
        // The balance-tower and hero-tower enter and quit requests carry no body and differ only
        // in opcode.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_HERO_BALANCE_TOWER_ENTER);
    }
    /// <summary>
    /// 天梯赛 结束匹配
    /// </summary>
    public static bool SendBalanceTowerEndMatch()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_HERO_BALANCE_TOWER_QUIT);
    }
    /// <summary>
    /// 推基 开始匹配
    /// </summary>
    public static bool SendPushTowerBeginMatch()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_HERO_TOWER_ENTER);
    }
    /// <summary>
    /// 推基结束匹配
    /// </summary>
    public static bool SendPushTowerEndMatch()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_HERO_TOWER_QUIT);
    }
    /// <summary>
    /// 推基发送周几时间
    /// </summary>
    public static bool SendPushTowerInfo(net_protocol.C2SHeroTowerInfo infoList)
    {
        // The caller builds and fills the C2SHeroTowerInfo, and this method sends it unchanged.
        return Client.NetWork.SendNetMessage<net_protocol.C2SHeroTowerInfo>(net_protocol.NetOpcodes_C2SEnum.C2S_HERO_TOWER_INFO, infoList);
    }
    /// <summary>
    /// 玩家死亡发送协议
    /// </summary>
    public static bool SendGroupPlayerDead(long killerSessionId, long deadSessionId)
    {
        net_protocol.C2SGroupGamePlayerDead pbInfo = new net_protocol.C2SGroupGamePlayerDead();
        // Both values are session ids: the killer's and then the dead player's.
        pbInfo.killer_id = killerSessionId;
        pbInfo.dead_id = deadSessionId;
        return Client.NetWork.SendNetMessage<net_protocol.C2SGroupGamePlayerDead>(net_protocol.NetOpcodes_C2SEnum.C2S_GROUP_GAME_PLAYER_DEAD, pbInfo);
    }

    /// <summary>
    /// 发送协议  推基  被攻击基地发送协议
    /// </summary>
    public static bool SendPushedTowerUnderAttack(long sessionId, int damage)
    {
        UsPushTowerDamage pbDamageInfo = new UsPushTowerDamage();
        // The tower's session id and the damage are packed into UsPushTowerDamage and sent as raw
        // bytes through SendUnsafeNetMessage, the same path as boss damage.
        pbDamageInfo.TowerSessionId = sessionId;
        pbDamageInfo.Damage = damage;
        return Client.NetWork.SendUnsafeNetMessage(net_protocol.NetOpcodes_C2SEnum.C2S_HERO_TOWER_DAMAGE, UsStructTo.StructToBytes(pbDamageInfo));
    }
    /// <summary>
    /// 发送协议 推基 发送退出战斗
    /// </summary>
    public static bool SendPushTowerBattleQuit()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GROUP_GAME_QUIT_BATTLE);
    }

    /// <summary>
    /// 增加经验副本进入的次数
    /// </summary>
    public static bool SendAddExpSceneDayCount()
    {
        // The exp-scene day-count and gift-package icon requests carry no body.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SCENE_EXP_ADD_DAYCOUNT);
    }
    public static bool SendBigGitIcon()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GIFTPKG_ICON);
    }

    #region VIP消息
    /// <summary>
    /// 发送消息 请求 VIP提示数据
    /// </summary>
    public static bool SendGetVipNotifyContent()
    {
        // Carries no body; only the opcode is sent.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_VIP_CHANNEL_CONTENT);
    }
    #endregion 

    /// <summary>
    /// 发送消息 请求查看天梯赛剩余时间
    /// </summary>
    public static bool SendLadderLeftTime()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_LADDER_LEFT_TIME);
    }


    public static bool SendCurGradePlayer()
    {
        // The request sent is the ladder list opcode and carries no body.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_LADDER_LIST);
    }

    /// <summary>
    /// 发送消息 请求领取鲜花积分奖励
    /// </summary>
    public static bool SendObtainFlowerAward()
    {
        // Carries no body, so it names no particular flower award.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_FLOWER_GET_EXP_AWARD);
    }

    /// <summary>
    /// 发送消息 角色改名
    /// </summary>
    /// <param name="itemID">改名卡ID</param>
    /// <param name="newName">新名字</param>
    public static bool SendRenameRole(long itemID, string newName)
    {
        net_protocol.C2SRenameRole pbInfo = new net_protocol.C2SRenameRole();
        // itemID fills item_id and the new name is passed unchanged; this method checks neither
        // value.
        pbInfo.item_id = itemID;
        pbInfo.new_name = newName;
        return Client.NetWork.SendNetMessage<net_protocol.C2SRenameRole>(net_protocol.NetOpcodes_C2SEnum.C2S_RENAME_ROLE, pbInfo);
    }

    /// <summary>
    /// 发送消息 请求帮会搜索
    /// </summary>
    /// <param name="page">page</param>
    /// <param name="name">name</param>
    public static bool SendGangSearch(int page, string name)
    {
        net_protocol.S2CGangSearch pbInfo = new net_protocol.S2CGangSearch();
        // The name and page number are sent together in one message; both are filled from the
        // arguments as given.
        pbInfo.name = name;
        pbInfo.page = page;
        return Client.NetWork.SendNetMessage<net_protocol.S2CGangSearch>(net_protocol.NetOpcodes_C2SEnum.C2S_GANG_SEARCH, pbInfo);
    }

    /// <summary>
    /// 发送消息 魂灵炼制 突破
    /// </summary>
    public static bool SendGhostBreak(long id, int type)
    {
        net_protocol.C2SSoulBreak pbInfo = new net_protocol.C2SSoulBreak();
        // The item id and the break type are passed unchanged.
        pbInfo.item_id = id;
        pbInfo.break_type = type;
        return Client.NetWork.SendNetMessage<net_protocol.C2SSoulBreak>(net_protocol.NetOpcodes_C2SEnum.C2S_SOUL_BREAK, pbInfo);
    }

    /// <summary>
    /// 发送消息 谷歌消息登陆注册
    /// </summary>
    public static bool SendGoogleRegisterMessage(string message)
    {
        net_protocol.PBString pbString = new net_protocol.PBString();
        // The message string is wrapped in PBString and sent under C2S_APP_MSG_PUSH.
        pbString.str_value = message;
        return Client.NetWork.SendNetMessage<net_protocol.PBString>(net_protocol.NetOpcodes_C2SEnum.C2S_APP_MSG_PUSH, pbString);
    }
    //七仙女教室副本

    /// <summary>
    /// 发送协议 七仙女 请求进入
    /// </summary>
    public static bool SendSevenPKReadyMessage()
    {
        // When GameDefine.IsLimitNetwork is set and the device is not reachable over a local area
        // network, a tip is shown through Client.DoTishiCentreSimple and false is returned without
        // sending. For example, a device that only has ReachableViaCarrierDataNetwork is stopped.
        if (GameDefine.IsLimitNetwork && Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Client.DoTishiCentreSimple(47134, 1);
            return false;
        }
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_ENTER);
    }
    /// <summary>
    /// 发送协议  七仙女  请求退出匹配
    /// </summary>
    public static bool SendSevenPKLeaveMessage()
    {
        // Leaving the queue carries no body; unlike entering, it has no network check.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_QUIT);
    }
    /// <summary>
    /// 发送协议 通用  退出战斗
    /// </summary>
    public static bool SendBattleQuiteMessage()
    {
        // Sends the same group-game quit opcode as the GvG and push-tower quit requests.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_GROUP_GAME_QUIT_BATTLE);
    }
    /// <summary>
    /// 发送协议 七仙女  集合点界面赋值
    /// </summary>
    public static bool SendSevenQuickEnterMessage()
    {
        // The quick-match query, start, award and buy-count requests carry no body and differ only
        // in opcode.
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_QUICK_MATCHER_QUERY);
    }
    /// <summary>
    /// 发送协议开始七仙女副本
    /// </summary>
    public static bool SendSevenQuickStartMessage()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_QUICK_START);
    }
    /// <summary>
    /// 七仙女副本结束
    /// </summary>
    public static bool SendSevenQuickEndMessage()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_TAKE_AWARD);
    }

    /// <summary>
    /// 七仙女 发送购买
    /// </summary>
    public static bool SendBuyCountMessage()
    {
        return Client.NetWork.SendNetEmptyMessage(net_protocol.NetOpcodes_C2SEnum.C2S_SEVEN_VS_SEVEN_ADD_DAYCOUNT);
    }

    /// <summary>
    /// 发送协议 开始器魂对战
    /// </summary>
    public static bool SendSoulBattleBeginMessage(long otherId, int type, long id)
    {
        // This overload also sets defend_result_id from id; the two-argument overload below leaves
        // that field unset.
        net_protocol.C2SSoulCollectBattleBegin pbInfo = new net_protocol.C2SSoulCollectBattleBegin();
        pbInfo.other_id = otherId;
        pbInfo.type = type;
        pbInfo.defend_result_id = id;
        return Client.NetWork.SendNetMessage<net_protocol.C2SSoulCollectBattleBegin>(net_protocol.NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_BATTLE_BEGIN, pbInfo);
    }

    public static bool SendSoulBattleBeginMessage(long otherId, int type)
    {
        net_protocol.C2SSoulCollectBattleBegin pbInfo = new net_protocol.C2SSoulCollectBattleBegin();
        pbInfo.other_id = otherId;
        pbInfo.type = type;
        return Client.NetWork.SendNetMessage<net_protocol.C2SSoulCollectBattleBegin>(net_protocol.NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_BATTLE_BEGIN, pbInfo);
    }

    /// <summary>
    /// 发送协议 器魂结束
    /// </summary>
    public static bool SendSoulBattleEndMessage(bool isWin)
    {
        net_protocol.PBBool boolItem = new net_protocol.PBBool();
        // The win flag is the only content of the message.
        boolItem.bool_value = isWin;
        return Client.NetWork.SendNetMessage<net_protocol.PBBool>(net_protocol.NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_BATTLE_END, boolItem);
    }
}

/*
 * Builds and sends client-to-server requests for many game features, such as soul collecting,
 * challenges, the exchange, shops, bosses, constellations, fairies and field bosses. Each public
 * static method fills a protocol message, or none at all, and passes it with a NetOpcodes_C2SEnum
 * opcode to Client.NetWork, returning the bool that call reports. The private SendNetMessage and
 * SendEmptyMessage helpers forward to those same two network calls unchanged, so either calling
 * style behaves the same. The class keeps no state of its own; a few methods read shared client
 * state when called, such as the current scene, the field boss manager or the network settings.
 * The field boss sync methods instead serialise plain structs to bytes and send them through an
 * unsafe send or Client.BroadCastMessage.
 */
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

/// <summary>
/// 初始请求服务器消息集合
/// </summary>
public partial class CClientSendMessage
{
    /// <summary>
    /// Sends only the opcode with no body; the returned bool comes straight from
    /// SendNetEmptyMessage, as it does for every bodiless request in this class.
    /// </summary>
    public static bool SendSoulRevengeMessage()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_BATTLE_DEFEND_RESULT);
    }

    /// <summary>
    /// The method name and its opcode differ: what goes on the wire is
    /// C2S_SOUL_COLLECT_BATTLE_MATCH, with no payload.
    /// </summary>
    public static bool SendSoulSneakMessage()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_BATTLE_MATCH);
    }

    /// <summary>
    /// Sent unconditionally and without a body; no count or currency is checked on the client
    /// before the request goes out.
    /// </summary>
    public static bool SendSoulRevengeDiamond()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_ADD_DEFEND_DAYCOUNT);
    }

    public static bool SendClearRole()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CLEAR_ROLE);
    }

    /// <summary>
    /// Wraps the id in the one-field PBInt message. Many requests below share this type, so only
    /// the opcode tells the receiver what int_value means.
    /// </summary>
    public static bool SendDailyStamina(int id)
    {
        PBInt pbint = new PBInt();
        pbint.int_value = id;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_DAILY_STAMINA, pbint);
    }
    /// <summary>
    /// Same PBInt pattern as SendDailyStamina; index is passed through without a range check.
    /// </summary>
    public static bool SendLoginAwardGain(int index)
    {
        PBInt pbint = new PBInt();
        pbint.int_value = index;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_DAYS_XML_GAIN, pbint);
    }
    /// <summary>
    /// 请求关卡挑战信息
    /// </summary>
    /// <returns></returns>
    public static bool SendChallengeInfo()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CHALLENGE_INFO);
    }

    /// <summary>
    /// 请求领取关卡宝箱
    /// </summary>
    /// <returns></returns>
    public static bool SendChallengeBox()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CHALLENGE_CLEARANCE_AWARD);
    }

    /// <summary>
    /// 请求领取排行奖励
    /// </summary>
    /// <returns></returns>
    public static bool SendChallengeRewards()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CHALLENGE_RANK_AWARD);
    }

    /// <summary>
    /// 进入关卡挑战
    /// </summary>
    /// <returns></returns>
    public static bool SendChallengeBegin()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CHALLENGE_BEGIN);
    }

    /// <summary>
    /// 请求离开挑战结果
    /// </summary>
    /// <param name="score"></param>
    /// <param name="isB"></param>
    /// <returns></returns>
    public static bool SendChallengeEnd(int score, bool isB)
    {
        // score and isB are copied into the message as they are; isB becomes the clearance flag.
        C2SChallengeEnd message = new C2SChallengeEnd();
        message.score = score;
        message.clearance = isB;
        return Client.NetWork.SendNetMessage<C2SChallengeEnd>(NetOpcodes_C2SEnum.C2S_CHALLENGE_END, message);
    }

    /// <summary>
    /// frontID fills item1 and behindID fills item2, so swapping the two arguments swaps the items
    /// in the request.
    /// </summary>
    public static bool SendFusionPower(int fusionID, long frontID, long behindID)
    {
        C2SGodPowerCraft message = new C2SGodPowerCraft();
        message.power_id = fusionID;
        message.item1 = frontID;
        message.item2 = behindID;
        return Client.NetWork.SendNetMessage<C2SGodPowerCraft>(NetOpcodes_C2SEnum.C2S_GODPOWER_CRAFT, message);
    }

    /// <summary>
    /// equip, pos and group are copied straight into C2SGodPowerBreak with no client-side
    /// validation.
    /// </summary>
    public static bool SendRequestPowerBreak(bool equip, int pos, int group)
    {
        C2SGodPowerBreak message = new C2SGodPowerBreak();
        message.equip = equip;
        message.pos = pos;
        message.group = group;
        return Client.NetWork.SendNetMessage<C2SGodPowerBreak>(NetOpcodes_C2SEnum.C2S_GODPOWER_BREAK, message);
    }

    public static bool SendActiveMer()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_MERCENARY_SELECT_OPEN);
    }

    //星座打开
    public static bool SendConsLevel()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CONSTELLATION_LEVEL);
    }

    //星座升级
    public static bool SendConsUp(int id)
    {
        PBInt msg = new PBInt();
        msg.int_value = id;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CONSTELLATION_LEVEL_UP, msg);
    }

    //balancer商店
    public static bool SendBalanceShop()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_HERO_BALANCE_SHOP);
    }

    //balancer商店 购买
    public static bool SendBalanceShopBuy(int id)
    {
        PBInt msg = new PBInt();
        msg.int_value = id;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_HERO_BALANCE_SHOP_BUY, msg);
    }

    //上传前场景 及当前场景
    public static bool SendCurAndNextScene(int status, string curScene, string nextScene)
    {
        // Reports a scene transition under the lag-check opcode: status, then the scene being
        // left, then the scene being entered. Both strings are sent as given.
        C2SLagCheck msg = new C2SLagCheck();
        msg.status = status;
        msg.curr_scene = curScene;
        msg.next_scene = nextScene;
        return Client.NetWork.SendNetMessage<C2SLagCheck>(NetOpcodes_C2SEnum.C2S_LAG_CHECK, msg);
    }

    /// <summary>
    /// The slot id is the whole payload; SendMercenarySoulAttr below sends the same shape of
    /// message under a different opcode.
    /// </summary>
    public static bool SendMercenarySoulOpen(int slotId)
    {
        PBInt msg = new PBInt();
        msg.int_value = slotId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_MERCENARY_SOUL_OPEN, msg);
    }

    public static bool SendMercenarySoulAttr(int slotId)
    {
        PBInt message = new PBInt();
        message.int_value = slotId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_MERCENARY_SOUL_ATTR, message);
    }

    public static bool SendMerEquipList()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_MERCENARY_EQUIP_STAR_LIST);
    }

    /// <summary>
    /// partId is sent alone in a PBInt; it is not checked against the list that SendMerEquipList
    /// requests.
    /// </summary>
    public static bool SendMerEquipUpStar(int partId)
    {
        PBInt message = new PBInt();
        message.int_value = partId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_MERCENARY_EQUIP_STAR_UP, message);
    }

    /// <summary>
    /// msgId fills index, idForm becomes role_id_from and idTo becomes role_id_to, so the argument
    /// order sets the direction of the message.
    /// </summary>
    public static bool SendHeroBalanceMessage(int msgId, long idForm, long idTo)
    {
        PBHeroBalanceMsg message = new PBHeroBalanceMsg();
        message.index = msgId;
        message.role_id_from = idForm;
        message.role_id_to = idTo;
        return Client.NetWork.SendNetMessage<PBHeroBalanceMsg>(NetOpcodes_C2SEnum.C2S_HERO_BALANCE_MESSAGE, message);
    }

    public static bool SendTalentOpen(int merId)
    {
        PBInt message = new PBInt();
        message.int_value = merId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_OPEN_TALENT, message);
    }

    public static bool SendRingMerOpen()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_RING_MERCENARY_OPEN);
    }

    /// <summary>
    /// Forwards generic messages to Client.NetWork.SendNetMessage. T is inferred at each call site,
    /// which is why the callers below leave out the type argument that the direct calls spell out.
    /// </summary>
    private static bool SendNetMessage<T>(int msgID, T data)
    {
        return Client.NetWork.SendNetMessage<T>(msgID, data);
    }

    /// <summary>
    /// Counterpart for bodiless requests; it gives the same result as calling SendNetEmptyMessage
    /// directly.
    /// </summary>
    private static bool SendEmptyMessage(int msgId)
    {
        return Client.NetWork.SendNetEmptyMessage(msgId);
    }
    //拍卖 翻页
    public static C2SExchangeGoodsList SendGetNextSellingPage(C2SExchangeGoodsList msg)
    {
        // Resends a list request that the caller kept from an earlier query, with fields such as
        // page set by the caller. The same object is returned for reuse, and the send result is
        // discarded, so a failed send is not visible here.
        SendNetMessage(NetOpcodes_C2SEnum.C2S_EXCHANGE_GOODS_LIST, msg);
        return msg;
    }
    //拍卖
    public static C2SExchangeGoodsList SendGetExchangeSellingList(int typeId, string keyWords, int quality = -1, int page = 1, int profession = -2, int useLevel = 0, int partId = -1, int priceOrder = 0, int prefixLevel = -1)
    {
        // Each filter parameter maps one-to-one onto a message field. The defaults (-1, 1, -2, 0,
        // -1, 0) are sent as they are; only prefixLevel is rewritten below.
        C2SExchangeGoodsList msg = new C2SExchangeGoodsList();
        msg.category = typeId;
        msg.keyword = keyWords;
        msg.quality = quality;
        msg.page = page;
        msg.profession = profession;
        msg.use_level = useLevel;
        msg.part = partId;
        msg.order = priceOrder;

        // Every non-positive prefix level collapses to -1. For example, 0 and -5 both become -1
        // while 3 stays 3, so the server sees a single value for all of them.
        if(prefixLevel <= 0)
            prefixLevel = -1;

        msg.prefixe_level = prefixLevel;
        // Like the paging method, this returns the request object instead of the send result. The
        // caller can change page on it and pass it to SendGetNextSellingPage.
        SendNetMessage(NetOpcodes_C2SEnum.C2S_EXCHANGE_GOODS_LIST, msg);
        return msg;
    }
    //拍卖 买物品
    public static bool SendExchangeBuyItem(long itemId)
    {
        // The item id is 64-bit, so it uses the PBLong wrapper rather than PBInt.
        PBLong msg = new PBLong();
        msg.long_value = itemId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_EXCHANGE_BUY, msg);
    }
    //拍卖 出售
    public static bool SendExchangeSellItem(long itemId, int price , int count)
    {
        // itemId, price and count become item_id, price and quantity. Price and quantity are ints
        // while the id is a long.
        C2SExchangeSell msg = new C2SExchangeSell();
        msg.item_id = itemId;
        msg.price = price;
        msg.quantity = count;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_EXCHANGE_SELL, msg);
    }
    //拍卖 取消出售
    public static bool SendExchangeCancleSellItem(long itemId)
    {
        // Cancelling uses the same PBLong shape as buying and differs only in opcode.
        PBLong msg = new PBLong();
        msg.long_value = itemId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_EXCHANGE_CANCEL, msg);
    }
    //拍卖 请求我出售的列表
    public static bool SendExchangeGetMySellingList()
    {
        // The three list and history requests take no arguments; the opcode alone selects which
        // list is wanted.
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_EXCHANGE_SELL_LIST);
    }
    //拍卖 请求我卖出的历史记录
    public static bool SendExchangeGetMySellHistory()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_EXCHANGE_SELL_HISTORY);
    }
    //拍卖 请求我竞拍的历史记录
    public static bool SendExchangeGetMyBuyHistory()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_EXCHANGE_BUY_HISTORY);
    }
    //拍卖 领取
    public static bool SendExchangeGetMyBuyItem(long exchangeId)
    {
        // exchangeId is carried in the same PBLong wrapper used for item ids, under the draw
        // opcode.
        PBLong msg = new PBLong();
        msg.long_value = exchangeId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_EXCHANGE_DRAW, msg);
    }
    //拍卖 退出
    public static bool SendExchaneExit()
    {
        // Bodiless exit notice for the exchange; nothing on the client tracks whether the exchange
        // was entered first.
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_EXCHANGE_EXIT);
    }

    //荣誉商店 充值
    public static bool SendHonorShopCharge(int pos)
    {
        // pos is sent alone; the honour and soul shop charge requests differ only in opcode.
        PBInt msg = new PBInt();
        msg.int_value = pos;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_HONOR_SHOP_CHARGE, msg);
    }
    //竞技商店 充值
    public static bool SendSoulFragmentShopCharge(int pos)
    {
        PBInt msg = new PBInt();
        msg.int_value = pos;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_SOUL_SHOP_CHARGE, msg);
    }
    //荣誉商店 信息
    public static bool SendHonorShopDataGet()
    {
        // Bodiless data request; the soul shop variant below is built the same way.
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_HONOR_SHOP_DATA_GET);
    }
    //竞技商店 信息
    public static bool SendSoulFragmentShopDataGet()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_SHOP_DATA_GET);
    }
    //刷新荣誉商店
    public static bool SendFlushHonorShop(int type)
    {
        // type is passed through unchecked as the refresh kind.
        PBInt msg = new PBInt();
        msg.int_value = type;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_HONOR_SHOP_FLUSH, msg);
    }    
    //刷新竞技场商店
    public static bool SendFlushSoulFragmentShop(int type)
    {
        PBInt msg = new PBInt();
        msg.int_value = type;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_SOUL_SHOP_FLUSH, msg);
    }
    //开始积灵
    public static bool SendStartCollectSoul(List<int> list, List<long> itemIdList)
    {
        // Both lists are appended to the message's repeated fields in their given order, so
        // entries line up by position. Their lengths are not compared before sending.
        C2SSoulCollectAction msg = new C2SSoulCollectAction();
        msg.hole_soul_ids.AddRange(list) ;
        msg.hole_soul_item_ids.AddRange(itemIdList);
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_ACTION, msg);
    }
    //收集积灵
    public static bool SendHarvestSoul()
    {
        // Harvest, enter and the hole-open request below are separate opcodes; this class enforces
        // no order between them.
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_PICK_UP);
    }
    //进入积灵地图
    public static bool SendOnEnterSoulCollect()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_ENTER);
    }
    //开启积灵锁
    public static bool SendOpenSoulCollectHole(int holeInde)
    {
        // The hole index is sent alone in a PBInt.
        PBInt message = new PBInt();
        message.int_value = holeInde;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_SOUL_COLLECT_HOLE_OPEN, message);
    }
    //打开副本boss界面
    public static bool SendOpenGangBoss()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BOSS_OPEN);
    }
    //召唤boss
    public static bool SendGangBossCall(int sceneId)
    {
        // The scene id picks which boss to call; the world boss call below uses the same PBInt
        // layout with its own opcode.
        PBInt message = new PBInt();
        message.int_value = sceneId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_GANG_BOSS_CALL, message);
    }
    //进入boss地图
    public static bool SendEnterActivityBossScene(int sceneId)
    {
        // Entering a gang boss scene takes a scene id, whereas SendEnterWorldBossScene sends no
        // body at all.
        PBInt message = new PBInt();
        message.int_value = sceneId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_GANG_BOSS_SCENE_ENTER, message);
    }
    //boss 领取奖励
    public static bool SendGangBossAwardGain()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BOSS_AWARD_GAIN);
    }
    //获取CD时间
    public static bool SendGetBossFightCdTime()
    {
        // Picks the opcode from the current scene's boss type. Only the gang boss type gets the
        // gang CD opcode; any other value of EBossSceneType falls to the world boss opcode.
        // Client.CurrentScene must be set when this is called.
        if (Client.CurrentScene.EBossSceneType == ActivityBossSceneType.E_BOSS_SCENE_TYPE_GANG)
        {
            return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BOSS_FIGHT_CD_TIME);
        }
        else
        {
            return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLD_BOSS_FIGHT_CD_TIME);
        }
    }
    //快速购买
    public static bool SendQuickBuy(int indexId,int count)
    {
        // indexId selects the quick-buy entry and count becomes item_num; neither is bounded here.
        C2SEffectivelyBuy message = new C2SEffectivelyBuy();
        message.id = indexId;
        message.item_num = count;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_EFFECTIVELY_BUY, message);
    }
    //一键合成   type 0白、绿、蓝、紫、橙，1白，2绿，3蓝，4紫，5橙
    public static bool SendItemCombineOneKey(int type)
    {
        // The type value is sent unchecked, so numbers outside the documented 0–5 still reach the
        // server unchanged.
        PBInt message = new PBInt();
        message.int_value = type;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_ITEM_MERGE_ALL, message);
    }
    //钻石兑换绑定钻石
    public static bool SendGemChange(int itemId,int count)
    {
        // itemId goes into item_index and count into exchange_num.
        C2SGemExchange message = new C2SGemExchange();
        message.item_index = itemId;
        message.exchange_num = count;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_GEM_EXCHANGE, message);
    }
    //设置战团自动审批
    public static bool SendGangAutoApprove(int minLevel,int minPower,bool auto)
    {
        // Both thresholds are sent even when auto is false, so the server receives the last values
        // the caller passed.
        PBGangAutoApprove message = new PBGangAutoApprove();
        message.isAuto = auto;
        message.min_level = minLevel;
        message.min_combat_power = minPower;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_GANG_AUTO_APPROVE, message);
    }
    //打开世界BOSS界面
    public static bool SendWorldBossOpen()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLD_BOSS_OPEN);
    }
    //召唤世界BOSS
    public static bool SendCallWorldBoss(int sceneId)
    {
        PBInt message = new PBInt();
        message.int_value = sceneId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_WORLD_BOSS_CALL, message);
    }
    //进入世界BOSS地图
    public static bool SendEnterWorldBossScene()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLD_BOSS_SCENE_ENTER);
    }
    //领取世界BOSS奖励
    public static bool SendGainWorldBossAward()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLD_BOSS_AWARD_GAIN);
    }
    //获取月卡数据
    public static bool SendGetMonthCardData()
    {
        // The month card data request and the daily award request below are both bodiless; they
        // use the two different send styles but behave alike.
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_MONTHCARD_DATA);
    }
    //领取月卡剩余元宝
    public static bool SendMonthCardDailyAward()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_MONTHCARD_DAILY_AWARD);
    }
    //拯救雇佣兵
    public static bool SendReliveMercenary()
    {
        // The scene id comes from Client.CurrentScene at call time, not from a parameter, so the
        // request always names whichever scene is current.
        PBInt msg = new PBInt();
        msg.int_value = Client.CurrentScene.ID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_MERCENARY_RELIVE, msg);
    }
    //免费拯救雇佣兵
    public static bool SendFreeReliveMercenary(int slot)
    {
        // Unlike the paid relive above, this one sends the caller's slot instead of the scene id.
        PBInt msg = new PBInt();
        msg.int_value = slot;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_MERCENARY_RELIVE_TALENT, msg);
    }
    //请求一些雇佣兵战斗属性
    public static bool SendMercenaryNewProperty()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_PLAYER_BATTLE_ATTR);
    }
    //购买时装
    public static bool SendBuyFashionId(int fashionId)
    {
        // Buy, update and battle update each send only a fashion id and differ only in opcode.
        PBInt msg = new PBInt();
        msg.int_value = fashionId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_FASHION_BUY, msg);
    }
    //切换非战斗时装
    public static bool SendUpdateFashionId(int fashionId)
    {
        PBInt msg = new PBInt();
        msg.int_value = fashionId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_FASHION_UPDATE, msg);
    }
    //切换战斗时装
    public static bool SendUpdateBallerFashionId(int battleFashionId)
    {
        PBInt msg = new PBInt();
        msg.int_value = battleFashionId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_FASHION_BATTLE_UPDATE, msg);
    }

    #region  一键镶嵌  一键拆卸
    //一键拆除镶嵌
    public static bool SendGemUnloadBatch(int slot = -1)
    {
        // When no slot is given, -1 is sent. The embed request below uses the same default.
        PBInt msg = new PBInt();
        msg.int_value = slot;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_GEM_UNLOAD_BATCH, msg);
    }
    //一键镶嵌
    public static bool SendGemEmbedBatch(int slot = -1)
    {
        PBInt msg = new PBInt();
        msg.int_value = slot;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_GEM_EMBED_BATCH, msg);
    }
    //天赋切换
    public static bool SendEquipGroupUpdate(int equipGroupId)
    {
        // The equip group id is the whole payload.
        PBInt msg = new PBInt();
        msg.int_value = equipGroupId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_EQUIP_GROUP_UPDATE, msg);
    }
    #endregion
    //星座扫荡
    public static bool SendConstellationMopUp(int sceneId, int times)
    {
        // sceneId and times are copied as given; times is not capped on the client.
        C2SConstellationMopUp message = new C2SConstellationMopUp();
        message.scene_id = sceneId;
        message.times = times;
        return Client.NetWork.SendNetMessage<C2SConstellationMopUp>(NetOpcodes_C2SEnum.C2S_CONSTELLATION_MOP_UP, message);
    }
    //进入星座副本
    public static bool SendEnterZodiacScene(int sceneId)
    {
        PBInt message = new PBInt();
        message.int_value = sceneId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CONSTELLATION_ENTER, message);
    }
    //用钻石加星座副本挑战次数
    public static bool SendAddConstollationDayCount(int count)
    {
        // count is sent directly as the number of daily tries to add.
        PBInt message = new PBInt();
        message.int_value = count;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CONSTELLATION_ADD_DAYCOUNT, message);
    }
    //请求星座副本
    public static bool SendConstellationGetIn()
    {
        // Bodiless request; entering a specific constellation scene is the separate
        // SendEnterZodiacScene.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CONSTELLATION_GO_INTO);
    }
    //命星碎片镶嵌
    public static bool SendEquipStarFairy(int id)
    {
        PBInt msg = new PBInt();
        msg.int_value = id;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_CONSTELLATION_DISPLAY_UPDATE, msg);
    }
    //请求装备重铸属性
    public static bool SendEquipRefactor(long itemId)
    {
        // Paired with SendEquipRefactorSave: both send only the item id and differ just in opcode.
        PBLong msg = new PBLong();
        msg.long_value = itemId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_EQUIP_WASH_ADDEFFECT, msg);
    }
    //保存重铸属性
    public static bool SendEquipRefactorSave(long itemId)
    {
        PBLong msg = new PBLong();
        msg.long_value = itemId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_EQUIP_WASH_ADDEFFECT_SAVE, msg);
    }
    //开服卡领取所有奖励
    public static bool SendOpenCardGetAllAward()
    {
        // Bodiless claim-all request; SendOpenCardGetAward claims one entry by index instead.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CARD_AWARD_LIST);
    }
    //开服卡领取某奖励
    public static bool SendOpenCardGetAward(int index)
    {
        PBInt msg = new PBInt();
        msg.int_value = index;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CARD_AWARD, msg);
    }
    //转职
    public static bool SendTransferActivate(int occupation)
    {
        // Activation and completion of the transfer both send just the occupation value; only the
        // opcode separates them.
        PBInt msg = new PBInt();
        msg.int_value = occupation;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_TRANSFER_ACTIVATE, msg);
    }
    //完成转职
    public static bool SendTransferAction(int occupation)
    {
        PBInt msg = new PBInt();
        msg.int_value = occupation;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_TRANSFER_ACTION, msg);
    }

    //WP评论请求
    public static bool SendWinPhoneComment()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WINPHONE_COMMENT);
    }

    //请求转职信息
    public static bool SendTransferInfo()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_TRANSFER_GO_INTO);
    }

    //获取决斗场是否开启
    public static bool SendGetPvsOpenState()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_RUNNING);
    }

    //请求手机号正确性
    public static bool SendPhoneNumRequest(string phoneNum)
    {
        // The phone number string is sent unvalidated in a PBString; the charge gift request below
        // uses the same shape.
        PBString msg = new PBString();
        msg.str_value = phoneNum;
        return Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_DOWN_PKG_GET_CARD_UP_INFO, msg);
    }

    //发送充值领奖信息
    public static bool SendChargeWXGiftRequest(string phoneNum)
    {
        PBString msg = new PBString();
        msg.str_value = phoneNum;
        return Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_CHARGE_GET_WX_GIFT_UP_INFO, msg);
    }

    //请求价值奖励
    public static bool SendGetDownPKGContentRequest()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_DOWN_PKG_GET_CARD_CONTENT);
    }

    //发送充值领取微购卡信息请求
    public static bool SendGetChargeWXGiftContentRequest()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CHARGE_GET_WX_GIFT_CONTENT);
    }

    //查询某快速购买是否开启
    public static bool SendCheckQuickBuyOpen(int id)
    {
        // id names the quick-buy entry whose open state is being queried.
        PBInt msg = new PBInt();
        msg.int_value = id;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_EFFECTIVELY_OPEN, msg);
    }
    //仙灵界面
    public static bool SendFairyEnter()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_FAIRY);
    }
    //仙灵神树加经验
    public static bool SendFairyTreeAddExp()
    {
        // Bodiless request; any cost or limit is not checked on the client.
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_FAIRY_TREE_ADD_EXP);
    }
    //仙灵装备进阶
    public static bool SendFairyEquipCraft(int targetEquipId)
    {
        // The target equip id is sent alone in a PBInt.
        PBInt msg = new PBInt();
        msg.int_value = targetEquipId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_FAIRY_EQUIP_CRAFT, msg);
    }

    //仙灵装备升级
    public static bool SendFairyEquipLevelUp(int fairyId)
    {
        PBInt msg = new PBInt();
        msg.int_value = fairyId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_FAIRY_EQUIP_LEVELUP, msg);
    }

    //仙灵装备穿装备
    public static bool SendFairyEquipPutOn(int fairyId, int pos, int equipId)
    {
        // fairyId, pos and equipId are copied straight into PBFairyEquipPutOn.
        PBFairyEquipPutOn msg = new PBFairyEquipPutOn();
        msg.fairy_id = fairyId;
        msg.pos = pos;
        msg.equip_id = equipId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_FAIRY_EQUIP_PUTON, msg);
    }

    //仙灵升星
    public static bool SendFairyStarUp(int fairyId)
    {
        PBInt msg = new PBInt();
        msg.int_value = fairyId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_FAIRY_STAR_UP, msg);
    }
    //仙灵显示
    public static bool SendFairyDisplay(int fairyId)
    {
        // Showing and hiding a fairy send the same PBInt payload under two opcodes.
        PBInt msg = new PBInt();
        msg.int_value = fairyId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_FAIRY_DISPLAY, msg);
    }

    //仙灵取消显示
    public static bool SendFairyDisplayCalcle(int fairyId)
    {
        PBInt msg = new PBInt();
        msg.int_value = fairyId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_FAIRY_DISPLAY_OFF, msg);
    }

    //技能符文装配
    public static bool SendFairyCall(int fairyId, int pos)
    {
        // Despite the PBFairyCall type name, this goes out under the fairy skill equip opcode with
        // a fairy id and a slot position.
        PBFairyCall msg = new PBFairyCall();
        msg.fairy_id = fairyId;
        msg.pos = pos;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_FAIRY_SKILL_EQUIP, msg);
    }

    //仙灵激活
    public static bool SendFairyAdd(int fairyId)
    {
        // Activation sends only the fairy id.
        PBInt msg = new PBInt();
        msg.int_value = fairyId;
        return SendNetMessage(NetOpcodes_C2SEnum.C2S_FAIRY_ADD, msg);
    }

    //仙灵排行榜
    public static bool SendFairyRank()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_FAIRY_RANK);
    }

    public static bool SendFieldBossRoomList()
    {
        // Bodiless request for the room list; entering a room goes through SendFieldBossEnter with
        // a line id.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_FIELD_BOSS_ROOM_LIST);
    }

    public static bool SendFieldBossEnter(int lineId)
    {
        // Two checks run in order before anything is sent: device capability first, then network
        // type. Each failure shows a centre tip and returns false, which the caller
        // cannot tell apart from a failed send.
        if (!Client.PerformanceManager.CanEnterFieldBoss)
        {
            //设备版不支持
            Client.DoTishiCentreSimple(47136, 1);
            return false;            
        }
        else if (GameDefine.IsLimitNetwork && Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            //WIFI功能禁止进入
            Client.DoTishiCentreSimple(47134, 1);
            return false;
        }
        // Reached only when the device allows field boss entry and either network limiting is off
        // or the device reports local-area network reachability. Mobile data or no connection with
        // limiting on never gets here.
        PBInt msg = new PBInt();
        msg.int_value = lineId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_FIELD_BOSS_ENTER, msg);
    }

    public static bool SendFieldBossLoadDone()
    {
        // Sends the same group-game loaded opcode as SendSevenPVPLoadDone, with no body, so the
        // two produce identical requests.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GROUP_GAME_LOADED);
    }
    public static bool SendSevenPVPLoadDone()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GROUP_GAME_LOADED);
    }

    public static bool SendFieldBossUnderAttack(int damage)
    {
        // Builds a plain struct rather than a protobuf message and tags the damage with the boss
        // session id that FieldBossMgr holds at call time. The raw bytes are then sent through
        // SendUnsafeNetMessage.
        UsFieldBossDamage protocol = new UsFieldBossDamage();
        protocol.BossSessionId = Client.FieldBossMgr.BossSessionId;
        protocol.Damage = damage;
        return Client.NetWork.SendUnsafeNetMessage(NetOpcodes_C2SEnum.C2S_FIELD_BOSS_DAMAGE, UsStructTo.StructToBytes(protocol));
    }

    public static bool SendFieldBossSyncPlayer(long srcSessionId, long tarSessionId, Vector3 pos, int blood, bool isProtecting)
    {
        // Goes through Client.BroadCastMessage with an S2C group-game sync opcode instead of
        // Client.NetWork. The Vector3 is copied into UsVector one component at a time before the
        // struct is turned into bytes.
        UsFieldBossSyncPlayer protocol = new UsFieldBossSyncPlayer();
        protocol.SrcSessionId = srcSessionId;
        protocol.TarSessionId = tarSessionId;
        protocol.Life = blood;
        protocol.IsProtecting = isProtecting;
        protocol.Position = new UsVector() { x = pos.x, y = pos.y, z = pos.z };
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_GROUP_GAME_SYN_MSG, UsStructTo.StructToBytes(protocol));
    }
    public static bool SendGangGvGSyncPlayer(long srcSessionId, long tarSessionId, Vector3 pos, int blood, bool isProtecting)
    {
        // Builds exactly the same UsFieldBossSyncPlayer packet under the same opcode as
        // SendFieldBossSyncPlayer, so a receiver cannot tell which mode sent it.
        UsFieldBossSyncPlayer protocol = new UsFieldBossSyncPlayer();
        protocol.SrcSessionId = srcSessionId;
        protocol.TarSessionId = tarSessionId;
        protocol.Life = blood;
        protocol.IsProtecting = isProtecting;
        protocol.Position = new UsVector() { x = pos.x, y = pos.y, z = pos.z };
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_GROUP_GAME_SYN_MSG, UsStructTo.StructToBytes(protocol));
    }
    public static bool SendFieldBossRequestSyncPlayer(long srcSessionId, long tarSessionId)
    {
        // Carries only the two session ids, under the request-sync opcode, so that the target can
        // answer with a full player sync.
        UsFieldBossRequestSyncPlayer protocol = new UsFieldBossRequestSyncPlayer();
        protocol.SrcSessionId = srcSessionId;
        protocol.TarSessionId = tarSessionId;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_GROUP_GAME_REQUEST_SYN_MSG, UsStructTo.StructToBytes(protocol));
    }
}

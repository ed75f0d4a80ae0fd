/*
 * Holds client-to-server request senders for many game features, each a static method that builds
 * one protocol message, fills it, sends it and returns a bool. Most senders wrap a single argument
 * in a PBInt, PBLong or PBBool, or fill a feature-specific C2S message, and pass it to
 * Client.NetWork.SendNetMessage; requests with no payload use SendNetEmptyMessage, and the result
 * is returned as is. Several senders take their target from shared client state rather than from
 * their arguments: the mercenary group reads Client.MercenaryMgr.ViewMercenarySlotId, the god
 * weapon group reads Client.GodWeaponMgr.CurWeaponID, skill level-up reads
 * Client.RoleSkills.SelectSkillID, and the magic box pair reads Client.MagicBoxManager. That state
 * must be set before the call. The bullet sender is the exception to this pattern: it serializes a
 * struct to bytes and hands them to Client.BroadCastMessage.
 */
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public partial class CClientSendMessage
{
    #region  魂技
    /// <summary>
    /// Wraps the soul id in a PBInt under the fragment-activate opcode and returns whatever
    /// SendNetMessage reports.
    /// </summary>
    public static bool SendSoulActive(int soulId)
    {
        PBInt ptActive=new PBInt();
        ptActive.int_value = soulId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SOUL_FRAGMENT_ACTIVATE, ptActive);
    }
    /// <summary>
    /// Equip and unequip below send the same PBLong payload and differ only in opcode, so swapping
    /// the opcodes would silently perform the opposite action.
    /// </summary>
    public static bool SendSoulEquip(long itemID)
    {
        PBLong ptEquip = new PBLong();
        ptEquip.long_value = itemID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_SOUL_EQUIP, ptEquip);
    }
    public static bool SendSoulEquipOff(long itemID)
    {
        PBLong ptEquipOff = new PBLong();
        ptEquipOff.long_value = itemID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_SOUL_EQUIP_OFF, ptEquipOff);
    }
    /// <summary>
    /// Puts the item id and a type code into one C2SSoulDelete; the type value is passed through
    /// without any range check.
    /// </summary>
    public static bool SendSoulDelete(long itemID, int type)
    {
        C2SSoulDelete ptDelete = new C2SSoulDelete();
        ptDelete.itemId = itemID;
        ptDelete.type = type;
        return Client.NetWork.SendNetMessage<C2SSoulDelete>(NetOpcodes_C2SEnum.C2S_SOUL_DELETE, ptDelete);
    }
    /// <summary>
    /// Copies every id from itemIDs into the message's merge_souls list and stores selfId in
    /// item_id as the item being merged into. A null itemIDs throws in the foreach. An empty list
    /// still sends a request, with an empty merge_souls.
    /// </summary>
    public static bool SendSoulMerge(System.Collections.Generic.List<long> itemIDs, long selfId)
    {
        C2SSoulMerge ptMerge = new C2SSoulMerge();
        // merge_souls is read through a reference, so the Adds below fill the list that goes out
        // with the message.
        List<long> self_souls = ptMerge.merge_souls;
        foreach(long v in itemIDs)
            self_souls.Add(v);
        ptMerge.item_id = selfId;
        return Client.NetWork.SendNetMessage<C2SSoulMerge>(NetOpcodes_C2SEnum.C2S_SOUL_MERGE, ptMerge);
    }
    /// <summary>
    /// Works like the merge request but has no target item; the ids are copied into item_ids in
    /// list order.
    /// </summary>
    public static bool SendSoulQueryPower(System.Collections.Generic.List<long> itemIDs)
    {
        C2SSoulQueryPower ptPower = new C2SSoulQueryPower();
        foreach (long itemId in itemIDs)
            ptPower.item_ids.Add(itemId);
        return Client.NetWork.SendNetMessage<C2SSoulQueryPower>(NetOpcodes_C2SEnum.C2S_SOUL_QUERY_POWER, ptPower);
    }
    /// <summary>
    /// 刷新鬼魂的方法
    /// </summary>
    public static bool SendSoulRefresh(int flag)
    {
        // The flag is sent unchanged in a PBInt; no value range is checked here.
        PBInt ptRefresh=new PBInt();
        ptRefresh.int_value = flag;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SOUL_REFRESH, ptRefresh);

    }
    /// <summary>
    /// 获取契约
    /// </summary>
    public static bool SendGetSoulContract()
    {
        // Sends an empty-body request, where the opcode alone identifies it, so there is no
        // payload to build.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_GET_CONTRACT);
            

    }
    /// <summary>
    /// 弹出一个已经确定了的鬼魂
    /// </summary>
    public static bool SendSoulEject(int pos)
    {
        // pos is a slot position, not an item id, and is sent unchanged as a PBInt.
        PBInt soul_Eject = new PBInt();
        soul_Eject.int_value = pos;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SOUL_EJECT, soul_Eject);
    }
    /// <summary>
    /// 抽取鬼魂
    /// </summary>
    public static bool SendSoulDraw()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_DRAW);
    }
    /// <summary>
    /// 随机塔挑战发送请求
    /// </summary>
    public static bool SendSoulChallenge(int sceneId)
    {
        // Sends the scene id to start the challenge; SendSoulChallengeEnd below reports the
        // outcome as an int.
        PBInt ptSoulBegin = new PBInt();
        ptSoulBegin.int_value=sceneId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SOUL_CHALLENGE_BEGIN, ptSoulBegin);
    }
    /// <summary>
    /// 通关随机塔挑战发送请求
    /// </summary>
    public static bool SendSoulChallengeEnd(int win)
    {
        C2SSoulChallengeEnd ptSoulEnd = new C2SSoulChallengeEnd();
        // win is copied straight into success with no conversion, so the caller decides the
        // encoding.
        ptSoulEnd.success = win;
        return Client.NetWork.SendNetMessage< C2SSoulChallengeEnd>(NetOpcodes_C2SEnum.C2S_SOUL_CHALLENGE_END, ptSoulEnd);
        
    }
    #endregion
    #region 条件系统
    public static bool SendGetServerTimeStamp()
    {
        // Both requests in this region are empty-body messages; the replies are handled outside
        // this class.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GET_SERVER_TIMESTAMP);
    }
    //发送帮派城市计时
    public static bool SendGetGangCityTimeCount()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_GET_TERRITORY_COUNTDOWN);
    }
    #endregion
    public static bool SendOccupationTaskSubmit(int taskID)
    {
        PBInt task_ID = new PBInt();
        task_ID.int_value  = taskID;
        // Sends the task id unchanged in a PBInt.
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_NEW_OCCUPATION_TASK_SUBMIT, task_ID);
    }
    public static bool SendSoulDisplay(long displaySoulId)
    {
        PBLong displaySoulLongID = new PBLong();
        displaySoulLongID.long_value = displaySoulId;
        // Sends the soul id in a PBLong under the display opcode.
        return Client.NetWork.SendNetMessage <PBLong>(NetOpcodes_C2SEnum.C2S_SOUL_DISPLAY, displaySoulLongID);
        
    }
    #region 新魂晶精炼
    public static bool SendSoulRefineryRequest(int type, List<long> idList)
    {
        // Pairs a type code with the whole idList, which AddRange appends to item_ids in its
        // original order, in one C2SSoulMelt.
        C2SSoulMelt request=new C2SSoulMelt();
        request.type = type;
        request.item_ids.AddRange(idList);
        return Client.NetWork.SendNetMessage<C2SSoulMelt>(NetOpcodes_C2SEnum.C2S_SOUL_MELT, request);

    }
    #endregion
    /// <summary>
    /// This resonance request and the cost request below take the same int flag and differ only in
    /// opcode.
    /// </summary>
    public static bool SendGemResponse(int flag)
    {
        PBInt msg = new PBInt();
        msg.int_value = flag;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GEM_RESONANCE, msg);
    }
    public static bool SendGemResponseCost(int flag)
    {
        PBInt msg = new PBInt();
        msg.int_value = flag;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GEM_RESONANCE_COST, msg);
    }
    #region KakaoInvite
    public static bool SendKakaoInviteInit()
    {
        return true;
    }
    public static bool SendKakaoInviteRecord(long friID)
    {
        PBLong fri=new PBLong();
        fri.long_value = friID;
        return true;
    }
    #endregion
    #region  新魔魂匣数据

    public static bool SendMagicBoxDragItem(long itemId)
    {
        // Scans MagicData from index 0 up to ItemCount minus one and takes the first entry whose
        // itemId is zero or negative as the free slot. For example, itemIds 12, 0, 7 select index
        // 1.
        for (int i = 0; i < Client.MagicBoxManager.ItemCount; i++)
        {
            if(Client.MagicBoxManager.MagicData[i].itemId <= 0)
            {
                C2SPandoraBoxAddItem ptMsg = new C2SPandoraBoxAddItem();
                // The message carries that entry's pos field, not the loop index, so the slot
                // number sent can differ from i.
                ptMsg.pos = Client.MagicBoxManager.MagicData[i].pos;
                ptMsg.item_id = itemId;
                Client.NetWork.SendNetMessage<C2SPandoraBoxAddItem>(NetOpcodes_C2SEnum.C2S_PANDORABOX_CHANGE, ptMsg);
                // The send result is not checked here, so true means only that a free slot was
                // found and a message was built for it.
                return true;
            }
        }
        // Reached only when every entry up to ItemCount holds an item; nothing is sent in that
        // case.
        return false;
    }
    public static bool SendMagicBoxDragToBag()
    {
        // Reuses the add-item message for the slot in CurDragPos, with item_id -1 in place of a
        // real item id. CurDragPos must already hold the dragged slot. True is returned whatever
        // the send reports.
        C2SPandoraBoxAddItem ptMsg = new C2SPandoraBoxAddItem();
        ptMsg.pos = Client.MagicBoxManager.CurDragPos;
        ptMsg.item_id = -1;
        Client.NetWork.SendNetMessage<C2SPandoraBoxAddItem>(NetOpcodes_C2SEnum.C2S_PANDORABOX_CHANGE, ptMsg);
        return true;
    }
    #endregion
    #region 水晶
    public static bool SendCrystalDeCompose(long msg)
    {
        // Sends the long itself as the generic payload, with no wrapper message. True is returned
        // regardless of the send result.
        Client.NetWork.SendNetMessage<long>(NetOpcodes_C2SEnum.C2S_ENCHANT_STONE_BREAKDOWN, msg);
        return true;
    }
    public static bool SendStoneEmbed(long ItemId, long EquipId)
    {
        // The stone id goes into stone_item_id and the equipment id into equip_item_id, so the
        // argument order matters.
        C2SEnchantEmbed msg = new C2SEnchantEmbed();
        msg.stone_item_id = ItemId;
        msg.equip_item_id = EquipId;
        return Client.NetWork.SendNetMessage<C2SEnchantEmbed>(NetOpcodes_C2SEnum.C2S_ENCHANT_EMBED, msg);
    }
    #endregion
    #region 神器
    public static bool SendGodWeaponEmbed(CItem item)
    {
        // Reads only m_lItemID from item. The target weapon comes from GodWeaponMgr.CurWeaponID,
        // which must point at the weapon being edited; offload below reads the same shared id.
        C2SGodWeaponEmbed ptMsg = new C2SGodWeaponEmbed();
        ptMsg.god_soul_item_id = item.m_lItemID;
        ptMsg.god_weapon_id = Client.GodWeaponMgr.CurWeaponID;
        return Client.NetWork.SendNetMessage<C2SGodWeaponEmbed>(NetOpcodes_C2SEnum.C2S_GODWEAPON_EMBED, ptMsg);
    }
    public static bool SendGodWeaponOffLoad(int pos)
    {
        C2SGodWeaponOffload ptMsg = new C2SGodWeaponOffload();
        ptMsg.god_weapon_id = Client.GodWeaponMgr.CurWeaponID;
        // pos selects the slot on the current weapon to empty.
        ptMsg.pos = pos;
        return Client.NetWork.SendNetMessage<C2SGodWeaponOffload>(NetOpcodes_C2SEnum.C2S_GODWEAPON_OFFLOAD, ptMsg);
    }
    #endregion
    #region GodWeapon
    public static bool SendChatMessageGM(string chatMessage, long recv_role_id = -1, int type = 0, int voiceTime = 0)
    {
        // message, chat_type and duration are filled before the branch, so both opcodes carry
        // them; roleId is set only on the GM-sender path.
        C2SChatMessageGM ptMsg = new C2SChatMessageGM();
        ptMsg.message = chatMessage;
        ptMsg.chat_type = type;
        ptMsg.duration = voiceTime;
        //别人没有GM权限 但是发送了GM通道的消息 无效
        if (recv_role_id != -1)
        {
            //GM信息
            if (Singleton<CClientConfig>.Instance.UserGM == false)
            {
                Debug.LogWarning("Not GM But Send GM Message!");
                return false;
            }
            ptMsg.roleId = recv_role_id;
            return Client.NetWork.SendNetMessage<C2SChatMessageGM>(NetOpcodes_C2SEnum.C2S_CHAT_MESSAGE_BY_GM, ptMsg);
        }
        else //给GM发信息
        {
            return Client.NetWork.SendNetMessage<C2SChatMessageGM>(NetOpcodes_C2SEnum.C2S_CHAT_MESSAGE_TO_GM, ptMsg);
        }
    }
    public static bool SendGodWeaponEnterScene(int SceneID)
    {
        // Scene entry and the hang request below both send only the scene id in a PBInt.
        PBInt ptMsg = new PBInt();
        ptMsg.int_value = SceneID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GODWEAPON_ENTER_SCENE, ptMsg);
    }
    public static bool SendGodWeaponHang(int SceneID)
    {
        PBInt ptMsg = new PBInt();
        ptMsg.int_value = SceneID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GODWEAPON_HANG, ptMsg);
    }
    public static bool SendGodWeaponOutScene(int sceneID, int pass)
    {
        // Sends the scene id together with the pass value, passed through as an int.
        C2SGodWeaponOutScene ptMsg = new C2SGodWeaponOutScene();
        ptMsg.scene_id = sceneID;
        ptMsg.pass = pass;
        return Client.NetWork.SendNetMessage<C2SGodWeaponOutScene>(NetOpcodes_C2SEnum.C2S_GODWEAPON_OUT_SCENE, ptMsg);
    }
    public static bool SendGodWeaponAddSceneCount()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GODWEAPON_ADD_SECNE_COUNT);
    }
    #endregion
    #region 前期活动
    /// <summary>
    /// 获取前期活动列表
    /// </summary>
    public static bool SendGetEarlyActivityInfo()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_EARLYACTIVITY_GET_INFO);
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    public static bool SendGetEarlyActivityDraw(int activityID)
    {
        // The activity id picks which activity's reward to claim.
        PBInt activity = new PBInt();
        activity.int_value = activityID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_EARLYACTIVITY_DRAW, activity);
    }
    /// <summary>
    /// 活动列表合并时发送
    /// </summary>
    public static bool SendEarlyActivityDisplay()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_EARLYACTIVITY_DISPLAY);
    }
    /// <summary>
    /// 获取界面按钮显示状态信息
    /// </summary>
    public static bool SendEarlyActivityBtnDisplay()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_EARLYACTIVITY_OPTION_DISPLAY);
    }
    #endregion
    #region 鬼魂传承
    public static bool SendGhostHeritage(long srcItemID, long destItemID)
    {
        // Argument order is source first, destination second. The fields are assigned in the other
        // order, which does not affect the message.
        C2SSoulInherit ptMsg = new C2SSoulInherit();
        ptMsg.dest_item_id = destItemID;
        ptMsg.src_item_id = srcItemID;
        return Client.NetWork.SendNetMessage<C2SSoulInherit>(NetOpcodes_C2SEnum.C2S_SOUL_INHERIT, ptMsg);
    }
    #endregion
    #region  护花任务
    public static bool SendConvoyEnter()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CONVOY_ENTER);
    }
    public static bool SendConvoyRefresh()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CONVOY_REFRESH);
    }
    public static bool SendConvoyBegin(int peopleID)
    {
        // Sends the chosen person's id to start the convoy; enter, refresh, complete and award
        // requests in this region have no payload.
        PBInt people = new PBInt();
        people.int_value = peopleID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CONVOY_BEGIN, people);
    }
    public static bool SendConvoyDirectComplete()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CONVOY_DIRECT_COMPLETE);
    }
  
    public static bool SendConvoyDrawAward()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CONVOY_DRAW_AWARD);
    }
    public static bool SendConvoyWrest(int convoyID,long roleID)
    {
        // Sends the convoy to contest together with the owning role id.
        C2SConvoyWrest ptMsg = new C2SConvoyWrest();
        ptMsg.convoy_id = convoyID;
        ptMsg.role_id = roleID;
        return Client.NetWork.SendNetMessage<C2SConvoyWrest>(NetOpcodes_C2SEnum.C2S_CONVOY_WREST, ptMsg);
    }
    public static bool SendConvoyLog()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CONVOY_LOG);
    }
    public static bool SendConvoyWrestEnd(int result)
    {
        // Sends the contest outcome unchanged as an int.
        PBInt ptMsg = new PBInt();
        ptMsg.int_value = result;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CONVOY_WREST_END, ptMsg);
    }
    #endregion
    #region 魔魂环
    public static bool SendEnterMagicRingPanel()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_RING_INFO);
    }
    public static bool SendRingElementUp(int ringID, int ringElementID, bool isUseDiamond, int slot)
    {
        // The four-argument overload sends the element upgrade, with use_diamond choosing the
        // payment and slot the position.
        C2SRingElemUpgrade ptMsg = new C2SRingElemUpgrade();
        ptMsg.ring_id = ringID;
        ptMsg.ring_element_id = ringElementID;
        ptMsg.use_diamond = isUseDiamond;
        ptMsg.slot = slot;
        return Client.NetWork.SendNetMessage<C2SRingElemUpgrade>(NetOpcodes_C2SEnum.C2S_RING_ELEMENT_UPGRADE, ptMsg);
    }
    /// <summary>
    /// This overload shares the name above but builds a C2SRingOpen and sends C2S_RING_OPEN.
    /// Overload resolution separates the two by argument count: three ints reach this one, and four
    /// arguments with a bool reach the upgrade.
    /// </summary>
    public static bool SendRingElementUp(int ringID,int type,int slot)
    {
        C2SRingOpen ptMsg = new C2SRingOpen();
        ptMsg.ring_id = ringID;
        ptMsg.money_type = type;
        ptMsg.slot = slot;
        return Client.NetWork.SendNetMessage<C2SRingOpen>(NetOpcodes_C2SEnum.C2S_RING_OPEN, ptMsg);
    }
    public static bool SendBreakDiamondRequest(long ID)
    {
        // Sends the id in a PBLong under the gem-break opcode.
        PBLong ptMsg = new PBLong();
        ptMsg.long_value = ID;
        return Client.NetWork.SendNetMessage<PBLong>( NetOpcodes_C2SEnum.C2S_RING_BREAK_GEM, ptMsg);
    }
    #endregion
    public static bool SendWorldWarPvAiEnd(int result)
    {
        // Sends the battle result unchanged as an int.
        PBInt ptMsg = new PBInt();
        ptMsg.int_value = result;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_WORLDWAR_PVI_END, ptMsg);
    }
    public static bool SendGodPowerGraft(int godPowerID, long god01, long god02)
    {
        // Sends the power id and two item ids in one message; item1 and item2 keep the argument
        // order.
        C2SGodPowerCraft msg = new C2SGodPowerCraft();
        msg.power_id = godPowerID;
        msg.item1 = god01;
        msg.item2 = god02;
        return Client.NetWork.SendNetMessage<C2SGodPowerCraft>(NetOpcodes_C2SEnum.C2S_GODPOWER_CRAFT, msg);
    }
    public static bool SendCreateBullet(long createrSessionId, long bulletSessionID, int bulletId, int bulletCreateId, float xPos, float yPos, float selfHeight, int dir, float angle)
    {
        // Fills a UsBulletCreateNotify struct, converts it with UsStructTo.StructToBytes and
        // passes the bytes to Client.BroadCastMessage under a server-to-client opcode rather than
        // through Client.NetWork. The return value comes from BroadCastMessage.
        UsBulletCreateNotify notify = new UsBulletCreateNotify();
        // RoleSessionId always comes from Client.ClientRole.role_id, not from the arguments, while
        // the creator's session id is passed in separately.
        notify.RoleSessionId = Client.ClientRole.role_id;
        notify.CreaterSessionId = createrSessionId;
        notify.BulletSessionId = bulletSessionID;
        notify.BulletId = bulletId;
        notify.XPos = xPos;
        notify.YPos = yPos;
        notify.SelfHeight = selfHeight;
        notify.Direction = dir;
        notify.Angle = angle;
        // BulletCreateId is set last, but field order in the struct, not assignment order,
        // determines the byte layout.
        notify.BulletCreateId = bulletCreateId;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_CREATE_BULLET_NOTIFY, UsStructTo.StructToBytes(notify));
    }
    #region  女神功能
    //当点击女神时
    public static bool SendGetGoddessPrice()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_LAKESS_GET_PRICE); 
    }
    public static bool SendGetGoddessAward()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_LAKESS_GET_AWARD);
    }
    public static bool SendObtainGoddessAward(int gid,int daynum)
    {
        // daynum goes into day and gid into lakessId, so the parameter order is the reverse of the
        // field names' order below.
        C2SLakessAwardIncome ptMsg = new C2SLakessAwardIncome();
        ptMsg.day = daynum;
        ptMsg.lakessId = gid;
        return Client.NetWork.SendNetMessage<C2SLakessAwardIncome>(NetOpcodes_C2SEnum.C2S_LAKESS_GET_DAILY_AWARD, ptMsg);
    }
    //当点击祈祷时发送请求
    public static bool SendGoddessPray(int gid)
    {
        // Sends only the goddess id for the prayer request.
        PBInt gidum = new PBInt();
        gidum.int_value = gid;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_LAKESS_PRAY, gidum);
    }
    #endregion
    #region 战翼
    public static bool SendWingOutScene(bool pass)
    {
        // Sends the pass flag in a PBBool, the only bool wrapper used in this class.
        PBBool msg = new PBBool();
        msg.bool_value = pass;
        return Client.NetWork.SendNetMessage<PBBool>(NetOpcodes_C2SEnum.C2S_WING_OUT_SCENE, msg);
    }
    #endregion
    #region 礼包系统
    public static bool SendGetGiftContentRequest()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GIFTPKG_CONTENT);
    }
    #endregion
    #region 城市雕像
    public static bool SendGetCityStatue()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CITY_STATUE);
    }
    #endregion
    #region 跨服金猪转盘
    //请求跨服转盘数据
    public static bool SendRouletteShow()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROULETTE_SHOW);
    }
    //请求购买金猪转盘
    public static bool SendRouletteBuy()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROULETTE_BUY);
    }
    //请求获取跨服金猪转盘日志
    public static bool SendGetRouletteLog()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROULETTE_AWARD_LOG);
    }
    //请求获取跨服金猪转盘奖池列表
    public static bool SendRouletteAwardShow()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROULETTE_LEVELS_SHOW);
    }
    //请求领取奖池档次奖励
    public static bool SendRouletteAwardGet(int level)
    {
        // level picks the prize-pool tier to claim.
        PBInt awardLevel = new PBInt();
        awardLevel.int_value = level;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_ROULETTE_LEVEL_GET, awardLevel);
    }
    #endregion
    #region 等级返还系统
    /// <summary>
    /// 装备注魔
    /// </summary>
    /// <param name="equipId">装备ID</param>
    public static bool SendPowerInfusion(long equipId)
    {
        PBLong msg = new PBLong();
        msg.long_value = equipId;
        // Sends the equipment id in a PBLong under the enchant infusion opcode.
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_ENCHANT_POWERINFUSION, msg);
    }
    #endregion
    #region  装备快速分解
    /// <summary>
    /// 一键分解装备
    /// </summary>
    public static bool SendEquipResolve(List<long> itemList)
    {
        // Wraps each id in its own PBLong before adding it, so itemIds holds messages rather than
        // raw longs. An empty list sends an empty itemIds, and a null list throws at
        // itemList.Count.
        C2SEquipResolve msg = new C2SEquipResolve();
        for (int i = 0; i < itemList.Count; i++)
        {
            PBLong item = new PBLong();
            item.long_value = itemList[i];
            msg.itemIds.Add(item);
        }
        return Client.NetWork.SendNetMessage<C2SEquipResolve>(NetOpcodes_C2SEnum.C2S_EQUIP_RESOLVE, msg);
    }
    #endregion
    #region 技能点重置
    public static bool SendSkillPointsReset()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SKILL_POINTS_RESET);
    }
    #endregion
    #region 技能升级
    public static bool SendSkillPointsRoleLevelup()
    {
        // The skill id comes from RoleSkills.SelectSkillID, so the chosen skill must be stored
        // there before this call.
        PBInt pt = new PBInt();
        pt.int_value = Client.RoleSkills.SelectSkillID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SKILL_POINTS_ROLE_LEVELUP, pt);
    }
    #endregion
    #region 修身石升级
    /// <summary>
    /// pos=修身石位置
    /// </summary>
    public static bool SendMasterEquipUp(int pos, int times)
    {
        // pos and times are passed through without range checks.
        C2SEquipMaster request = new C2SEquipMaster();
        request.pos = pos;
        request.times = times;
        return Client.NetWork.SendNetMessage<C2SEquipMaster>(NetOpcodes_C2SEnum.C2S_EQUIP_MASTER_LEVELUP, request);
    }
    #endregion
    #region 魂晶合成
    /// <summary>
    /// 魂晶合成
    /// </summary>
    public static bool SendComposeItem(int itemId, int itemCount)
    {
        // itemId goes into itemIndex and itemCount into itemNum.
        C2SEquipUpStarStone msg = new C2SEquipUpStarStone();
        msg.itemIndex = itemId;
        msg.itemNum = itemCount;
        return Client.NetWork.SendNetMessage<C2SEquipUpStarStone>(NetOpcodes_C2SEnum.C2S_EQUIP_UPSTAR_STONE, msg);
    }

    #endregion
    #region 橙装合成
    /// <summary>
    /// 合成橙装
    /// </summary>
    /// <param name="targetId">魂导器物品id</param>
    /// <param name="equipItemId">魂导器装备id</param>
    /// <param name="type">合成类型</param>
    public static bool SendOrangeComposeItem(int targetId, long equipItemId, int type)
    {
        // targetId is an int while equipItemId is a long; both go out with the type code in one
        // C2SMergeEquip.
        C2SMergeEquip needcomposOrangeEquip = new C2SMergeEquip();
        needcomposOrangeEquip.target_id = targetId;
        needcomposOrangeEquip.equip_item_id = equipItemId;
        needcomposOrangeEquip.type = type;
        return Client.NetWork.SendNetMessage<C2SMergeEquip>(NetOpcodes_C2SEnum.C2S_EQUIP_MERGE, needcomposOrangeEquip);
    }
    #endregion
    #region 橙色合成幸运
    public static bool SendOrangeComposeLuck()
    {
        // Sends an empty-body request under the merge-luck opcode.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_EQUIP_MERGE_LUCK);
    }
    #endregion
    #region 橙装合成时吞噬装备获取幸运值
    /// <summary>
    /// 合成橙装时吞噬装备来获取幸运经验
    /// </summary>
    /// <param name="typeForLuck">需要吞噬的装备类型</param>
    /// <param name="type">橙装请求类型</param>
    /// <param name="itemId">下位装备唯一itemId</param>
    public static bool SendOrangeEatForLuck(int typeForLuck, int type, long itemId)
    {
        // This long overload fills equip_item_id. The int overload below fills item_index instead.
        // A long variable selects this overload, while an int variable or a literal such as 3
        // selects the int overload, so each message sets only one of the two id fields.
        C2SEquipSwallow eatEquip = new C2SEquipSwallow();
        eatEquip.equip_item_id = itemId;
        eatEquip.equip_type = typeForLuck;
        eatEquip.type = type;
        return Client.NetWork.SendNetMessage<C2SEquipSwallow>(NetOpcodes_C2SEnum.C2S_EQUIP_SWALLOW, eatEquip);
    }

    public static bool SendOrangeEatForLuck(int typeForLuck, int type, int itemId)
    {
        C2SEquipSwallow eatEquip = new C2SEquipSwallow();
        // The int id is stored in item_index, leaving equip_item_id unset.
        eatEquip.item_index = itemId;
        eatEquip.equip_type = typeForLuck;
        eatEquip.type = type;
        return Client.NetWork.SendNetMessage<C2SEquipSwallow>(NetOpcodes_C2SEnum.C2S_EQUIP_SWALLOW, eatEquip);
    }
    #endregion
    #region 装备升星
    /// <summary>
    /// 装备升星
    /// </summary>
    public static bool SendEquipUpStar(long itemId, int luckItemId = 0)
    {
        // itemId is a nested PBLong, so a fresh one is created and filled. luckItemId stays 0 when
        // the caller omits it.
        C2SEquipUpStar msg = new C2SEquipUpStar();
        msg.itemId = new PBLong();
        msg.itemId.long_value = itemId;
        msg.luckyItemId = luckItemId;
        return Client.NetWork.SendNetMessage<C2SEquipUpStar>(NetOpcodes_C2SEnum.C2S_EQUIP_UPSTAR, msg);
    }
    #endregion
    #region 橙色洗炼
    /// <summary>
    /// 橙色洗炼（这里多用了一个字段在进行普通洗炼和灵洗的时候会用到）
    /// </summary>
    public static bool SendEquipWash(long itemId, int isAdvanceWash)
    {
        // The item id is wrapped in a new nested PBLong, and isAdvanceWash is copied unchanged
        // into advanced.
        C2SEquipWash msg = new C2SEquipWash();
        msg.itemId = new PBLong();
        msg.itemId.long_value = itemId;
        msg.advanced = isAdvanceWash;
        return Client.NetWork.SendNetMessage<C2SEquipWash>(NetOpcodes_C2SEnum.C2S_EQUIP_WASH, msg);
    }

    /// <summary>
    /// 洗炼属性的添加和移除等操作
    /// </summary>
    /// <param name="operateCode">1是添加属性，2是移除属性，0是传递本身属性，默认为0</param>
    public static bool SendEquipWashOperation(long equipId, int operateCode)
    {
        // operateCode is passed through without any check against its documented values.
        C2SEquipWashOperation msg = new C2SEquipWashOperation();
        msg.itemId = new PBLong();
        msg.itemId.long_value = equipId;
        msg.type = operateCode;
        return Client.NetWork.SendNetMessage<C2SEquipWashOperation>(NetOpcodes_C2SEnum.C2S_EQUIP_WASH_OPERATION, msg);
    }
    #endregion
    #region 伙伴操作
    public static bool SendMercenaryRecruit(int mercenaryID)
    {
        // Recruiting uses the mercenary id from the argument, unlike most requests below, which
        // target the slot in view.
        PBInt aMercenaryID = new PBInt();
        aMercenaryID.int_value = mercenaryID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_MERCENARY_RECRUIT, aMercenaryID);
    }

    public static bool SendMercenaryGet()
    {
        // Sends an empty-body request for the mercenary data.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_MERCENARY_GET);
    }

    /// <summary>
    /// 伙伴升品
    /// </summary>
    /// <param name="type">0 普通升品 1 精英升品</param>
    public static bool SendMercenaryUpQuality(int type)
    {
        // The slot comes from ViewMercenarySlotId, so the request applies to whichever mercenary
        // the manager has in view; type is not checked.
        C2SUpQuality msg = new C2SUpQuality();
        msg.type = type;
        msg.slot = Client.MercenaryMgr.ViewMercenarySlotId;
        return Client.NetWork.SendNetMessage<C2SUpQuality>(NetOpcodes_C2SEnum.C2S_MERCENARY_UP_QUALITY, msg);
    }

    public static bool SendMercenaryDismiss()
    {
        // Dismiss, select, encourage save, trial start and truce all send only the viewed slot id,
        // so ViewMercenarySlotId must be set first or the wrong mercenary is affected.
        PBInt aMercenaryID = new PBInt();
        aMercenaryID.int_value = Client.MercenaryMgr.ViewMercenarySlotId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_MERCENARY_DISMISS, aMercenaryID);
    }

    public static bool SendMercenarySelect()
    {
        PBInt aMercenaryID = new PBInt();
        aMercenaryID.int_value = Client.MercenaryMgr.ViewMercenarySlotId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_MERCENARY_SELECT, aMercenaryID);
    }

    /// <summary>
    /// 伙伴鼓励
    /// </summary>
    /// <param name="type">
    /// 0 鼓励
    /// 1 100%鼓励
    /// 2 120%鼓励
    /// 3 150%鼓励
    /// </param>
    public static bool SendMercenaryEncourage(int type)
    {
        // Sends the viewed slot and the encourage type; the type is not checked against the
        // documented values.
        C2SMercenaryEncourage msg = new C2SMercenaryEncourage();
        msg.slot = Client.MercenaryMgr.ViewMercenarySlotId;
        msg.type = type;
        return Client.NetWork.SendNetMessage<C2SMercenaryEncourage>(NetOpcodes_C2SEnum.C2S_MERCENARY_ENCOURAGE, msg);
    }

    public static bool SendMercenaryEncourageSave()
    {
        PBInt aMercenaryID = new PBInt();
        aMercenaryID.int_value = Client.MercenaryMgr.ViewMercenarySlotId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_MERCENARY_ENCOURAGE_SAVE, aMercenaryID);
    }

    /// <summary>
    /// 开始武魂试炼
    /// </summary>
    public static bool SendMercenaryTrialStart()
    {
        PBInt aMercenaryID = new PBInt();
        aMercenaryID.int_value = Client.MercenaryMgr.ViewMercenarySlotId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_MERCENARY_BATTLE_START, aMercenaryID);
    }

    /// <summary>
    /// 武魂试炼战结束
    /// </summary>
    public static bool SendMercenaryTrialEnd(bool isWin)
    {
        PBInt aMercenaryID = new PBInt();
        // Maps the bool to 1 for a win and 0 for a loss.
        aMercenaryID.int_value = isWin ? 1 : 0;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_MERCENARY_BATTLE_END, aMercenaryID);
    }

    public static bool SendMercenaryPotentialUp(int type)
    {
        // Sends the viewed slot and a type code, passed through unchanged.
        C2SMercenaryPotentialUp msg = new C2SMercenaryPotentialUp();
        msg.slot = Client.MercenaryMgr.ViewMercenarySlotId;
        msg.type = type;
        return Client.NetWork.SendNetMessage<C2SMercenaryPotentialUp>(NetOpcodes_C2SEnum.C2S_MERCENARY_POTENTIAL_UP, msg);
    }

    /// <summary>
    /// 使伙伴装备武器
    /// </summary>
    /// <param name="item">物品</param>
    public static bool SendMercenaryEquipOn(CItem item)
    {
        // Bound items are sent at once. Unbound items go through ClientOperator.CheckIfItemIsBind
        // with MercenaryEquipOn as the callback, so the send may happen later or not at all. True
        // is returned in both cases.
        if (item.m_bBind)
        {
            MercenaryEquipOn(item);
        }
        else
        {
            ClientOperator.CheckIfItemIsBind(item, MercenaryEquipOn, 15032, null);
        }
        return true;
    }
    static void MercenaryEquipOn(CItemProto itemEquip)
    {
        // The callback receives a CItemProto, and the as cast needs a CItem. Any other type yields
        // null, and reading m_lItemID then throws.
        CItem item = itemEquip as CItem;
        C2SMercenaryEquipOn msg = new C2SMercenaryEquipOn();
        // The slot is read when the callback runs, not when SendMercenaryEquipOn was called, so
        // changing the viewed mercenary in between changes the target.
        msg.slot = Client.MercenaryMgr.ViewMercenarySlotId;
        PBLong pbItemID = new PBLong();
        pbItemID.long_value = item.m_lItemID;
        msg.itemId = pbItemID;
        // The send result is discarded because the callback returns void.
        Client.NetWork.SendNetMessage<C2SMercenaryEquipOn>(NetOpcodes_C2SEnum.C2S_MERCENARY_EQUIP_ON, msg);
    }

    public static bool SendMercenarySkillUseItem(int itemID)
    {
        C2SMercenarySkillItem msg = new C2SMercenarySkillItem();
        // The skill item id is an int and goes with the viewed slot.
        msg.slot = Client.MercenaryMgr.ViewMercenarySlotId;
        msg.item_id = itemID;
        return Client.NetWork.SendNetMessage<C2SMercenarySkillItem>(NetOpcodes_C2SEnum.C2S_MERCENARY_SKILL_USE_ITEM, msg);
    }

    public static bool SendMercenaryTruce()
    {
        PBInt aMercenaryID = new PBInt();
        aMercenaryID.int_value = Client.MercenaryMgr.ViewMercenarySlotId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_MERCENARY_TRUCE, aMercenaryID);
    }

    public static bool SendMercenaryBattleCountAdd()
    {
        // Sends an empty-body request under the battle-count-add opcode.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_MERCENARY_BATTLE_COUNT_ADD);
    }

    public static bool SendRelicRobQuery(int pokerRelicId)
    {
        // Sends the relic id in a PBInt under the seize-query opcode.
        PBInt relicId = new PBInt();
        relicId.int_value = pokerRelicId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_POKER_RELICS_SEIZE_QUERY, relicId);
    }
    public static bool SendMercenarySkillLockStatus(PBMercenarySkill skill)
    {
        C2SMercenarySkillLockStatus msg = new C2SMercenarySkillLockStatus();
        msg.slot = Client.MercenaryMgr.ViewMercenarySlotId;
        msg.skill_id = skill.skill_id;
        // Sends the inverse of the skill's current lock flag, so each call toggles it. For
        // example, a skill with @lock true produces a request with @lock false. The @ prefix is
        // needed because lock is a C# keyword.
        msg.@lock = !skill.@lock;
        return Client.NetWork.SendNetMessage<C2SMercenarySkillLockStatus>(NetOpcodes_C2SEnum.C2S_MERCENARY_SKILL_LOCK_STATUS, msg);
    }

    #endregion
}

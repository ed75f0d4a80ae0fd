/*
 * Builds the client-to-server requests for a game client. Each static method fills a protobuf
 * message and hands it to Client.NetWork with an opcode, or sends an opcode with no body. The
 * message is either a single-value wrapper such as PBInt, PBLong or PBString, or a
 * request-specific C2S type. The bool result is usually whatever the network layer reports, so a
 * request refused locally and a failed send look alike to the caller. Some methods read shared
 * client state instead of parameters: system config, the gem, tower, VIP, role and store-house
 * managers. Some gang methods answer from data the GangManager already holds, raise a local
 * refresh and return true without any network traffic.
 */
using System.Collections.Generic;
using net_protocol;

public partial class CClientSendMessage
{
    public static bool SendGotoMap(int id)
    {
        // The map or city id travels as the only value of a PBInt under the city-enter opcode; no
        // local range check is made.
        PBInt requestInfo = new PBInt();
        requestInfo.int_value = id;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CITY_ENTER, requestInfo);
    }
    public static bool SendCityHidden(int iFlag)
    {
        PBInt info = new PBInt();
        // The local HidePlayers setting overrides the caller. When it is on, 1 is sent whatever
        // iFlag is; when it is off, iFlag passes through unchanged, so iFlag 0 with HidePlayers
        // off sends 0.
        info.int_value = Singleton<Client>.Instance.systemConfig.HidePlayers ? 1 : iFlag;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CITY_HIDDEN, info);
    }
    public static bool SendBuyStamina()
    {
        // No payload: the opcode alone is the whole request.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_STAMINA_BUY);
    }

    public static bool SendAlchemy()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ALCHEMY);
    }

    public static bool SendAward(int awardtype)
    {
        PBInt requestInfo = new PBInt();
        requestInfo.int_value = awardtype;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_DAILY_AWARD_DRAW, requestInfo);
    }

    public static bool SendHangBegin(int sceneid, int totalcount, bool auto_resolve)
    {
        // One message carries all three settings of the run, so the scene, the count and the
        // auto-resolve choice reach the server together.
        C2SHangAction requestInfo = new C2SHangAction();
        requestInfo.scene_id = sceneid;
        requestInfo.total_count = totalcount;
        requestInfo.auto_resolve = auto_resolve;
        	
        // Uses the same opcode as SendHangAction, which sends a bare PBInt scene id instead; the
        // two requests differ only in payload type and fields.
        return Client.NetWork.SendNetMessage<C2SHangAction>(NetOpcodes_C2SEnum.C2S_HANG_ACTION, requestInfo);
    }

    public static bool SendHangAction(int sceneid)
    {
        PBInt requestInfo = new PBInt();
        requestInfo.int_value = sceneid;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_HANG_ACTION, requestInfo);
    }
    public static bool SendSceneRelive(int sceneId)
    {
        PBInt requestInfo = new PBInt();
        requestInfo.int_value = sceneId;
        // A failed send returns false and a successful one true, so the result always equals the
        // network layer's own bool.
        if (!Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_RELIVE, requestInfo))
        {
            return false;
        }
        return true;
    }

    //嵌在宝石
    public static bool SendGemMerge(int gemId, int count, int type = 0)
    {
        // type defaults to 0 when the caller omits it; the id and count are passed through with no
        // local check for zero or negative values.
        C2SGemMerge info = new C2SGemMerge();
        info.item_id = gemId;
        info.item_count = count;
        info.type = type;
        return Client.NetWork.SendNetMessage<C2SGemMerge>(NetOpcodes_C2SEnum.C2S_GEM_MERGE, info);
    }
    public static bool SendGemEmbed(int MerSlot, int partId, int gem_slot, long gem_id, bool isRedGem = false)
    {
        // The red-gem flag is taken from the caller here and defaults to false.
        C2SGemEmbed info = new C2SGemEmbed();
        info.mercenary_slot = MerSlot;
        info.part_id = partId;
        info.gem_slot = gem_slot;
        info.gem_item_id = gem_id;
        info.is_red_equip_gem = isRedGem;
        return Client.NetWork.SendNetMessage<C2SGemEmbed>(NetOpcodes_C2SEnum.C2S_GEM_EMBED, info);
    }
    public static bool SendGemUnLoad(int MerSlot, int partId, int gem_slot)
    {
        C2SGemUnload info = new C2SGemUnload();
        info.mercenary_slot = MerSlot;
        info.part_id = partId;
        info.gem_slot = gem_slot;
        // Unlike SendGemEmbed, the red-gem flag is not a parameter. It is read from
        // GemStoneMgr.IsRedGemEmbed at send time, so that manager must already describe the slot
        // being unloaded.
        info.is_red_equip_gem = Client.GemStoneMgr.IsRedGemEmbed;
        return Client.NetWork.SendNetMessage<C2SGemUnload>(NetOpcodes_C2SEnum.C2S_GEM_UNLOAD, info);
    }

    public static bool SendGemMakeSlot(int MerSlot, int partId, int gem_slot)
    {
        C2SGemMakeSlot info = new C2SGemMakeSlot();
        info.mercenary_slot = MerSlot;
        info.part_id = partId;
        info.gem_slot = gem_slot;
        return Client.NetWork.SendNetMessage<C2SGemMakeSlot>(NetOpcodes_C2SEnum.C2S_GEM_MAKE_SLOT, info);
    }

    public static bool SendMonterActive()
    {
        // Bodyless request; each call sends one message under the monitor-alive opcode.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_MONITOR_ALIVE);
    }
    //符文
    public static bool SendRuneEmbed(long equipid, int consID, int slot)
    {
        // Only negative ids are refused locally: system text E_CT_8018 is shown, false is returned
        // and nothing is sent. Zero and positive ids go through, so -1 is stopped here and 0
        // reaches the server.
        if (equipid < 0)
        {
            Client.ShowSystemText(EClientText.E_CT_8018);
            return false;
        }
        C2SRuneEmbed info = new C2SRuneEmbed();
        // The long equipid fills rune_item_id, while consID names the constellation the rune goes
        // into.
        info.rune_item_id = equipid;
        info.constellation_id = consID;
        info.rune_slot = slot;

        return Client.NetWork.SendNetMessage<C2SRuneEmbed>(NetOpcodes_C2SEnum.C2S_RUNE_EMBED, info);
    }

    public static bool SendRuneUnLoad(int equipid, int runeslot, int bag)
    {
        C2SRuneUnload info = new C2SRuneUnload();
        // The first parameter fills constellation_id, the same field SendRuneEmbed fills from
        // consID; bag chooses the bag slot the rune returns to.
        info.constellation_id = equipid;
        info.rune_slot = runeslot;
        info.bag_slot = bag;
        return Client.NetWork.SendNetMessage<C2SRuneUnload>(NetOpcodes_C2SEnum.C2S_RUNE_UNLOAD, info);
    }

    public static bool SendRuneOpenAttr(long itemId, int rune_slot, int type)
    {
        C2SRuneOpenAttr info = new C2SRuneOpenAttr();
        // The long item id is sent together with the rune slot and a caller-chosen type; none of
        // them is checked locally.
        info.item_id = itemId;
        info.rune_slot = rune_slot;
        info.type = type;
        return Client.NetWork.SendNetMessage<C2SRuneOpenAttr>(NetOpcodes_C2SEnum.C2S_RUNE_OPEN_ATTR, info);
    }

    public static bool SendRuneLockAttr(long equip_item_id, int rune_slot, int attr_id, int lock_flag, int type)
    {
        C2SRuneLockAttr info = new C2SRuneLockAttr();
        // Lock requests identify the attribute by attr_id; lock_flag is passed through as an int
        // with no restriction to 0 or 1.
        info.item_id = equip_item_id;
        info.rune_slot = rune_slot;
        info.attr_id = attr_id;
        info.lock_flag = lock_flag;
        info.type = type;
        return Client.NetWork.SendNetMessage<C2SRuneLockAttr>(NetOpcodes_C2SEnum.C2S_RUNE_LOCK_ATTR, info);
    }

    public static bool SendRuneFreshAttr(long equip_item_id, int rune_slot, int type, int advwanced)
    {
        C2SRuneRefreshAttr info = new C2SRuneRefreshAttr();
        info.item_id = equip_item_id;
        info.rune_slot = rune_slot;
        info.type = type;
        // The advwanced parameter fills the advanced field unchanged.
        info.advanced = advwanced;
        return Client.NetWork.SendNetMessage<C2SRuneRefreshAttr>(NetOpcodes_C2SEnum.C2S_RUNE_FRESH_ATTR, info);
    }

    public static bool SendRuneHeritage(int equip_item_id, int slot, long itemid)
    {
        C2SRuneInherit info = new C2SRuneInherit();
        // As in SendRuneUnLoad, the int first parameter fills constellation_id, while the long
        // itemid fills item_id.
        info.constellation_id = equip_item_id;
        info.rune_slot = slot;
        info.item_id = itemid;
        return Client.NetWork.SendNetMessage<C2SRuneInherit>(NetOpcodes_C2SEnum.C2S_RUNE_INHERIT, info);
    }

    public static bool SendRuneOneKeySell()
    {
        // Bodyless request; which runes are sold is decided entirely by the server.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_RUNE_SELL_QUICKLY);
    }

    public static bool SendRuneLock(long runeLongID)
    {
        PBLong msg = new PBLong();
        msg.long_value = runeLongID;
        // Lock and unlock send the same PBLong shape; only the opcode tells them apart.
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_RUNE_LOCK, msg);
    }

    public static bool SendRuneUnlock(long runeLongID)
    {
        PBLong msg = new PBLong();
        msg.long_value = runeLongID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_RUNE_UNLOCK, msg);
    }

    public static bool SendSkillEquip(int pos, int id)
    {
        C2SSkillEquip request = new C2SSkillEquip();
        // The parameters come in (pos, id) order while the fields are filled id first, so a call
        // site that swaps its arguments sends the position as the skill id.
        request.skillId = id;
        request.pos = pos;
        return Client.NetWork.SendNetMessage<C2SSkillEquip>(NetOpcodes_C2SEnum.C2S_SKILL_EQUIP, request);
    }

    public static bool SendSkillUnload(int skillPos)
    {
        PBInt msg = new PBInt();
        msg.int_value = skillPos;
        // Unloading needs only the slot position, not the skill id.
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SKILL_UNLOAD, msg);
    }

    public static bool SendAwardVipGain(int vipLevel)
    {
        PBInt request = new PBInt();
        request.int_value = vipLevel;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_VIP_GAIN, request);
    }

    public static bool SendShowFriendDetials(long RoleID)
    {
        PBLong info = new PBLong();
        // The role id of the friend to inspect travels in a PBLong.
        info.long_value = RoleID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_FRIEND_ATTR, info);
    }

    public static bool SendGangShopDateGet()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_SHOP_DATA_GET);
    }

    public static bool SendGangShopChange(int index)
    {
        PBInt info = new PBInt();
        info.int_value = index;

        // The index is passed through unchanged under the gang-shop charge opcode.
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_SHOP_CHARGE, info);
    }

    public static bool SendEnterGang(GangManager gangMgr)
    {
        // A null manager, or one without a gang, falls through to the network request. Only a
        // non-null manager reporting HasGang calls Client.DoEnterGangMain and returns true without
        // contacting the server.
        if(gangMgr!=null && gangMgr.HasGang)
        {
            Client.DoEnterGangMain();
            return true;
        }

        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_ENTER);
    }

    public static bool SendCreateGang(string name)
    {
        //拼接字符串，服务端去掉末尾，有重复判别存在
        PBString msg = new PBString();
        // The sent string is the name, the literal separator, the first two characters of text
        // entry 6201, then text entry 9007. Substring(0,2) throws ArgumentOutOfRangeException if
        // entry 6201 is shorter than two characters, and the name itself is not checked here.
        msg.str_value = name + "$@concat@$" + CDataMgr.GetText(6201).Substring(0,2) + CDataMgr.GetText(9007);
        return Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_GANG_CREATE, msg);
    }

    public static bool SendGetGangMemberList(long gangid)
    {
        PBLong msg = new PBLong();
        msg.long_value=gangid;
        // The gang id is sent as a PBLong, so this method can ask for any gang's member data, not
        // only the player's own.
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_GET_MEMBER_DATA, msg);
    }

    public static bool SendGangDisBand()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_DISBAND);
    }

    public static bool SendGangQuit()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_QUIT);
    }

    public static bool SendGangApply(long gangid)
    {
        PBLong msg=new PBLong();
        msg.long_value=gangid;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_APPLY,msg);
    }

    public static bool SendGangApoint(C2SGangAppoint app)
    {
        // The caller builds the whole C2SGangAppoint; it is sent exactly as given.
        return Client.NetWork.SendNetMessage<C2SGangAppoint>(NetOpcodes_C2SEnum.C2S_GANG_APPOINT, app);
    }

    public static bool SendGangChangeIntro(string intro)
    {
        PBString msg = new PBString();
        msg.str_value = intro;
        return Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_GANG_INTRO_MODIFY, msg);
    }

    public static bool SendGangDonate(int ID, long gang_id)
    {
        PBGangDonate msg=new PBGangDonate();
        msg.gang_id = gang_id;
        // The donor id comes from the current Client.ClientRole, not from a parameter, so the role
        // must be loaded before this call.
        msg.role_id = Client.ClientRole.role_id;
        msg.id = ID;
        return Client.NetWork.SendNetMessage<PBGangDonate>(NetOpcodes_C2SEnum.C2S_GANG_DONATE,msg);
    }

    public static bool SendChangeGangLeader(long newMasterid)
    {
        PBLong info =new PBLong();
        info.long_value = newMasterid;

        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_CHANGE_LEADER,info);
    }

    public static bool SendGangLevelUp()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_LEVELUP);
    }

    public static bool SendGangDonateList(GangManager gangMgr)
    {
        // Once the donate list has been loaded, Client.DoGangRefreshDonateList re-shows it and
        // true is returned with no request. gangMgr is dereferenced without a null check, so a
        // null manager throws here.
        if (gangMgr.HaveInitCurGangDonateList)
        {
            Client.DoGangRefreshDonateList();
            return true;
        }
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_DONATE_LIST);
    }

    public static bool SendGangPray()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_PRAY);
    }

    public static bool SendGangPrayList(GangManager gangMgr)
    {
        // Unlike the donate and building lists, there is no cache check: every call sends a
        // request.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_PRAY_LIST);
    }

    public static bool SendGangBuildingList(GangManager gangMgr)
    {
        // Same cache rule as SendGangDonateList. A loaded building list is refreshed locally with
        // a null argument, and only an unloaded list triggers the base-data request.
        if (gangMgr.HaveInitCurBuildingList)
        {
            Client.DoRefreshGangBuildingList(null);
            return true;
        }
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BUILD_GET_BASE_DATA);
    }

    public static bool SendGangBuildingUpgrade(int buildingCategory, GangManager gangMgr)
    {
        PBInt msg = new PBInt();
        msg.int_value = buildingCategory;
        // The building category goes out as a PBInt.
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BUILD_UPGRADE_BUILDING, msg);
    }

    public static bool SendGangSkillUpgrade(int gangSkillId, GangManager gangMgr)
    {
        PBInt msg = new PBInt();
        // The gang skill id is sent on its own.
        msg.int_value = gangSkillId;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BUILD_UPGRADE_SKILL, msg);
    }
    public static bool SendGangApplyList(GangManager gangMgr)
    {
        // The request is sent only when member data for the local player exists and gang_position
        // is at least 8. Position 7 or a null Me returns false and sends nothing; 8 or higher
        // sends.
        if (gangMgr.Me == null || gangMgr.Me.gang_position < 8)
        {
            return false;
        }
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_APPLY_LIST);
    }

    public static bool SendGangApprove(long memberRoleId)
    {
        PBLong msg = new PBLong();
        msg.long_value = memberRoleId;
        // Approve, reject and dismiss all send one PBLong member role id and differ only in
        // opcode.
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_APPROVE, msg);
    }

    public static bool SendReject(long memberRoleId)
    {
        PBLong msg = new PBLong();
        msg.long_value = memberRoleId;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_REJECT, msg);
    }

    public static bool SendDismiss(long memberRoleId)
    {
        PBLong msg = new PBLong();
        msg.long_value = memberRoleId;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_DISMISS, msg);
    }

    public static bool SendGangGetList(int index)
    {
        // Writes to the Unity console on every call before sending.
        UnityEngine.Debug.Log("send get gang list");
        PBInt msg = new PBInt();
        msg.int_value = index;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_LIST, msg);
    }

    //请求Pvai排名榜的数据
    public static bool SendGetPvaiRank()
    {
        // Bodyless request; the rank data comes back from the server.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ARENA_GET_RANK);
    }

    public static bool SendGetWorldWarScoreRank()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_SCORERANK_AWARD_RANK); 
    }

    public static bool SendSceneThroughGetRank()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_AWARD_LEVEL_STATUS);
    }

    public static bool SendSceneThroughGetAward()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_AWARD_LEVEL_GAIN);
    }

    public static bool SendSceneThroughBuyTime(int timeType)
    {
        PBInt msg = new PBInt();
        msg.int_value = timeType;
        // timeType is passed through unchanged as the purchase kind.
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_BUY_TIME, msg);
    }

    public static bool SendSceneThroughReset()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_RESET);
    }

    public static bool SendGetRoomList(int id, int roomType = EPveMoreType.E_PVE_MORE_DEFAULT)
    {
        C2SRooomList info = new C2SRooomList();
        info.dest_id = id;
        // roomType falls back to EPveMoreType.E_PVE_MORE_DEFAULT when the caller omits it.
        info.room_type = roomType;
        return Client.NetWork.SendNetMessage<C2SRooomList>(NetOpcodes_C2SEnum.C2S_ROOOM_LIST, info);
    }

    /// <summary>
    /// 创建伙伴房间
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public static bool SendCreateRoom(int sceneId)
    {
        C2SRooomCreate info = new C2SRooomCreate();
        info.room_name = string.Empty;
        info.room_type = 3;
        // The destination comes from Client.TowerMgr.TowerEnterID, so that value must be set
        // before the call. The room type is fixed at 3 and the name is empty.
        info.dest_id =Client.TowerMgr.TowerEnterID;
        return Client.NetWork.SendNetMessage<C2SRooomCreate>(NetOpcodes_C2SEnum.C2S_ROOOM_CREATE, info);
    }
    /// <summary>
    /// 进入伙伴房间
    /// </summary>
    /// <param name="roomId"></param>
    /// <param name="roomType"></param>
    /// <param name="sceneid"></param>
    /// <returns></returns>
    public static bool SendEnterRoom(int roomId, int roomType, int sceneid)
    {
        C2SRooomEnter info = new C2SRooomEnter();
        // All three ids are copied straight from the arguments.
        info.room_id = roomId;
        info.room_type = roomType;
        info.scene_id = sceneid;
        return Client.NetWork.SendNetMessage<C2SRooomEnter>(NetOpcodes_C2SEnum.C2S_ROOOM_ENTER, info);
    }

    public static bool SendLeaveRoom()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_QUIT);
    }

    public static bool SendKickPlayer(long playerid)
    {
        PBLong info = new PBLong();
        info.long_value = playerid;

        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_ROOOM_KICK_PLAYER, info);
    }

    public static bool SendRoomReady(int flag)
    {
        // Only 0 and 1 are accepted: 0 sends unready and 1 sends ready, each as a bodyless opcode.
        // Any other flag, such as 2, returns false and sends nothing.
        if (flag == 0)
        {
            return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_PLAYER_UNREADY);
        }
        else if (flag == 1)
        {
            return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_PLAYER_READY);
        }
        return false;
    }

    /// <summary>
    /// 快速加入房间:找房间
    /// </summary>
    /// <returns></returns>
    public static bool SendFastEnter()
    {
        C2SRooomEnter info = new C2SRooomEnter();
        // TowerEnterID goes into room_id here, whereas SendCreateRoom puts it into dest_id; the
        // type 3 matches the create request.
        info.room_id = Client.TowerMgr.TowerEnterID;
        info.room_type = 3;
        return Client.NetWork.SendNetMessage<C2SRooomEnter>(NetOpcodes_C2SEnum.C2S_ROOOM_FAST_ENTER, info);
    }

    public static bool SendAwardFranchiseGain()
    {
        PBInt urequest = new PBInt();
        // The VIP level is read from Client.VipMgr at send time instead of being passed in.
        urequest.int_value = Client.VipMgr.Vip.Level;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_FRANCHISE_GAIN, urequest);
    }

    /// <summary>
    /// 请求进入活动场景
    /// </summary>
    /// <param name="activityid"></param>
    /// <param name="sceneid"></param>
    /// <returns></returns>
    public static bool SendActivityEnterScene(int activityid, int sceneid)
    {
        C2SActivityEnterScene info = new C2SActivityEnterScene();
        // The activity id and scene id are sent together.
        info.activity_id = activityid;
        info.scene_id = sceneid;
        return Client.NetWork.SendNetMessage<C2SActivityEnterScene>(NetOpcodes_C2SEnum.C2S_ACTIVITY_ENTER_SCENE, info);
    }

    /// <summary>
    /// 退出活动场景
    /// </summary>
    /// <param name="scendid"></param>
    /// <param name="ispass"></param>
    /// <returns></returns>
    public static bool SendActivityQuitScene(int scendid, int ispass)
    {
        C2SActivityOutScene info = new C2SActivityOutScene();
        info.scene_id = scendid;
        // ispass is an int and is passed through as given.
        info.is_pass = ispass;
        return Client.NetWork.SendNetMessage<C2SActivityOutScene>(NetOpcodes_C2SEnum.C2S_ACTIVITY_OUT_SCENE, info);
    }

    public static bool SendRoomSeatOpearter(int SeatID, int state)
    {
        C2SRooomOperateSeat info = new C2SRooomOperateSeat();
        // Seat id and state are copied unchanged into the seat-operation message.
        info.seat_id = SeatID;
        info.state = state;

        return Client.NetWork.SendNetMessage<C2SRooomOperateSeat>(NetOpcodes_C2SEnum.C2S_ROOOM_OPERATE_SEAT, info);
    }

    public static bool SendBuySceneDayCount(int sceneID)
    {
        PBInt info = new PBInt();
        // The scene id alone tells the server which scene's daily count to raise.
        info.int_value = sceneID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_ADD_DAY_COUNT, info);
    }

    public static bool SendEquipCraftDirect(long craftId,long itemId)
    {
        C2SEquipCraftDirect msg = new C2SEquipCraftDirect();
        // The craft id and the equipment item id are both longs.
        msg.craft_id = craftId;
        msg.equip_id = itemId;
        return Client.NetWork.SendNetMessage<C2SEquipCraftDirect>(NetOpcodes_C2SEnum.C2S_EQUIP_CRAFT_DIRECT, msg);
    }

    /// <summary>
    /// 发送玩家死亡结果
    /// </summary>
    /// <param name="sceneid">场景id</param>
    /// <returns></returns>
    public static bool SendPlayerDead(int sceneid )
    {
        PBInt info = new PBInt();
        // Only the scene id is reported; the server is told of the death by the opcode itself.
        info.int_value = sceneid;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SCENE_PLAYER_DEAD, info);
    }

    //绝代剑冢
    public static bool SendPlayBoult()
    {
        PBInt Info = new PBInt();
        // The same isEasy-to-0/1 choice is repeated in SendBuyBoatHp, SendStoreHouseRecovery and
        // SendGetAutherSumAwardLog, so changing the encoding means changing all four.
        if (Client.StoreHouseMgr.isEasy)//0简单，1困难
        {
            Info.int_value = 0;
        }
        else
        {
            Info.int_value = 1;
        }
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP, Info);
    }

    public static bool SendBuyBoatHp()
    {
        // Difficulty is read from StoreHouseMgr at send time, so the request follows whatever mode
        // that manager holds then.
        PBInt Info = new PBInt();
        if (Client.StoreHouseMgr.isEasy)//0简单，1困难
        {
            Info.int_value = 0;
        }
        else
        {
            Info.int_value = 1;
        }
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_PAY,Info);
    }

    /// <summary>
    /// 请求刷新帮派商店
    /// </summary>
    /// <returns></returns>
    public static bool SendRefreshGangShop()
    {
        // Bodyless request; the diamond-paid refresh is handled by the server.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_SHOP_DIAMOND_FLUSH);
    }

    //陨铁副本开始下一层
    public static bool SendStoreHouseRecovery()
    {
        // Difficulty is sent the same way as in SendPlayBoult.
        PBInt Info = new PBInt();
        if (Client.StoreHouseMgr.isEasy)//0简单，1困难
        {
            Info.int_value = 0;
        }
        else
        {
            Info.int_value = 1;
        }
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_RECOVERY_NOTIFY, Info);
    }

    /// <summary>
    /// 发送更改密码处理请求
    /// </summary>
    /// <param name="oldPwd"></param>
    /// <param name="newPwd"></param>
    /// <param name="roleId"></param>
    /// <returns></returns>
    public static bool SendChangePassword(string oldPwd, string newPwd, long roleId)
    {
        C2SChgPwd info = new C2SChgPwd();
        // Both passwords are placed in the message exactly as given, with no local check, and
        // roleId fills user_id.
        info.old_pwd = oldPwd;
        info.new_pwd = newPwd;
        info.user_id = roleId;
        return Client.NetWork.SendNetMessage<C2SChgPwd>(NetOpcodes_C2SEnum.C2S_CHANGE_PWD, info);
    }

    public static bool SendCompensationQuery()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_COMPENSATION_QUERY);
    }

    public static bool SendCompensationGain(long activityId,string itemCode,int itemNum)
    {
        PBUserItemMinus msg = new PBUserItemMinus();
        // Compensation and charge-award gains send the same PBUserItemMinus fields; only the
        // opcode tells the server which panel is meant.
        msg.activity_id = activityId;
        msg.item_code = itemCode;
        msg.item_num = itemNum;

        return Client.NetWork.SendNetMessage<PBUserItemMinus>(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_COMPENSATION_GAIN,msg);
    }

    public static bool SendChargeAwardQuery()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_CHARGE_AWARD_QUERY);
    }

    public static bool SendChargeAwardGain(long activityId,string itemCode,int itemNum)
    {
        PBUserItemMinus msg = new PBUserItemMinus();
        // Same payload shape as SendCompensationGain.
        msg.activity_id = activityId;
        msg.item_code = itemCode;
        msg.item_num = itemNum;

        return Client.NetWork.SendNetMessage<PBUserItemMinus>(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_CHARGE_AWARD_GAIN, msg);
    }

    public static bool SendServerAwardGain(int id)
    {
        PBInt msg = new PBInt();
        // The id is passed through unchanged as a PBInt.
        msg.int_value = id;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_SERVER_CHARGE_DRAW, msg);
    }

    public static bool SendGetRechargeIndianaInfo()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CHARGE_CHOICE_AWARD_INFO);
    }

    public static bool SendIndianaSelectItemInfo(int ID)
    {
        PBInt msg = new PBInt();
        // The selected entry's id travels as a PBInt under the charge-choice draw opcode.
        msg.int_value = ID;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_CHARGE_CHOICE_AWARD_DRAW, msg);
    }

    public static bool SendGetRandomName()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GET_RANDOM_ROLE);
    }
    /// <summary>
    /// 装备单次精炼
    /// </summary>
    /// <returns></returns>
    public static bool SendHardening()
    {
        // The single refine and SendHardening10 send no body; the opcode alone separates one
        // refine from the batch.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ENCHANT_REFINE);
    }
    /// <summary>
    /// 装备精炼10次
    /// </summary>
    /// <returns></returns>
    public static bool SendHardening10()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ENCHANT_REFINE_BATCH);
    }
    /// <summary>
    /// 抠图点击确定构建
    /// </summary>
    /// <returns></returns>
    public static bool SendCallUp()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ENCHANT_PROGRESS_ACTIVE);
    }
    /// <summary>
    /// 绝代剑冢-开始连续挑战
    /// </summary>
    /// <returns></returns>
    public static bool SendAutherStartBatch()
    {
        // Start and SendAutherEndBatch form a pair of bodyless requests for the continuous
        // challenge.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_START_BATCH);
    }
    public static bool SendAutherEndBatch()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_END_BATCH);
    }
    /// <summary>
    /// 特殊奖励获取
    /// </summary>
    /// <returns></returns>
    public static bool SendGetAutherAwardLog()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_LIST_AWARD);
    }
    /// <summary>
    /// 总奖励获取
    /// </summary>
    /// <returns></returns>
    public static bool SendGetAutherSumAwardLog()
    {
        // Of the Auther requests, this one and SendPlayBoult, SendBuyBoatHp and
        // SendStoreHouseRecovery carry the difficulty; the batch and award-log requests send no
        // body.
        PBInt info = new PBInt();

        if (Client.StoreHouseMgr.isEasy)//0简单，1困难
        {
            info.int_value = 0;
        }
        else
        {
            info.int_value = 1;
        }
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_COUNT_AWARD, info);
    }
    /// <summary>
    /// 开始帮派战PvP
    /// </summary>
    /// <param name="players"></param>
    public static bool SendGangBattlePvpStart(List<long> players)
    {
        C2SGangBattlePvpStart info = new C2SGangBattlePvpStart();
        // Role ids are appended in list order. An empty list sends an empty roles field, and a
        // null list throws before anything is sent.
        foreach (long roleid in players)
        {
            info.roles.Add(roleid);
        }
        return Client.NetWork.SendNetMessage<C2SGangBattlePvpStart>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PVP_START, info);
    }
    /// <summary>
    /// 扣除体力购入竞技
    /// </summary>
    /// <param name="powerID"></param>
    public static bool SendPowerExchange(int powerID)
    {
        PBInt info = new PBInt();
        // powerID is passed through without a local check.
        info.int_value = powerID;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_POWER_EXCHANGE, info);
    }
    /// <summary>
    /// 进入帮战，附带帮派id
    /// </summary>
    /// <param name="gang"></param>
    public static bool SendGangBattleEnter(int gang)
    {
        PBInt info = new PBInt();
        // The gang id is an int here, although other gang requests carry gang ids as longs.
        info.int_value = gang;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_ENTER, info);
    }

    public static bool SendGangBattleQuit()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_QUIT);
    }

    public static bool SendGangBattleState(ENUM_PLAYER_STATE stat)
    {
        PBInt info = new PBInt();
        // The enum is cast to its underlying int, so the server receives the number, not the name.
        info.int_value = (int)stat;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_STATE, info);
    }

    public static bool SendGangBattleLife(long life)
    {
        PBLong info = new PBLong();
        // The life value is sent as a long with no clamping.
        info.long_value = life;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_LIFE, info);
    }

    public static bool SendGangBattlePlayerList()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_PLAYER_LIST);
    }

    public static bool SendGangBattleKillPlayer(long roleid)
    {
        PBLong info = new PBLong();
        // The target role id is sent under the kick-off opcode.
        info.long_value = roleid;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_KICKOFF_PLAYER, info);
    }

    public static bool SendAwardSerialCodeGain(string code)
    {
        PBString msg = new PBString();
        // The code is sent verbatim, with no trimming or case change.
        msg.str_value = code;
        return Client.NetWork.SendNetMessage<PBString>(NetOpcodes_C2SEnum.C2S_AWARD_PANEL_SERIALCODE_AWARD_GAIN, msg);	
    }

    public static bool SendSoulFragmentNumRequest()
    {
        // Bodyless query; the fragment count comes back from the server.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SOUL_FRAGMENT_INFO);	
    }
}

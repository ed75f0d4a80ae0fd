/*
 * Builds the game client's outgoing network messages and hands each one to the network layer,
 * returning whatever bool that send call reports. Requests for the server fill a protocol message
 * and go through Client.NetWork under a C2S opcode, or as a bare opcode when there is no body.
 * Most combat and movement updates for other players are packed as structs by
 * UsStructTo.StructToBytes and sent with Client.BroadCastMessage under an S2C opcode. City moves
 * and stop-walk updates are serialized with the shared sender and wrapped in a C2SBroadcast, while
 * buffers go out as a room broadcast. Every member is static and each method builds its message
 * anew, so no call order is required.
 */
using UnityEngine;
using System;
using net_protocol;


public partial class CClientSendMessage
{
    /// <summary>
    /// One builder shared by every ToArray call in this class, created once when the class is first
    /// initialized.
    /// </summary>
    public static CNetSendMsgBuilder sender = new CNetSendMsgBuilder();

    /// <summary>
    /// Serializes data with the shared builder and returns the output as a byte array. The
    /// broadcast helpers use it to fill C2SBroadcast.data with an already encoded S2C notify.
    /// </summary>
    public static byte[] ToArray<T>(T data)
    {
        return sender.Serialize<T>(data).ToArray();
    }
    /// <summary>
    /// Sends a command with its arguments, appended in array order so the receiver gets them as
    /// given. An empty array sends the command with no arguments, and a null array throws in the
    /// foreach before anything is sent.
    /// </summary>
    public static bool SendTest(string command, string[] command_params)
    {
        C2STestMsg msg = new C2STestMsg();
        msg.command = command;
        foreach (string param in command_params)
        {
            msg.command_params.Add(param);
        }
        return Client.NetWork.SendNetMessage<C2STestMsg>(NetOpcodes_C2SEnum.C2S_TEST_0, msg);
    }

    /// <summary>
    /// Sends the ping opcode with no message body.
    /// </summary>
    public static bool SendPing()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_PING_TIME);
    }

    /// <summary>
    /// Fills a world chat message from the arguments. item_id is set only when an item is passed;
    /// otherwise the field keeps the message's default.
    /// </summary>
    public static bool SendWorldChat(string chat,
        int type,  //聊天类型 CENTENT_TYPE_CHAT/CENTENT_TYPE_VOICE
        int voiceTime,  //如果是语音的话volce time不为零 聊天内容存储的是声音文件的url
        CItem mShowItem) //不为空的话 则展现物品信息
    {
        C2SWorldChatMessage msg = new C2SWorldChatMessage();
        msg.message = chat;
        msg.chat_type = type;
        msg.duration = voiceTime;
        if(mShowItem!=null)
            msg.item_id = mShowItem.m_lItemID;
        return Client.NetWork.SendNetMessage<C2SWorldChatMessage>(NetOpcodes_C2SEnum.C2S_WORLD_CHAT_MESSAGE, msg);
    }


    /// <summary>
    /// Fills the same fields as the shorter overload and also tags the chat with a location.
    /// activityId goes to room_type, activityRoom to room_id and sceneId to scene_id.
    /// </summary>
    public static bool SendWorldChat(string chat,
    int type,  //聊天类型 CENTENT_TYPE_CHAT/CENTENT_TYPE_VOICE
    int voiceTime,  //如果是语音的话volce time不为零 聊天内容存储的是声音文件的url
    CItem mShowItem , 
    int  activityId, 
    int activityRoom, 
    int sceneId )
    {
        C2SWorldChatMessage msg = new C2SWorldChatMessage();
        msg.message = chat;
        msg.chat_type = type;
        msg.duration = voiceTime;
        if (mShowItem != null)
            msg.item_id = mShowItem.m_lItemID;
        msg.room_type = activityId;
        msg.room_id = activityRoom;
        msg.scene_id = sceneId;
        return Client.NetWork.SendNetMessage<C2SWorldChatMessage>(NetOpcodes_C2SEnum.C2S_WORLD_CHAT_MESSAGE, msg);
    }

    /// <summary>
    /// Builds the same fields as world chat, with item_id set only for a non-null item, and sends
    /// them under the gang chat opcode.
    /// </summary>
    public static bool SendGangChat(string chat,
        int type,  //聊天类型 CENTENT_TYPE_CHAT/CENTENT_TYPE_VOICE
        int voiceTime,  //如果是语音的话volce time不为零 聊天内容存储的是声音文件的url
        CItem sendItem)          //不为空的话 则展现物品信息
    {
        C2SGangChatMessage msg = new C2SGangChatMessage();
        msg.message = chat;
        msg.chat_type = type;
        msg.duration = voiceTime;
        if(sendItem!=null)
            msg.item_id = sendItem.m_lItemID;
        return Client.NetWork.SendNetMessage<C2SGangChatMessage>(NetOpcodes_C2SEnum.C2S_GANG_CHAT_MESSAGE, msg);
    }

    /// <summary>
    /// Builds the world chat fields plus the receiver's role id and sends them under the private
    /// chat opcode.
    /// </summary>
    public static bool SendPrivateChat(string chat,
        long recv_role_id,  // 接受这role_id=0就是广播
        int type,  //聊天类型 CENTENT_TYPE_CHAT/CENTENT_TYPE_VOICE
        int voiceTime,  //如果是语音的话volce time不为零 聊天内容存储的是声音文件的url
        CItem showItem)     //不为空的话 则展现物品信息
    {
        C2SPrivateChatMessage msg = new C2SPrivateChatMessage();
        msg.message = chat;       //聊天内容
        msg.receive_role_id = recv_role_id;   //接受这role_id=0就是广播
        msg.chat_type = type;          //聊天类型 CENTENT_TYPE_CHAT/CENTENT_TYPE_VOICE
        msg.duration = voiceTime;          //如果是语音的话volce time不为零 聊天内容存储的是声音文件的url
        if(showItem!=null)
            msg.item_id = showItem.m_lItemID;
        return Client.NetWork.SendNetMessage<C2SPrivateChatMessage>(NetOpcodes_C2SEnum.C2S_PRIVATE_CHAT_MESSAGE, msg);
    }
    #region ...authenticate

    /// <summary>
    /// Requests a device passport, stamping the platform type from GameDefine.PingTaiType.
    /// </summary>
    public static bool SendCreatePassport()
    {
        C2SCreateDevicePassport msg = new C2SCreateDevicePassport();
        msg.user_type = GameDefine.PingTaiType;

        return Client.NetWork.SendNetMessage<C2SCreateDevicePassport>(NetOpcodes_C2SEnum.C2S_CREATE_DEVICE_PASSPORT, msg);
    }
    /// <summary>
    /// Logs in with device details only: the Unity device identifier, the ad code, the MAC address
    /// from PluginTool, the platform type and the client version string. No user name or password
    /// is sent.
    /// </summary>
    public static bool SendQuickLogin()
    {
        Debug.Log("Send Quick Login");
        C2SQuickLogin msg = new C2SQuickLogin();
        msg.udid = SystemInfo.deviceUniqueIdentifier;
        msg.aid = GameDefine.m_AdvCode;

        msg.mac = Singleton<PluginTool>.Instance.GetMacAddress();
        msg.user_type = GameDefine.PingTaiType;
        msg.version = Singleton<Client>.Instance.gameversion.ToString();
        return Client.NetWork.SendNetMessage<C2SQuickLogin>(NetOpcodes_C2SEnum.C2S_QUICK_LOGIN_IOS, msg);
    }
    /// <summary>
    /// The profession is sent as occupation and serverNum as gatewayid_born. Both values are logged
    /// before sending.
    /// </summary>
    public static bool SendCreateRole(int profession, int serverNum)
    {
        C2SCreateRole msg = new C2SCreateRole();
        msg.occupation = profession;
        msg.gatewayid_born = serverNum;
        Debug.Log("SendCreateRole---- profession = " + profession + "  serverNum = " + serverNum);
        return Client.NetWork.SendNetMessage<C2SCreateRole>(NetOpcodes_C2SEnum.C2S_CREATE_ROLE, msg);
    }

    /// <summary>
    /// Sends the new account's name, password and type along with the same version, MAC, device
    /// identifier and ad code fields that quick login uses.
    /// </summary>
    public static bool SendCreateUser(string userName, string passWord, int type)
    {
        C2SCreateUser msg = new C2SCreateUser();
        msg.user_name = userName;
        msg.password = passWord;
        msg.user_type = type;
        msg.version = Singleton<Client>.Instance.gameversion.ToString(); 
        msg.mac = Singleton<PluginTool>.Instance.GetMacAddress();
        msg.udid = SystemInfo.deviceUniqueIdentifier;
        msg.aid = GameDefine.m_AdvCode;
        return Client.NetWork.SendNetMessage<C2SCreateUser>(NetOpcodes_C2SEnum.C2S_CREATE_USER, msg);
    }
    /// <summary>
    /// The device field is the fixed string "android", while udid, MAC and aid come from the
    /// running device. Only user_name and user_type are logged; the password is not.
    /// </summary>
    public static bool SendAuth(string strAuth, string pwd, int type, string extended)
    {
        C2SAuth msg = new C2SAuth();
        msg.user_name = strAuth;
        msg.password = pwd;
        msg.user_type = type;
        msg.version = Singleton<Client>.Instance.gameversion.ToString(); 
        msg.extended = extended;
        msg.mac = Singleton<PluginTool>.Instance.GetMacAddress();
        msg.device = "android";
        msg.udid = SystemInfo.deviceUniqueIdentifier;
        msg.aid = GameDefine.m_AdvCode;
        Debug.Log("msg.user_name = " + msg.user_name + " msg.user_type = " + msg.user_type);
        return Client.NetWork.SendNetMessage<C2SAuth>(NetOpcodes_C2SEnum.C2S_AUTH, msg);
    }
    /// <summary>
    /// Fills the same C2SAuth body as SendAuth, but device, udid and aid are fixed strings rather
    /// than device values. The message goes out under the manager auth opcode instead of C2S_AUTH.
    /// </summary>
    public static bool SendManagerAuth(string strAuth, string pwd, int type, string extended)
    {
        C2SAuth msg = new C2SAuth();
        msg.user_name = strAuth;
        msg.password = pwd;
        msg.user_type = type;
        msg.version = Singleton<Client>.Instance.gameversion.ToString();
        msg.extended = extended;
        msg.mac = Singleton<PluginTool>.Instance.GetMacAddress();
        msg.device = "windows";
        msg.udid = "im windows";
        msg.aid = "123456";
        return Client.NetWork.SendNetMessage<C2SAuth>(NetOpcodes_C2SEnum.C2S_MANAGER_AUTH, msg);
    }
    /// <summary>
    /// Wraps the role id in a PBLong for the delete request.
    /// </summary>
    public static bool SendDeleteRole(long role_id)
    {
        PBLong msg = new PBLong();
        msg.long_value = role_id;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_DELETE_ROLE, msg); 
    }
    /// <summary>
    /// Sends a PBLong whose long_value is never set, so it keeps the message default.
    /// </summary>
    public static bool SendLogout()
    {
        PBLong msg = new PBLong();
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_PLAYER_LOGOUT, msg);  
    }
    /// <summary>
    /// Remembers which role is entering before the request is built.
    /// </summary>
    public static bool SendEnter(long roleId)
    {
        C2SEnter msg = new C2SEnter();
        // Writes and flushes the id before sending, so it stays stored even when the send returns
        // false. For example, roleId 1001 is saved as the string "1001" under the key
        // "lastRoleId".
        PlayerPrefs.SetString("lastRoleId", roleId.ToString());
        PlayerPrefs.Save();
        msg.role_id = roleId;
        msg.hardwareSn = SystemInfo.deviceUniqueIdentifier;
        return Client.NetWork.SendNetMessage<C2SEnter>(NetOpcodes_C2SEnum.C2S_ENTER, msg);  
    }
    /// <summary>
    /// Binds a passport to the current device account. The old name, password and user id are read
    /// from CClientConfig rather than passed in.
    /// </summary>
    public static bool SendBindPassport(string passport_name, string pwd, string mail)
    {
        C2SBindDevicePassport msg = new C2SBindDevicePassport();
        msg.old_name = Singleton<CClientConfig>.Instance.UserName;
        msg.old_pwd = Singleton<CClientConfig>.Instance.PassWord;
        msg.passport_name = passport_name;
        // The password is encrypted together with the lowercased passport name and a space. For
        // example, passport "Abc" with password "x" becomes Encrypt("abc x"). A null passport_name
        // throws here, before anything is sent.
        msg.pwd = HashSecurity.Encrypt(passport_name.ToLower() + " " + pwd);
        msg.user_id = Singleton<CClientConfig>.Instance.UserId;
        // user_type is always 1 for this request, whatever type the account was created with.
        msg.user_type = 1;
        msg.mail = mail;
        return Client.NetWork.SendNetMessage<C2SBindDevicePassport>(NetOpcodes_C2SEnum.C2S_BIND_DEVICE_PASSPORT, msg);
    }
    #endregion
    /// <summary>
    /// Sends the caller's time value to the server as a PBLong.
    /// </summary>
    public static bool SendGetServerTime(long time)
    {
        PBLong msg = new PBLong();
        msg.long_value = time;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_GET_SERVER_TIME, msg);
    }
    /// <summary>
    /// Sends the day number of the login award to claim, as a PBInt.
    /// </summary>
    public static bool SendAwardLoginGain(int dayNum)
    {
        PBInt msg = new PBInt();
        msg.int_value = dayNum;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_GAIN, msg);
    }

    #region ...item
    /// <summary>
    /// extraID is sent as target_id, the second id the server receives for the item use.
    /// </summary>
    public static bool SendUseItem(long itemID, long extraID)
    {
        C2SUseItem msg = new C2SUseItem();
        msg.item_id = itemID;
        msg.target_id = extraID;
        return Client.NetWork.SendNetMessage<C2SUseItem>(NetOpcodes_C2SEnum.C2S_USE_ITEM, msg);
    }

    /// <summary>
    /// Sends a bare opcode asking for the player's battle attributes.
    /// </summary>
    public static bool SendGetPlayerBattleAttr()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_PLAYER_BATTLE_ATTR);
    }
    /// <summary>
    /// Moves an equipped item off into targetSlot.
    /// </summary>
    public static bool SendEquipOffItem(long itemID, int targetSlot)
    {
        C2SItemMove msg = new C2SItemMove();
        msg.item_id = itemID;
        msg.target_slot = targetSlot;
        return Client.NetWork.SendNetMessage<C2SItemMove>(NetOpcodes_C2SEnum.C2S_EQUIP_OFF_ITEM, msg);
    }
    /// <summary>
    /// Sends the bag number to rearrange, as a PBInt.
    /// </summary>
    public static bool SendInventoryRearrange(int bag)
    {
        PBInt msg = new PBInt();
        msg.int_value = bag;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_INVENTORY_REARRANGE, msg);
    }
    /// <summary>
    /// Wraps the item id in a PBLong for the delete request.
    /// </summary>
    public static bool SendDeleteItem(long itemID)
    {
        PBLong msg = new PBLong();
        msg.long_value = itemID;
        return Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_DELETE_ITEM, msg);
    }
    /// <summary>
    /// Sends the item id with its slot number for selling.
    /// </summary>
    public static bool SendSoldItem(long itemID, int slot)
    {
        C2SItemSell msg = new C2SItemSell();
        msg.item_id = itemID;
        msg.slot = slot;
        return Client.NetWork.SendNetMessage<C2SItemSell>(NetOpcodes_C2SEnum.C2S_SOLD_ITEM, msg);
    }

    /// <summary>
    /// Bare opcode requesting the regular treasure market list.
    /// </summary>
    public static bool SendGetTreasureMarketList()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GET_TREASURE_MARKET_LIST);
    }


    /// <summary>
    /// Bare opcode requesting the VIP treasure market list, separate from the regular one.
    /// </summary>
    public static bool SendGetVipTreasureMarketList()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_VIP_GET_TREASURE_MARKET_LIST);
    }

    /// <summary>
    /// item_index selects an entry by its position in the market list.
    /// </summary>
    public static bool SendBuyTreasureMarketItem(int item_index)
    {
        PBInt msg = new PBInt();
        msg.int_value = item_index;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_BUY_TREASURE_MARKET, msg);
    }

    /// <summary>
    /// slot defaults to 0 when the caller gives only the type.
    /// </summary>
    public static bool SendUnfreezeSysCD(int type, int slot = 0)
    {
        C2SUnfreezeSysCD msg = new C2SUnfreezeSysCD();
        msg.type = type;
        msg.slot = slot;
        return Client.NetWork.SendNetMessage<C2SUnfreezeSysCD>(NetOpcodes_C2SEnum.C2S_UNFREEZE_SYSCD, msg);
    }

    /// <summary>
    /// Each of the four bag-increase methods sends a PBInt with int_value 1. They differ only in
    /// opcode: bag, gem bag, rune bag and stone bag.
    /// </summary>
    public static bool SendIncreaseBag()
    {
        PBInt msg = new PBInt();
        msg.int_value = 1;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_BAG, msg);
    }
    public static bool SendGemIncreaseBag()
    {
        PBInt msg = new PBInt();
        msg.int_value = 1;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_GEM_BAG, msg);
    }
    public static bool SendRuneIncreaseBag()
    {
        PBInt msg = new PBInt();
        msg.int_value = 1;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_RUNE_BAG, msg);
    }
    public static bool SendCrystalIncreaseBag()
    {
        PBInt msg = new PBInt();
        msg.int_value = 1;

        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_INCREASE_STONE_BAG, msg);
    }
    #endregion

    #region ...achievenemt
    /// <summary>
    /// Bare opcode requesting completed achievements.
    /// </summary>
    public static bool SendLoadAchi()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ACHI_GET_COMPLETE);
    }
    #endregion

    #region ...skill
    /// <summary>
    /// Bare opcode requesting the player's skill data.
    /// </summary>
    public static bool SendLoadSkillData()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SKILL_GET);
    }
    /// <summary>
    /// Sends the skill index to upgrade, as a PBInt.
    /// </summary>
    public static bool SendSkillUpdate(int skill_index)
    {
        PBInt msg = new PBInt();
        msg.int_value = skill_index;
        return Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_SKILL_UPDATE, msg);
    }

    //同步玩家状态到其他玩家
    public static bool SendWalk(long sessionId, Vector3 position, Vector3 direction, float xSpeed, float ySpeed, Vector3 stopPoint, int moveType, float selfHeight)
    {
        // Each Vector3 is copied field by field into a UsVector, because the broadcast struct
        // holds UsVector and not Unity's type. The same pattern repeats in the methods below.
        UsVector syncPos = new UsVector();
        syncPos.x = position.x;
        syncPos.y = position.y;
        syncPos.z = position.z;
        UsVector syncDir = new UsVector();
        syncDir.x = direction.x;
        syncDir.y = direction.y;
        syncDir.z = direction.z;

        UsVector syncStopPos = new UsVector();
        syncStopPos.x = stopPoint.x;
        syncStopPos.y = stopPoint.y;
        syncStopPos.z = stopPoint.z;

        UsWalkNotify msg = new UsWalkNotify();
        msg.session = sessionId;
        msg.position = syncPos;
        msg.direction = syncDir;
        msg.Xspeed = xSpeed;
        msg.Yspeed = ySpeed;
        msg.stop_point = syncStopPos;
        msg.moveType = moveType;
        msg.SelfHeight = selfHeight;

        // Packs the struct to bytes and broadcasts it under the S2C walk opcode, the opcode
        // receivers see, rather than a C2S request opcode.
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_WALK_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Unlike SendWalk, this path serializes a protocol notify and wraps it in a C2SBroadcast. The
    /// notify's position is taken from stopPoint.
    /// </summary>
    public static bool SendCityWalk(long sessionId, Vector3 position, Vector3 direction, float xSpeed, float ySpeed, Vector3 stopPoint)
    {
        PBVector3 syncStopPos = new PBVector3();
        syncStopPos.x = stopPoint.x;
        syncStopPos.y = stopPoint.y;
        syncStopPos.z = stopPoint.z;

        S2CCityMoveNotify notify = new S2CCityMoveNotify();
        notify.role_id = sessionId;
        notify.position = syncStopPos;


        C2SBroadcast msg = new C2SBroadcast();
        // broadcast_type is a fixed number per kind of broadcast: 5 here, 9 for gang battle moves
        // and 3 for city walk stops. message_id names the S2C notify that data holds.
        msg.broadcast_type = 5;
        msg.message_id = NetOpcodes_S2CEnum.S2C_CITY_MOVE_NOTIFY;
        msg.data = ToArray<S2CCityMoveNotify>(notify);

        // The generic type is inferred from msg, so this is the same SendNetMessage<C2SBroadcast>
        // call the other broadcast helpers make.
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_BROADCAST,msg);
    }

    /// <summary>
    /// Same wrapping as SendCityWalk, but it uses the gang battle move notify with broadcast_type
    /// 9. Only stopPoint reaches the notify.
    /// </summary>
    public static bool SendGangBattleCityWalk(long sessionId, Vector3 position, Vector3 direction, float xSpeed, float ySpeed, Vector3 stopPoint)
    {
        PBVector3 syncStopPos = new PBVector3();
        syncStopPos.x = stopPoint.x;
        syncStopPos.y = stopPoint.y;
        syncStopPos.z = stopPoint.z;

        S2CGangBattleMoveNotify notify = new S2CGangBattleMoveNotify();
        notify.role_id = sessionId;
        notify.position = syncStopPos;

        C2SBroadcast msg = new C2SBroadcast();
        msg.broadcast_type = 9;
        msg.message_id = NetOpcodes_S2CEnum.S2C_GANG_BATTLE_MOVE_NOTIFY;
        msg.data = ToArray(notify);

        return Client.NetWork.SendNetMessage<C2SBroadcast>(NetOpcodes_C2SEnum.C2S_BROADCAST, msg);
    }

    /// <summary>
    /// Broadcasts the position, direction, both speeds and height while a skill moves the
    /// character. It has no stop point or move type, unlike SendWalk.
    /// </summary>
    public static bool SendSkillWalk(long sessionId, Vector3 position, Vector3 direction, float xSpeed, float ySpeed, float selfHeight)
    {
        UsVector syncPos = new UsVector();
        syncPos.x = position.x;
        syncPos.y = position.y;
        syncPos.z = position.z;
        UsVector syncDir = new UsVector();
        syncDir.x = direction.x;
        syncDir.y = direction.y;
        syncDir.z = direction.z;   
        UsSkillWalkNotify msg = new UsSkillWalkNotify();
        msg.session = sessionId;
        msg.position = syncPos;
        msg.direction = syncDir;
        msg.xSpeed = xSpeed;
        msg.ySpeed = ySpeed;
        msg.SelfHeigh = selfHeight;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_SKILL_WALK_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Serializes a walk-stop notify with position and direction and wraps it in a C2SBroadcast
    /// with broadcast_type 3. The inner message_id is the same S2C_WALK_STOP_NOTIFY that
    /// SendWalkStop broadcasts as a struct.
    /// </summary>
    public static bool SendCityWalkStop(long sessionId, Vector3 position,Vector3 dir)
    {
        PBVector3 syncpos = new PBVector3();
        syncpos.x = position.x;
        syncpos.y = position.y;
        syncpos.z = position.z;

        S2CWalkStopNotify notify = new S2CWalkStopNotify();
        notify.session = sessionId;
        notify.position = syncpos;

        PBVector3 sycndir = new PBVector3();
        sycndir.x = dir.x;
        sycndir.y = dir.y;
        sycndir.z = dir.z;

        notify.direction = sycndir;
        C2SBroadcast msg = new C2SBroadcast();
        msg.broadcast_type = 3;
        msg.message_id = NetOpcodes_S2CEnum.S2C_WALK_STOP_NOTIFY;
        msg.data = ToArray(notify);

        return Client.NetWork.SendNetMessage<C2SBroadcast>(NetOpcodes_C2SEnum.C2S_BROADCAST, msg); 
    }

    /// <summary>
    /// Struct version of the walk stop, which also carries moveType and height and is sent through
    /// Client.BroadCastMessage.
    /// </summary>
    public static bool SendWalkStop(long sessionId, Vector3 position, Vector3 dir, int moveType, float selfHeight)
    {
        UsVector syncpos = new UsVector();
        syncpos.x = position.x;
        syncpos.y = position.y;
        syncpos.z = position.z;
        UsWalkStopNotify msg = new UsWalkStopNotify();
        msg.session = sessionId;
        msg.position = syncpos;
        UsVector syncdir = new UsVector();
        syncdir.x = dir.x;
        syncdir.y = dir.y;
        syncdir.z = dir.z;
        msg.direction = syncdir;
        msg.moveType = moveType;
        msg.SelfHeight = selfHeight;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_WALK_STOP_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Stop broadcast for skill-driven movement, with position, direction and height but no move
    /// type.
    /// </summary>
    public static bool SendSkillWalkStop(long sessionId, Vector3 position, Vector3 dir,float selfHeight)
    {
        UsVector syncpos = new UsVector();
        syncpos.x = position.x;
        syncpos.y = position.y;
        syncpos.z = position.z;
        UsSkillWalkStopNotify msg = new UsSkillWalkStopNotify();
        msg.session = sessionId;
        msg.position = syncpos;
        UsVector syncdir = new UsVector();
        syncdir.x = dir.x;
        syncdir.y = dir.y;
        syncdir.z = dir.z;
        msg.direction = syncdir;
        msg.SelfHeight = selfHeight;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_SKILL_WALK_STOP_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// dir is an int here, not a vector, and is sent unchanged as the attack's direction alongside
    /// the target position.
    /// </summary>
    public static bool SendAttackStart(long sessionId, int id, Vector3 postion, int dir,float selfHeight)
    {
        UsVector syncTargetPos = new UsVector();
        syncTargetPos.x = postion.x;
        syncTargetPos.y = postion.y;
        syncTargetPos.z = postion.z;
        UsAttackStartNotify msg = new UsAttackStartNotify();
        msg.session = sessionId;
        msg.id = id;
        msg.position = syncTargetPos;
        msg.direction = dir;
        msg.SelfHeight = selfHeight;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_ATTACK_START_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Same layout as SendAttackStart, with skillId in place of the attack id and its own S2C
    /// opcode.
    /// </summary>
    public static bool SendSkillStart(long sessionId, int skillId, Vector3 postion, int dir,float selfHeight)
    {
        UsVector syncTargetPos = new UsVector();
        syncTargetPos.x = postion.x;
        syncTargetPos.y = postion.y;
        syncTargetPos.z = postion.z;
        UsSkillStartNotify msg = new UsSkillStartNotify();
        msg.session = sessionId;
        msg.skillId = skillId;
        msg.position = syncTargetPos;
        msg.direction = dir;
        msg.SelfHeight = selfHeight;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_SKILL_START_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Broadcasts a state string with the current position and the stop point, both converted with
    /// object initializers.
    /// </summary>
    public static bool SendAttackStopPoint(long session, string state, Vector3 position, Vector3 stopPoint)
    {
        UsAttackStopPointNotify msg = new UsAttackStopPointNotify();
        msg.session = session;
        msg.state = state;
        msg.position = new UsVector { x = position.x, y = position.y, z = position.z };
        msg.stop_point = new UsVector { x = stopPoint.x, y = stopPoint.y, z = stopPoint.z };
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_ATTACK_STOP_POINT_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// The attackedSession argument goes into attack_session. Damage, direction, effect, bullet,
    /// both document ids, the current life and the skill level are copied unchanged.
    /// </summary>
    public static bool SendUnderAttack(long session, long attackedSession, int damage, int dir, int effectId, int bulletId, int attakerDocId, int underAttackerDocId, int currentLife, int skillLevel)
    {
        UsUnderAttackNotify msg = new UsUnderAttackNotify();
        msg.session = session;
        msg.attack_session = attackedSession;
        msg.damage = damage;
        msg.dir = dir;
        msg.effect_id = effectId;
        msg.attack_bullet_id = bulletId;
        msg.AttackerDocumentId = attakerDocId;
        msg.UnderAttackerDocumentId = underAttackerDocId;
        msg.CurrentLife = currentLife;
        msg.SkillLevel = skillLevel;

        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_UNDER_ATTACK_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Copies the per-element damage totals from the record into a PBDamageRecord. defend comes
    /// from the enemyDefend argument, not the record. It goes to the server as a C2S request, not
    /// as a broadcast to peers.
    /// </summary>
    public static bool SendBattleRecord(long session, DamageRecord record,int enemyDefend)
    {
        PBDamageRecord msg = new PBDamageRecord();
        msg.role_id = session;
        msg.base_damage = record.BaseDamage;
        msg.fire = record.FireDamage;
        msg.ice = record.IceDamage;
        msg.pojia = record.PoFangDamgage;//总穿刺
        msg.baoji = record.BaoJiDamage;
        msg.defend = enemyDefend;
        msg.light = record.LightDamage;
        msg.dark = record.DarkDamage;
        return Client.NetWork.SendNetMessage<PBDamageRecord>(NetOpcodes_C2SEnum.C2S_DAMAGE_RECORD,msg);
    }

    /// <summary>
    /// Broadcasts an effect type at a 2D point given as x and y.
    /// </summary>
    public static bool SendPlayEffect(int type, float x, float y)
    {
        UsPlayEffectNotify msg = new UsPlayEffectNotify();
        msg.type = type;
        msg.x = x;
        msg.y = y;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PLAY_EFFECT, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Broadcasts the knockback movement of a hit character: speeds, distance, the bullet that hit
    /// and its height, the position, and the attacker's session.
    /// </summary>
    public static bool SendUnderAttackMove(long session, int dir, float xSpeed, float dis, float ySpeedWhenFly,Vector3 position,int attackBulletId,float attackBulletHeight,float selfHeight,long attackerSessionId)
    {
        UsUnderAttackMoveNotify msg = new UsUnderAttackMoveNotify();
        msg.session = session;
        msg.dir = dir;
        msg.bullet_id = attackBulletId;
        msg.AttackBulletHeight = attackBulletHeight;
        msg.xSpeed = xSpeed;
        msg.dis = dis;
        msg.ySpeedWhenFly = ySpeedWhenFly;
        msg.position = new UsVector { x = position.x, y = position.y, z = position.z };
        msg.SelfHeight = selfHeight;
        msg.attackerSessionId = attackerSessionId;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_UNDER_ATTACK_MOVE_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Like SendUnderAttackMove but for being knocked into the air. It carries separate x and y fly
    /// speeds and no distance or attacker session.
    /// </summary>
    public static bool SendUnderAttackFly(long session, int dir, float flyXspeed, float flyYSpeed, Vector3 position, int attackBulletId, float attackBulletHeight, float selfHeight)
    {
        UsUnderAttackFlyNotify msg = new UsUnderAttackFlyNotify();
        msg.session = session;
        msg.dir = dir;
        msg.bullet_id = attackBulletId;
        msg.xSpeed = flyXspeed;
        msg.ySpeed = flyYSpeed;
        msg.AttackBulletHeight = attackBulletHeight;
        msg.position = new UsVector { x = position.x, y = position.y, z = position.z };
        msg.SelfHeight = selfHeight;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_UNDER_ATTACK_FLY_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Packs up to the first three non-null buffers into the fixed slots buffer0, buffer1 and
    /// buffer2, and counts them in number. It stops at the first lookup that finds none and sends
    /// what it has packed as a room broadcast. It returns false without sending when buffers is
    /// null or targetSession is 0 or less.
    /// </summary>
    public static bool SendBuffers(long targetSession,ModelBuffer[] buffers)
    {
        if (buffers != null && targetSession>0)
        {
            NewUsBuffers ub = new NewUsBuffers();

            ub.session_id = targetSession;
            int start = 0;
            // Each slot is filled from the next non-null entry after the one used before. For
            // example, [null, A, null, B, C] finds index 1 (A), then 3 (B), then 4 (C), giving
            // number 3. Any non-null entries after the third are not sent.
            start = GetUnNullBuffer(buffers, start);
            if (start != -1)
            {
                ub.buffer0.BufferId = buffers[start].Id;
                ub.buffer0.Param1 = buffers[start].Param_1;
                ub.buffer0.Param2 = buffers[start].Param_2;
                ub.buffer0.Param3 = buffers[start].Param_3;
                ub.buffer0.Param4 = buffers[start].Param_4;
                ub.buffer0.Param5 = buffers[start].Param_5;

                ub.buffer0.Level = buffers[start].Level;
                ub.number++;
            }
            else
            {
                // No non-null entry at all, including an empty array, still sends the struct with
                // only session_id set and number 0.
                return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_BUFFERS, UsStructTo.StructToBytes(ub));
            }

            // Step past the entry just used so the next search cannot return it again.
            start++;
            start = GetUnNullBuffer(buffers, start);
            if (start != -1)
            {
                ub.buffer1.BufferId = buffers[start].Id;
                ub.buffer1.Param1 = buffers[start].Param_1;
                ub.buffer1.Param2 = buffers[start].Param_2;
                ub.buffer1.Param3 = buffers[start].Param_3;
                ub.buffer1.Param4 = buffers[start].Param_4;
                ub.buffer1.Param5 = buffers[start].Param_5;

                ub.buffer1.Level = buffers[start].Level;
                ub.number++;
            }
            else
            {
                return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_BUFFERS, UsStructTo.StructToBytes(ub));
 
            }

            start++;
            start = GetUnNullBuffer(buffers, start);
            if (start != -1)
            {
                ub.buffer2.BufferId = buffers[start].Id;
                ub.buffer2.Param1 = buffers[start].Param_1;
                ub.buffer2.Param2 = buffers[start].Param_2;
                ub.buffer2.Param3 = buffers[start].Param_3;
                ub.buffer2.Param4 = buffers[start].Param_4;
                ub.buffer2.Param5 = buffers[start].Param_5;

                ub.buffer2.Level = buffers[start].Level;
                ub.number++;
            }
            else
            {
                return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_BUFFERS, UsStructTo.StructToBytes(ub));

            }

            // All three slots are filled, so the message is sent here.
            return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_BUFFERS, UsStructTo.StructToBytes(ub));

        }
        return false;
    }

    /// <summary>
    /// Returns the index of the first non-null entry at or after start, or -1 when start is past
    /// the end or no such entry exists. For example, [A, null, B] with start 1 returns 2.
    /// </summary>
    static int GetUnNullBuffer(ModelBuffer[] buffers, int start)
    {
        if (start >= buffers.Length)
        {
            return -1;
        }

        for (int i = start; i < buffers.Length; i ++)
        {
            if (buffers[i] != null)
            {
                return i;
            }
        }
        return -1;
    }
 

    /// <summary>
    /// A null stopPoint leaves stop_point at its default. Otherwise only x and y are copied and z
    /// keeps its default value.
    /// </summary>
    public static bool SendInterim(long session,int dir,float xSpeed,float ySpeed,Point stopPoint)
    {
        UsCInterimNotify msg = new UsCInterimNotify();
        msg.session = session;
        msg.dir = dir;
        msg.xSpeed = xSpeed;
        msg.ySpeed = ySpeed;
        if (stopPoint != null)
        {
            msg.stop_point = new UsVector { x = stopPoint.x, y = stopPoint.y };
        }
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_INTERIM_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// role_session always comes from Client.ClientRole rather than from an argument.
    /// </summary>
    public static bool SendBulletClear(long bulletId,long startBulletSessionID,int iNext)
    {
        UsBulletClearNotify msg = new UsBulletClearNotify();
        msg.role_session = Client.ClientRole.role_id;
        msg.bullet_id = bulletId;                    // 空则为清空所有
        msg.start_session_id = startBulletSessionID;                 // 空则清空bullet_id为bullet的所有
        msg.iNext = iNext;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_BULLET_CLEAR_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Redirects a bullet to a new target and broadcasts its movement speed as a vector.
    /// </summary>
    public static bool SendBulletChangeTarget(long bulletSessionId, long targetSessionId,Vector3 moveSpeed)
    {
        UsBulletChangeTarget msg = new UsBulletChangeTarget();
        msg.BulletSessionId = bulletSessionId;
        msg.TargetSessionId = targetSessionId;
        msg.MoveSpeed = new UsVector { x = moveSpeed.x, y = moveSpeed.y, z = moveSpeed.z };
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_BULLET_CHANGE_TARGET, UsStructTo.StructToBytes(msg));
    }
    /// <summary>
    /// Broadcasts the death of a session together with the direction of the killing attack.
    /// </summary>
    public static bool SendDeath(long session,int attackDir)
    {
        UsDeathNotify msg = new UsDeathNotify();
        msg.session = session;
        msg.attack_dir = attackDir;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_DEATH_NOTIFY, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Broadcasts a revive at the given position and facing, and logs the broadcast first.
    /// </summary>
    public static bool SendRelive(long session,int dir,Vector3 position)
    {
        Debug.Log("brodeCast relive ");
        UsPvePlayerReliveNotify msg = new UsPvePlayerReliveNotify();
        msg.session = session;
        msg.dir = dir;
        msg.position = new UsVector { x = position.x, y = position.y, z = position.z };
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PLAYER_RELIVE, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Broadcasts a heal: the amount added, the effect, whether the number is shown, a type and the
    /// resulting current life.
    /// </summary>
    public static bool SendAddLife(long sessionId,int addedLife,int effectId,bool needShowNum,int type,int currentLife)
    {
        UsAddLife msg = new UsAddLife();
        msg.session = sessionId;
        msg.addedLife = addedLife;
        msg.needShowNum = needShowNum;
        msg.effectId = effectId;
        msg.Type = type;
        msg.CurrentLife = currentLife;

        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_ADD_LIFE, UsStructTo.StructToBytes(msg));
    }

    /// <summary>
    /// Broadcasts a position the character is pulled to, along with its height.
    /// </summary>
    public static bool SendSyncAdsorbPosition(long sessionId,Vector3 pos,float selfHeight)
    {
        UsSyncAdsorbPosition msg = new UsSyncAdsorbPosition();
        msg.SessionId = sessionId;
        msg.Position = new UsVector { x = pos.x, y = pos.y, z = pos.z };
        msg.SelfHeight = selfHeight;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_SYNC_ADSORB_POS,UsStructTo.StructToBytes(msg));
    }

    #endregion
}

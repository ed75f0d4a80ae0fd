/*
 * Builds and sends the outgoing messages for scene entry and exit, quests, daily tasks, shop
 * purchases, PvP rooms and matchmaking, arena, god-power items and multi-player PvE rooms. Most
 * methods either fill a net_protocol message or send an opcode alone through Client.NetWork under
 * a C2S opcode, and return whatever that send returns. A second group packs a Us* struct into
 * bytes with UsStructTo.StructToBytes and passes it to Client.BroadCastMessage under an S2C
 * opcode. These methods copy each Unity Vector3 into a UsVector field by field. A few methods do
 * more than copy fields: the scene-entry overloads check stamina first and may open the stamina
 * purchase instead of sending. The arena-related ones read a randomly chosen file from
 * ArenaInfoList to send its size or hash.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CClientSendMessage
{
    /// <summary>
    /// Unlike the server requests further down, this packs a UsAddCloneMan struct and hands its
    /// bytes to BroadCastMessage under S2C_ADD_CLONE_MAN. The caller's session, the clone's session
    /// and the PropertiesTimes value travel with the position.
    /// </summary>
    public static bool SendAddCloneMan(long callerSessionId, Vector3 pos, float propertiesTimes, long cloneManSessionId)
    {
        UsAddCloneMan data = new UsAddCloneMan();
        data.CallerSessionId = callerSessionId;
        data.PropertiesTimes = propertiesTimes;
        data.CloneManSessionId = cloneManSessionId;
        // Vector3 is not stored in the struct directly; its x, y and z are copied one by one into
        // a UsVector, the same conversion every position-carrying broadcast in this class uses.
        data.Position = new UsVector() { x = pos.x, y = pos.y, z = pos.z };
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_ADD_CLONE_MAN, UsStructTo.StructToBytes(data));
    }

    /// <summary>
    /// The session id is wrapped in the generic PBLong message, so the opcode alone tells the
    /// server this is a room death report.
    /// </summary>
    public static bool SendPvpDeath(long session)
    {
        net_protocol.PBLong data = new net_protocol.PBLong();
        data.long_value = session;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_DEAD, data);
    }

    /// <summary>
    /// Stamina gate: the cost is read from the CostTili column of the GameScene table for
    /// Client.CurrentScene.ID. If ClientRole.stamina is below it, the stamina purchase flow is
    /// opened and false is returned without sending. Example: stamina 4 with cost 6 sends nothing,
    /// while stamina 6 with cost 6 passes, because the check is a strict less-than.
    /// </summary>
    public static bool SendEnterScene(int sceneId)
    {
        int cost = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.CostTili);
        if (Client.ClientRole.stamina < cost)
        {
            ClientOperator.BuyStamina(true, false);//体力不足
            return false;
        }
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = sceneId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_SCENE_ENTER_SCENE, data);

    }
    /// <summary>
    /// Same gate as the other overload, but the cost comes from the caller in tili instead of a
    /// table lookup.
    /// </summary>
    public static bool SendEnterScene(int sceneId,int tili)
    {
        if (Client.ClientRole.stamina < tili)
        {
            ClientOperator.BuyStamina(true, false);//体力不足
            return false;
        }
        // Random.Range with int bounds excludes the upper bound, so with Count 3 the index is 0, 1
        // or 2. ArenaInfoList must not be empty, or index 0 is out of range.
        string fileName = Singleton<Client>.Instance.ArenaInfoList[UnityEngine.Random.Range(0, Singleton<Client>.Instance.ArenaInfoList.Count)];
        // FileInfo.Length throws FileNotFoundException when the path does not exist, so every
        // entry in the list must name an existing file.
        System.IO.FileInfo info = new System.IO.FileInfo(fileName);
        // The file's byte length, as a decimal string, is sent as an arena-info message of type 1
        // before the enter request. Its send result is discarded, so only the scene-entry send
        // decides the return value.
        SendArenaInfo(1, info.Length.ToString(), fileName);
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = sceneId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_SCENE_ENTER_SCENE, data);

    }
    /// <summary>
    /// Reports the outcome of leaving a scene. The arguments are copied unchanged, and time goes
    /// into user_time and otherMoney into money.
    /// </summary>
    public static bool SendScenePassed(int sceneId, int type, int is_pass, int time, int comboLevel, int star, List<net_protocol.PBMonsterCount> monster,int otherMoney,int bossId)
    {
        net_protocol.C2SOutScene data = new net_protocol.C2SOutScene();
        data.scene_id = sceneId;
        data.type = type;
        data.is_pass = is_pass;
        data.user_time = time;
        data.combo_level = comboLevel;
        data.star = star;
        data.money = otherMoney;
        data.boss_id = bossId;
        // A null monster list is accepted and simply leaves data.monsters empty; otherwise each
        // entry is appended in order.
        if (monster != null)
        {
            foreach (var item in monster)
            {
                data.monsters.Add(item);
            }
        }
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_SCENE_OUT_SCENE, data);
    }

    /// <summary>
    /// The master's total and used time plus role id go out as a UsGroupGameFightTime struct
    /// through BroadCastMessage under S2C_END_TIME_CLIENT.
    /// </summary>
    public static bool SendGroupGameFightTimePassed(float masterTotalTime,float masterTime,long masterRoleId)
    {
        UsGroupGameFightTime data = new UsGroupGameFightTime();
        data.totalTime = masterTotalTime;
        data.useTime = masterTime;
        data.roleId = masterRoleId;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_END_TIME_CLIENT, UsStructTo.StructToBytes(data));
    }
    /// <summary>
    /// Fills exactly the same C2SOutScene fields as SendScenePassed and differs only in the opcode,
    /// C2S_CONSTELLATION_PASSED. A change to the field mapping in one should be checked against the
    /// other.
    /// </summary>
    public static bool SendConstellationPassed(int sceneId, int type, int is_pass, int time, int comboLevel, int star, List<net_protocol.PBMonsterCount> monster, int otherMoney, int bossId)
    {
        net_protocol.C2SOutScene data = new net_protocol.C2SOutScene();
        data.scene_id = sceneId;
        data.type = type;
        data.is_pass = is_pass;
        data.user_time = time;
        data.combo_level = comboLevel;
        data.star = star;
        data.money = otherMoney;
        data.boss_id = bossId;
        if (monster != null)
        {
            foreach (var item in monster)
            {
                data.monsters.Add(item);
            }
        }
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_CONSTELLATION_PASSED, data);
    }

    public static bool SendRequestQuestData()
    {
        // Parameterless requests like this go out through SendNetEmptyMessage, which carries only
        // the opcode and no body.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_QUEST_DATA);
    }

    public static bool SendRequestQuestList()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_QUEST_LIST);
    }

    public static bool SendAcceptQuest(int questId)
    {
        // Accept, complete, abandon and level-update requests all wrap the quest id in a PBInt;
        // only the opcode distinguishes the action.
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = questId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_QUEST_TAKE_QUEST, data);
    }

    public static bool SendFinishQuest(int questId)
    {
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = questId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_QUEST_COMPLETE_QUEST, data);
    }

    public static bool SendDailyQuestAbandon(int questId)
    {
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = questId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_QUEST_ABANDON, data);
    }

    public static bool SendDailyQuestUpdateLv(int questId)
    {
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = questId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_QUEST_UPDATE_LEVEL, data);
    }

    public static bool SendDailyQuestFinished(int questId, int rateIndex = 1)
    {
        // rateIndex is written to buy_id and is 1 when the caller omits it.
        net_protocol.C2SDailyQuest data = new net_protocol.C2SDailyQuest();
        data.quest_id = questId;
        data.buy_id = rateIndex;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_QUEST_FINISH_DAILY_QUEST, data);
    }

    public static bool SendDailyQuestDiamondFinished(int questId, int rateIndex = 1)
    {
        // Same C2SDailyQuest payload as SendDailyQuestFinished, sent under the _DIRECT opcode
        // instead.
        net_protocol.C2SDailyQuest data = new net_protocol.C2SDailyQuest();
        data.quest_id = questId;
        data.buy_id = rateIndex;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_QUEST_FINISH_DAILY_QUEST_DIRECT, data);
    }

    public static bool SendAcceptedDailyQuest(int questId)
    {
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = questId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_QUEST_TAKE_DAILY_QUEST, data);
    }

    public static bool SendGetDailyQuest()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_QUEST_DAILY_QUEST);
    }

    //每日任务
    public static bool SendEverydayQuest()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_DAILY_TASK_INFO);
    }

    //每日任务领取奖励
    public static bool SendEverydayAward(long activityID, int taskID, int xmlValue)
    {
        // The three arguments are copied unchanged into C2SDailyTaskAward; activityID is the only
        // 64-bit field.
        net_protocol.C2SDailyTaskAward data = new net_protocol.C2SDailyTaskAward();
        data.activity_id = activityID;
        data.task_id = taskID;
        data.xml_value = xmlValue;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_DAILY_TASK_AWARD, data);
    }

    public static bool SendAccumulativePay()
    {
         return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ACTIVITY_TOTAL_CHARGE_INFO);
    }

    //发给服务器，与Npc对话的信息
    public static bool SendQuestNpcDialog(int npdId, int dialogId)
    {
        // The npdId parameter fills npc_id; both ids are passed through without checks.
        net_protocol.C2SNpcDialogMessage data = new net_protocol.C2SNpcDialogMessage();
        data.npc_id = npdId;
        data.dialog_id = dialogId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_QUEST_NPC_DIALOG, data);
    }

    public static bool SendShopBuyItem(int itemId, int count)
    {
        // Item id and count are sent as given; no local check is made on count or on the player's
        // currency.
        net_protocol.C2SShopBuyItem data = new net_protocol.C2SShopBuyItem();
        data.item_id = itemId;
        data.count = count;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_SHOP_BUY_ITEM, data);
    }

    public static bool SendPvpEnterRoom(int roomId, PVP_RoomType roomType)
    {
        // The room key is always sent as an empty string, and the PVP_RoomType enum is cast to its
        // int value for room_type.
        net_protocol.C2SEnterRoom data = new net_protocol.C2SEnterRoom();
        data.room_id = roomId;
        data.key = string.Empty;
        data.room_type = (int)roomType;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_ENTER_ROOM, data);
    }

    public static bool SendPvpFastEnterRoom(PVP_RoomType roomType)
    {
        net_protocol.C2SRoomFastEnter data = new net_protocol.C2SRoomFastEnter();
        data.room_type = (int)roomType;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_FAST_ENTER_ROOM, data);
    }

    public static bool SendPvpOpenRoom(string name, int sceneId, int type, int level, int mode, PVP_RoomType roomType)
    {
        // password is always empty here; the room name, scene, pvp type, level and room type come
        // from the arguments.
        net_protocol.C2SPvpOpenRoom data = new net_protocol.C2SPvpOpenRoom();
        data.room_name = name;
        data.password = string.Empty;
        data.room_scene = sceneId;
        data.pvp_type = type;
        data.level = level;
        data.room_type = (int)roomType;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_PVP_OPEN_ROOM, data);
    }

    public static bool SendPvpOutRoom()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_OUT_ROOM);
    }

    public static bool SendPvpKickRole(long roleId)
    {
        // The role to remove from the room is identified by a 64-bit id in a PBLong.
        net_protocol.PBLong data = new net_protocol.PBLong();
        data.long_value = roleId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_KICK_ROLE, data);
    }
    /// <summary>
    /// 房间全部准备才能开始游戏
    /// </summary>
    public static bool SendPvpPlayerReady()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_READY);
    }

    public static bool SendPvpPlayerUnready()
    {

        // Counterpart of SendPvpPlayerReady, using the separate C2S_ROOM_PLAYER_UNREADY opcode.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_PLAYER_UNREADY);
    }
    /// <summary>
    /// 练习房开始游戏
    /// </summary>
    public static bool SendPvpPracticeStartGame()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_START_GAME);
    }

    public static bool SendZSZZEnterMatch()
    {
        // The enter and quit pairs for the ZSZZ and ladder queues are empty messages; each queue
        // has its own pair of opcodes.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_PVP_ENTER_MATCH);
    }

    public static bool SendZSZZQuitMatch()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_PVP_QUIT_MATCH);
    }

    public static bool SendLadderEnterMatch()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_LADDER_ENTER_MATCH);
    }

    public static bool SendLadderQuitMatch()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_LADDER_QUIT_MATCH);
    }

    public static bool SendPvpMoveSeat(int seat)
    {
        // The target seat index is sent as a plain PBInt.
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = seat;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_MOVE_SEAT, data);
    }

    public static bool SendPvpRoomList(int page, PVP_RoomType roomType)
    {
        net_protocol.C2SRoomList data = new net_protocol.C2SRoomList();
        // The page number goes into the index field of C2SRoomList, alongside the room type as an
        // int.
        data.index = page;
        data.room_type = (int)roomType;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_LIST, data);
    }

    public static bool SendPvpSceneLoad()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_GAME_LOAD);
    }

    public static bool SendPvpBattleInfoList()
    {
        // Returns false without sending when SceneControl.mSelf is null, so callers must not treat
        // false as a network failure only.
        if (SceneControl.mSelf == null)
        {
            return false;
        }

        net_protocol.C2SBattleInfo msg = new net_protocol.C2SBattleInfo();
        // Walks the scene's model dictionary through its enumerator. The dictionary must not
        // change while this loop runs, or MoveNext throws InvalidOperationException.
        Dictionary<long, ModelGameObject>.Enumerator iter = SceneControl.mSelf.ModelGoDicEnumerator;
        while (iter.MoveNext())
        {
            ModelGameObject mgo = iter.Current.Value;
            // Only player actors are reported: the group must be owner or foreign player and the
            // actor type E_Player, so monsters and other objects in the same dictionary are
            // skipped.
            if (mgo.GroupType == SceneObjGroup.E_SceneObjGroup_OwnerPlayer || mgo.GroupType == SceneObjGroup.E_SceneObjGroup_ForeignPlayer)
            {
                if (mgo.ActorType == (int)EActorType.E_Player)
                {
                    net_protocol.PBBattleInfo battleInfo = new net_protocol.PBBattleInfo();
                    battleInfo.role_id = mgo.SessionId;
                    // The damage field is filled with GetRemainLife() from the actor's
                    // CUnderAttack, giving one entry per qualifying player. If no players qualify,
                    // an empty battleInfo list is still sent.
                    battleInfo.damage = mgo.CUnderAttack.GetRemainLife();
                    msg.battleInfo.Add(battleInfo);
                }
            }
        }
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_PVP_TIMEUP_SUMMARY, msg);
    }

    public static bool SendPvpRoomQuit()
    {
        // SendPvpRoomQuit and SendPvpQuit send the identical empty C2S_ROOM_QUIT message.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_QUIT);
    }

    public static bool SendPvpQuit()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOM_QUIT);
    }

    public static bool SendPvpAddCount()
    {
        // The PvP, hero, balance-hero, ladder and arena daily-count requests are all empty
        // messages that differ only in opcode.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_PVP_ADD_DAYCOUNT);
    }
    /// </竞技场操作 请求资源上传，开启请求成功后上传>
    /// <param name="type">Type.</param>
    /// <param name="info">资源特性(关卡数值和文件信息 以逗号分隔).</param>
    public static bool SendArenaInfo(int type, string info, string name)
    {
        // The three arguments are logged and then copied straight into C2SArenaInfo. The same
        // message type and opcode are used by SendBodyInfo and SendEnterScene(int, int).
        Debug.Log("type = " + type + "info = " + info + "name= " + name);
        net_protocol.C2SArenaInfo data = new net_protocol.C2SArenaInfo();
        data.type = type;
        data.value = info;
        data.name = name;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ARENA_INFO, data);
    }
    /// </竞技场操作 奖励/上传信息/请求>
    /// <returns><c>true</c>, if start arena was opened, <c>false</c> otherwise.</returns>
    public static bool SendArenaOpen()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ARENA_OPEN);
    }
    /// </竞技场操作 排行榜>
    /// <returns>所有限制等级及一下角色的排行榜信息.</returns>
    public static bool SendArenaRecord()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ARENA_RECORD);
    }
    /// </竞技场操作 开始请求对手，<param name="roleId">等于0时请求，否则时复仇</param>
    /// <returns><c>true</c>, if start arena was sent, <c>false</c> otherwise.</returns>
    /// <param name="roleId">Role identifier.</param>
    public static bool SendArenaStart(long roleId)
    {
        net_protocol.PBLong data = new net_protocol.PBLong();
        data.long_value = roleId;
        // roleId is sent unchanged in a PBLong; the zero versus nonzero rule in the comment above
        // is applied by the receiver, not here.
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ARENA_START, data);
    }
    /// </竞技场战斗结束发送战斗结果>
    /// <returns><c>true</c>, if result pass, <c>false</c> otherwise.</returns>
    /// <param name="result">0 失败 1 胜利.</param>
    public static bool SendArenaEnd(int result)
    {
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = result;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ARENA_END, data);
    }

    public static bool SendPushAddCount()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_HERO_ADD_DAYCOUNT);
    }

    public static bool SendBalancePushAddCount()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_HERO_BALANCE_ADD_DAYCOUNT);
    }

    public static bool SendPVPLadderAddCount()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_LADDER_ADD_DAYCOUNT);
    }

    public static bool SendArenaAddCount()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ARENA_ADD_DAYCOUNT);
    }




    /// </竞技场操作 请求奖励>
    /// <returns><c>true</c>, if arena awards was sent, <c>false</c> otherwise.</returns>
    public static bool SendArenaRankAwards()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ARENA_RANK_AWARDS);
    }
    /// <summary>
    /// Fills name and value only for the filename and hash types. For any other type the message
    /// goes out with only type set.
    /// </summary>
    public static bool SendBodyInfo(int type)
    {
        net_protocol.C2SArenaInfo msg = new net_protocol.C2SArenaInfo();
        msg.type = type;

        if (type == (int)EArenaInfoType.EU_ARENA_INFO_FILENAME)
        {
            // Uses the same random pick as SendEnterScene(int, int), with the same non-empty list
            // requirement. Here value is the chosen file's length as a string.
            msg.name = Singleton<Client>.Instance.ArenaInfoList[UnityEngine.Random.Range(0, Singleton<Client>.Instance.ArenaInfoList.Count)];
            System.IO.FileInfo info = new System.IO.FileInfo(msg.name);
            msg.value = info.Length.ToString();
        }
        else if (type == (int)EArenaInfoType.EU_ARENA_INFO_HASH)
        {
            msg.name = Singleton<Client>.Instance.ArenaInfoList[UnityEngine.Random.Range(0, Singleton<Client>.Instance.ArenaInfoList.Count)];
            // ReadAllBytes loads the whole chosen file into memory before hashing and throws if it
            // is missing. The hash string from HashSecurity becomes value and is also logged.
            byte[] buffer = System.IO.File.ReadAllBytes(msg.name);
            msg.value = HashSecurity.GetHashString(buffer);
            Debug.Log("SendBodyInfo msg.value =  " + msg.value);
        }
        // Every branch, including the fall-through for other types, ends in the same
        // C2S_ARENA_INFO send.
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ARENA_INFO, msg);
    }

    public static bool SendRequestPowerCreate(int npcid)
    {
        // The NPC id is wrapped in a PBInt under C2S_POWER_GENERATE.
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = npcid;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_POWER_GENERATE, data);
    }

    public static bool SendRequestEnableNpc()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_POWER_ENABLE_NPC);
    }

    public static bool SendRequestPowerSell(int id)
    {
        // Sell and collect take an item id, while the bag sale below takes a bag slot; all three
        // use a PBInt.
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = id;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_POWER_SELL, data);
    }
    public static bool SendRequestPowerCollect(int id)
    {
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = id;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_POWER_COLLECT, data);
    }
    public static bool SendRequestGeneratePatch()
    {
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_POWER_GENERATE_BATCH);
    }
    public static bool SendRequestPowerSellInBag(int slot)
    {
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = slot;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_POWER_SELL_IN_BAG, data);
    }
    public static bool SendRequestPowerEquip(int grp, int slot)
    {
        // Equip sends a group and a slot, while offload below sends a group and a pos field in its
        // own message type.
        net_protocol.C2SGodPowerEquip data = new net_protocol.C2SGodPowerEquip();
        data.group = grp;
        data.slot = slot;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_POWER_EQUIP, data);
    }

    public static bool SendRequestOffLoad(int grp, int pos)
    {
        net_protocol.C2SGodPowerOffload data = new net_protocol.C2SGodPowerOffload();
        data.group = grp;
        data.pos = pos;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_POWER_OFFLOAD, data);
    }
    public static bool SendRequestLock(int slot)
    {
        // Lock and unlock both send only the slot index and differ only in opcode.
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = slot;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_POWER_LOCK, data);
    }
    public static bool SendRequestUnLock(int slot)
    {
        net_protocol.PBInt data = new net_protocol.PBInt();
        data.int_value = slot;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_POWER_UNLOCK, data);
    }
    public static bool SendRequestPowerMove(int ifrom, int ito, int src_id, int dest_id,int grp)
    {
        // Move and merge carry the same five values (from, to, src_id, dest_id, group) but in
        // different message types, PBGodPowerMove and C2SMerge.
        net_protocol.PBGodPowerMove data = new net_protocol.PBGodPowerMove();
        data.from = ifrom;
        data.to = ito;
        data.src_id = src_id;
        data.dest_id = dest_id;
        data.group = grp;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_POWER_MOVE, data);
    }

    public static bool SendRequestPowerMerge(int ifrom, int ito, int src_id, int dest_id, int grp)
    {
        net_protocol.C2SMerge data = new net_protocol.C2SMerge();
        data.from = ifrom;
        data.to = ito;
        data.src_id = src_id;
        data.dest_id = dest_id;
        data.group = grp;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_POWER_MERGE, data);
    }

    public static bool SendPveGetRoomList(int id)
    {
        // The id argument is the only field of C2SPveRoomList.
        net_protocol.C2SPveRoomList data = new net_protocol.C2SPveRoomList();
        data.id = id;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PVE_GET_ROOM_LIST, data);
    }
    public static bool SendPveMoreCreateRoom(int sceneId)
    {
        // A new room is created from a scene id alone; no room id is chosen on the client.
        net_protocol.C2SPveCreateRoom data = new net_protocol.C2SPveCreateRoom();
        data.scene_id = sceneId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PVE_CREATE_ROOM, data);
    }
    public static bool SendPveMoreEnterRoom(int roomId)
    {
        // Before entering, the result of CClientHandleMessage.GetResInfo() is sent as an
        // arena-info message. Its send result is ignored, so the method returns only the
        // enter-room result.
        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ARENA_INFO, CClientHandleMessage.GetResInfo());
        net_protocol.C2SPveEnterRoom data = new net_protocol.C2SPveEnterRoom();
        data.room_id = roomId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PVE_ENTER_ROOM, data);
    }
    public static bool SendPveLeaveRoom(int roomId)
    {
        // Leaving names the room explicitly; the room id is not taken from client state.
        net_protocol.C2SPveLeaveRoom data = new net_protocol.C2SPveLeaveRoom();
        data.room_id = roomId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PVE_LEAVE_ROOM, data);
    }
    public static bool SendPveOperateRoomSeat(int roomId, int seatRoom, int state)
    {
        // The seatRoom argument fills seat_id, and state is passed through unchanged.
        net_protocol.C2SPveOperateRoomSeat data = new net_protocol.C2SPveOperateRoomSeat();
        data.room_id = roomId;
        data.seat_id = seatRoom;
        data.state = state;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PVE_OPERATE_ROOM_SEAT, data);
    }
    public static bool SendPveMoreRoomStart(int roomId)
    {
        // The start request carries only the room id.
        net_protocol.C2SPveRoomStart data = new net_protocol.C2SPveRoomStart();
        data.room_id = roomId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PVE_ROOM_START, data);
    }

    public static bool SendPveGameSceneLoaded(int roomId)
    {
        net_protocol.C2SPveGameSceneLoaded data = new net_protocol.C2SPveGameSceneLoaded();
        data.room_id = roomId;
        // The check uses ||, so Client.CurrentScene.PveMoreType is read only when the client state
        // is not E_CS_Tower. In the tower case an empty C2S_ROOOM_SCENE_LOADED goes out, and the
        // room id set above is not sent.
        if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Tower || Client.CurrentScene.PveMoreType == (int)EPveType.EPT_Tower)//抢夺女王碎片
        {
            return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROOOM_SCENE_LOADED);
        }
        else
        {
            // In every other case the room id travels in C2SPveGameSceneLoaded under the PVE
            // opcode.
            return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PVE_GAME_SCENE_LOADED, data);
        }
    }
    //换关或换图or进入新场景加载场景图和id
    public static bool SendPveLoadSceneConfig(string sceneName)
    {
        UsPveLoadSceneConfig usPve = new UsPveLoadSceneConfig();
        // The scene name is the struct's only field; it is serialized with StructToBytes and
        // broadcast under S2C_PVE_LOAD_SCENE_CONFIG.
        usPve.scene_name = sceneName;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PVE_LOAD_SCENE_CONFIG, UsStructTo.StructToBytes(usPve));
    }

    //进场动作
    public static bool SendPveGameInitScene(int orderId)
    {
        UsPveGameInitScene usPve = new UsPveGameInitScene();
        // Only the order id is carried; the broadcast is tagged S2C_PVE_GAME_INIT_SCENE.
        usPve.order_id = orderId;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PVE_GAME_INIT_SCENE, UsStructTo.StructToBytes(usPve));
    }
    //废弃
    public static bool SendPveBeforeInit(int type, int id, long session, int orderId, Vector3 position, int outType, int dir, float zoom, int nextScene)
    {
        UsPveBeforeInit pbi = new UsPveBeforeInit();
        pbi.type = type;
        pbi.id = id;
        pbi.session = session;
        pbi.order_id = orderId;
        pbi.position = new UsVector() { x = position.x, y = position.y, z = position.z };
        pbi.out_type = outType;
        pbi.dir = dir;
        pbi.zoom = zoom;
        pbi.next_scene = nextScene;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PVE_BEFORE_INIT, UsStructTo.StructToBytes(pbi));
    }
    //生门
    public static bool SendPveCross(int id, long session, int orderId, Vector3 position, int outType, int dir, float zoom, int count)
    {
        // Every argument maps one to one onto a UsPveCross field, with the position converted to a
        // UsVector.
        UsPveCross cross = new UsPveCross();
        cross.id = id;
        cross.session = session;
        cross.order_id = orderId;
        cross.position = new UsVector() { x = position.x, y = position.y, z = position.z };
        cross.out_type = outType;
        cross.dir = dir;
        cross.zoom = zoom;
        cross.count = count;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PVE_CROSS, UsStructTo.StructToBytes(cross));
    }

    //清除生门
    public static bool SendPveClearCross(int id, long session, long targetSession)
    {
        // Carries two sessions, session and target_session, along with the id, and is broadcast
        // under S2C_PVE_CLEAR_CROSS.
        UsPveClearCross ucc = new UsPveClearCross();
        ucc.id = id;
        ucc.session = session;
        ucc.target_session = targetSession;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PVE_CLEAR_CROSS, UsStructTo.StructToBytes(ucc));
    }


    /**
	刷取怪物数据
	 ***/
    public static bool SendPveCastleBrushMonster(long session, int monsterId, Vector3 pos, int dir, int batch = -1)
    {
        // monsterId is stored as model_id. batch is copied into Batch and stays -1 when the caller
        // omits it.
        UsPveCastleBrushMonster msg = new UsPveCastleBrushMonster();
        msg.session = session;
        msg.model_id = monsterId;
        msg.dir = dir;
        msg.Batch = batch;
        msg.position = new UsVector() { x = pos.x, y = pos.y, z = pos.z };
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PVE_CASTLE_BRUSH_MONSTER, UsStructTo.StructToBytes(msg));
    }

    //刷怪
    public static bool SendPveAddMonster(int bushMonsterIndex, long session, int modelId, int orderId, Vector3 position, int dir, int batch = -1)
    {
        // Like the castle variant, but it also carries the brush index from bushMonsterIndex and
        // an order id, and it has the same -1 default for batch.
        UsPveAddMonster usPve = new UsPveAddMonster();
        usPve.brush_monster_index = bushMonsterIndex;
        usPve.session = session;
        usPve.order_id = orderId;
        usPve.dir = dir;
        usPve.model_id = modelId;
        usPve.Batch = batch;
        usPve.position = new UsVector() { x = position.x, y = position.y, z = position.z };

        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PVE_ADD_MONSTER, UsStructTo.StructToBytes(usPve));
    }
    //准备战斗
    public static bool SendPveGo(int sceneOrder)
    {
        // Only the scene order is broadcast, as a UsPveGoGo struct.
        UsPveGoGo usPve = new UsPveGoGo();
        usPve.scene_order = sceneOrder;
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PVE_GO, UsStructTo.StructToBytes(usPve));
    }
    //请求下一次预加载
    public static bool SendPveGameSceneOrder(int roomId, int sceneOrder, int sceneId)
    {
        // sceneOrder is written to order_id. Unlike the neighbouring PVE broadcasts, this request
        // goes to Client.NetWork as a C2SPveNextOrder message.
        net_protocol.C2SPveNextOrder data = new net_protocol.C2SPveNextOrder();
        data.room_id = roomId;
        data.order_id = sceneOrder;
        data.scene_id = sceneId;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PVE_GAME_NEXT_ORDER, data);
    }

    //到达终点波次
    public static bool SendPveEnd(int result)
    {
        // Unlike SendPveServerEnd, this result is broadcast as a UsPveEnd struct rather than sent
        // as a server request.
        UsPveEnd usBegin = new UsPveEnd();
        usBegin.result = result;//0表示max关 1表示min关
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PVE_END, UsStructTo.StructToBytes(usBegin));
    }
    //加载场景
    public static bool SendPveGameNextScene(long roleId, int sceneId, Vector3 position)
    {
        // The roleId argument goes into the session field, next to the scene id and the converted
        // position.
        UsPvePosition usPve = new UsPvePosition();
        usPve.session = roleId;
        usPve.scene_id = sceneId;
        usPve.position = new UsVector() { x = position.x, y = position.y, z = position.z };
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_PVE_GAME_POSITION, UsStructTo.StructToBytes(usPve));
    }

    //角色死亡
    public static bool SendPvePlayerDead(int roomId)
    {
        // Death and revive share C2S_PVE_PLAYER_DEAD_RELIVE. result 0 marks death here, and
        // SendPvePlayerReliveServer sends 1.
        net_protocol.C2SPvePlayerDeadOrRelive data = new net_protocol.C2SPvePlayerDeadOrRelive();
        data.room_id = roomId;
        data.result = 0;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PVE_PLAYER_DEAD_RELIVE, data);
    }
    //角色复活
    public static bool SendPvePlayerReliveServer(int roomId)
    {
        // Same message as SendPvePlayerDead, with result set to 1.
        net_protocol.C2SPvePlayerDeadOrRelive data = new net_protocol.C2SPvePlayerDeadOrRelive();
        data.room_id = roomId;
        data.result = 1;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PVE_PLAYER_DEAD_RELIVE, data);
    }
    //战斗结束
    public static bool SendPveServerEnd(int result, int roomId,int otherMoney,int comboLevel=0)
    {
        // otherMoney goes into money, and comboLevel is 0 when the caller omits it.
        net_protocol.C2SPveGameEnd data = new net_protocol.C2SPveGameEnd();
        data.result = result;
        data.room_id = roomId;
        data.money = otherMoney;
        data.combo_level = comboLevel;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PVE_GAME_END, data);
    }
    /// <summary>
    /// 发送神力背包扩充
    /// </summary>
    public static bool SendIncreaseAngelBag()
    {
        net_protocol.PBInt data = new net_protocol.PBInt();
        // int_value is fixed at 1, so each call sends the same request and the caller cannot pass
        // another value.
        data.int_value = 1;
        return Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_INCREASE_GODPOWER_BAG, data);
    }
}

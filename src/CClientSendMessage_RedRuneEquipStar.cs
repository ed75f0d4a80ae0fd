using net_protocol;
using System;
using UnityEngine;

public partial class CClientSendMessage
{
    public static bool SendGangGvGRequestSyncPlayer(long srcSessionId, long tarSessionId)
    {
        UsFieldBossRequestSyncPlayer sendMsg = new UsFieldBossRequestSyncPlayer();
        sendMsg.SrcSessionId = srcSessionId;
        sendMsg.TarSessionId = tarSessionId;
        // The message is serialized as a raw struct with StructToBytes and sent through
        // BroadCastMessage under an S2C opcode, not as a protobuf through SendNetMessage.
        return Client.BroadCastMessage(NetOpcodes_S2CEnum.S2C_GROUP_GAME_REQUEST_SYN_MSG, UsStructTo.StructToBytes(sendMsg));
    }

    public static bool SendFieldBossQuit()
	{
        // Goes through Client.NetWork directly rather than the SendEmptyMessage helper that the
        // other empty requests use.
        return Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GROUP_GAME_QUIT_BATTLE);
	}

	#region 装备升星
	public static bool SendEquipStarList()
	{
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_EQUIP_STAR_LIST);
	}
	
	public static bool SendEquipPartUpStar(int partId)
	{
        PBInt msg = new PBInt();
        msg.int_value = partId;
        return SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_EQUIP_STAR_UP, msg);		
	}

    public static bool SendAchieveBattleEnter(int sceneId)
    {
        PBInt msg = new PBInt();
        msg.int_value = sceneId;
        return SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_ACHIEVE_SCENE_ENTER, msg);
    }

    public static bool SendAchieveBattleEnd(int sceneId, bool isPass)
    {
        // Carries the result flag, so the server learns whether the scene was passed, not only
        // that it was left.
        C2SAchieveScene msg = new C2SAchieveScene();
        msg.scene_id = sceneId;
        msg.is_pass = isPass;
        return SendNetMessage<C2SAchieveScene>(NetOpcodes_C2SEnum.C2S_ACHIEVE_SCENE_OUT, msg);
    }

    /// <summary>
    /// Uses the same opcode as SendAchieveBattleEnd but sends no body.
    /// </summary>
    public static bool SendAchieveBattleOut()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_ACHIEVE_SCENE_OUT);
    }

    public static bool SendAchieveBattleState(int sceneId)
    {
        PBInt msg = new PBInt();
        msg.int_value = sceneId;
        return SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_ACHIEVE_SCENE_STATUS, msg);
    }

    public static bool SendAchieveItemButDiscount(int itemToBuy)
    {
        PBInt msg = new PBInt();
        msg.int_value = itemToBuy;
        return SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_ACHIEVE_ITEMBUY_DISCOUNT, msg);
    }

    /// <summary>
    /// 0 默认；1 擂台；2 决斗场战报；3 冠军胜利；5 武力排行榜
    /// </summary>
    public static bool SendOpenPvpSummaryUI(int type)
    {
        // Only types 2 and 4 produce a log; every other type returns false and nothing is sent.
        int realPvpType = GetRealPVPType(type);
        if (realPvpType < 0)
        {
            return false;
        }
        C2SOperationLog msg = new C2SOperationLog();
        // Operation 1 logs the summary screen being opened and operation 2 logs the battle-detail
        // screen; the server tells the two apart only by this id.
        msg.operation_id = 1;
        msg.inner_type = realPvpType;
        // The gateway is the last server id saved in PlayerPrefs, or 0 if none was ever stored.
        msg.gateway_id = PlayerPrefs.GetInt("lastServerID", 0);
        return SendNetMessage<C2SOperationLog>(NetOpcodes_C2SEnum.C2S_OPERATION_LOG, msg);
    }

    /// <summary>
    /// 0 默认；1 擂台；2 决斗场战报；3 冠军胜利；5 武力排行榜
    /// </summary>
    public static bool SendOpenBattleDetailUI(int type)
    {
        int realPvpType = GetRealPVPType(type);
        if (realPvpType < 0)
        {
            return false;
        }
        C2SOperationLog msg = new C2SOperationLog();
        msg.operation_id = 2;
        msg.gateway_id = PlayerPrefs.GetInt("lastServerID", 0);
        msg.inner_type = realPvpType;
        return SendNetMessage<C2SOperationLog>(NetOpcodes_C2SEnum.C2S_OPERATION_LOG, msg);
    }


    /// <summary>
    /// Maps a UI type to the inner_type sent in the operation log: 2 gives 1, 4 gives 2, and
    /// anything else gives -1, which callers treat as "do not send".
    /// </summary>
    private static int GetRealPVPType(int type)
    {
        if (type == 2)
            return 1;

        if (type == 4)//代表武力排行的summary中的战斗战报（双方查看战斗）
        {
            return 2;
        }
        return -1;
    }
	#endregion
	#region 新礼包相关协议
	public static bool SendGetNewGiftPkg()
	{
		return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_ACTIVITY_NEW_CHARGE_INFO);
	}
	#endregion
	#region 节日奖励
    public static bool SendHolidayAwardShow() {
		return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_HOLIDAY_AWARD_SHOW);
	}

    /// <summary>
    /// Unlike the parameterless overload, which sends the show opcode, this overload sends
    /// C2S_HOLIDAY_AWARD_GET with the festival item id.
    /// </summary>
    public static bool SendHolidayAwardShow(int festivalItemId)
    {
        PBInt msg = new PBInt();
        msg.int_value = festivalItemId;
        return SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_HOLIDAY_AWARD_GET, msg);
    }
	#endregion
	#region 红色星座 
	/// <summary>
	/// 开启星座
	/// </summary>
	/// <returns><c>true</c>, if red rune open was sended, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	public static bool SendRedRuneOpen(int id)
	{
		PBInt redRuneOpen = new PBInt();
		redRuneOpen.int_value = id;
		return SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_RED_RUNE_OPEN, redRuneOpen);
	}
	
	
	/// <summary>
	/// 吞噬符文。
	/// </summary>
	/// <returns><c>true</c>, if red rune swallow was sended, <c>false</c> otherwise.</returns>
	/// <param name="runeId">Rune identifier.</param>

	public static bool SendRedRuneSwallow(long runeId)
	{
		// The protocol takes a list of ids; this call always sends a list holding exactly one rune
		// id.
		PBLongList msgEquip = new PBLongList();
		
		msgEquip.long_value.Clear();
		msgEquip.long_value.Add(runeId);
		
		return SendNetMessage<PBLongList>(NetOpcodes_C2SEnum.C2S_RED_RUNE_SWALLOW, msgEquip);
	}
	
	/// <summary>
	/// 洗炼属性
	/// </summary>
	/// <returns><c>true</c>, if red rune wash was sended, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>

	public static bool SendRedRuneWash(int id)
	{
		
		PBInt redRuneWash = new PBInt();
		redRuneWash.int_value = id;
		return SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_RED_RUNE_WASH_ATTR, redRuneWash);

	}
	
	/// <summary>
	/// 查询属性
	/// </summary>
	/// <returns><c>true</c>, if red rune query attr was sended, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>

	public static bool SendRedRuneQueryAttr(int id)
	{
		
		PBInt redRune = new PBInt();
		redRune.int_value = id;
		return SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_RED_RUNE_QUERY_ATTR, redRune);
		
	}
	
	/// <summary>
	/// 洗炼属性之后选定一个属性。
	/// </summary>
	/// <returns><c>true</c>, if red rune select attr was sended, <c>false</c> otherwise.</returns>
	/// <param name="constellation_id">Constellation_id.</param>
	/// <param name="grouId">Grou identifier.</param>
	public static bool SendRedRuneSelectAttr(int constellation_id,int grouId)
	{
		
		C2SRedRunePickUpAttr redRunePickUpAttr = new C2SRedRunePickUpAttr();
		redRunePickUpAttr.constellation_id = constellation_id;
		redRunePickUpAttr.attr_group = grouId;
		return SendNetMessage<C2SRedRunePickUpAttr>(NetOpcodes_C2SEnum.C2S_RED_RUNE_PICK_UP_ATTR, redRunePickUpAttr);

	}
	/// <summary>
	/// 升级速度
	/// </summary>
	/// <returns><c>true</c>, if red rune level up was sended, <c>false</c> otherwise.</returns>
	/// <param name="constellation_id">Constellation_id.</param>

	public static bool SendRedRuneLevelUp(int constellation_id)
	{
		
		PBInt redRune = new PBInt();
		redRune.int_value = constellation_id;
		return SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_RED_RUNE_LEVEL_UP, redRune);

	}
    /// <summary>
    /// 锁定属性
    /// </summary>
    /// <returns><c>true</c>, if red rune lock attr was sended, <c>false</c> otherwise.</returns>
    /// <param name="constellation_id">Constellation identifier.</param>
    /// <param name="grouId">Grou identifier.</param>
    /// <param name="type">Type.</param>
	
	public static bool SendRedRuneLockAttr(int constellation_id,int grouId,int type)
	{
		// The type field is sent as given; its meaning is defined by the server.
		C2SRedRuneLockAttr redRuneLockAttr = new C2SRedRuneLockAttr();
		redRuneLockAttr.constellation_id = constellation_id;
		redRuneLockAttr.attr_group = grouId;
		redRuneLockAttr.type = type;
		return SendNetMessage<C2SRedRuneLockAttr>(NetOpcodes_C2SEnum.C2S_RED_RUNE_LOCK_ATTR, redRuneLockAttr);
		
	}
    #endregion

    #region 新增红色装备部分
    /// <summary>
    /// 更换武器
    /// </summary>
    /// <returns><c>true</c>, if red equip change was sended, <c>false</c> otherwise.</returns>
    /// <param name="equipId">Equip identifier.</param>
    public static bool SendRedEquipChange(int equipId)
    {
        PBInt redEquipChange = new PBInt();
        redEquipChange.int_value = equipId;
        return SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_RED_EQUIP_CHANGE, redEquipChange);
    }

    /// <summary>
    ///兑换宝石
    /// </summary>
    /// <returns><c>true</c>, if red equip gem exchange was sended, <c>false</c> otherwise.</returns>
    /// <param name="gemId">Gem identifier.</param>
    public static bool SendRedEquipGemExchange(int gemId)
    {
        PBInt redEquipGemExchange = new PBInt();
        redEquipGemExchange.int_value = gemId;
        return SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_RED_EQUIP_EXCHANGE_GEM, redEquipGemExchange);
    }
    #endregion

    /// <summary>
    /// 请求届时期活动UI数据
    /// </summary>
    /// <returns><c>true</c>, if request login award data was sended, <c>false</c> otherwise.</returns>
    public static bool SendRequestLoginAwardData()
    {
        return SendEmptyMessage(NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_DAYS_XML);
    }
}

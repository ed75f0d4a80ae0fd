/*
 * Routes each incoming server message by its numeric ID to a handler and applies the payload to
 * the client's global state. That state covers session and passport setup, the role list, the
 * large enter-game snapshot, inventory and item changes, role stats, chat, skills, and in-scene
 * movement and attack events. Most handlers deserialize a protocol object with
 * DeSerializeProtocol, write it into Client or Singleton<Client> state, then fire a Client.Do...
 * notification so listeners refresh. Movement and attack handlers instead decode a raw struct from
 * the message buffer with UsStructTo.BytesToStuct and drive the ModelGameObject that matches the
 * session in the current SceneControl. Items live in two places, Client.ItemCollector keyed by
 * item ID and Client.Inventory keyed by slot, and the handlers that add, move or delete items
 * update both.
 */
using UnityEngine;
using System;
using System.IO;
using net_protocol;

public partial class CClientHandleMessage : ILogicHandleMessage
{
	/// <summary>
	/// Lookup table indexed by message ID, where a null entry means that ID has no handler. It must
	/// be filled before the first message arrives, because ClientHandleMessage reads its Length
	/// directly.
	/// </summary>
	private OnHandleOneMessage[] m_HandleMap = null;
	
	/// <summary>
	/// Reachable only through the ILogicHandleMessage interface. An ID outside [0, Length) is
	/// dropped without any log, while an in-range ID with a null entry is printed. With 100
	/// entries, for example, ID 100 or -1 is ignored silently and ID 5 with no handler is logged.
	/// </summary>
	void ILogicHandleMessage.ClientHandleMessage( CNetRecvMsg msg )
	{
		if(msg.m_nMsgID >= 0 && msg.m_nMsgID < m_HandleMap.Length)
		{
			OnHandleOneMessage handler = m_HandleMap[msg.m_nMsgID];
			if (handler != null)
			{
				handler(msg);
			}
			else
			{
				MonoBehaviour.print("This Message could not be processed :" + msg.m_nMsgID);
			}
		}
	}
	
	/// <summary>
	/// Returns the static scene instance, which can be null when no battle scene is loaded; every
	/// movement handler below checks for that before decoding.
	/// </summary>
	private SceneControl GetSceneControl()
	{
		return SceneControl.mSelf;
	}
	
	private CityControl GetCitySceneControl()
	{
		return CityControl.mSelf;
	}
	
	private void HandleTest0Resp( CNetRecvMsg msg )
	{
	}

	/// <summary>
	/// Stores the session ID before requesting server time and before signalling that the
	/// connection is ready, so listeners of DoConnectServerOk already see the new SessionID.
	/// </summary>
	private void HandleSessionCreated( CNetRecvMsg msg )
	{
		net_protocol.PBLong S2CCreateSessionIndex = msg.DeSerializeProtocol<net_protocol.PBLong>();
		Singleton<Client>.Instance.Info.SessionID = S2CCreateSessionIndex.long_value;
		Singleton<Client>.Instance.Info.ServerTime.SendGetServerTime();
		Client.DoConnectServerOk();
	}
	
	/// <summary>
	/// Hands the new passport to CreatePassport, then authenticates at once. The auth call reads
	/// the user name and password from CClientConfig, not from the message, so any config update
	/// made by OnCreateResp must happen before it; the order of these two lines matters.
	/// </summary>
	private void HandlePassport(CNetRecvMsg msg)
	{
		net_protocol.S2CPassport passport = msg.DeSerializeProtocol<net_protocol.S2CPassport>();
		Singleton<CreatePassport>.Instance.OnCreateResp( passport.user_name , passport.password , passport.user_type , passport.user_id, passport.bind);
        CClientSendMessage.SendAuth(Singleton<CClientConfig>.Instance.UserName, Singleton<CClientConfig>.Instance.PassWord, passport.user_type, string.Empty);
	}
	
	/// <summary>
	/// Records the passport the same way as HandlePassport but signals a completed bind instead of
	/// sending auth.
	/// </summary>
	private void HandleBindDevicePassport(CNetRecvMsg msg)
	{
		net_protocol.S2CPassport passport = msg.DeSerializeProtocol<net_protocol.S2CPassport>();
		Singleton<CreatePassport>.Instance.OnCreateResp( passport.user_name , passport.password , passport.user_type , passport.user_id, passport.bind);
        Client.DoBindSuccess();
	}
	
	private void HandleLogin(CNetRecvMsg msg)
	{
	}
	
	/// <summary>
	/// Replaces the whole role list with the server's list and notifies with true. A null
	/// deserialize result only logs, and the previous list stays untouched.
	/// </summary>
	private void HandleRoleSummary( CNetRecvMsg msg )
	{
		net_protocol.S2CRoleSummary roles = (net_protocol.S2CRoleSummary)msg.DeSerializeProtocol(typeof(net_protocol.S2CRoleSummary));
		if (roles != null)
		{
			Client.RoleList = roles.roles;
			Client.DoRoleSummary();
			Client.DoRoleListUpdate(true);
		}
		else
		{
			LKDebug.Log("DeSerialize summary info failed");
		}
	}
	
	/// <summary>
	/// Appends the single new role and notifies with false, in contrast to the full replacement in
	/// HandleRoleSummary. It then reports the creation to the platform layer through the
	/// "U3dCreateRole" call.
	/// </summary>
	private void HandleCreateRoleResp( CNetRecvMsg msg )
	{
		net_protocol.PBRoleSummary role = (net_protocol.PBRoleSummary)msg.DeSerializeProtocol(typeof(net_protocol.PBRoleSummary));
		Client.RoleList.Add(role);
		Client.DoRoleListUpdate(false);
		
		Debug.Log("req.createTime: " + role.create_time);
		
		// The config flag, which defaults to true, picks one of two payload shapes. The new shape
		// puts server ID, server name and create time inside the JSON and passes an empty second
		// argument. The old shape percent-escapes the role name and passes the server ID as the
		// second argument instead.
		if (PlatformSDKConfig.SharedInstance().GetBoolConfig("IsNewPlatformSdk", true))
		{
			Debug.Log("CClientConfig.Instance.UserId: " + Singleton<CClientConfig>.Instance.UserId);
			Debug.Log("req.role_id: " + role.role_id);
			Debug.Log("req.role_name: " + role.role_name);
			Debug.Log("PlayerPrefs.GetInt(lastServerID): " + PlayerPrefs.GetInt("lastServerID"));
			Debug.Log("PlayerPrefsEx.GetString(lastServerName): " + PlayerPrefsEx.GetString("lastServerName"));
			Debug.Log("req.createTime: " + role.create_time);
			
			// Doubled braces in the format string produce literal JSON braces, and every value is
			// written as a quoted string.
			string jsonStr = string.Format(
				"{{\"userName\":\"{0}\",\"roleId\":\"{1}\",\"roleName\":\"{2}\",\"serverId\":\"{3}\",\"serverName\":\"{4}\",\"createRoleTime\":\"{5}\"}}", 
				Singleton<CClientConfig>.Instance.UserId, 
				role.role_id, 
				role.role_name, 
				PlayerPrefs.GetInt("lastServerID"),
				PlayerPrefsEx.GetString("lastServerName"),
				role.create_time
			);
			Singleton<PlatformCall>.Instance.Call("U3dCreateRole", string.Empty, jsonStr);
		}
		else
		{
			// Uri.EscapeDataString turns a role name such as "A B" into "A%20B", and only this
			// branch escapes the name.
			string jsonStr = string.Format(
				"{{\"userName\":\"{0}\",\"roleId\":\"{1}\",\"roleName\":\"{2}\"}}", 
				Singleton<CClientConfig>.Instance.UserId, 
				role.role_id, 
				Uri.EscapeDataString(role.role_name)
			);
			Singleton<PlatformCall>.Instance.Call("U3dCreateRole", 
				PlayerPrefs.GetInt("lastServerID").ToString(), 
				jsonStr);
		}
	}
	
	
	/// <summary>
	/// Builds a type 2 resource report: it picks one path at random from ArenaInfoList and hashes
	/// that file's full contents. The integer overload of Random.Range excludes its maximum, so the
	/// index falls in [0, Count). ArenaInfoList must be non-empty and the chosen file must exist,
	/// or the indexer or File.ReadAllBytes throws.
	/// </summary>
	public static C2SArenaInfo GetResInfo()
	{
		C2SArenaInfo req = new C2SArenaInfo();
		req.type = 2;
        string fileName = Singleton<Client>.Instance.ArenaInfoList[UnityEngine.Random.Range(0, Singleton<Client>.Instance.ArenaInfoList.Count)];
        req.name = fileName;
        req.value = HashSecurity.GetHashString(File.ReadAllBytes(fileName));
        Debug.Log("info.value =  " + req.value);
		return req;
	}
	
	/// <summary>
	/// Removes only the first role whose ID matches, since the loop breaks after it. If no role
	/// matches, the list is unchanged, but the saved last role ID is still cleared and listeners
	/// are still notified.
	/// </summary>
	private void HandleDeleteRole(CNetRecvMsg msg)
	{
		net_protocol.PBLong roleSummary = msg.DeSerializeProtocol<net_protocol.PBLong>();
		for (int i = 0; i < Client.RoleList.Count; i++)
		{
			net_protocol.PBRoleSummary role = Client.RoleList[i];
			if (role.role_id == roleSummary.long_value)
			{
				Client.RoleList.RemoveAt(i);
				break;
			}
		}
		// Clears the remembered role, and Save writes PlayerPrefs to storage right away rather
		// than waiting for exit.
		PlayerPrefs.SetString("lastRoleId", string.Empty);
		PlayerPrefs.Save();
		Client.DoRoleListUpdate(false);
	}

	/// <summary>
	/// Builds all client state for the entered role from one snapshot. Order matters throughout:
	/// old logic data is cleared first, ClientRole is set before anything reads bag sizes or
	/// occupation from it, and bag sizes are set before items are placed into slots. DoEnterResp
	/// fires only after every manager is initialized. The security flag and the final resource and
	/// friend-list requests come last.
	/// </summary>
	private void HandleEnterResp(CNetRecvMsg msg) 
	{
		//	客户端根据请求创建角色
		Singleton<Client>.Instance.ClearLogicData();
		
		S2CEnterResp enterResp = (S2CEnterResp)msg.DeSerializeProtocol(typeof(S2CEnterResp));
		net_protocol.S2CEnterData data = enterResp.data;

		//Create role
		Singleton<CClientConfig>.Instance.LastRoleID = data.role_attr.role_id;

		// Later lines read inventory sizes and occupation from ClientRole, so this assignment must
		// come before them.
		Client.ClientRole = data.role_attr;
		
		// Time.time here is seconds since startup, stored as the moment fashion info was taken.
		Singleton<Client>.Instance.TimeGetFashionInfo = Time.time;
		
		Client.ClientRanks = data.rank_list;
		Client.CurPlayerBattleAttr = data.battle_attr;
		Singleton<Client>.Instance.m_OfflineHangSceneID = data.hang_scene_id;

		Singleton<Client>.Instance.m_DayCountList = data.day_count.day_count;
		Singleton<Client>.Instance.mDataCountList = data.data_count.data_count;
		Singleton<Client>.Instance.m_HeroDayCountList = data.scene_day_count.scene_day_count;
		Singleton<Client>.Instance.m_PveRankState = data.rank_state;
		// Only a monthcard value of exactly 1 maps to true; any other value means no month card.
		Singleton<Client>.Instance.bMoonCardState = (data.monthcard == 1);
		//水晶
		Singleton<Client>.Instance.enchantProcess = data.enchantAttr.process;
		// A type of 0 leaves enchantCallUp at whatever value it already held.
		if (data.enchantAttr.type != 0)
		{
			Client.CryStalMgr.enchantCallUp = data.enchantAttr.type;
		}
		Singleton<Client>.Instance.enchantPower = data.enchantAttr.enchantPower;
		
		//佣兵初始化
		Client.MercenaryMgr.MercenaryInit(enterResp.data.mercenarys);
		//军团点数
		Client.ClientRole.mercenary_point = (int)(enterResp.data.role_attr.mercenary_point);
		//军功点数
		Client.ClientRole.gvg_point = (int)(enterResp.data.role_attr.gvg_point);


		// Container capacities must be in place before the item loop below calls SetItem with each
		// item's slot.
		Client.Inventory.SetMainMagSize( Client.ClientRole.inventory_bag_size);
		Client.Inventory.SetGemBagMagSize( Client.ClientRole.gem_bag_size);
		Client.Inventory.SetMainBankMagSize( Client.ClientRole.bank_bag_size);
		Client.Inventory.SetAngleMagSize( Client.ClientRole.godpower_bag_size);
		Client.Inventory.SetRuneBagMagSize( Client.ClientRole.rune_bag_size);
		Client.Inventory.SetGhostBagMagSize( Client.ClientRole.soul_bag_size);
		Client.Inventory.SetStoneBagMagSize( Client.ClientRole.stone_bag_size);
		Client.Inventory.SetFairyBagMagSize( Client.ClientRole.fairy_bag_size);
		
		Singleton<Client>.Instance.RedEquipView = data.equip_view;
		Singleton<Client>.Instance.RedEquipOpenList = data.red_equip_enable_change_parts;

		S2CInventory itemAttrs = data.item_attrs;
		// for item pool
		foreach ( net_protocol.S2CInventoryAddItem item in itemAttrs.items )
		{
			// Items with this index are skipped entirely, so they enter neither the item pool nor
			// the inventory.
			if (item.item_data.item_index == 20039) //玩家名字修改卡道具
				continue;
			
			// Each item starts as a plain CItem and is replaced by a CEquipItem when CDataMgr
			// reports the index as equipment. Init must run before AddItem, because AddItem reads
			// the m_lItemID that Init fills in.
			CItem cItem = new CItem();
			if ( CDataMgr.IsEquip( item.item_data.item_index ) )
			{
				cItem = new CEquipItem();
			}
			cItem.Init( item.item_data , item.item_id );
			Client.ItemCollector.AddItem( cItem.m_lItemID , cItem );//to item pool
			Client.Inventory.SetItem( item.item_slot , cItem );
		}
		//七v七数据初始化
		if (data.dataFor7vs7 != null)
		{
			// The 7v7 block is optional; when it is null, SevenData keeps its current value.
			Client.PvpSevenMgr.SevenData =	SevenPKEndData.LoginingData(data.dataFor7vs7);
		}

		Client.VipMgr.Init(data.vip_award_status);
		
		Client.SysCDGroup.Init(data.systemcd.str_value);
		// Skill setup takes the occupation from the ClientRole assigned earlier in this method.
		Client.RoleSkills.Init( Client.ClientRole.occupation );

		//init trade
		Client.Trade20.Init();

		//init passed scene and current scene
		Client.BattleMgr.Init( data.pass_scene_info );

		Client.AchiMgr.Init();
		Client.QuestMgr.Init( data.questData.questData , enterResp.data.quests.quests );
		Client.QuestMgr.InitDailyQuest( data.daily_quest.quest );
		//职业试炼， 根据登陆消息初始化
		Client.ChallengeMgr.init(enterResp.data.finishedOccupationQuests);

		Client.Pvp.Init( enterResp.data );

		// Only requests skill data; the reply arrives later through HandleSkills.
		CClientSendMessage.SendLoadSkillData();
		
		// Runs after AchiMgr.Init, and one DoAchiChanged(null) call after the loop covers the
		// whole batch.
		foreach( net_protocol.PBAchievement achi in data.completeAchi.achievements )
		{
			//初始化玩家成就
			Client.AchiMgr.CompleteAchi( achi.achi_id , achi.complete_time );
		}
		
		Client.DoAchiChanged(null);

		Client.AngelMgr.Init(data.powers.npc, data.powers.power);//powers.power是玩家身上的神力 powers.npc是已收集到的神力
		Client.AngelMgr.InitPowerEqip(data.godpower_equip); //设置神力装配栏
		Client.DragonMgr.DoDragonEffectChange(data.dragon_effect);
        //成就系统初始化
        Client.AchieveMgr.Init(data.achieve_scenes, data.achieve_status);

		// The number of passed scenes selects the first-time flow. Zero asks the server for scene
		// data. Exactly one accepts the default quest, sets the current scene to the default,
		// enters it, and sends city hidden 1. Two or more do nothing here.
		if( data.pass_scene_info.Count == 0 )
		{
			Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_SHOW_SCENE_DATA);
		}
		else if( data.pass_scene_info.Count == 1  )
		{
			Client.QuestMgr.OnQuestAccepted( CPlayerConfig.DefaultQuest );
			Client.CurrentScene.ID = CPlayerConfig.DefaultScene;
			CClientSendMessage.SendEnterScene( Client.CurrentScene.ID );
			CClientSendMessage.SendCityHidden( 1 );
		}

		Client.RuneMgr.Init();
		Client.RuneMgr.ResonanceLevel = data.rune_resonance;
		Client.GodWeaponMgr.init(data.godWeaponList);
		Client.GWBattleMgr.Init(data.godWeaponList);
		
		//神塔
		Client.TowerMgr.Init();

		//活动
		Client.ActivityMgr.Init();

		//公会城
		Client.GangCityMgr.Init();
        //用于防修改客户端资源检测
        string fileName = Singleton<Client>.Instance.ArenaInfoList[UnityEngine.Random.Range(0, Singleton<Client>.Instance.ArenaInfoList.Count)];
        // FileInfo only wraps the path. Its Length is read when SendArenaInfo runs at the end of
        // the method, and it throws there if the file does not exist. This type 1 report sends the
        // file length, whereas GetResInfo sends a content hash.
        FileInfo fi = new FileInfo(fileName);

        //设置游戏配置信息
        Singleton<Client>.Instance.systemConfig.Init();

        //冤魂系统初始化
        Client.GhostMar.Init(data.equip_soul);
        
        //天赋系统初始化
        Client.SoulManager.Init();

        //冰封走廊排行
        Client.PvStrideMgr.Init();
        Client.PvPStrideRankMgr.init();

        //守护神坛初始化
        Client.GuardianShipMgr.Init();

        //仙姬之泪
        Client.GoddessMgr.CanGetAward = data.lakessAward == 1;

        Client.WingMgr.InitWing(data.wing);

        Client.CryStalMgr.Init();//水晶初始化

		Client.GVGMgr.Init();//军团荣誉城战

        Client.PveMoreSceneMgr.Init();//多层副本
        Client.LadderManager.Init(data.ladder_info);//天梯2.0
		
		// Fires only after every manager above is initialized, so listeners see complete state.
		Client.DoEnterResp();

		// Set after DoEnterResp, so handlers of that event still see bEnterResp in its earlier
		// state.
		Singleton<Client>.Instance.SecurityMgr.bEnterResp = true;
		Singleton<Client>.Instance.SecurityMgr.ResetCheat();
        
        //防止修改客户端的资源文件
        CClientSendMessage.SendArenaInfo(1, fi.Length.ToString(), fileName);
        //获取好友列表
        CClientSendMessage.SendGetFriendList();
    }
	
	private void HandleGetServerTimeResp( CNetRecvMsg msg )
	{
		S2CGetServerTimeResp resp = ( S2CGetServerTimeResp )msg.DeSerializeProtocol( typeof( S2CGetServerTimeResp ) );
		Singleton<Client>.Instance.Info.ServerTime.HandleGetServerTimeResp( resp );
	}
	
	/// <summary>
	/// Passes the gained value to listeners, then releases award gain item 1.
	/// </summary>
	private void HandleAwardLoginGain( CNetRecvMsg msg )
	{
		PBInt getLoginGain = ( PBInt )msg.DeSerializeProtocol( typeof( PBInt ) );
		Client.DoAwardLoginGain( getLoginGain.int_value );
		Client.DoReleaseAwardGainItem( 1 );
	}
	
	/// <summary>
	/// Builds the item the same way as the enter loop, registers it by ID, and places it in its
	/// slot. It then shows the gain text with name and quantity, fires the created and changed
	/// events, and records the item in the award list.
	/// </summary>
	private void HandleInventoryCreateItem( CNetRecvMsg msg )
	{
		net_protocol.S2CInventoryAddItem itemCreate = ( net_protocol.S2CInventoryAddItem )msg.DeSerializeProtocol( typeof( net_protocol.S2CInventoryAddItem ) );
		
		CItem cItem = new CItem();
		if ( CDataMgr.IsEquip( itemCreate.item_data.item_index ) )
		{
			cItem = new CEquipItem();
		}
		cItem.Init( itemCreate.item_data , itemCreate.item_id );
		Client.ItemCollector.AddItem( cItem.m_lItemID , cItem );
		
		Client.Inventory.SetItem(itemCreate.item_slot, cItem);
		
		Client.ShowSystemText( EClientText.E_CT_101 , new object[]{ cItem.GetName() , cItem.m_nQuantity } );
		Client.DoItemCreated( cItem );
		Client.DoInventoryChange();
		
		//把item加入到数组中
		Singleton<Client>.Instance.AddAwardEquip(cItem);
		// 转职界面要变化
		Client.DoBreakPower();
	}

	/// <summary>
	/// An item ID missing from ItemCollector is ignored with no notification at all. The slot is
	/// cleared only when the item actually occupies one, and hide_msg suppresses the text. The
	/// destroy flag picks text 103, which takes quantity then name, or text 104, which takes name
	/// then quantity.
	/// </summary>
	private void HandleInventoryDeleteItem( CNetRecvMsg msg )
	{
		S2CInventoryDelItem itemDelete = ( S2CInventoryDelItem )msg.DeSerializeProtocol( typeof( S2CInventoryDelItem ) );
		CItem cItem = null;
		Client.ItemCollector.FindItem( itemDelete.item_id , out cItem );
		if ( cItem != null )
		{
			int nSlot = cItem.m_nSlot;
			if( nSlot != CContainer.INVAILD_SLOT )
			{
				Client.Inventory.SetItem( nSlot , null ); // reset
			}
			
			if(!itemDelete.hide_msg)
			{
				if ( itemDelete.destroy )
				{
					Client.ShowSystemText( EClientText.E_CT_103 , new object[] { cItem.m_nQuantity , cItem.GetName() } );
				}
				else
				{
					Client.ShowSystemText( EClientText.E_CT_104 , new object[] { cItem.GetName() , cItem.m_nQuantity } );
				}
			}
			
			// The slot passed here was captured before the clear, and the item is removed from
			// ItemCollector only afterwards, so listeners can still look it up.
			Client.DoItemDeleted( cItem , nSlot );
			Client.ItemCollector.DeleteItem( cItem.m_lItemID );
			Client.DoInventoryChange();
			// 转职界面要变化
			Client.DoBreakPower();
			
		}
	}
	
	/// <summary>
	/// Sets the new quantity and derives the delta from the old one. Going from 5 to 3 gives a
	/// delta of -2 and shows E_CT_104 with 2, while going from 3 to 5 shows E_CT_101 with 2. Equal
	/// values show no text but still notify with a delta of 0.
	/// </summary>
	private void HandleUpdateItemQuantity( CNetRecvMsg msg )
	{
		S2CInventoryUpdateItemQuantity itemAdd = ( S2CInventoryUpdateItemQuantity )msg.DeSerializeProtocol( typeof( S2CInventoryUpdateItemQuantity ) );
		CItem cItem = null;
		Client.ItemCollector.FindItem( itemAdd.item_id , out cItem );
		if ( cItem != null )
		{
			int nSrcQuantity = cItem.m_nQuantity;
			cItem.m_nQuantity = itemAdd.quantity;
			int nDelta = cItem.m_nQuantity - nSrcQuantity;
			
			if(!itemAdd.hide_msg)
			{
				if ( nSrcQuantity > cItem.m_nQuantity )
				{
					Client.ShowSystemText( EClientText.E_CT_104 , new object[]{ cItem.GetName() , -nDelta } );
				}
				else if ( ( nSrcQuantity < cItem.m_nQuantity ) )
				{
					Client.ShowSystemText( EClientText.E_CT_101 , new object[]{ cItem.GetName() , nDelta } );
				}
			}
			
			Client.DoItemQuantityChange( cItem , nDelta );

			Client.DoInventoryChange();
		}
	}
	
	/// <summary>
	/// The old slot is read before SetItem moves the item. RuneMgr is reinitialized after every
	/// move, whatever kind of item moved.
	/// </summary>
	private void HandleInventorySetItem( CNetRecvMsg msg )
	{
		S2CInventorySetItem itemSet = ( S2CInventorySetItem )msg.DeSerializeProtocol( typeof( S2CInventorySetItem ) );
		CItem cItem = null;
		Client.ItemCollector.FindItem( itemSet.item_id , out cItem );
		if ( cItem != null )
		{
			int oldSlot = cItem.m_nSlot;
			
			Client.Inventory.SetItem(itemSet.item_slot, cItem);
			
			Client.RuneMgr.Init();

			Client.DoItemSet( cItem , oldSlot );
			Client.DoInventoryChange();
		}
	}
	private void HandleSetSystemCD( CNetRecvMsg msg )
	{
		PBString strSet = ( PBString )msg.DeSerializeProtocol( typeof( PBString ) );
		
		Client.SysCDGroup.Init(strSet.str_value);
	}
	
	/// <summary>
	/// DoInventoryChange fires even when the item ID is not found.
	/// </summary>
	private void HandleUpdateItemData( CNetRecvMsg msg )
	{
		S2CUpdateItemData itemDate = ( S2CUpdateItemData )msg.DeSerializeProtocol( typeof( S2CUpdateItemData ) );
		CItem item = null;
		Client.ItemCollector.FindItem( itemDate.item_id , out item );
		if ( item != null )
		{
			item.UpdateData( itemDate.item_data );
			Client.DoItemDataChange( item );
			Client.DoStoneEmbed(item);
		}
		Client.DoInventoryChange();
	}

	/// <summary>
	/// The item ID arrives wrapped in a PBLong, and the found item is treated as a CEquipItem to
	/// receive the new random attributes.
	/// </summary>
	private void HandleUpdateItemRandomAttr( CNetRecvMsg msg )
	{
		S2CEquipWash itemRandomAttr = ( S2CEquipWash )msg.DeSerializeProtocol( typeof( S2CEquipWash ) );
		CItem item = null;
		Client.ItemCollector.FindItem( itemRandomAttr.itemId.long_value , out item );//找到要强化的装备
		if ( item != null )
		{
			//把ItemRandomAttr中的内容嵌到找到的装备中
			(item as CEquipItem).UpdateRandomArrt( itemRandomAttr.equipRandomAttr);
			Client.DoItemDataChange( item );
		}
		Client.DoInventoryChange();
	}

	/// <summary>
	/// Stores the size on ClientRole first, so the inventory and any later reads of ClientRole
	/// agree.
	/// </summary>
	private void HandleIncreaseBag( CNetRecvMsg msg )
	{
		net_protocol.PBInt increaseBag = ( net_protocol.PBInt )msg.DeSerializeProtocol( typeof( net_protocol.PBInt ) );

		Client.ClientRole.inventory_bag_size = increaseBag.int_value;
		
		Client.Inventory.SetMainMagSize(Client.ClientRole.inventory_bag_size);

		Client.DoBagSizeChanged();
		Client.DoInventoryChange();
	}

	/// <summary>
	/// Works like HandleIncreaseBag, but for the gem bag and its own change event.
	/// </summary>
	private void HandleGemIncreaseBag(CNetRecvMsg msg)
	{
		PBInt increaseBag = (PBInt)msg.DeSerializeProtocol(typeof(PBInt));

		Client.ClientRole.gem_bag_size = increaseBag.int_value;

		Client.Inventory.SetGemBagMagSize(Client.ClientRole.gem_bag_size);

		Client.DoGemBagSizeChanged();
		Client.DoInventoryChange();
	}
	

	private void HandleUpdateTreasureMarketList( CNetRecvMsg msg )
	{
		PBString strValue = ( PBString )msg.DeSerializeProtocol( typeof( PBString ) );
		Client.Treasure.parseString( strValue.str_value );
		Client.DoTreasureListGot();
	}
	
	
	/// <summary>
	/// Overwrites experience and notifies with false; HandleRoleLevel notifies with true.
	/// </summary>
	private void HandleRoleExp( CNetRecvMsg msg )
	{
		net_protocol.PBLong exp = ( net_protocol.PBLong )msg.DeSerializeProtocol( typeof( net_protocol.PBLong ) );
		
		Client.ClientRole.exp = exp.long_value;
		
		Client.DoExpLevelChanged( false );
	}
	
	/// <summary>
	/// The skill point and stamina hooks run before ClientRole.level is overwritten, so the first
	/// one receives both old and new levels, for example 9 and 10. Outside the hall, a missing
	/// scene or role model makes the method return early, leaving the level stored but skipping the
	/// level text and the true notification. In the hall, the role's own model comes from
	/// CityControl by role ID.
	/// </summary>
	private void HandleRoleLevel( CNetRecvMsg msg )
	{
		net_protocol.PBLong level = ( net_protocol.PBLong )msg.DeSerializeProtocol( typeof( net_protocol.PBLong ) );
		
		HandleSkillPointsCount(Client.ClientRole.level, (int)level.long_value);//升级有可能增加技能点

		HandleStamina();    //有可能触发带有体力奖励的升级活动

		//更新自己的等级
		Client.ClientRole.level = (int)level.long_value;
		
		ModelGameObject self;
		
		if (Singleton<Client>.Instance.CurrentState != EClientState.E_CS_Hall)
		{
			if (SceneControl.mSelf == null || SceneControl.mSelf.RoleModelGo == null)
			{
				return;
			}
			self = SceneControl.mSelf.RoleModelGo;
		}
		else
		{
			self = CityControl.mSelf.GetGameObject(Client.ClientRole.role_id);
		}
		
		if(self != null)
		{
			self.CMove.Data.Level = Client.ClientRole.level;
		}
		
		Client.ShowSystemText( EClientText.E_CT_1000 , new object[]{ level.long_value } );
		Client.DoExpLevelChanged( true );
	}
	
	/// <summary>
	/// The difference is computed before the stored value is replaced. Going from 100 to 150 shows
	/// E_CT_1002 with 50, and going from 150 to 100 shows E_CT_1003 with 50. An unchanged value
	/// falls into the else branch and shows E_CT_1003 with 0.
	/// </summary>
	private void HandleRoleMoney( CNetRecvMsg msg )
	{
		net_protocol.PBLong money = ( net_protocol.PBLong )msg.DeSerializeProtocol( typeof( net_protocol.PBLong ) );
		if ( money.long_value > Client.ClientRole.money )
		{
			Client.ShowSystemText( EClientText.E_CT_1002 , new object[]{ money.long_value - Client.ClientRole.money } );
		}
		else
		{
			Client.ShowSystemText( EClientText.E_CT_1003 , new object[]{ -money.long_value + Client.ClientRole.money } );
		}
		Client.ClientRole.money = money.long_value;
		Client.DoMoneyChanged();
	}
	
	/// <summary>
	/// Every chat goes into Client.Chats before the switch, so types not listed are stored but not
	/// displayed. Channel numbers are the enum value for world, 2 for gang, 3 for private and 4 for
	/// both GM types. A message sent by another role shows the sender's name with E_CT_30, and one
	/// sent by this role shows the receiver's name with E_CT_31.
	/// </summary>
	private void HandleChatMessage( CNetRecvMsg msg )
	{
		S2CChatMessage chat = ( S2CChatMessage )msg.DeSerializeProtocol( typeof( S2CChatMessage ) );
		Client.Chats.Add( new ChatCellData( chat ) );
		switch ( chat.message_type )
		{
		case S2CChatMessage.ChatMessageType.WORLD:
			Client.ShowTextComplex( ( int )( chat.message_type ) , EClientText.E_CT_32 , ChatMain.InitShowItem(chat), new object[]{ chat.send_role_name , chat.message } );
			break;
		case S2CChatMessage.ChatMessageType.GANG:
			Client.ShowTextComplex( 2 , EClientText.E_CT_32 , ChatMain.InitShowItem(chat), new object[]{ chat.send_role_name , chat.message } );
			break;
		case S2CChatMessage.ChatMessageType.PRIVATE:
			if ( chat.send_role_id != Client.ClientRole.role_id )
			{
				Client.ShowTextComplex( 3 , EClientText.E_CT_30 , ChatMain.InitShowItem(chat) , new object[]{ chat.send_role_name , chat.message } );
			}
			else
			{
				Client.ShowTextComplex( 3 , EClientText.E_CT_31 , ChatMain.InitShowItem(chat) , new object[]{ chat.receive_role_name , chat.message } );
			}
			break;
		// Both GM types switch GMTalk on. FROMGM shows "GM" as the sender of incoming text, and
		// TOGM shows "GM" as the receiver of this role's own text.
		case S2CChatMessage.ChatMessageType.FROMGM:
			if (!Singleton<CClientConfig>.Instance.GMTalk)
			{
				Singleton<CClientConfig>.Instance.GMTalk = true;
			}
			if ( chat.send_role_id != Client.ClientRole.role_id )
			{
				Client.ShowTextComplex( 4, EClientText.E_CT_30 , ChatMain.InitShowItem(chat) , new object[]{ "GM" , chat.message } );
			}
			else
			{
				Client.ShowTextComplex(4, EClientText.E_CT_31, ChatMain.InitShowItem(chat), new object[] { chat.receive_role_name, chat.message });
			}
			break;
		case S2CChatMessage.ChatMessageType.TOGM:
			if (!Singleton<CClientConfig>.Instance.GMTalk)
			{
				Singleton<CClientConfig>.Instance.GMTalk = true;
			}
			if (chat.send_role_id != Client.ClientRole.role_id)
			{
				Client.ShowTextComplex(4, EClientText.E_CT_30, ChatMain.InitShowItem(chat), new object[] { chat.send_role_name, chat.message });
			}
			else
			{
				Client.ShowTextComplex(4, EClientText.E_CT_31, ChatMain.InitShowItem(chat), new object[] { "GM", chat.message });
			}
			break;
		}
	}
	
	private void HandleRoleHonor( CNetRecvMsg msg )
	{
		net_protocol.PBLong honor = ( net_protocol.PBLong )msg.DeSerializeProtocol( typeof( net_protocol.PBLong ) );
		Client.ClientRole.honor = ( int )( honor.long_value );
		Client.DoHonorChanged();
	}
	
	/// <summary>
	/// Applies every skill in the batch, then sends one notification with -1 instead of a skill ID;
	/// the study and update handlers notify with the single skill's ID.
	/// </summary>
	private void HandleSkills( CNetRecvMsg msg )
	{
		S2CSkills skills = ( S2CSkills )msg.DeSerializeProtocol( typeof( S2CSkills ) );
		foreach ( net_protocol.Skill skillInfo in skills.skills )
		{
			Client.RoleSkills.SetSkillInfo( skillInfo.skill_id , skillInfo.level , skillInfo.pos );
		}
		Client.DoSkillDataUpdate( -1 );
	}
	private void HandleSkillStudy( CNetRecvMsg msg )
	{
		net_protocol.Skill skill = ( net_protocol.Skill )msg.DeSerializeProtocol( typeof( net_protocol.Skill ) );
		Client.RoleSkills.SetSkillInfo( skill.skill_id , skill.level , skill.pos );
		Client.DoSkillDataUpdate( skill.skill_id );
	}
	
	private void HandleSkillUpdateResp( CNetRecvMsg msg )
	{
		net_protocol.Skill skillInfo = ( net_protocol.Skill )msg.DeSerializeProtocol( typeof( net_protocol.Skill ) );
		Client.RoleSkills.SetSkillInfo( skillInfo.skill_id , skillInfo.level , skillInfo.pos );
		Client.DoSkillDataUpdate( skillInfo.skill_id );
	}
	
	private void HandlePlayerBattleAttr( CNetRecvMsg msg )
	{
		net_protocol.PlayerBattleAttr attr = ( net_protocol.PlayerBattleAttr )msg.DeSerializeProtocol( typeof( net_protocol.PlayerBattleAttr ) );
		Client.CurPlayerBattleAttr = attr;
		Client.DoBattleAttrChanged();
	}
	
	private void HandleFriendInfoDetail(CNetRecvMsg msg)
	{
		net_protocol.S2CFriendInfo attr = (net_protocol.S2CFriendInfo)msg.DeSerializeProtocol(typeof(net_protocol.S2CFriendInfo));
		Client.DoGetFriendDetail(attr.role_id, attr.battleAttr);
	}
	
	/// <summary>
	/// Wraps the payload in an OtherPlayerInfo built with the fixed arguments 1 and true before
	/// passing it on.
	/// </summary>
	private void HandlePlayerInfo(CNetRecvMsg msg)
	{
		net_protocol.S2CPlayerInfo attr = (net_protocol.S2CPlayerInfo)msg.DeSerializeProtocol(typeof(net_protocol.S2CPlayerInfo));
		
		OtherPlayerInfo info = new OtherPlayerInfo(attr, 1, true);
        Client.DoGetPlayerDetail(info);
	}
	
	
	
	/// <summary>
	/// Movement and attack handlers share one pattern. They need a loaded SceneControl, decode a
	/// raw struct from the message buffer, and act only when the session is positive and its model
	/// exists and is alive. Anything else is dropped without a log.
	/// </summary>
	private void HandleWalkNotify( CNetRecvMsg msg )
	{
		if ( GetSceneControl() == null )
			return;
		
		UsWalkNotify notify = ( UsWalkNotify )( UsStructTo.BytesToStuct( msg.m_DataMsg.GetBuffer() , typeof( UsWalkNotify ) ) );
		
		if ( notify.session > 0 )
		{
			ModelGameObject go = GetSceneControl().GetModelGo( notify.session );
			if ( go != null && ( go.IsDead == false ) )
			{
				go.CMove.Speed_Xdir = notify.Xspeed;
				go.CMove.Speed_Ydir = notify.Yspeed;
				// Speeds are applied first, then direction, position and stop point are converted
				// to Vector3 for BeginMoveMsg.
				go.CMove.BeginMoveMsg( new Vector3( notify.direction.x , notify.direction.y , notify.direction.z ) , new Vector3( notify.position.x , notify.position.y , notify.position.z ) , new Vector3( notify.stop_point.x , notify.stop_point.y , notify.stop_point.z ) , notify.moveType,notify.SelfHeight);
			}
		}
	}
	
	/// <summary>
	/// Only models with a non-null CMonsterAi react. The stop point is copied into a Point using
	/// only its x and y.
	/// </summary>
	private void HandleInterimNotify( CNetRecvMsg msg )
	{
		if ( GetSceneControl() == null )
			return;
		
		UsCInterimNotify interim = ( UsCInterimNotify )( UsStructTo.BytesToStuct( msg.m_DataMsg.GetBuffer() , typeof( UsCInterimNotify ) ) );

		if ( interim.session > 0 )
		{
			ModelGameObject go = GetSceneControl().GetModelGo( interim.session );
			if ( go != null && go.CMonsterAi != null && ( go.IsDead == false ) )
			{
				Point p = null;
				p = new Point();
				p.x = interim.stop_point.x;
				p.y = interim.stop_point.y;
				go.CMove.InterimMsg( interim.dir , interim.xSpeed , interim.ySpeed , p );
			}
		}
	}
	
	/// <summary>
	/// Skill-driven movement passes speeds, direction and position, but no stop point.
	/// </summary>
	private void HandleSkillWalkNotify( CNetRecvMsg msg )
	{
		if ( GetSceneControl() == null )
			return;
		
		UsSkillWalkNotify skillWalk = ( UsSkillWalkNotify )( UsStructTo.BytesToStuct( msg.m_DataMsg.GetBuffer() , typeof( UsSkillWalkNotify ) ) );
		if ( skillWalk.session > 0 )
		{
			ModelGameObject go = GetSceneControl().GetModelGo( skillWalk.session );
			if ( go != null && ( go.IsDead == false ) )
			{
				go.CMove.BeginSkillMoveMsg( skillWalk.xSpeed , skillWalk.ySpeed , 
				                            new Vector3( skillWalk.direction.x , skillWalk.direction.y , skillWalk.direction.z ) , 
				                            new Vector3(skillWalk.position.x,skillWalk.position.y,skillWalk.position.z),skillWalk.SelfHeigh);
			}
		}
	}
	
	/// <summary>
	/// The stop is applied with position before direction, which is the reverse of the BeginMoveMsg
	/// argument order.
	/// </summary>
	private void HandleWalkStopNotify( CNetRecvMsg msg )
	{
		if ( GetSceneControl() == null )
			return;
		
		UsWalkStopNotify stop = ( UsWalkStopNotify )( UsStructTo.BytesToStuct( msg.m_DataMsg.GetBuffer() , typeof( UsWalkStopNotify ) ) );
		
		if ( stop.session > 0 )
		{
			ModelGameObject go = GetSceneControl().GetModelGo( stop.session );
			if ( go != null && ( go.IsDead == false ) )
			{	
				go.CMove.StopMoveMsg( new Vector3( stop.position.x , stop.position.y , stop.position.z ) , new Vector3( stop.direction.x , stop.direction.y , stop.direction.z ) , stop.moveType,stop.SelfHeight );
			}	
		}		
		
	}
	
	/// <summary>
	/// Same filtering as the other handlers, with the position passed as the stop point of the
	/// skill move.
	/// </summary>
	private void HandleSkillWalkStopNotify( CNetRecvMsg msg )
	{
		if ( GetSceneControl() == null )
			return;
		
		UsSkillWalkStopNotify skillStoped = ( UsSkillWalkStopNotify )UsStructTo.BytesToStuct( msg.m_DataMsg.GetBuffer() , typeof( UsSkillWalkStopNotify ) );

		if ( skillStoped.session > 0 )
		{
			ModelGameObject go = GetSceneControl().GetModelGo( skillStoped.session );
			if ( go != null && ( go.IsDead == false ) )
			{
				Vector3 stop_point = new Vector3(skillStoped.position.x,skillStoped.position.y,skillStoped.position.z);
				go.CMove.SkillStopMoveMsg( stop_point , 
				                           new Vector3( skillStoped.direction.x , skillStoped.direction.y , skillStoped.direction.z ),
										   skillStoped.SelfHeight);
			}
		}
	}
	
	/// <summary>
	/// The position is copied field by field into a Vector3, while direction is passed through in
	/// its raw form.
	/// </summary>
	private void HandleAttackStartNotify( CNetRecvMsg msg )
	{
		if ( GetSceneControl() == null )
			return;
		
		UsAttackStartNotify notifyStart = ( UsAttackStartNotify )UsStructTo.BytesToStuct( msg.m_DataMsg.GetBuffer() , typeof( UsAttackStartNotify ) );

		if ( notifyStart.session > 0 )
		{
			ModelGameObject go = GetSceneControl().GetModelGo( notifyStart.session );
			if ( go != null && ( go.IsDead == false ) )
			{
				Vector3 pos;
				pos = new Vector3();
				pos.x = notifyStart.position.x;
				pos.y = notifyStart.position.y;
				pos.z = notifyStart.position.z;
				go.CComAttack.CommonAttackBeginMsg( notifyStart.id , pos , notifyStart.direction ,notifyStart.SelfHeight);
			}
		}
	}
	
	/// <summary>
	/// The server-sent skill start is forwarded to CSkill with the skill ID, position and
	/// direction.
	/// </summary>
	private void HandleSkillStartNotify( CNetRecvMsg msg )
	{
		if ( GetSceneControl() == null )
			return;
		UsSkillStartNotify notifyStart = ( UsSkillStartNotify )UsStructTo.BytesToStuct( msg.m_DataMsg.GetBuffer() , typeof( UsSkillStartNotify ) );

		if ( notifyStart.session > 0 )
		{
			ModelGameObject go = GetSceneControl().GetModelGo( notifyStart.session );
			if ( go != null && ( go.IsDead == false ) )
			{
				Vector3 pos;
				pos = new Vector3();
				pos.x = notifyStart.position.x;
				pos.y = notifyStart.position.y;
				pos.z = notifyStart.position.z;
				go.CSkill.BeginSkillFromServer( notifyStart.skillId , pos , notifyStart.direction ,notifyStart.SelfHeight);
			}
		}
	}
	
	/// <summary>
	/// The message position becomes the start point and stop_point becomes the end point, and both
	/// are passed together with the attack state.
	/// </summary>
	private void HandleAttackStopPointNotify( CNetRecvMsg msg )
	{
		if ( GetSceneControl() == null )
			return;
		
		UsAttackStopPointNotify attackStop = ( UsAttackStopPointNotify )( UsStructTo.BytesToStuct( msg.m_DataMsg.GetBuffer() , typeof( UsAttackStopPointNotify ) ) );

		if ( attackStop.session > 0 )
		{
			ModelGameObject go = GetSceneControl().GetModelGo( attackStop.session );
			if ( go != null && ( go.IsDead == false ) )
			{
				//设置玩家终点位置
				Vector3 startpos;
				startpos = new Vector3();
				startpos.x = attackStop.position.x;
				startpos.y = attackStop.position.y;
				startpos.z = attackStop.position.z;
				
				Vector3 stoppos;
				stoppos = new Vector3();
				stoppos.x = attackStop.stop_point.x;
				stoppos.y = attackStop.stop_point.y;
				stoppos.z = attackStop.stop_point.z;
				
				go.CComAttack.AttackStopPointMsg( attackStop.state, startpos, stoppos );
			}
		}
	}
}

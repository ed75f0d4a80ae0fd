/*
 * Gives the rest of the game one static entry point, through the Client singleton, to its
 * subsystem managers and shared state. It also gives one static Do* method per optional callback,
 * and each of these does nothing when no handler is attached. On top of that sit the client's own
 * flows. ClientListenNetWork turns network state events into state changes or error tips.
 * ShowTextComplex and its helpers send table-driven text to chat and to the centre tip area. A
 * FIFO queue of equipment-improvement hints is fed by AddAwardEquip and drained by
 * DoEquipHintClose. LoadLevel and AsyncLoadLevel record the previous and next EClientState before
 * a scene switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using UnityEngine;
using Object = System.Object;

public partial class Client : Singleton<Client>
{
    /// <summary>
    /// Each static accessor below reads the field from the singleton on every call, with no caching
    /// and no null check, so an unset field reaches the caller as null.
    /// </summary>
    public static CInventory Inventory
    {
        get { return Singleton<Client>.Instance.m_Inventory; }
    }
    /// <summary>
    /// The setter replaces the stored reference, and objects handed out earlier by the getter are
    /// not changed by it.
    /// </summary>
    public static PlayerBattleAttr CurPlayerBattleAttr
    {
        get { return Singleton<Client>.Instance.mCurPlayerBattleAttr; }
        set
        {
            Singleton<Client>.Instance.mCurPlayerBattleAttr = value;
        }
    }
    public static SystemCD2 SysCDGroup
    {
        get { return Singleton<Client>.Instance.m_cdGroup; }
    }
    public static SkillList RoleSkills
    {
        get { return Singleton<Client>.Instance.m_SkillList; }
    }
    public static TreasureMarketManager Treasure
    {
        get { return Singleton<Client>.Instance.treasure; }
    }
    public static BattleManager BattleMgr
    {
        get
        {
            return Singleton<Client>.Instance.m_BattleMgr;
        }
    }
    public static RechargeManager RechargeMgr
    {
        get
        {
            return Singleton<Client>.Instance.m_RechargeMgr;
        }
    }
    public static Trade20Manager Trade20
    {
        get { return Singleton<Client>.Instance.trade20; }
    }

    public static SceneAttibute CurrentScene
    {
        get { return Singleton<Client>.Instance.m_CurrentScene; }
    }

    /// <summary>
    /// The live list is returned, not a copy. AddSystemMessage appends ChatCellData entries to this
    /// same list, so holders of the reference see new system lines as they arrive.
    /// </summary>
    public static ArrayList Chats
    {
        get
        {
            return Singleton<Client>.Instance.chatList;
        }
    }

    /// <summary>
    /// Both DoGMNotification overloads write this before dispatching, so it holds the most recent
    /// GM text whether or not a GMNotification handler exists.
    /// </summary>
    public static string ChatGMMessage
    {
        get
        {
            return Singleton<Client>.Instance.chatGM;
        }
        set
        {
            Singleton<Client>.Instance.chatGM = value;
        }
    }

    public static ChatSpeed ChatSpeedControl
    {
        get { return Singleton<Client>.Instance.chatSpeed; }
    }
    public static QuestManager QuestMgr
    {
        get { return Singleton<Client>.Instance.m_QuestMgr; }
    }
    public static ChallengeManager ChallengeMgr
    {
        get
        {
            return Singleton<Client>.instance.m_ChallengMgr;
        }
    }

    public static CryStalManager CryStalMgr
    {
        get
        {
            return instance.m_CryStalMgr;
        }
    }

    public static VipManager VipMgr
    {
        get
        {
            return Singleton<Client>.Instance.m_VipMgr;
        }
    }
    public static AchiMgr AchiMgr
    {
        get
        {
            return Singleton<Client>.Instance.m_Achi;
        }
    }
    public static AngelSystemManger AngelMgr
    {
        get { return Singleton<Client>.instance.m_AngelMgr; }
    }
    public static GemStoneManager GemStoneMgr
    {
        get { return instance.m_GemStoneMgr; }
    }
    public static RuneManagerSystem RuneMgr
    {
        get
        {
            return Singleton<Client>.instance.m_RuneMgr;
        }
    }

    public static TowerManager TowerMgr
    {
        get
        {
            return Singleton<Client>.instance.m_TowerMgr;
        }
    }
    
    public static ActivityManager ActivityMgr
    {
        get
        {
            return Singleton<Client>.instance.m_ActivityManager;
        }
    }

    public static SoulSystemManager SoulManager
    {
        get
        {
            return Singleton<Client>.instance.m_SoulManager;
        }
    }
    public static GangSystemManager GangMgr
    {
        get
        {
            return Singleton<Client>.instance.m_GangSystem;
        }
    }
    public static GangCityManager GangCityMgr
    {
        get
        {
            return Singleton<Client>.instance.m_GangCity;
        }
    }

    public static GhostManager GhostMar
    {
        get { return Singleton<Client>.instance.m_GhostManager; }
    }
    public static FairyManager FairyMar
    {
        get { return Singleton<Client>.instance.mFairyManager; }
    }

    public static PvStrideManager PvStrideMgr
    {
        get
        {
            return Singleton<Client>.instance.m_PvstrideMgr;
        }
    }
    
    public static PvPStrideRankManager PvPStrideRankMgr
    {
        get
        {
            return Singleton<Client>.instance.m_PvPStrideRankManager;
        }
    }

    public static GuardianShipManager GuardianShipMgr
    {
        get { return Singleton<Client>.instance.m_GuardianShipManager; }
    }
    public static GWBattleManager GWBattleMgr
    {
        get { return Singleton<Client>.instance.m_GWBatleMgr; }
    }

    public static MagicBoxMgr MagicBoxManager
    {
        get
        {
            return Singleton<Client>.instance.m_MagicBoxMgr;
        }
    }


    public static GodWeaponManager GodWeaponMgr
    {
        get
        {
            return instance.m_GodWeaponManager;
        }
    }

    public static GoddessManager GoddessMgr
    {
        get
        {
            return instance.m_GoddessManager;
        }
    }
  
    public static StoreHouseManager StoreHouseMgr
    {
        get
        {
            return instance.m_StroeHouseManager;
        }
    }    
    public static ConvoySystem CSMgr
    {
        get
        {
            return instance.m_ConvoySM;
        }
    }

    public static RouletteManager RouletteMgr
    {
        get
        {
            return instance.m_RouletteManager;
        }
    }

    public static WingManager WingMgr
    {
        get { return Singleton<Client>.instance.m_WingMgr;  }
    }
    public static GVGSystemManager GVGMgr
    {
        get { return Singleton<Client>.instance.m_GVGMgr; }
    }
    public static MercenaryManager MercenaryMgr
    {
        get { return Singleton<Client>.instance.m_MercenaryMgr; }
    }

    public static PokerManager PokerMgr
    {
        get
        {
            return Singleton<Client>.instance.m_PokerMgr;
        }
    }

    public static PveCastleMgr PveCastle
    {
        get { return Singleton<Client>.instance.mCastleMgr; }
    }

    public static HeroPveMoreMgr PveMoreSceneMgr
    {
        get { return Singleton<Client>.instance.mHeroPveMoreMgr; }
    }

    public static PVPManager PvpMgr
    {
        get { return instance.pvpMgr; }
    }
    public static PVPSevenManager PvpSevenMgr
    {
        get { return instance.pvpSevenMgr; }
    }

    public static SceneThroughManager SceneThroughManager
    {
        get { return instance.mSceneThroughManager; }
    }

    public static UniqueSkillManager UniqueSkillManager
    {
        get { return Singleton<Client>.Instance.mUniqueSkillManager; }
    }

    /// <summary>
    /// Integer division by 10000 truncates the value. For example, a tick count of 15,000,000 gives
    /// 1500. With .NET-style 100-nanosecond ticks, this gives milliseconds since 1970.
    /// </summary>
    public static long GetServerTimeMills()
    {
        return Client.Instance.Info.ServerTime.GetServerTimeTicks1970() / 10000;
    }

    /// <summary>
    /// Returns true only while money is strictly below the configured cap. With a MaxCoin of 1000,
    /// money of 999 gives true and money of exactly 1000 gives false.
    /// </summary>
    public bool IsMoneyNotLimited()
    {
        uint maxCoin = CPlayerConfig.MaxCoin;
        return ClientRole.money < maxCoin;
    }

    public static PerformanceManager PerformanceManager
    {
        get { return instance.mPerformanceManager; }
        set { instance.mPerformanceManager = value; }
    }

    public static LadderManager LadderManager
    {
        get { return instance.mLadderManager; }
    }
    public static FieldBossMgr FieldBossMgr
    {
        get { return instance.mFieldBossMgr; }
    }
    public static GangGvGMgr GangGvGMgr
    {
        get { return instance.mGangGvGMgr; }
    }

    public static ConvoyMgr ConvoyMgr
    {
        get { return instance.mConvoyMgr; }
    }

    public static MagicRingMgr MagicRingMgr
    {
        get { return instance.mMagicRingMgr; }
    }

    /// <summary>
    /// This is a plain backing field with no clamping, and neither of these accessors keeps
    /// CurAlchemyCountOfDay at or below this value.
    /// </summary>
    public int MaxAlchemyCountOfDay
    {
        get
        {
            return m_MaxAlchemyCountOfDay;
        }

        set
        {
            m_MaxAlchemyCountOfDay = value;
        }
    }

    public int CurAlchemyCountOfDay
    {
        get
        {
            return m_CurAlchemyCountOfDay;
        }

        set
        {
            m_CurAlchemyCountOfDay = value;
        }
    }
    public static ChallengeBossMgr ChallengeBossMgr
    {
        get
        {
            return instance.challengeBossMgr;
        }

    }
    /// <summary>
    /// Network state callback, which chooses between three outcomes. A disconnect outside the login
    /// screen moves to the reconnect state and tears the connection down. A connection failure
    /// outside the login screen only tears it down. Every other state value, and both of those
    /// events while on the login screen, releases the server button and may show an error tip.
    /// </summary>
    private void ClientListenNetWork(GEM_NET_LIB.EClientNetWorkState a_eState, string ip, UInt16 port)
    {
        Debug.Log(String.Format("ClientListenNetWork NetWork_Error:{0}[{1}:{2:d}]", a_eState, ip, port));
        Debug.Log("ClientListenNetWork m_CurrentState" + m_CurrentState);
        // The state is switched before NetDisconnect runs, so code reached from that call reads
        // E_CS_Reconect. IsGaming also reports false from this point on.
        if (a_eState == GEM_NET_LIB.EClientNetWorkState.E_CNWS_ON_DISCONNECTED && this.m_CurrentState != EClientState.E_CS_Login)
        {
            m_CurrentState = EClientState.E_CS_Reconect;
            NetDisconnect();
        }
        else if (a_eState == GEM_NET_LIB.EClientNetWorkState.E_CNWS_ON_CONNECTED_FAILED && this.m_CurrentState != EClientState.E_CS_Login)
        {
            NetDisconnect();
        }
        else
        {
            Debug.Log("ClientListenNetWork ReleaseServerBtn" + ReleaseServerBtn + " m_CurrentState= "+ m_CurrentState);
            // The server button callback is released on the login screen as well. Only the tip
            // below depends on the state.
            if (ReleaseServerBtn != null)
            {
              
                ReleaseServerBtn();
            }
            // On the login screen no tip appears. Elsewhere the localized text is shown with text
            // id 0 and color 2.
            if (this.m_CurrentState != EClientState.E_CS_Login)
	        {
	            Client.DoTishiCentre(0, Singleton<InnerLocalization>.Instance.GetLocalizationText("ConnectError1", string.Empty), 2);
	        }   
        }
    }

    public static List<PBRoleSummary> RoleList
    {
        get { return Client.Instance.m_RoleList; }
        set { Client.Instance.m_RoleList = value; }
    }

    public static RoleAttr ClientRole
    {
        get
        {
            return Client.Instance.m_CurrentRoleInfo;
        }

        set
        {
            Client.Instance.m_CurrentRoleInfo = value;
        }
    }
    public static List<PBRank> ClientRanks
    {
        get
        {
            return Client.Instance.m_CurrentRanks;
        }

        set
        {
            Client.Instance.m_CurrentRanks = value;
        }
    }
    public static List<PBStatue> CityStatus
    {
        get
        {
            return instance.m_CityStatus;
        }

        set
        {
            instance.m_CityStatus = value;
        }
    }
    public static long PlayerTitle
    {
        get
        {
            return Client.Instance.m_playerTitle;
        }

        set
        {
            Client.Instance.m_playerTitle = value;
        }
    }
    /// <summary>
    /// The Do* methods below follow one pattern: check the delegate, then invoke it. Raising an
    /// event with no handler attached is therefore a no-op.
    /// </summary>
    public static void DoMusicBack(string state)
    {
        if (Client.Instance.MusicBack != null)
        {
            Client.Instance.MusicBack(state);
        }
    }

    public static void DoMusicEffect(float val)
    {
        if (Client.Instance.MusicEffect != null)
        {
            Client.Instance.MusicEffect(val);
        }
    }

    public static void DoLogin()
    {
        if (Client.Instance.Login != null)
        {
            Client.Instance.Login();
        }
    }

    public static void DoAccountLogin(bool bo)
    {
        if (Client.Instance.AccountLogin != null)
        {
            Client.Instance.AccountLogin(bo);
        }
    }

    public static void DoLogout()
    {
        if (Client.Instance.Logout != null)
        {
            Client.Instance.Logout();
        }
    }

    public static void DoLoginClose()
    {
        if (Client.Instance.LoginClose != null)
        {
            Client.Instance.LoginClose();
        }
    }

    public static void DoLoginSuccess()
    {
        if (Client.Instance.LoginSuccess != null)
        {
            Client.Instance.LoginSuccess();
        }
    }
    public static void DoShowDailyQuest()
    {
        if (Client.Instance.ShowDailyQuest != null)
        {
            Client.Instance.ShowDailyQuest();
        }
    }

    public static void DoAwardLoginGain(int index)
    {
        if (Client.Instance.AwardLoginGain != null)
        {
            Client.Instance.AwardLoginGain(index);
        }
    }

    /// <summary>
    /// Returns null when no UINodeShow handler is attached, so callers must accept a null
    /// GameObject.
    /// </summary>
    public static GameObject DoUINodeShow(string nodeName, bool openFlag)
    {
        if (Client.Instance.UINodeShow != null)
        {
            return Client.Instance.UINodeShow(nodeName, openFlag);
        }

        return null;
    }

    public static void DoPingTimeResp(long time, long serverTime)
    {
        if (Client.Instance.PingTimeResp != null)
        {
            Client.Instance.PingTimeResp(time, serverTime);
        }
    }

    public static void DoRoleListUpdate(bool init)
    {
        if (Client.Instance.RoleListUpdate != null)
        {
            Client.Instance.RoleListUpdate(init);
        }
    }

    public static void DoOpenUI(object parms, string what)
    {
        if (Client.Instance.OpenUI != null)
        {
            Client.Instance.OpenUI(parms, what);
        }
    }

    public static void DoTishiCentre(int textid, string text, int color)
    {

        
        if (Client.Instance.TishiCentreDisplay != null)
        {
            Client.Instance.TishiCentreDisplay(textid, text, color);
        }
    }

    /// <summary>
    /// Resolves the text through CDataMgr.GetText and always passes text id 0, so handlers cannot
    /// tell which table row produced the message.
    /// </summary>
    public static void DoTishiCentreSimple(int textId, int color = 0x1)
    {
        if (Client.Instance.TishiCentreDisplay != null)
        {
            Client.Instance.TishiCentreDisplay(0, CDataMgr.GetText(textId), color);
        }
    }

    /// <summary>
    /// The handler receives the arguments in a different order than this method takes them: id 0,
    /// the looked-up text and color come first, then the three timing values.
    /// </summary>
    public static void DoTishiWithTimeDisplay(int text_id, float inTime, float keptTime, float outTime, int color = 1)
    {
        if (Client.Instance.TishiWithTimeDisplay != null)
        {
            Client.Instance.TishiWithTimeDisplay(0, CDataMgr.GetText(text_id), color, inTime, keptTime, outTime);
        }
    }

    public static void DoTishiCentreWithContent(string msg, int color = 1)
    {
        if (Client.Instance.TishiCentreDisplay != null)
        {
            Client.Instance.TishiCentreDisplay(0, msg, color);
        }
    }

    //服务器错误码
    public void DoServerError(int errorcode)
    {
        // Forwards the raw server error code unchanged, and nothing happens when no ServerError
        // handler is attached.
        if (Client.Instance.ServerError != null)
        {
            Client.Instance.ServerError(errorcode);
        }
    }

    public static void DoPrettyTishiCentre(int textid, string text, int color)
    {
        if (Client.Instance.PrettyTishiCentreDisplay != null)
        {
            Client.Instance.PrettyTishiCentreDisplay(textid, text ,color);
        }
    }

    public static void DoShowText(int channel, string text, int color)
    {
        if (Client.Instance.Chat != null)
        {
            Client.Instance.Chat(channel, text, color);
        }
    }

    public static void DoChatShowWithItem(int channel, string text, int color, CItem item)
    {
        if (Client.Instance.ChatShow != null)
        {
            Client.Instance.ChatShow(channel, text, color, item);
        }
    }

    /// <summary>
    /// When no GMNotification handler exists, the text falls back to the pretty centre tip with id
    /// 2130 and color 1. The message is stored in ChatGMMessage first, so the fallback path records
    /// it too.
    /// </summary>
    public static void DoGMNotification(string str)
    {
        ChatGMMessage = str;
        if (Client.Instance.GMNotification != null)
        {
            Client.Instance.GMNotification(str);
        }
        else
        {
            Client.DoPrettyTishiCentre(2130, str, 1);
        }
    }

    /// <summary>
    /// In the fallback path msgID is passed on only when it equals 2130, and any other value
    /// becomes 0. For example, msgID 500 gives DoPrettyTishiCentre(0, str, 1).
    /// </summary>
    public static void DoGMNotification(string str, int msgID)
    {
        ChatGMMessage = str;
        if (Client.Instance.GMNotification != null)
        {
            Client.Instance.GMNotification(str);
        }
        else
        {
            if (msgID == 2130)
            {
                Client.DoPrettyTishiCentre(msgID, str, 0x01);
            }
            else
            {
                Client.DoPrettyTishiCentre(0, str, 0x01);
            }
        }
    }

    /// <summary>
    /// Returns string.Empty when the text table has no row for textid. Unlike ShowTextComplex, it
    /// neither formats nor displays anything.
    /// </summary>
    public static string GetText(int textid)
    {
        string ret = string.Empty;

        WDBSheetLine line = CDataMgr.Text.GetData(textid);

        if (line != null)
        {
            ret = line.GetData<string>(CClientTextTableField.m_nText);
        }

        return ret;
    }

    /// <summary>
    /// Wraps local text in a server chat message type so it can sit in chatList beside received
    /// messages. The color value is carried in the send_role_id field. The sender name is empty and
    /// the VIP level is 0.
    /// </summary>
    private void AddSystemMessage(string text, int color)
    {
        S2CChatMessage message = new S2CChatMessage();

        message.message = text;
        message.message_type = S2CChatMessage.ChatMessageType.System;
        message.send_role_id = color;
        message.send_role_name = string.Empty;
        message.send_role_vip = 0;

        // Only stores the line in chatList. Displaying it is left to the callers, as
        // ShowUniqueSystemText does.
        chatList.Add(new ChatCellData(message));
    }
    /// <summary>
    /// Goes through the text table and its priority flags on the system sub-channel with no item.
    /// The formatted string that ShowTextComplex returns is discarded.
    /// </summary>
    public static void ShowSystemText(EClientText text_id, params object[] args)
    {
        ShowTextComplex((int)CChatFrame.ESubChannel.SYSTEM, text_id, null, args);
    }
    /// <summary>
    /// Unlike ShowSystemText, no table lookup or priority filtering happens here. The text is
    /// stored in chatList and then raised on both the Chat and ChatShow callbacks, so listeners of
    /// either one receive it.
    /// </summary>
    public static void ShowUniqueSystemText(string text, int color)
    { 
        Instance.AddSystemMessage(text, color);
        DoShowText((int)CChatFrame.ESubChannel.SYSTEM, text, color);
        DoChatShowWithItem((int)CChatFrame.ESubChannel.SYSTEM, text, color, null);

    }
    /// <summary>
    /// While connected, this only sends the logout message, and nothing local changes here. While
    /// disconnected, it either returns to LoginUI itself or hands control to the Logout callback,
    /// depending on isUsedDefaultQuiteGame.
    /// </summary>
    public void QuitGame()
    {
        if (NetWork.IsConnected())
        {
            CClientSendMessage.SendLogout();
        }
        else
        {
            if (this.isUsedDefaultQuiteGame)
            {
                // From the hall, LoginUI is loaded directly. From any other state it goes through
                // AsyncLoadLevel, which first tears down scene and city objects and then passes
                // through LoadingScene.
                if (this.CurrentState== EClientState.E_CS_Hall)
                {
                    this.LoadLevel("LoginUI", EClientState.E_CS_Login);
                }
                else
                {
                    this.AsyncLoadLevel("LoginUI", EClientState.E_CS_Login);
                }           
            }
            else
            {
                Client.DoLogout();
            }
        }
    }

    /// <summary>
    /// Looks up the row for text_id, formats its template with args, and lets two independent flags
    /// in the row's priority value pick the outputs. The first flag sends the text to chat, the
    /// second sends it to the centre tip, and both can be set. The formatted text is returned even
    /// when neither flag is set. A missing row or a null template gives string.Empty.
    /// </summary>
    public static string ShowTextComplex(int channel, EClientText text_id, CItem showItem, params Object[] args)
    {
        WDBSheetLine line = CDataMgr.Text.GetData((int)text_id);
        if (line != null)
        {
            string text = line.GetData<string>(CClientTextTableField.m_nText);
            if (text != null)
            {
                int priority = line.GetData<int>(CClientTextTableField.m_nPriority);
                int color = line.GetData<int>(CClientTextTableField.m_nColor);
                // string.Format throws FormatException when the template refers to an argument
                // index beyond the args passed, so the caller's argument count must match the
                // table text.
                string showText = string.Format(text, args);
                if (GemFormula.CheckBitFlag(GemFormula.Bit(0), priority) != 0)
                {
                    // Chat output goes to both the Chat and ChatShow callbacks, and only the
                    // second one receives showItem.
                    Client.DoShowText(channel, showText, color);
                    Client.DoChatShowWithItem(channel, showText, color, showItem);
                }
                if (GemFormula.CheckBitFlag(GemFormula.Bit(1), priority) != 0)
                {
                    // The centre tip receives the real text_id, unlike DoTishiCentreSimple, which
                    // passes 0.
                    Client.DoTishiCentre((int)text_id, showText, color);
                }
                return showText;
            }
        }
        return string.Empty;
    }

    public static void DoTipsCentreStart()
    {
        if(Client.Instance.TipsCentreStart != null)
        {
            Client.Instance.TipsCentreStart();
        }
    }

    public static void DoTipsCentreEnd()
    {
        if (Client.Instance.TipsCentreEnd != null)
        {
            Client.Instance.TipsCentreEnd();
        }
    }

    public static void DoGuideUpdate()
    {
        if (Client.Instance.GuideUpdate != null)
        {
            Client.Instance.GuideUpdate();
        }
    }

    public static void DoItemQuantityChange(CItem item, int change_quantity)
    {
        if (Client.Instance.ItemQuantityChanged != null)
        {
            Client.Instance.ItemQuantityChanged(item, change_quantity);
        }
    }

    /// <summary>
    /// GuideMgr.OnCreateItem runs whether or not an ItemCreated handler is attached.
    /// </summary>
    public static void DoItemCreated(CItem item)
    {
        if (Client.Instance.ItemCreated != null)
        {
            Client.Instance.ItemCreated(item);
        }

        GuideMgr.OnCreateItem(item);
    }

    public static void DoItemDeleted(CItem item, int slot)
    {
        if (Client.Instance.ItemDeleted != null)
        {
            Client.Instance.ItemDeleted(item, slot);
        }
    }

    /// <summary>
    /// After notifying ItemSet handlers, this may open one UI through the one-shot
    /// IsDoOpenUIAfterItemSet flag.
    /// </summary>
    public static void DoItemSet(CItem item, int src_slot)
    {
        if (Singleton<Client>.instance.ItemSet != null)
        {
            Singleton<Client>.instance.ItemSet(item, src_slot);
        }

        if (Client.Instance.IsDoOpenUIAfterItemSet)
        {
            // An item set into any bag other than ContainerDef.imsuit returns early and leaves the
            // flag set, so a later DoItemSet can still use it.
            int bag = InventoryFormula.GetBag(item.m_nSlot);
            if (bag != ContainerDef.imsuit)
            {
                return;
            }

            // If the guide has opened the button named "EquipBtn", EquipUI opens in upgrade mode
            // for this item. Otherwise the "Role" UI opens with the item's function value as its
            // parameter.
            if (GuideMgr.ButtonOpened("EquipBtn"))
            {
                Client.DoOpenUI(new EquipOperator(EquipOperatorType.Upgrade, item), "EquipUI");
            }
            else
            {
                Client.DoOpenUI(item.GetFunction(), "Role");
            }

            // The flag is cleared only after a UI has been opened, so at most one UI is opened per
            // flag setting.
            Client.Instance.IsDoOpenUIAfterItemSet = false;
        }
    }

    public static void DoItemDataChange(CItem item)
    {
        if (Client.Instance.ItemDataChanged != null)
        {
            Client.Instance.ItemDataChanged(item);
        }
    }

    public static void DoItemChange(CItem item)
    {
        if (Client.Instance.ItemChanged != null)
        {
            Client.Instance.ItemChanged(item);
        }
    }

    public static void DoEnterResp()
    {
        if (Client.Instance.EnterResp != null)
        {
            Client.Instance.EnterResp();
        }
    }

    /// <summary>
    /// The tooltip is anchored at the object's world position, with an offset of half its local X
    /// scale. For example, a scale.x of 2 gives an offset of 1. The object is only touched when a
    /// handler is attached.
    /// </summary>
    public static void DoItemTooltips(CItemProto item, GameObject go)
    {
        if (Client.Instance.ItemToolTips != null)
        {
            Vector3 position = go.transform.position;
            float offset = go.transform.localScale.x / 2;
            Client.Instance.ItemToolTips(item, position, offset);
        }
    }

    public static void DoCustomItemToolTips(CItemProto item, GameObject go, List<ToolTipButton> tipsBtnList)
    {
        if (Client.Instance.CustomItemToolTips != null)
        {
            Vector3 position = go.transform.position;
            float offset = go.transform.localScale.x / 2;
            Client.Instance.CustomItemToolTips(item, position, offset, tipsBtnList);
        }
    }

    public static void DoShopItemTooltips(CItemProto item, Vector3 postion, float offset)
    {
        if (Client.Instance.ShopItemToolTips != null)
        {
            Client.Instance.ShopItemToolTips(item, postion, offset);
        }
    }

    public static void DoLoginAwardToolTips(string content, Vector3 postion, float offset)
    {
        if (Client.Instance.LoginAwardToolTips != null)
        {
            Client.Instance.LoginAwardToolTips(content, postion, offset);
        }
    }



    public static void DoBagSizeChanged()
    {
        if (Client.Instance.BagSizeChanged != null)
        {
            Client.Instance.BagSizeChanged();
        }
    }

    public static void DoCrystalBagSizeChanged()
    {
        if (Client.Instance.CrystalBagSizeChanged != null)
        {
            Client.Instance.CrystalBagSizeChanged();
        }
    }

    public static void DoStoneEmbed(CItem item)
    {
        if (Client.Instance.stoneEmbed != null)
        {
            Client.Instance.stoneEmbed(item);
        }
    }

    public static void DoGemBagSizeChanged()
    {
        if (Client.Instance.GemBagSizeChanged != null)
        {
            Client.Instance.GemBagSizeChanged();
        }
    }
    public static void DoAngelBagSizeChanged()
    {
        if(Client.Instance.AngelBagSizeChanged != null)
        {
            Client.Instance.AngelBagSizeChanged();
        }
    }
    /// <summary>
    /// The ExpLevelChanged handler is always called with the flag. Only a level-up sets isLevelUp
    /// and informs the platform of the new level as a string.
    /// </summary>
    public static void DoExpLevelChanged(bool levelup)
    {
        if (Client.Instance.ExpLevelChanged != null)
        {
            Client.Instance.ExpLevelChanged(levelup);
        }
        if (levelup == true)
        {
            Client.Instance.isLevelUp = true;
            // In the hall, DoLevelupForCommentInGameHall consumes isLevelUp at once. In any other
            // state the flag stays set for a later call.
            if (Client.Instance.CurrentState == EClientState.E_CS_Hall)
            {
                Client.DoLevelupForCommentInGameHall();
            }
            PlatformCall.Instance.Call("U3dOnRolelevelChanged", ClientRole.level.ToString());
        }       
    }

 
    /// <summary>
    /// Does nothing unless isLevelUp is set, and otherwise clears the flag. Repeated calls are
    /// therefore no-ops until the next level-up.
    /// </summary>
    public static void DoLevelupForCommentInGameHall()
    {
        if (! Client.instance.isLevelUp)
        {
            return;
        }
                
        if (ClientRole.level == Client.Instance.ServerlistResult.CommentLevel)
        {
        }
         Client.instance.isLevelUp = false;      
    }
    public static void DoBattleAttrChanged()
    {
        if (Client.Instance.BattleAttrChanged != null)
        {
            Client.Instance.BattleAttrChanged();
        }
    }

    public static void DoGodPowerChanged()
    {
        if (Client.Instance.GodPowerChanged != null)
        {
            Client.Instance.GodPowerChanged();
        }
    }

    public static void DoMoneyChanged()
    {
        if (Client.Instance.MoneyChanged != null)
        {
            Client.Instance.MoneyChanged();
        }
    }

    public static void DoDiamondChanged(int type)
    {
        if (Client.Instance.DiamondChanged != null)
        {
            Client.Instance.DiamondChanged(type);
        }
    }

    public static void DoHonorChanged()
    {
        if (Client.Instance.HonorChanged != null)
        {
            Client.Instance.HonorChanged();
        }
    }

    public static void DoMedalChanged()
    {
        if (Client.Instance.MedalChanged != null)
        {
            Client.Instance.MedalChanged();
        }
    }
    public static void DoTreasureListGot()
    {
        if (Client.Instance.TreasureListGot != null)
        {
            Client.Instance.TreasureListGot();
        }
    }
    public static void DoAchiChanged(AchiDataClient data)
    {
        if (Client.Instance.AchiChanged != null)
        {
            Client.Instance.AchiChanged(data);
        }
    }
    public static void DoSkillDataUpdate(int skill_index)
    {
        if (Client.Instance.SkillDataUpdate != null)
        {
            Client.Instance.SkillDataUpdate(skill_index);
        }
    }  
    public static List<PlayerAttr> PlayerList
    {
        get { return Client.Instance.m_PlayerList; }
        set { Client.Instance.m_PlayerList = value; }
    }

    public static List<PlayerAttr> NetCityPlayerList
    {
        get
        {
            return instance.m_NetCityPlayerList;
        }
        set
        {
            instance.m_NetCityPlayerList = value;
        }
    }
    public static HeroFriendManager FriendMgr
    {
        get { return instance.m_FriendManager; }
        set { instance.m_FriendManager = value; }
    }

    public static HeroDragonManager DragonMgr
    {
        get { return instance.m_DragonManager; }
        set { instance.m_DragonManager = value; }
    }

    public static HeroExchangeManager ExchangeMgr
    {
        get { return instance.m_ExchangeManager; }
        set { instance.m_ExchangeManager = value; }
    }

    public static List<PBGangShopItem> GangShopList
    {
        get
        {
            return Client.Instance.m_GangShopItemList;
        }
    }
    /// <summary>
    /// Linear search of NetCityPlayerList that returns the first entry whose role_id matches. A
    /// duplicate id later in the list is never returned, and no match gives null.
    /// </summary>
    public static net_protocol.PlayerAttr GetPlayer(long role_id)
    {
        net_protocol.PlayerAttr pl = null;

        for (int i = 0; i < Client.NetCityPlayerList.Count; i++)
        {
            if (role_id == Client.NetCityPlayerList[i].role_id)
            {
                pl = NetCityPlayerList[i];
                break;
            }
        }

        return pl;
    }

    public static PVP Pvp
    {
        get
        {
            return Singleton<Client>.Instance.m_PVP;
        }
    }

    /// <summary>
    /// Lazily finds the component on the GameObject named "Room" and caches it. While no such
    /// object exists, every get searches again and returns null. Because Unity's == treats a
    /// destroyed component as null, the search also repeats after the cached one is destroyed.
    /// </summary>
    public static RoomSceneController RoomSceneControl
    {
        get
        {
            if(Singleton<Client>.Instance.m_RoomSceneControl == null)
            {
                GameObject g = GameObject.Find("Room");
                if(g != null)
                {
                    Singleton<Client>.Instance.m_RoomSceneControl = g.GetComponent<RoomSceneController>();
                }
            }

            return Singleton<Client>.Instance.m_RoomSceneControl;
        }
        set
        {
            Singleton<Client>.Instance.m_RoomSceneControl = value;
        }
    }

    /// <summary>
    /// The check rejects only when the count already exceeds MaxCacheEquip, so the list can grow to
    /// MaxCacheEquip + 1 entries. With a MaxCacheEquip of 5, a list of 5 still accepts a sixth
    /// item, and a list of 6 rejects.
    /// </summary>
    public bool AddImproveEquip(CItem equip)
    {
        if (mEquipHintList.Count > MaxCacheEquip)
        {
            return false;
        }

        mEquipHintList.Add(equip);
        return true;
    }

    /// <summary>
    /// Marks the hint slot as free, then takes the oldest queued item (FIFO) and passes it to
    /// AddAwardEquip. When that item is no improvement, AddAwardEquip calls back into this method,
    /// so one call keeps dropping such items until one is shown or the queue is empty.
    /// </summary>
    public void DoEquipHintClose()
    {
        bCanAddEquipHit = true;
        if (mEquipHintList.Count > 0)
        {
            CItem equip = mEquipHintList[0];
            mEquipHintList.RemoveAt(0);
            AddAwardEquip(equip);
        }
    }

    /// <summary>
    /// Dequeues like DoEquipHintClose but leaves bCanAddEquipHit as it is. If a hint is still open,
    /// AddAwardEquip sends the item back to the end of the queue (in the hall, only when there is
    /// room).
    /// </summary>
    public void DoShowAwardEquipHint()
    {
        if (mEquipHintList.Count > 0)
        {
            CItem equip = mEquipHintList[0];
            mEquipHintList.RemoveAt(0);
            AddAwardEquip(equip);
        }
    }

    /// <summary>
    /// Items that fail these checks are dropped for good, not re-queued: null items, items whose
    /// function is not 20, roles below level 2, and items that do not fit the role.
    /// </summary>
    public void AddAwardEquip(CItem item)
    {
        if (item == null || item.GetFunction() != 20)
        {
            return;
        }
        if (Client.ClientRole.level < 2 || !item.FitRole())
        {
            return;
        }
        CEquipItem equip = item as CEquipItem;
        CItem src = Inventory.GetEquipBag().LookItem(equip.GetPartId());
        // An item that is not strictly stronger than what is worn in the same part gives no hint.
        // Equal combat power counts as no improvement. When no hint is open, the call below then
        // moves straight on to the next queued item.
        if(src != null && (src as CEquipItem).CombatPower >= equip.CombatPower)
        {   
            if (bCanAddEquipHit)
            {
                DoEquipHintClose();
            }
            return;
        }

        
        // Hints are only displayed in the hall. In the hall, an open hint makes new items queue
        // only while the count is below MaxCacheEquip. Outside the hall every item is queued with
        // no limit.
        if (m_CurrentState == EClientState.E_CS_Hall)
        {
            if (bCanAddEquipHit)
            {
                DoEquipImproveHint(equip);
                // The slot stays taken until DoEquipHintClose frees it, so only one hint is shown
                // at a time.
                bCanAddEquipHit = false;
            }
            else
            {
                if (mEquipHintList.Count < MaxCacheEquip)
                {
                    mEquipHintList.Add(equip);
                }
            }
        }
        else
        {
            mEquipHintList.Add(equip);
        }
    }

    public EClientState CurrentState
    {
        get
        {
            return m_CurrentState;
        }
    }

    /// <summary>
    /// Returns false only in the login and reconnect states. Every other state, including loading
    /// and the hall, counts as playing.
    /// </summary>
    public bool IsGaming()
    {
        return m_CurrentState != EClientState.E_CS_Login && m_CurrentState!= EClientState.E_CS_Reconect;
    }

    public EClientState LastState
    {
        get
        {
            return m_LastState;
        }
    }

    /// <summary>
    /// Records the previous state before switching and loads the named level directly. Unlike
    /// AsyncLoadLevel, it does not set NextScene or tear down scene controls.
    /// </summary>
    public void LoadLevel(string strName, EClientState state)
    {
        m_LastState = m_CurrentState;
        m_CurrentState = state;
        Application.LoadLevel(strName);
    }

    /// <summary>
    /// The requested scene name is only stored in NextScene, and the scene loaded here is always
    /// "LoadingScene". Before that load, the method adjusts the platform toolbar, may report one
    /// randomly chosen arena file, and tears down the current scene and city objects.
    /// </summary>
    public void AsyncLoadLevel(string strName, EClientState state)
    {
        #region 敏感接口：切场景打开工具栏或关闭工具栏（可配置）
        // The config flag defaults to false, and the toolbar is only touched when it is true. A
        // target named "pvpscene" in any letter case hides the toolbar, and every other name shows
        // it.
        bool isHide = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.IsHideToolbarInFight, false);
        if (isHide)
        {
            if (!string.IsNullOrEmpty(strName) && strName.ToLower().Equals("pvpscene"))
            {
                PlatformCall.Instance.Call("U3dHideToolBar");
            }
            else
            {
                PlatformCall.Instance.Call("U3dShowToolBar");
            }
        }
        #endregion
        #region 随机种族副本
        string file = null;
        byte[] bytes = null;
        // Random.Range with int arguments excludes its maximum, so the index runs from 0 to Count
        // - 1. For example, a Count of 3 gives 0, 1 or 2. File.ReadAllBytes reads the whole file
        // and throws if the path cannot be read.
        if (ArenaInfoList!=null&&ArenaInfoList.Count>0)
        {
            file = ArenaInfoList[UnityEngine.Random.Range(0, ArenaInfoList.Count)];
            bytes = File.ReadAllBytes(file);
            
        }
       
        #endregion
        // The state is recorded before teardown, so the previous state is kept in m_LastState
        // while the scene changes.
        m_LastState = m_CurrentState;
        m_CurrentState = state;
        NextScene = strName;
        GameObject mainControl = GameObject.Find("MainControl");
        //优化：在切换到新场景前发送一次协议数据给服务器
        if (file!=null&&bytes!=null)
        {
            Debug.Log("xxxxx----1111 MD5= "+HashSecurity.GetHashString(bytes));
            // The arena report is sent with type 2, the hash string that HashSecurity computes
            // over the file bytes, and the file path. It goes out before the scene is torn down.
            CClientSendMessage.SendArenaInfo(2, HashSecurity.GetHashString(bytes), file);
        }
        
       

        // SceneDestroy runs only when an object named "MainControl" exists and has a SceneControl.
        if (mainControl != null)
        {
            SceneControl sc = mainControl.GetComponent<SceneControl>();
            if (sc != null)
            {
                sc.SceneDestroy();
            }
        }
        // City players are destroyed and the static reference is cleared, so the next scene does
        // not reach the old city controller through CityControl.mSelf.
        if (CityControl.mSelf != null)
        {
            CityControl.mSelf.DestroyAllPlayer();
            CityControl.mSelf = null;
        }
        Application.LoadLevel("LoadingScene");
    }
}

/*
 * Runs the tutorial guide: it turns client events (quests accepted or finished, entering the hall
 * or PVP UI, level-ups, PVE failures, passed scenes, new items) into table-driven guide steps and
 * delayed hint boxes. Init subscribes to the client events and loads every PopUp row, and Clear
 * undoes both, so Init must run before any step can be found. PopUp(id) dispatches one step by its
 * type, and some step types chain straight on to NextPopUp. Hint events wait in m_DelayHandleEVT
 * and m_UnlockHeroSceneEVT until Update's periodic PutEventIntoScreen shows them, one at a time,
 * while the city scene is awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideManager 
{
    public delegate void OnGuideSectionOver();
    public delegate void OnOpenGuideDialog(PopUp pop);
    public delegate void OnOpenGuideIcon(PopUp pop);
    public delegate void OnOpenGameHallBGGuideIcon(PopUp pop);
    public delegate void OnOpenPVPMainGuideIcon(PopUp pop);
    public delegate void OnBagGuide( long itemId );

    public event OnGuideSectionOver GuideSectionOver = null;
    public event OnBagGuide BagGuide = null;
    public event OnOpenGuideDialog OpenGuideDialog = null;
    public event OnOpenGuideIcon OpenGuideIcon = null;
    public event OnOpenGameHallBGGuideIcon OpenGameHallBGGuideIcon = null;
    public event OnOpenPVPMainGuideIcon OpenPVPMainGuideIcon = null;

	/// <summary>
	/// Guide steps keyed by their table ID; filled by Init and emptied by Clear.
	/// </summary>
	private Dictionary<int, PopUp>				m_PopUps = new Dictionary<int, PopUp>();

    /// <summary>
    /// Pending hero-scene unlock tip; OnScenePassed clears it before enqueueing, so it holds at
    /// most one event.
    /// </summary>
    private Queue<GuideTriggerEvent>            m_UnlockHeroSceneEVT = new Queue<GuideTriggerEvent>();
    /// <summary>
    /// Hint events queued by OnPVEFailed, OnLevelUp and OnCreateItem; PutEventIntoScreen shows them
    /// one per pass, and OnLeaveHall drops any still waiting.
    /// </summary>
    private List<GuideTriggerEvent>             m_DelayHandleEVT = new List<GuideTriggerEvent>();
    /// <summary>
    /// Names of main-UI buttons already unlocked, added by InitOpenedButton and OpenButton and
    /// queried by ButtonOpened.
    /// </summary>
    private HashSet<string>                     m_OpenedButtons = new HashSet<string>();
    public bool                                 reconnect = false;
    public bool                                 openNewFunc = false;
    /// <summary>
    /// Scene ID stored by OnEnterPVPScene and consumed by OnScenePassed; zero means no scene is
    /// recorded.
    /// </summary>
    private int                                 m_RecodeFirstScene = 0;
    public bool                                 isShowGuideClick = false;
    
    /// <summary>
    /// -1 means no step is waiting; a step that opens its UI sets it back to -1, and PopUp(-1) ends
    /// the section.
    /// </summary>
    public int m_CurrentPopUp = 0; // 当前执行到第几个指引

    /// <summary>
    /// Returns null for an ID with no loaded step, for example before Init or after Clear.
    /// </summary>
    public PopUp GetPopUp( int Id )
    {
        if( m_PopUps.ContainsKey( Id ) )
            return m_PopUps[ Id ];
        return null;
    }

    public bool ButtonOpened( string strBtn )
    {
        return m_OpenedButtons.Contains( strBtn);
    }

    // 在登陆游戏类里初始化，否则登陆后不能显示popup时间表中第一个popup
    public void Init()
	{	
        // Each handler is added as a new delegate instance; the matching -= in Clear still removes
        // it, because delegates for the same method and target compare equal.
        Singleton<Client>.Instance.QuestAccepted    += new Client.OnQuestAccepted( OnQuestAccepted );
        Singleton<Client>.Instance.QuestFinished    += new Client.OnQuestFinished( OnQuestFinished );
        Singleton<Client>.Instance.EnterHall += new Client.OnEnterHall(OnEnterHall);
        Singleton<Client>.Instance.EnterPVPUIScene += new Client.OnEnterPVPUIScene(OnEnterPVPUIScene);
        Singleton<Client>.Instance.ExpLevelChanged += new Client.OnExpLevelChanged(OnLevelUp);
        Singleton<Client>.Instance.LeaveHall += new Client.OnLeaveHall( OnLeaveHall );
        
        // Builds one PopUp per table row index; Dictionary.Add throws if two rows share an ID.
        for ( int i = 0; i < CDataMgr.PopUp.GetRecordCount(); i++ )
        {
            PopUp PopUp = new PopUp( i );
            m_PopUps.Add( PopUp.ID, PopUp );
        }
    }

    public void Clear()
    {
        Singleton<Client>.Instance.QuestAccepted -= new Client.OnQuestAccepted(OnQuestAccepted);
        Singleton<Client>.Instance.QuestFinished -= new Client.OnQuestFinished(OnQuestFinished);
        Singleton<Client>.Instance.EnterHall -= new Client.OnEnterHall(OnEnterHall);
        Singleton<Client>.Instance.EnterPVPUIScene -= new Client.OnEnterPVPUIScene(OnEnterPVPUIScene);
        Singleton<Client>.Instance.ExpLevelChanged -= new Client.OnExpLevelChanged(OnLevelUp);
        Singleton<Client>.Instance.LeaveHall -= new Client.OnLeaveHall(OnLeaveHall);
        m_PopUps.Clear();
        m_OpenedButtons.Clear();
    }

    /// <summary>
    /// Rebuilds the unlocked-button set from quest progress, for example after login. Nothing is
    /// unlocked while the player still holds the default quest, or when MainUIPanel is not in the
    /// scene.
    /// </summary>
    public void InitOpenedButton()
    {
        if ( Client.QuestMgr.ContainsQuest( CPlayerConfig.DefaultQuest ) )
            return;
        
        GameObject main = GameObject.Find( "MainUIPanel" );
        if ( main != null )
        {
            for ( int i = 0; i < CDataMgr.ButtonOpen.GetRecordCount(); i++ )
            {
                int questid = CDataMgr.ButtonOpen.GetDataByNumber<int>( i, WDB_ButtonOpen.QuestID );
                // A button counts as opened once its unlocking quest is accepted, finishable or
                // finished.
                if ( Client.QuestMgr.AcceptedQuests.Contains( questid ) || Client.QuestMgr.FinishableQuests.Contains( questid ) ||
                     Client.QuestMgr.FinishedQuests.Contains( questid )  )
                {
                    string openName = CDataMgr.ButtonOpen.GetDataByNumber<string>( i, WDB_ButtonOpen.OpenName );
                    m_OpenedButtons.Add( openName );

                    string funcName = CDataMgr.ButtonOpen.GetDataByNumber<string>( i, WDB_ButtonOpen.FuctionName );
                    // Calls the row's named method on the main panel with the button name;
                    // DontRequireReceiver makes a missing method a silent no-op.
                    main.SendMessage( funcName, openName, SendMessageOptions.DontRequireReceiver );
                }
            }
        }
    }

	public void Update()
	{
        // Polls the delayed hints every 30th frame, for example twice a second at 60 fps, rather
        // than every frame.
        if ( Time.frameCount % 30 == 0 )
            PutEventIntoScreen();
        
        if ( m_CurrentPopUp == -1 )
            return;
    }

    /// <summary>
    /// Runs one guide step. -1 raises GuideSectionOver and stops. An ID with no loaded step returns
    /// quietly but stays in m_CurrentPopUp. Types without a case do nothing.
    /// </summary>
    public void PopUp( int id ) 
    {
        m_CurrentPopUp = id;
        if(m_CurrentPopUp == -1)
        {
            if ( GuideSectionOver != null )
                GuideSectionOver( );
            return;
        }
        if( !m_PopUps.ContainsKey( id ) )
            return;

        PopUp pop = m_PopUps[ id ];

        switch( pop.Type )
        {
        case PopUpType.PT_NPC:
        case PopUpType.PT_OpenClub:
            OpenDialog( pop );
            break;
        case PopUpType.PT_OpenButton:
            OpenButton( pop );
            break;
        case PopUpType.PT_Icon:
            OpenIcon( pop );
            break;
        case PopUpType.PT_GameHallBGIcon:
            OpenGameHallBGIcon(pop);
            break;
        case PopUpType.PT_PVPMainUI:
            OpenPVPMainIcon(pop);
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Routes a queued hint event to the builder for its trigger type; a type without a case shows
    /// nothing but is still removed by PutEventIntoScreen.
    /// </summary>
    private void GuideHint( GuideTriggerEvent et )
    {
        switch( et.type )
        {
            case GuideTrigger.GT_PVEFailed:
                OpenTipOfMakeSelfStrenger( et );
                break;
            case GuideTrigger.GT_LevelUp:
                OpenTipForLevelUp( et );
                break;
            case GuideTrigger.GT_ObtainBetterItem:
                OpenTipOfObtainBetterItem( et );
                break;
            case GuideTrigger.GT_ObtainCraft:
                OpenTipOfObtainCraft( et );
                break;
        }
    }

    /// <summary>
    /// The step counts as handled only when a listener exists; with no subscriber m_CurrentPopUp
    /// keeps the step ID.
    /// </summary>
    private void OpenDialog( PopUp pop )
    {
        if (OpenGuideDialog != null)
        {
            m_CurrentPopUp = -1;
            OpenGuideDialog(pop);
        }
    }

    /// <summary>
    /// Unlocks the main-UI button named by the ButtonOpen row that Param points to, then continues
    /// straight on to NextPopUp, so several button steps can run in one call.
    /// </summary>
    private void OpenButton( PopUp pop )
    {
        Client.GuideMgr.openNewFunc = true;

        // Without MainUIPanel nothing is unlocked and the chain stops here, with m_CurrentPopUp
        // still set to this step.
        GameObject main = GameObject.Find( "MainUIPanel" );
        if ( main != null )
        {
            m_CurrentPopUp = -1;
            int index = pop.Param;
            string openName = CDataMgr.ButtonOpen.GetData<string>( index, WDB_ButtonOpen.OpenName );
            m_OpenedButtons.Add( openName );

            string funcName = CDataMgr.ButtonOpen.GetData<string>( index, WDB_ButtonOpen.FuctionName );
            main.SendMessage( funcName, openName, SendMessageOptions.DontRequireReceiver );

            // Recurses into the next step; a NextPopUp of -1 ends the section through
            // GuideSectionOver.
            PopUp( pop.NextPopUp );
        }
    }

    /// <summary>
    /// Handles icon steps. An "Item:" window name first points the bag at an item, and a "#" suffix
    /// gives a fallback step to use when the window is absent.
    /// </summary>
    private void OpenIcon( PopUp pop )
    {
        if( pop.WindowName.Contains("Item:") )
        {
            // Skips the five characters of "Item:"; for example "Item:12,34" yields "12,34", which
            // is tried id by id.
            string strID = pop.WindowName.Substring( 5 );
            string[] itemids = strID.Split( ',' );
            foreach( string strid in itemids )
            {
                int id = 0;
                if ( int.TryParse( strid, out id ) )
                {
                    int prof = CDataMgr.Item.GetData<int>( id, CItemTableField.UseProfession );
                    // -1 means any profession; otherwise the value is a bit mask matched against 1
                    // << occupation, so occupation 2 needs exactly 4.
                    if ( prof == -1 || prof == ( 1 << Client.ClientRole.occupation ) )
                    {
                        System.Collections.ArrayList itemarr = Client.Inventory.FindItem( id );
                        if ( itemarr.Count > 0 )
                        {
                            CItem item = (CItem)itemarr[0];
                            if ( BagGuide != null )
                                BagGuide( item.m_lItemID );
                            // Only the first listed item the player owns is reported, using the
                            // first matching inventory instance.
                            break;
                        }
                    }
                }
            }
        }

        int targetpoup = 0;
        if ( pop.WindowName.Contains( "#" ) )
        {
            // "Panel#15" becomes WindowName "Panel" with fallback step 15. The name is written
            // back onto the shared PopUp, so later runs of this step find no "#" and have no
            // fallback.
            string[] arr = pop.WindowName.Split( '#' );
            pop.WindowName = arr[0];
            targetpoup = System.Convert.ToInt32( arr[1] );
        }

        // If the window is missing and there is no fallback, nothing happens and m_CurrentPopUp
        // keeps this step.
        GameObject window = GameObject.Find( pop.WindowName  );
        if ( window != null )
        {
            m_CurrentPopUp = -1;

            MainFunctionButtonMove btnMove = window.GetComponent<MainFunctionButtonMove>();
            if ( btnMove != null )
            {
                // A button that is currently inside is clicked first, and the guide then moves
                // straight on to the next step.
                if ( btnMove.Inside )
                {
                    window.SendMessage( "OnClick" );
                }
                    
                PopUp( pop.NextPopUp );
            }
            else
            {
                if(OpenGuideIcon != null)
                {
                    OpenGuideIcon(pop);            
                }
            }
        }
        else if ( targetpoup > 0 )
        {
            // Records the jump on the step, then runs the fallback step at once.
            pop.NextPopUp = targetpoup;
            PopUp( targetpoup );
        }

    }

    /// <summary>
    /// Unlike the other openers, this one leaves m_CurrentPopUp unchanged.
    /// </summary>
    private void OpenGameHallBGIcon(PopUp pop)
    {
        if(OpenGameHallBGGuideIcon != null)
        {
            OpenGameHallBGGuideIcon(pop);
        }
    }

    /// <summary>
    /// Only acts while a PVPMain object exists; the step counts as handled even when no listener is
    /// subscribed.
    /// </summary>
    private void OpenPVPMainIcon(PopUp pop)
    {
        GameObject window = GameObject.Find("PVPMain");
        if (window != null)
        {
            m_CurrentPopUp = -1;
            if(OpenPVPMainGuideIcon != null)
            {
                OpenPVPMainGuideIcon(pop);
            }
        }
    }

    private void OpenMercenaryClub( PopUp pop )
    {
        OpenDialog( pop );
    }

    /// <summary>
    /// param2 holds a single hint ID, already picked at random by OnPVEFailed; int.Parse throws if
    /// it is not numeric.
    /// </summary>
    private void OpenTipOfMakeSelfStrenger( GuideTriggerEvent et )
    {
        string title, message, icon, linkbtn;
        title = message = icon = linkbtn = string.Empty;

        int hintid = int.Parse( et.param2 );
        FetchHintMessage( hintid, out title, out message, out icon, out linkbtn );

        GameObject parent = GameObject.Find( "GameHallUI" );
        GuideHintBox box = new GuideHintBox();
        box.Show( message, title, icon, linkbtn, parent, parent );
    }

    /// <summary>
    /// param1 carries the guide row's Extra text, which selects the value formatted into {0} of the
    /// hint message.
    /// </summary>
    private void OpenTipForLevelUp( GuideTriggerEvent et )
    {
        string title, message, icon, linkbtn;
        title = message = icon = linkbtn = string.Empty;

        int hintid = int.Parse( et.param2 );
        FetchHintMessage( hintid, out title, out message, out icon, out linkbtn );

        string extra = et.param1;
        if ( extra.Contains( "skill:" ) )
        {
            // Skips the six characters of "skill:"; for example "skill:101,102" tries 101 and then
            // 102.
            string strIds = extra.Substring( 6 );
            string[] skillids = strIds.Split( ',' );
            foreach( string id in skillids )
            {
                int nskillid = 0;
                if ( int.TryParse( id, out nskillid ) )
                {
                    int prof = CDataMgr.Skills.GetData<int>( nskillid, WDB_SkillTableField.UseProfession );
                    // Only skills usable by the role's profession are used: -1 means any,
                    // otherwise the mask must equal 1 << occupation.
                    if (prof == -1 || prof == (1 << Client.ClientRole.occupation))
                    {
                        string skillname = CDataMgr.Skills.GetData<string>(nskillid, WDB_SkillTableField.Skill_Name);
                        message = string.Format(message, skillname);
                    }
                }
            }
        }
        else if ( extra.Contains( "box:" ) )
        {
            // Skips the four characters of "box:" and formats in that item's name; a non-numeric
            // ID leaves the message unformatted.
            string strID = extra.Substring( 4 );
            int nID = -1;
            if ( int.TryParse( strID, out nID ) )
            {
                string itemname = CDataMgr.Item.GetData<string>( nID, CItemTableField.ItemName );
                message = string.Format( message, itemname );
            }
        }
        else if(extra.Contains("quest:"))
        {

        }

        GameObject parent = GameObject.Find( "GameHallUI" );
        GuideHintBox box = new GuideHintBox();
        box.Show( message, title, icon, linkbtn, parent, parent );
    }

    private void OpenTipOfObtainBetterItem( GuideTriggerEvent et )
    {
        string title, message, icon, linkbtn;
        title = message = icon = linkbtn = string.Empty;

        int hintid = int.Parse( et.param2 );
        FetchHintMessage( hintid, out title, out message, out icon, out linkbtn );

        CItemProto proto = new CItemProto();
        // param1 is the new item's ID; if the prototype cannot be loaded, no box is shown.
        if ( !proto.Init( int.Parse( et.param1 ) ) )
            return;

        string msg = string.Format(message, proto.GetColorName());

        GameObject parent = GameObject.Find("GameHallUI");
        GuideHintBox box = new GuideHintBox();
        box.Show( msg, title, icon, linkbtn, parent, parent );
    }

    /// <summary>
    /// Shows the unlock box with the hero scene's name; this relies on GetScene returning a scene
    /// for the queued ID.
    /// </summary>
    private void OpenTipOfUnlockHeroScene( int herosceneid )
    {
        GameScene scene = Client.BattleMgr.GetScene( herosceneid );
        GameObject parent = GameObject.Find("GameHallUI");
        EnterHeroSceneBox box = new EnterHeroSceneBox();
        box.Show( scene.Name, parent );
    }

    // 延时处理合成表现，增强点数必须在UnlockHeroScene之后
    private void OpenTipOfObtainCraft( GuideTriggerEvent et )
    {
        // param1 is the base item's ID from the enhance container. The hint is shown only while
        // that item still maps to a crafted equipment.
        int equitemid = int.Parse( et.param1 );
        CItem edequip = ItemOperator.EquipCraftOperator.FindEquipDeCraft( equitemid );
        if ( edequip == null )
            return;

        string title, message, icon, linkbtn;
        title = message = icon = linkbtn = string.Empty;

        // param2 holds one hint ID, so the random pick always returns it; for example "57" splits
        // to one entry and yields 57.
        int hintid = RandSelectOneHint( et.param2 );
        FetchHintMessage( hintid, out title, out message, out icon, out linkbtn );

		string msg = string.Format( message, edequip.GetName() );

        GameObject parent = GameObject.Find( "GameHallUI" );
        GuideHintBox box = new GuideHintBox();
        // This Show overload also receives the base item ID, so the box can link to OpenCraft for
        // it.
        box.Show( msg, title, icon, linkbtn, equitemid, parent, parent );
    }

    /// <summary>
    /// Opens the EquipCraft UI in new-equipment mode for the equipment the base item maps to; an
    /// unmapped ID does nothing.
    /// </summary>
    public void OpenCraft( int equitemid )
    {
        CItem edequip = ItemOperator.EquipCraftOperator.FindEquipDeCraft( equitemid );
        if ( edequip == null )
            return;
        Client.DoOpenUI( new OpenEquipCraftData( ( byte )EquipCrafUIType.craftNewEquip, edequip ), "EquipCraft" );
    }

    /// <summary>
    /// Every Guide row with trigger GT_AcceptQuest and this quest as its parameter starts its step,
    /// so later matches overwrite m_CurrentPopUp.
    /// </summary>
    private void OnQuestAccepted( int questId )
    {
        for( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
        {
            int trigger = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.Trigger );
            int extra = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.TriggerParam );
            int nextquest = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.FinishableQuest );
            if ( trigger == (int)GuideTrigger.GT_AcceptQuest && extra == questId )
            {
                // A FinishableQuest of -1 means no condition; otherwise that quest must already be
                // finishable.
                if ( nextquest == -1 ||  Client.QuestMgr.FinishableQuests.Contains( nextquest ) )
                {
                    int nextpopup = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.PopUp );
                    PopUp( nextpopup );
                }
            }
        }
    }

    /// <summary>
    /// Works like OnQuestAccepted, but for GT_FinishQuest rows.
    /// </summary>
    private void OnQuestFinished(int questId)
    {
        for( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
        {
            int trigger = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.Trigger );
            int extra = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.TriggerParam );
            int nextquest = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.FinishableQuest );
            if (trigger == (int)GuideTrigger.GT_FinishQuest && extra == questId)
            {
                if ( nextquest == -1 || Client.QuestMgr.FinishableQuests.Contains( nextquest ) )
                {
                    int nextpopup = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.PopUp);
                    PopUp(nextpopup);
                }
            }
        }
    }

    // 玩家进入游戏主界面
    private void OnEnterHall()
    {
        // Only the first qualifying GT_EnterHall row starts, and the return also skips the
        // reconnect check below.
        for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
        {
            int trigger = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.Trigger );
            int nextquest = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.FinishableQuest );
            if ( trigger == (int)GuideTrigger.GT_EnterHall )
            {
                if ( nextquest == -1 || Client.QuestMgr.FinishableQuests.Contains( nextquest ) )
                {
                    int nextpopup = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.PopUp );
                    PopUp( nextpopup );
                    return;
                }
            }
        }

        if ( reconnect )
        {
            // reconnect is one-shot: it is cleared here, whether or not a step is started.
            reconnect = false;

            for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
            {
                int questid = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.TriggerParam );
                
                // Any guide row whose trigger parameter is an acceptable or finishable quest
                // restarts the guide at step 9; the search stops at the first hit.
                if ( Client.QuestMgr.AcceptableQuests.Contains( questid ) || Client.QuestMgr.FinishableQuests.Contains( questid ) )
                {
                    PopUp( 9 );
                    break;
                }
            }
        }
    }

    // 玩家离开游戏大厅
    private void OnLeaveHall()
    {
        // Drops hints that were not shown yet, so they are not replayed on the next visit to the
        // hall.
        m_DelayHandleEVT.Clear();
    }

    private void OnEnterPVE( int sceneId )
    {
    }

	// 玩家是否通关集结基地之前的最后一个场景
	public void OnEnterPVPScene()
	{
        // Stores the current scene ID only when GetFirstOpenedScene reports something other than
        // -1 for it; OnScenePassed consumes it.
        if (Client.BattleMgr.GetFirstOpenedScene(Client.CurrentScene.ID) != -1)
        {
            m_RecodeFirstScene = Client.CurrentScene.ID;
        }
	}

	private void OnEnterPVPUIScene()
	{
		// Every row with trigger value 3 and a met FinishableQuest condition starts its step.
		for( int i = 0; i < CDataMgr.Guide.GetRecordCount() ; i++ )
		{
			int trigger = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.Trigger );
            int nextquest = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.FinishableQuest);
			if ( trigger == 3 )
			{
                if (nextquest == -1 || Client.QuestMgr.FinishableQuests.Contains(nextquest))
                {
                    int nextpopup = CDataMgr.Guide.GetDataByNumber<int>(i, WDB_GuideField.PopUp);
                    PopUp(nextpopup);
                }
			}
		}
	}

	// 玩家在PVE中挑战失败
	public void OnPVEFailed()
	{
        // Each GT_PVEFailed row whose Extra level range contains the role's level queues one hint,
        // picked at random from the row's group with its table priority.
        for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
        {
            int trigger = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.Trigger );
            if ( trigger == ( int )GuideTrigger.GT_PVEFailed )
            {
                string levelrange = CDataMgr.Guide.GetDataByNumber<string>( i, WDB_GuideField.Extra );
                if ( IsLevelMatch( levelrange ) == false )
                    continue;

                string hintgroup = CDataMgr.Guide.GetDataByNumber<string>( i, WDB_GuideField.GuideHint );
                int hintid = RandSelectOneHint( hintgroup );

                GuideTriggerEvent et = new GuideTriggerEvent();
                et.type = GuideTrigger.GT_PVEFailed;
                et.param2 = hintid.ToString();
                et.priority = FetchPriority( hintid );
                m_DelayHandleEVT.Add( et );
            }
        }
        
    }

    /// <summary>
    /// Shows delayed guide content only while the city scene is awake, so events raised elsewhere
    /// wait until the player is back in the hall.
    /// </summary>
    private void PutEventIntoScreen()
    {
        CityControl citysc = CityControl.GetCitySceneControl();
        if ( citysc == null || !citysc.IsAwake )
            return; // 当前不处于大厅时则延迟处理

        // The hero-scene tip waits while the battle award particles are still showing.
        if ( m_UnlockHeroSceneEVT.Count > 0 && !Client.BattleMgr.IsShowBattleAwardParticle )
        {
            GuideTriggerEvent et = m_UnlockHeroSceneEVT.Dequeue();
            OpenTipOfUnlockHeroScene( int.Parse( et.param2 ) );
        }

        if ( m_DelayHandleEVT.Count > 0 )
        {
            // Only one hint box at a time: while a GuideHintBox clone exists, queued events stay
            // in the list.
            GameObject box = GameObject.Find( "GuideHintBox(Clone)" );
            if ( box != null )
                return;

            // Sorts with GuideTriggerEvent's own ordering, then shows and removes the first entry;
            // a later event can still move ahead of older ones on the next pass.
            m_DelayHandleEVT.Sort();
            GuideTriggerEvent et = m_DelayHandleEVT[0];
            GuideHint( et );
            m_DelayHandleEVT.RemoveAt( 0 );
        }
    }

    // 玩家升级时可能会升级的值包括：LV、强度、SP、HP、MP、属性点
    private void OnLevelUp( bool isup )
    {
        // Ignores level changes reported with isup false.
        if ( !isup )
            return;
        
        for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
        {
            int trigger = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.Trigger );
            int extra = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.TriggerParam );
            // Only rows whose trigger parameter equals the role's new level apply; for example a
            // row with 20 fires on reaching level 20.
            if ( trigger == ( int )GuideTrigger.GT_LevelUp && extra == Client.ClientRole.level )
            {
                string hintgroup = CDataMgr.Guide.GetDataByNumber<string>( i, WDB_GuideField.GuideHint );
                int hintid = RandSelectOneHint( hintgroup );

                GuideTriggerEvent et = new GuideTriggerEvent();
                et.type = GuideTrigger.GT_LevelUp;
                // The Extra column, such as "skill:..." or "box:...", travels in param1 to
                // OpenTipForLevelUp.
                et.param1 = CDataMgr.Guide.GetDataByNumber<string>( i, WDB_GuideField.Extra );
                et.param2 = hintid.ToString();
                et.priority = FetchPriority( hintid );
                m_DelayHandleEVT.Add( et );
            }
        }
    }

    // 玩家完成一场战斗，此时关卡一定先解锁，玩家可能获取到英雄模式通关角标，也可能获取到增强根基的材料
    public void OnScenePassed( int sceneid, List<net_protocol.PBAward> awards )
    {
        // Runs only after OnEnterPVPScene has recorded a scene, and that record is consumed by
        // this call.
        if ( m_RecodeFirstScene == 0 )
            return;
        
        // 进度1：若此为首次通过英雄关卡
        // 代码实现上也可以监听OnHeroRatingUpdated，本地版数据被动更新才会触发此消息
        int heroscene = Client.BattleMgr.QueryHeroSceneByCommonSceneID( sceneid );
        // Queues the tip only when the passed scene has a hero counterpart and is the recorded
        // scene, replacing any earlier pending tip.
        if ( heroscene != -1 && m_RecodeFirstScene == sceneid )
        {
            m_UnlockHeroSceneEVT.Clear();
            GuideTriggerEvent et = new GuideTriggerEvent();
            et.type = GuideTrigger.GT_UnlockHeroScene;
            et.param2 = heroscene.ToString();
            m_UnlockHeroSceneEVT.Enqueue( et );
        }

        // Reset for every recorded scene, so each recording leads to at most one tip.
        m_RecodeFirstScene = 0;
    }

    // 玩家获取可以合成增强根基的材料，由UnlockHeroScene中延时处理较为合理
    public void OnCreateItem( CItem newitem )
    {
        for ( int i = 0; i < CDataMgr.Guide.GetRecordCount(); i++ )
        {
            int trigger = CDataMgr.Guide.GetDataByNumber<int>( i, WDB_GuideField.Trigger );
            if ( trigger == ( int )GuideTrigger.GT_ObtainBetterItem )
            {
                // Items of quality 2 or lower never trigger the better-item hint.
                if ( newitem.GetQuality() <= 2 )
                    continue;

                string levelrange = CDataMgr.Guide.GetDataByNumber<string>( i, WDB_GuideField.Extra );
                if ( IsLevelMatch( levelrange ) == false )
                    continue;

                if ( IsBetterEquipment( newitem ) )
                {
                    string hintgroup = CDataMgr.Guide.GetDataByNumber<string>( i, WDB_GuideField.GuideHint );
                    int hintid = RandSelectOneHint( hintgroup );

                    GuideTriggerEvent et = new GuideTriggerEvent();
                    et.type = GuideTrigger.GT_ObtainBetterItem;
                    et.param1 = newitem.GetID().ToString();
                    et.param2 = hintid.ToString();
                    et.priority = FetchPriority( hintid );
                    m_DelayHandleEVT.Add( et );

                    // Each qualifying row queues its own hint, so several GT_ObtainBetterItem rows
                    // can queue several.
                    continue;
                }
            }
            else if ( trigger == ( int )GuideTrigger.GT_ObtainCraft )
            {
                // Empty or zero-capacity enhance containers skip the craft hint for this row.
                CContainer container = Client.Inventory.GetContainerEx( ( int )RoleContainerType.enhance_base );
                if ( container == null || container.GetCapability() == 0 )
                    continue;

                for( int j = 0; j < container.GetCapability(); j++ )
                {
                    CItem synitem = container.LookItem( j );
                    if ( synitem == null )
                        continue;

                    CItem edEquip = ItemOperator.EquipCraftOperator.FindEquipDeCraft( synitem.GetID() );
                    // Matches when a base item in the container maps to the newly created item.
                    // param1 stores the base item's ID, and only the first match per row is
                    // queued.
                    if ( edEquip != null && edEquip.GetID() == newitem.GetID() )
                    {
                        string hintgroup = CDataMgr.Guide.GetDataByNumber<string>( i, WDB_GuideField.GuideHint );
                        int hintid = RandSelectOneHint( hintgroup );

                        GuideTriggerEvent et = new GuideTriggerEvent();
                        et.type = GuideTrigger.GT_ObtainCraft;
                        et.param1 = synitem.GetID().ToString();
                        et.param2 = hintid.ToString();
                        et.priority = FetchPriority( hintid );
                        m_DelayHandleEVT.Add( et );

                        break;
                    }
                }
            }
        }
    }

    #region Utilities

    /// <summary>
    /// Reads a hint row. Title and Message hold text indices that are resolved to strings, while
    /// Icon and LinkButton are returned as stored.
    /// </summary>
    private void FetchHintMessage( int hintid, out string title, out string msg, out string iconname, out string linkbtn )
    {
        iconname = CDataMgr.GuideHint.GetData<string>( hintid, WDB_GuideHint.Icon );
        linkbtn = CDataMgr.GuideHint.GetData<string>( hintid, WDB_GuideHint.LinkButton );
        int msgindex = CDataMgr.GuideHint.GetData<int>( hintid, WDB_GuideHint.Title );
        int contentindex = CDataMgr.GuideHint.GetData<int>( hintid, WDB_GuideHint.Message );
        title = CDataMgr.GetText( msgindex );
        msg = CDataMgr.GetText( contentindex );
    }

    private int RandSelectOneHint( string hintgroup )
    {
        char[] delimiter = ",".ToCharArray();
        // For example "3,7,9" gives three entries; Range(0, 3) returns 0 to 2, so index 1 yields
        // 7. An empty group gives index 0 of an empty array, which throws.
        string[] psgrp = hintgroup.Split( delimiter, System.StringSplitOptions.RemoveEmptyEntries );
        int rnd = UnityEngine.Random.Range( 0, psgrp.Length );
        return int.Parse( psgrp[rnd] );
    }

    /// <summary>
    /// Collapses the list to its single highest-priority event; ties keep the earliest. If every
    /// priority is -100 or lower, the list ends up holding only a null.
    /// </summary>
    private void UniqueMaxPriorityEvent( List<GuideTriggerEvent> eventlist )
    {
        if ( eventlist.Count > 1 )
        {
            int maxpriority = -100;
            GuideTriggerEvent maxevent = null;
            foreach( GuideTriggerEvent et in eventlist )
            {
                if ( et.priority > maxpriority )
                {
                    maxevent = et;
                    maxpriority = et.priority;
                }
            }
            eventlist.Clear();
            eventlist.Add( maxevent );
        }
    }

    /// <summary>
    /// True only for equipment with attribute data that is not a gift item and is either the only
    /// copy in container 0 while its slot is empty, or has a strictly higher use level than what
    /// the slot holds.
    /// </summary>
    private bool IsBetterEquipment( CItem newitem )
    {
        CContainer equipcontainer = Client.Inventory.GetContainerEx( ( int )RoleContainerType.Equipment );
        if ( ConstantEquipAttrib.HasEquipAttrib( newitem.GetID() ) == false )
            return false;

        // 是否为礼包装备
        HashSet<int> giftequips = WDB_Gift.GetGiftEquips();
        foreach( int equipitemid in giftequips )
        {
            if ( equipitemid == newitem.GetID() )
                return false;
        }

        ConstantEquipAttrib constequip = new ConstantEquipAttrib( newitem.GetID() );
        int partid = constequip.GetData<int>( CEquipTableField.PartID );
        // The equipment part ID is used as the slot index in the equipment container.
        CItem item = equipcontainer.LookItem( partid );
        if ( item == null )
        {
            // 如果当前背包里的装备数量等于1，则引导
            CContainer container = Client.Inventory.GetContainerEx( 0 );
            int counter = 0;
            for ( int i = 0; i < container.GetCapability(); i++ )
            {
                CItem itemtemp = container.LookItem( i );
                if ( itemtemp == null )
                    continue;
                if ( itemtemp.GetID() == newitem.GetID() )
                    counter ++;
            }
            // Exactly one matching item ID in the container; with two or more copies no hint is
            // given.
            if ( counter == 1 )
                return true;
        }
        else
        {
            // 装备等级若大于当前此部件上已装备的装备
            if ( newitem.GetUseLevel() > item.GetUseLevel() )
                return true;
        }
        return false;
    }

    /// <summary>
    /// Priority comes straight from the hint row, so events with the same hint ID always share a
    /// priority.
    /// </summary>
    private int FetchPriority( int hintid )
    {
        return CDataMgr.GuideHint.GetData<int>( hintid, WDB_GuideHint.Priority );
    }

    /// <summary>
    /// "10~20" splits into 10 and 20, and levels 10 through 20 inclusive match. Any other number of
    /// parts returns false, and non-numeric bounds make int.Parse throw.
    /// </summary>
    private bool IsLevelMatch( string lvrange )
    {
        char[] delimiter = "~".ToCharArray();
        string[] psgrp = lvrange.Split( delimiter, System.StringSplitOptions.RemoveEmptyEntries );
        if ( psgrp.Length <= 0 || psgrp.Length != 2 )
            return false;
        int currentMaxLv = Client.ClientRole.level;
        if ( currentMaxLv >= int.Parse( psgrp[0] ) && currentMaxLv <= int.Parse( psgrp[1] ) )
            return true;
        return false;
    }

    #endregion
}

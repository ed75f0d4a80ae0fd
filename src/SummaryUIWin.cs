/*
 * Drives the post-battle result screen. Open or OpenCastle fills the statistics page. A fade
 * started by OnShowStar or by the ShowAwardPage coroutine then hands over to the prize page, and
 * the buttons send the player onward. The base class's Update calls ShowSummaryWindow every frame;
 * once mPropertyWindowWidgets is set and Client.CurrentScene.Award is still present, it fades the
 * statistics widgets and calls SwitchToPrizeWindow, which consumes the award and sets it to null
 * so the switch happens once. A full-screen collider lets a click skip straight to the prize page.
 * For the hero-weapon and money-activity battle types, a reward multiple can be chosen and paid
 * for in blue or red diamonds before leaving or replaying.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


/// <summary>
/// 新战斗结算
/// </summary>
public class SummaryUIWin : SummaryUIWinBase
{
    /// <summary>
    /// 属性结算界面
    /// </summary>
    public GameObject PropertyResultWindow;

    /// <summary>
    /// 星星界面
    /// </summary>
    public GameObject FirstShowInPropertyWindow;

    /// <summary>
    /// 最后一个星星特效
    /// </summary>
    public GameObject LastBlinkEffect;

    /// <summary>
    /// 战斗难度
    /// </summary>
    public UILabel BattleDifficultyLabel;

    /// <summary>
    /// 战斗连击
    /// </summary>
    public UILabel BattleComboLabel;

    /// <summary>
    /// 杀敌数量
    /// </summary>
    public UILabel BattleKillNumLabel;

    /// <summary>
    /// 战斗时间
    /// </summary>
    public UILabel BattleTimeUsedLabel;

    /// <summary>
    /// 角色名字
    /// </summary>
    public UILabel RoleNameLabel;

    /// <summary>
    /// 角色经验数
    /// </summary>
    public UILabel RoleExpNumLabel;
    /// <summary>
    /// Base amount of the main reward on the prize page; TxtIndex is the text id used to format it.
    /// RefreshClickState multiplies RoleExpNum by the chosen multiple, and RefreshStatus puts the
    /// plain value back.
    /// </summary>
    public long RoleExpNum;
    public int TxtIndex;

    /// <summary>
    /// 佣兵名字
    /// </summary>
    public UILabel MercenaryNameLabel;

    /// <summary>
    /// 佣兵经验数据
    /// </summary>
    public UILabel MercenaryExpLabel;
    /// <summary>
    /// Replay button, positioned and wired by ActiveButton only when IfOnceAngin finds a remaining
    /// entry count.
    /// </summary>
    public GameObject OnceAnginButton;


    /// <summary>
    /// Seconds since the fade countdown started. It is reset to zero whenever
    /// mPropertyWindowWidgets is collected, and it only advances while those widgets are set.
    /// </summary>
    protected float mPassedTime = 0.0f;
    /// <summary>
    /// Star count passed to Open; OnShowStar lights that many star slots.
    /// </summary>
    private int mStarNum;
    /// <summary>
    /// Combo count that SwitchToPrizeWindow turns into a combo level for the level area.
    /// </summary>
    private int mComboCount;

    public UILabel Lbl_Lb1;
    public UILabel Lbl_Lb2;
    public UILabel Lbl_Lb3;
    public UILabel Lbl_Lb4;
    public UILabel Lbl_TiShi;
    
    public GameObject StarGo;
    public GameObject comboImage;

    /// <summary>
    /// Set by OpenCastle. It makes the prize text append the castle's maximum experience after the
    /// gained experience.
    /// </summary>
    private bool bCastle;

    //属性结算部分分裂
    public GameObject SplitLinePrizeWin;
    public GameObject SplitLineResultWin;

    /// <summary>
    /// Widgets faded out before the prize page. This stays null until OnShowStar or ShowAwardPage
    /// fills it, and filling it is what starts the fade.
    /// </summary>
    protected UIWidget[] mPropertyWindowWidgets;
    private int curMultiNums;
    /// <summary>
    /// Chosen multi-reward column (0, 1 or 2), or -1 for none. It indexes the Multiple, BuyType and
    /// Number columns of lineData.
    /// </summary>
    private int buyTypeIndex;
    /// <summary>
    /// Buy-reward row for the current scene, loaded by RefreshClickState. It is set whenever
    /// buyTypeIndex is not -1, because only the click handlers change that index and each of them
    /// calls RefreshClickState.
    /// </summary>
    private WDBSheetLine lineData;
    #region UI
    /// <summary>
    /// 星星空列表
    /// </summary>
    public List<GameObject> EmptyStarList = new List<GameObject>();

    /// <summary>
    /// 星星特效列表
    /// </summary>
    public List<GameObject> ValidStarList = new List<GameObject>();
    #endregion

    private void Awake()
    {
        // Without this collider the screen receives no OnClick, so the click-to-skip path could
        // not run.
        AddCollider();

        // Starts with no reward multiple selected, so SendMultiGetMsg buys nothing unless the
        // player makes a choice.
        buyTypeIndex = -1;
    }

    public void Open( int time, int combo, int kill, int star )
    {
        // In the default scene the summary is skipped entirely and the client returns straight to
        // the hall.
        if (Client.CurrentScene.ID == CPlayerConfig.DefaultScene)
        {
            Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
            return;
        }

        SceneControl.mSelf.MainUI.SetActive(false);
        gameObject.SetActive(true);
        FirstShowInPropertyWindow.SetActive(true);

        // Level 2 picks the second difficulty text; level 1 and every other value share the first.
        if (Client.CurrentScene.Level == 1)
        {
            BattleDifficultyLabel.text = CDataMgr.GetText(EClientText.E_CT_2006);
        }
        else if (Client.CurrentScene.Level == 2)
        {
            BattleDifficultyLabel.text = CDataMgr.GetText(EClientText.E_CT_2007);
        }
        else
        {
            BattleDifficultyLabel.text = CDataMgr.GetText(EClientText.E_CT_2006);
        }

        TitleLabel.text = CDataMgr.GetText(EClientText.E_CT_40109);

        BattleTimeUsedLabel.text = time.ToString();
        BattleComboLabel.text = combo.ToString();
        BattleKillNumLabel.text = kill.ToString();
        // Stored for SwitchToPrizeWindow and OnShowStar, which run later.
        mComboCount = combo;
        mStarNum = star;

        // The tip line is used only for castle results, so it is hidden here.
        Lbl_TiShi.gameObject.SetActive(false);

        Lbl_Lb1.text = CDataMgr.GetText(EClientText.E_CT_2008);
        Lbl_Lb2.text = CDataMgr.GetText(EClientText.E_CT_2009);
        Lbl_Lb3.text = CDataMgr.GetText(EClientText.E_CT_2010);
        Lbl_Lb4.text = CDataMgr.GetText(EClientText.E_CT_2011);
    }

    public void OpenCastle( int resoult, int death, int group, int pass, int combo )
    {
        // Marks castle mode for the experience text built in SwitchToPrizeWindow.
        bCastle = true;

        SceneControl.mSelf.MainUI.SetActive(false);
        gameObject.SetActive(true);
        FirstShowInPropertyWindow.SetActive(true);

        Lbl_Lb1.text = string.Empty;

        BattleDifficultyLabel.text = string.Empty;

        // The three statistic labels are reused for death, group and pass counts. The star row is
        // hidden because castle results have no stars.
        BattleTimeUsedLabel.text = death.ToString();
        BattleComboLabel.text = group.ToString();
        BattleKillNumLabel.text = pass.ToString();

        StarGo.SetActive( false );
        Lbl_TiShi.gameObject.SetActive(true);

        // A result of 1 gets the first title and tip. Any other value uses the second pair, whose
        // tip formats in the group count.
        if (resoult == 1)
        {
            TitleLabel.text = CDataMgr.GetText(EClientText.E_CT_40112);  
            Lbl_TiShi.text = CDataMgr.GetText(EClientText.E_CT_7368);
        }
        else
        {
            TitleLabel.text = CDataMgr.GetText(EClientText.E_CT_40111);
            Lbl_TiShi.text = string.Format( CDataMgr.GetText(EClientText.E_CT_7369), group );
        }
        

        Lbl_Lb2.text = CDataMgr.GetText(EClientText.E_CT_7370);
        Lbl_Lb3.text = CDataMgr.GetText(EClientText.E_CT_7371);
        Lbl_Lb4.text = CDataMgr.GetText(EClientText.E_CT_7372); 
        mComboCount = combo;
        // Castle mode has no star step, so this coroutine starts the fade after a fixed
        // three-second wait. It is started by name because StopCoroutine with a string only stops
        // coroutines started that way.
        StartCoroutine( "ShowAwardPage" );
    }


    protected override void ShowSummaryWindow()
    {
        // Fade timing example: during the first second time only accumulates. From 1.0 to 1.5
        // seconds each widget's alpha drops by 2 per second, so an alpha of 1 reaches 0 just as
        // the 1.5-second mark calls SwitchToPrizeWindow. That call nulls the award, which ends
        // this check for good.
        if( mPropertyWindowWidgets != null && Client.CurrentScene.Award != null )
        {
            mPassedTime += Time.deltaTime;
            if( mPassedTime < 1.0f) return;

            for( int i = 0; i < mPropertyWindowWidgets.Length; ++i )
            {
                Color col = mPropertyWindowWidgets[i].color;
                col.a -= Time.deltaTime * 2.0f;
                mPropertyWindowWidgets[i].color = col;
            }

            if( mPassedTime >=  1.5f )
            {
                SwitchToPrizeWindow();
            }
        }
    }

    private IEnumerator ShowAwardPage()
    {
        // After the wait, collecting the widgets and resetting the timer starts the countdown in
        // ShowSummaryWindow.
        yield return new WaitForSeconds(3.0f);
        mPropertyWindowWidgets = PropertyResultWindow.GetComponentsInChildren<UIWidget>();
        mPassedTime = 0.0f;
    }

    private void OnDestroy()
    {
        // Ends the pending wait if the window is destroyed before it finishes, so no widgets are
        // collected on a destroyed object.
        StopCoroutine( "ShowAwardPage" );
    }

    protected override void ActiveButton()
    {
        // With replay, refresh sits at x -65 (activity types only), confirm at 120 and replay at
        // 305. Without replay, confirm takes 305 and refresh 120. Every button is on the row at y
        // -184.
        if (IfOnceAngin())
        {
            ConfirmButton.transform.localPosition = new Vector3(120, -184, 0);
            ConfirmButton.SetActive(true);
            if (Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_HEROWEAPON || Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_ACTIVITY_MONEY)
            {
                RefreshButton.transform.localPosition = new Vector3(-65, -184, 0);
                RefreshButton.SetActive(true);
            }
            OnceAnginButton.transform.localPosition = new Vector3(305, -184, 0);
            OnceAnginButton.SetActive(true);
            Button.SetDelegateToButton(OnceAnginButton, OnOnceAnginButtonClick);
        }
        else
        {
            ConfirmButton.transform.localPosition = new Vector3(305, -184, 0);
            ConfirmButton.SetActive(true);
            if (Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_HEROWEAPON || Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_ACTIVITY_MONEY)
            {
                RefreshButton.transform.localPosition = new Vector3(120, -184, 0);
                RefreshButton.SetActive(true);
            }
        }
       
        // Refresh is wired only for the two activity types that show it.
        if (Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_HEROWEAPON || Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_ACTIVITY_MONEY)
        {
            Button.SetDelegateToButton(RefreshButton, OnRefreshButtonClick);
        }
    }
    /// <summary>
    /// 继续点击
    /// </summary>
    private void OnRefreshButtonClick()
    {
        // The refresh button cancels a selected multiple.
        RefreshStatus();
    }
    //刷新界面数值
    private void RefreshStatus()
    {
        // With no multiple chosen there is nothing to undo. Otherwise the label returns to the
        // unmultiplied RoleExpNum in the same format RefreshClickState uses, MultiAwardGet is told
        // which option to reset, and the selection is cleared.
        if (buyTypeIndex != -1)
        {
            if (Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_HEROWEAPON)
                RoleExpNumLabel.text = CDataMgr.GetText(TxtIndex) + " +" + RoleExpNum;
            else
                RoleExpNumLabel.text = string.Format(CDataMgr.GetText(TxtIndex), RoleExpNum);
            MultiAwardGet.SendMessage("RefreshRadioBtn", buyTypeIndex);
            buyTypeIndex = -1;
        }
    }
    /// <summary>
    /// Returns -1 only when a chosen multiple cannot be paid for. Every other case, including no
    /// selection or buying not yet allowed, returns 1 so callers continue. Type 2 is checked
    /// against blue diamonds and type 3 against red; any other type is sent without a balance
    /// check. Example: a price of 50 with 30 blue diamonds shows tip -1444, clears the selection
    /// and returns -1.
    /// </summary>
    protected int SendMultiGetMsg()
    {
        if (canMultiAwardGet&&buyTypeIndex!=-1)
        {
            int type = (int)lineData.GetData(WDB_BuyReward.BuyType[buyTypeIndex]);
            //2 蓝钻;	3 红钻;
            int price =(int)lineData.GetData(WDB_BuyReward.Number[buyTypeIndex]);
            if (type == 2)
            {
                if (price > Client.BlueDiamond)//如果蓝钻不足，无法购买
                {
                    Client.DoTishiCentreSimple(-1444, 1);
                    RefreshStatus();
                    return -1;
                }
            }
            else if (type == 3)
            {
                if (price > Client.RedDiamond)//如果红钻不足，无法购买
                {
                    Client.DoTishiCentreSimple(-1445, 1);
                    RefreshStatus();
                    return -1;
                }
            }
            // The request carries the scene id and the multiple read earlier in RefreshClickState.
            CClientSendMessage.SendBuyReward( Client.CurrentScene.ID, curMultiNums);
        }
        return 1;
    }

    protected override void OnConfirmButtonClick()
    {
        base.OnConfirmButtonClick();
        // When a quest sends the player to the battle map, the summary is left through that map
        // instead of a scene load.
        if (CheckAndOpenBattleMap())
        {
            return;
        }
        // A failed payment keeps the player on this screen with the selection reset.
        if (SendMultiGetMsg() == -1)
        {
            return;
        }

        if (Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_ACTIVITY_MONEY || Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_HEROWEAPON)
        {
            // The activity type is cleared before routing, so the PVE_0 branch below no longer
            // sees these two types.
            Client.CurrentScene.PveOne_Type = EPveOneType.E_Undefined;
        }

        // PVE_1 scenes go to the tower room or to a lobby chosen by PveMoreType; a PveMoreType
        // matching neither value loads no scene. PVE_0 scenes route by entry business type, and
        // the wings type sends a data request instead of loading a level. Any other scene type
        // returns to the hall.
        if (SceneControl.mSelf.SceneType == (int)EScenePveType.E_SCENE_PVE_1)
        {
            if (Client.CurrentScene.IsTower==true)
            {
                Client.Instance.AsyncLoadLevel("RoomScene", EClientState.E_CS_RoomScene);
            }
            else
            {
                if (Client.CurrentScene.PveMoreType == (int)EScenePveMoreType.E_SCENE_PVE_DEF)
                {
                    Client.Instance.AsyncLoadLevel("PVEMore", EClientState.E_CS_PVEMore);
                }
                if (Client.CurrentScene.PveMoreType == (int)EScenePveMoreType.ePryMore)
                {
                    Client.Instance.AsyncLoadLevel("HeroPveMore", EClientState.E_CS_PVEMulity);
                }

            }
        }
        else if (SceneControl.mSelf.SceneType == (int)EScenePveType.E_SCENE_PVE_0)
        {
            if (Client.CurrentScene.PveOne_Type == (int)PBE_ENTRY_BUSINESS_TYPE.ePBHeroWeapon)
            {
                Client.Instance.AsyncLoadLevel("GodWeapon", EClientState.E_CS_GodWeapon);
                Client.Instance.IsOpenGwBattleMap = true;
            }
            else if (Client.CurrentScene.PveOne_Type == (int)PBE_ENTRY_BUSINESS_TYPE.ePBWingsPve)
            {
                Client.NetWork.SendNetEmptyMessage( NetOpcodes_C2SEnum.C2S_WING_GET_DATA );
            }
            else if (Client.CurrentScene.PveOne_Type == (int)PBE_ENTRY_BUSINESS_TYPE.ePBGang)
            {
                Client.Instance.AsyncLoadLevel("GangScene", EClientState.E_CS_GangScene);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)PBE_ENTRY_BUSINESS_TYPE.ePBRune)
            {
                Client.Instance.AsyncLoadLevel("RuneScene", EClientState.E_CS_Rune );
            }
            else
            {
                Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
            }
        }
        else
        {
            Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        }
    }

    /// <summary>
    /// Lights the first mStarNum slots and leaves the rest empty. For example, 2 stars over 3 slots
    /// shows effects in slots 0 and 1 and the empty frame in slot 2. ValidStarList is read with the
    /// same index, so it needs at least as many entries as EmptyStarList.
    /// </summary>
    private void OnShowStar()
    {
        LastBlinkEffect.SetActive(true);
        for (int i = 0; i < EmptyStarList.Count; i++)
        {
            if (i < mStarNum)
            {
                EmptyStarList[i].SetActive(false);
                ValidStarList[i].SetActive(true);
            }
            else
            {
                EmptyStarList[i].SetActive(true);
                ValidStarList[i].SetActive(false);
            }
        }

        // Collecting the widgets and zeroing the timer starts the fade countdown in
        // ShowSummaryWindow.
        mPropertyWindowWidgets = PropertyResultWindow.GetComponentsInChildren<UIWidget>();
        mPassedTime = 0.0f;
    }

    protected void SwitchToPrizeWindow()
    {
        PropertyResultWindow.SetActive( false );
        PrizeWindow.SetActive( true );
        FirstShowInPrizeWindow.SetActive(true);

        
        // The role name is filled only when a client role exists.
        if (Client.ClientRole != null)
        {
            RoleNameLabel.text = Client.ClientRole.name;
        }

        // GetRoleAward reads Client.CurrentScene.Award, so it must run before the award is cleared
        // at the end of this method.
        AwardStruct award = GetRoleAward();

        // Gang battles show only the gang contribution, and the mercenary lines are blanked.
        if (SceneControl.mSelf.SceneType == (int)EScenePveType.E_SCENE_PVE_0 &&
            Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_GANG)
        {
            RoleExpNumLabel.text = string.Format(CDataMgr.GetText(40372), award.GangContribute);
            RoleExpNum = award.GangContribute;
            TxtIndex = 40372;
            MercenaryNameLabel.text = string.Empty;
            MercenaryExpLabel.text = string.Empty;
        }
        else if( Client.MercenaryMgr.CurBattleMercenary == null )
        {
            string strExp = string.Empty;
            if (award.Exp > 0) //如果获得的人物经验大于0
            {
                strExp = string.Format(CDataMgr.GetText(EClientText.E_CT_2014), award.Exp);

                if (award.ExtraExp > 0)
                {
                    // [6fff21]...[-] is NGUI colour markup, which shows the bonus in green.
                    strExp += string.Format("[6fff21]{0}[-]", (" +" + award.ExtraExp.ToString()));
                }

                if ( bCastle )
                {
                   // Castle results show gained experience over the castle's maximum.
                   strExp += "/" + string.Format("[6fff21]{0}[-]", Client.PveCastle.CurrCastleScene.MaxExp);
                }
            }            
            if (award.Fame > 0)
            {
                strExp += CDataMgr.GetText(6005) + " +" + award.Fame;
                TxtIndex = 6005;
            }
            RoleExpNumLabel.text = strExp;
            // RoleExpNum takes the fame total here. It is replaced by the money total below if any
            // money was won, and TxtIndex follows the same choice.
            RoleExpNum = award.Fame;
            if (award.Money > 0)
            {
                string GoldText = CDataMgr.GetText(EClientText.E_CT_3004);
                RoleExpNumLabel.text = GoldText + string.Format(CDataMgr.GetText(EClientText.E_CT_2013), award.Money) + "  " + strExp;
                TxtIndex = 2013;
                RoleExpNum = award.Money;
               
            }
            else
            {
                // The mercenary labels are cleared only in the no-money branch.
                MercenaryNameLabel.text = string.Empty;
                MercenaryExpLabel.text = string.Empty;
            }
        }
        else
        {
            // With a mercenary, one reward line is chosen in this order: money and experience
            // together, experience alone, money alone, then fame. In the experience-only branch,
            // RoleExpNum and TxtIndex keep their previous values.
            if (award.Exp > 0 && award.Money > 0)
            {
                RoleExpNumLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_2015), award.Money, award.Exp);
                TxtIndex = 2015;
                RoleExpNum = award.Money;
            }
            else if (award.Exp > 0)
            {
                string strExp = string.Empty;
                if (award.Exp > 0) //如果获得的人物经验大于0
                {
                    strExp = string.Format(CDataMgr.GetText(EClientText.E_CT_2014), award.Exp);
                    if (award.ExtraExp > 0)
                    {
                        strExp += string.Format("[6fff21]{0}[-]", (" +" + award.ExtraExp.ToString()));
                    }
                    if(bCastle)
                    {
                        strExp += "/" + string.Format("[6fff21]{0}[-]", Client.PveCastle.CurrCastleScene.MaxExp);
                    }
                   
                }                   
                RoleExpNumLabel.text = strExp;
            }
            else if( award.Money > 0 )
            {
                RoleExpNumLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_2019), award.Money);
                RoleExpNum = award.Money;
                TxtIndex = 2019;
            }
            else if (award.Fame > 0)
            {
                RoleExpNumLabel.text = CDataMgr.GetText(6005) + " +" + award.Fame;
                RoleExpNum = award.Fame;
                TxtIndex = 6005;
            }
            string mercenaryName = CDataMgr.GetText(47646);
            MercenaryNameLabel.text = mercenaryName;
            if (award.Exp > 0)
            {
                // The mercenary's experience is the role experience times the scene multiple,
                // truncated to int: 100 × 0.5 shows 50.
                MercenaryExpLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_2014), (int)(award.Exp * Client.CurrentScene.MercenaryExpMultiple));
            }
            else
            {
                MercenaryExpLabel.text = string.Empty;
            }                            
        }

        // The level area receives the combo experience and a level derived from the combo count
        // stored by Open or OpenCastle.
        SummaryLevelUI summaryLevel = LevelContainer.GetComponent<SummaryLevelUI>();
        summaryLevel.LevelAwardNum = award.ComboExp;
        summaryLevel.AwardLevel = SummaryComboLevel.GetComboLevel(mComboCount);

        // Clearing the award stops the fade loop and disables the click skip, so this switch runs
        // once per award.
        Client.CurrentScene.Award = null;
    }

    /// <summary>
    /// Returns true only for an ordinary PVE_0 stage with no entry business type, when the current
    /// main quest has a pass-scene condition for a different scene. In that case it points the
    /// battle guide at the quest, closes this summary and opens the battle map. No quest, or a
    /// condition naming the current scene, leaves routing to the caller.
    /// </summary>
    private bool CheckAndOpenBattleMap()
    {
        if (SceneControl.mSelf.SceneType != (int)EScenePveType.E_SCENE_PVE_0 ||
            Client.CurrentScene.PveOne_Type != (int)PBE_ENTRY_BUSINESS_TYPE.ePBNull )
        {
            return false;
        }

        Quest quest = Client.QuestMgr.GetCurrentMainQuest();
        if (quest == null)
        {
            return false;
        }

        foreach (QuestCondition condition in quest.FininshConditions)
        {
            if (condition.m_ConditionType == QuestConditionType.QCT_PassScene)
            {
                if (condition.m_Param1 != Client.CurrentScene.ID)
                {
                    Client.QuestMgr.BattleMapGuid = -1;
                    Client.BattleMgr.GuideScene = quest.Direct;
                    Client.BattleMgr.GuideType = SceneGuideType.SGT_Quest;

                    SceneControl.mSelf.DestorySummaryResultUI();
                    SceneControl.mSelf.UIRoleInfo.gameObject.SetActive(false);
                    SceneControl.mSelf.BattleMapUI.SetActive(true);

                    return true;
                }
            }
        }

        return false;
    }

    private void OnOnceAnginButtonClick()
    {
        // Replay first tries to pay for any chosen multiple. If that fails, no re-entry is
        // requested.
        if (SendMultiGetMsg() == -1)
        {
            return;
        }
        // Requests entry into the same scene again.
        CClientSendMessage.SendEnterScene(Client.CurrentScene.ID);
        
    }

    /// <summary>
    /// 蓝钻领取按钮
    /// </summary>
    private void OnDoubleGetClick()
    {
        // Each option handler selects one column of the buy-reward row and previews the multiplied
        // reward.
        buyTypeIndex = 0;
        RefreshClickState();
    }
    /// <summary>
    /// 红钻领取按钮
    /// </summary>
    private void OnFiveGetClick()
    {
        buyTypeIndex = 1;
        RefreshClickState();
    }
    /// <summary>
    /// 重楼领取按钮
    /// </summary>
    private void OnSevenGetClick()
    {
        buyTypeIndex = 2;
        RefreshClickState();
    }
    /// <summary>
    /// 选择领取方式后，按新方式刷新数据
    /// </summary>
    private void RefreshClickState()
    {
        // Example: a multiple of 3 with RoleExpNum 200 shows 600. An int times a long gives a
        // long, so the product is not limited to the int range. Hero-weapon battles append " +"
        // and the number to the text; other types format the text with the number.
        lineData = CDataMgr.BuyReward.GetData(Client.CurrentScene.ID);
        curMultiNums = (int)lineData.GetData(WDB_BuyReward.Multiple[buyTypeIndex]);
        long num = curMultiNums * RoleExpNum;
        if (Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_HEROWEAPON)
            RoleExpNumLabel.text = CDataMgr.GetText(TxtIndex) + " +" + num;
        else
            RoleExpNumLabel.text = string.Format(CDataMgr.GetText(TxtIndex), num);
    }

    /// <summary>
    /// Replay is offered only in PVE_0, and only when a count of at least 1 is found. Activity
    /// types read their daily counter, hero-difficulty stages look up this scene in
    /// m_HeroDayCountList, and any other stage or scene type leaves the count at 0.
    /// </summary>
    private bool IfOnceAngin()
    {
        int count = 0;
        if (SceneControl.mSelf.SceneType == (int)EScenePveType.E_SCENE_PVE_0)
        {
            if (Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_ACTIVITY_MONEY)
            {
                count = Client.QueryDayCountByType(DayCountEnum.MONEY_ACTIVITY_DAY_COUNT);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_HEROWEAPON)
            {
                count = Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_FAME_COUNT);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_ACTIVITY_EXP)
            {
                count = Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_DAY_COUNT);
            }
            else
            {
                GameScene scene = Client.BattleMgr.GetScene(Client.CurrentScene.ID);
                if(scene.Difficulty == GameScene.ESceneDifficulty.E_SD_Hero)
                {
                    foreach (net_protocol.PBCount pbCount in Client.Instance.m_HeroDayCountList)
                    {
                        if(pbCount.id == Client.CurrentScene.ID)
                        {
                            count = pbCount.count;
                            break;
                        }
                    }
                }
            }
        }
        if (count >= 1)
        {
            return true;
        }
        return false;
    }
    private void AddCollider()
    {
        BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
        // A 1920x1080 box covers the screen, so a tap anywhere reaches OnClick.
        boxCollider.size = new Vector3(1920, 1080, 0);
    }

    /// <summary>
    /// NGUI click on the full-screen collider. While the award is still pending, it skips the fade
    /// and shows the prize page at once.
    /// </summary>
    private void OnClick()
    {
        if (Client.CurrentScene.Award != null)
        {
            SwitchToPrizeWindow();
            // Disabling the entrance tween makes the prize page appear in place.
            FirstShowInPrizeWindow.GetComponent<TweenPosition>().enabled = false;
            //云游历和幻境猎手结束直接显示功能性UI,且MultiAwardGet 一直为可领取状态
            if (Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_ACTIVITY_MONEY
                || Client.CurrentScene.PveOne_Type == (int)PBE_BATTLE_TYPE.PBE_TYPE_HEROWEAPON)
            { 
                // Activity types go straight to the multi-reward panel with buying allowed; other
                // types jump the level area to its result.
                MultiAwardGet.SetActive(true);
                LevelContainer.SetActive(false);
                canMultiAwardGet = true;
                OnNumRollDone();
            }
            else
            {
                LevelContainer.SetActive(true);
                MultiAwardGet.SetActive(false);
                LevelContainer.GetComponent<SummaryLevelUI>().GotoResult();
            }
            
            // Removing the collider stops further clicks from reaching this handler.
            Destroy(gameObject.GetComponentInChildren<BoxCollider>());
            isGotoResult = false;
        }
    }
}

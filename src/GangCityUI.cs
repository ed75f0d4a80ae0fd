/*
 * Drives the gang-territory city screen: it lists the territory cities in a grid, shows the
 * selected city's owner, status, rewards and a context button, and routes that button to a bidding
 * panel, an occupation panel or entry into a city battle. Awake builds the city list and
 * subscribes ten client events, and OnDestroy removes the same ten. Server replies arrive through
 * those handlers, update Client.GangCityMgr, and then refresh the grid and any open sub-panel.
 * Grid items report clicks through ClickHandle, which sets the selected city and state that the
 * label, button, reward and countdown code all read. A countdown of seconds from the server is
 * ticked down in Update and shown on both the main label and the open auction panel.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_protocol;

public class GangCityUI : MonoBehaviour
{
    public GameObject GangOccupyObj;
    public GameObject GangAuctionObj;
    public GameObject GangSupportAwardUI;
    public UILabel m_CityName;
    public UILabel m_CityDesc;
    public UILabel m_OccupyGangName;
    public UILabel m_BidBtnText;
    public UILabel m_TimeCountLbl;

    public UILabel m_CityHoldTime;

    public UIImageButton imgBtn;
    public UIImageButton m_SuportAwardBtn;
    List<St_GangCity> mGangCityList = new List<St_GangCity>();

    public GangCity[] mGangCitys;
	public ItemCell[] m_Awards;

    public GridViewController m_GridView;

    public GangCity.OnClickHandle ClickHandle;

    private St_GangCity m_CurrChooseCity;
    private GangCityState m_CurrCityState;

    /// <summary>
    /// Declared but not read or written anywhere in this class.
    /// </summary>
    static GangAwardController.OnClickHandle sq;

    /// <summary>
    /// Gates the countdown in Update; set by a server countdown reply, cleared when the count goes
    /// negative, on territory state 1 or 2, and in OnDestroy.
    /// </summary>
    bool bUpdateTime = false;
    /// <summary>
    /// Seconds of frame time gathered since the last countdown tick.
    /// </summary>
    float mDelta;
    /// <summary>
    /// Seconds left in the countdown, as last received from the server and then decremented once
    /// per tick.
    /// </summary>
    int fightTimeStart = 0;
    /// <summary>
    /// Grid position to scroll to on open, derived from the weekday in CalculateStartPos.
    /// </summary>
    int startPos = 0;
    /// <summary>
    /// City Sequence to auto-select on open; also the weekday number from CalculateStartPos.
    /// </summary>
    int checkIndex = 0;
    /// <summary>
    /// Static handle to the live instance; set in Awake and cleared in OnDestroy.
    /// </summary>
    public static GangCityUI m_Self = null;
    void Awake()
    {
        m_Self = this;
        // Grid items raise ClickHandle, so this subscription is how a city click reaches the
        // selection logic.
        ClickHandle += CityClickHandle;
        // Init runs before the client event subscriptions, so the grid is bound before any
        // territory or countdown reply can refresh it.
        Init();

        Singleton<Client>.Instance.GangTerritoryChange += OnGangTerritoryChange;
        Singleton<Client>.Instance.GangBattleBid += OnGangBattleBid;
        Singleton<Client>.Instance.GangBattleSupport += GangBattleSupport;
        Singleton<Client>.Instance.CheckGangSupportAward += OnCheckGangSupportAward;
        Singleton<Client>.Instance.GetGangCityTimeCountDown += OnGetGangCityTimeCountDown;
        Singleton<Client>.Instance.GetCurrentGang += GetCurrentGang;
        Singleton<Client>.Instance.InitGangMemberList += InitMemberList;
        Singleton<Client>.Instance.GangBattleEnter += OnGangBattleEnter;
        Singleton<Client>.Instance.GangBattleHaveSupportAward += HaveSupportAward;
        Singleton<Client>.Instance.GetGangSupportAward += GainGangSupportAward;

		// Reuses the gang manager already loaded by the gang scene when its activity is open;
		// otherwise asks the server to enter the gang.
		if (GangSenceController.mSelf != null && GangSenceController.mSelf.GangMgr.IsGangActivityOpened)
		{
			Client.GangCityMgr.Gang = GangSenceController.mSelf.GangMgr;
		}
		else
		{
			CClientSendMessage.SendEnterGang(null);
		}
    }

    void Start()
    {
        m_SuportAwardBtn.enable = false;
        // Selection is deferred to a coroutine so the grid has time to spawn its GangCity items.
        StartCoroutine(CheckDefaultItem());
		CClientSendMessage.CheckGangBattleSuportAward();
    }

    IEnumerator CheckDefaultItem()
    {
        yield return new WaitForSeconds(0.3f);
        bool ischecked = false;
        GangCity[] citys = m_GridView.GetComponentsInChildren<GangCity>();
        for (int i = 0; i < citys.Length; i++)
        {
            // Picks the city whose Sequence equals the weekday number, e.g. Thursday gives 4 and
            // weekend days give 5.
            if (citys[i].STGangCity.Sequence == checkIndex)
            {
                citys[i].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                ischecked = true;
                break;
            }
        }

        if (!ischecked)
        {
            // With no Sequence match, the second GangCity component found is clicked instead.
            citys[1].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnDestroy()
    {
        m_Self = null;
        ClickHandle -= CityClickHandle;

        Singleton<Client>.Instance.GangTerritoryChange -= OnGangTerritoryChange;
        Singleton<Client>.Instance.GangBattleBid -= OnGangBattleBid;
        Singleton<Client>.Instance.GangBattleSupport -= GangBattleSupport;
        Singleton<Client>.Instance.CheckGangSupportAward -= OnCheckGangSupportAward;
        Singleton<Client>.Instance.GetGangCityTimeCountDown -= OnGetGangCityTimeCountDown;
        Singleton<Client>.Instance.GetCurrentGang -= GetCurrentGang;
        Singleton<Client>.Instance.InitGangMemberList -= InitMemberList;
        Singleton<Client>.Instance.GangBattleEnter -= OnGangBattleEnter;
        Singleton<Client>.Instance.GangBattleHaveSupportAward -= HaveSupportAward;
        Singleton<Client>.Instance.GetGangSupportAward -= GainGangSupportAward;
        bUpdateTime = false;
        // Tells the server this client has left the territory screen once the handlers are gone.
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_QUIT);
    }

    void HaveSupportAward()
    {
        // Only a server notice of a pending support award enables this button, since Start
        // disables it.
        m_SuportAwardBtn.enable = true;
    }

    void GainGangSupportAward()
    {
        m_SuportAwardBtn.enable = false;
    }

    void OnClose()
    {
        this.gameObject.SetActive(false);
    }

    void OnGangBattleEnter()
    {
        // The gang manager is prepared and the entry type recorded around the asynchronous load of
        // the battle scene.
        Client.GangMgr.SetLife();
        Singleton<Client>.Instance.AsyncLoadLevel("GangBattle", EClientState.E_CS_GangScene);
        Client.GangMgr.EnterGangBattleType = ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_CITY;
    }

    void GetCurrentGang(PBGang gang)
    {
        Client.GangCityMgr.Gang.InitCurrentGang(gang);
        // The member list is requested only after the current gang is initialised, and
        // InitMemberList stores the reply.
        CClientSendMessage.SendGetGangMemberList(gang.gang_id);
    }

    void InitMemberList(S2CGangMemberList members)
    {
        Client.GangCityMgr.Gang.SetCurrMemberList(members);
    }

    void Init()
    {
        // City ids run from 1 up to the row count of the tower table; ids with no city in the
        // manager are skipped.
        for (int i = 1; i <= CDataMgr.GangTower.GetRecordCount(); i++)
        {
            St_GangCity city = Client.GangCityMgr.GetGangCity(i);
            if (city != null)
            {
                mGangCityList.Add(city);
            }
        }

        CalculateStartPos();
        m_GridView.SetDataSource<St_GangCity>(mGangCityList);
        // Scrolls the grid to the weekday-based startPos computed just above.
        m_GridView.SendMessage("MoveToGrid", startPos, SendMessageOptions.DontRequireReceiver);
        CClientSendMessage.SendGetGangCityTimeCount();
    }

    void OnGangTerritoryChange(S2CGangBattleTerritory data)
    {
        if (data == null)
        {
            return;
        }

        Debug.Log("  Data Change !!!!!!! ");
        Client.GangCityMgr.RefreshGangTerritoryList(data);
        // State 1 stops the local countdown and asks the server for a fresh count, which restarts
        // it.
        if (data.territory_state == 1)
        {
            bUpdateTime = false;
            CClientSendMessage.SendGetGangCityTimeCount();
        }
        if (data.territory_state == 2)
        {
            bUpdateTime = false;
        }
        if (GangAuctionObj.activeSelf)
        {
            // Toggling the auction panel off and on re-runs its enable and disable callbacks
            // before it is re-initialised with the city's refreshed state.
            GangAuctionObj.SetActive(false);
            GangAuctionObj.SetActive(true);
            GangAuction auctionUI = GangAuctionObj.GetComponent<GangAuction>();
            if (auctionUI != null)
            {
                auctionUI.InitCurCityAuctionData(auctionUI.City, Client.GangCityMgr.GetCityState(auctionUI.City.cityId));
            }
        }
        // The cached state and button change only when the update concerns the currently selected
        // city.
        if (m_CurrChooseCity != null && data.territory_id == m_CurrChooseCity.cityId)
        {
            m_CurrCityState = (GangCityState)data.territory_state;
            FreshBidBtnState();
        }
        // Redraws every grid item from the shared city list so the new territory data shows.
        InitGangCityData();
    }

    void OnGangBattleBid(PBGangBattleTerritoryBid data)
    {
        Debug.Log("Refresh Territory Bid");
        if (data == null)
        {
            return;
        }
        Client.GangCityMgr.RefreshGangTerritoryBidList(data);
        // Only a bid placed by the player's own gang updates the stored bid price.
        if (Client.GangCityMgr.GetCurRoleGang() != null && data.gang_id == Client.GangCityMgr.GetCurRoleGang().gang_id)
        {
            Client.GangCityMgr.CurBidPrice = data.bidding_price;
        }
        if (GangAuctionObj.activeSelf)
        {
            GangAuction auctionUI = GangAuctionObj.GetComponent<GangAuction>();
            if (auctionUI != null)
            {
                // Re-initialises the auction panel with its own cached city and state, since a bid
                // does not change the city state.
                auctionUI.InitCurCityAuctionData(auctionUI.City,auctionUI.CityState);
            }
        }
    }

    void GangBattleSupport(PBGangBattleTerritorySupport data)
    {
        if (data == null)
        {
            return;
        }

        Client.GangCityMgr.RefreshGangTerritorySupportList(data);

        RefreshSupportLbl(data.territory_id);
    }

    void RefreshSupportLbl(int cityId)
    {
        if (GangAuctionObj.activeSelf)
        {
            GangAuction auctionUI = GangAuctionObj.GetComponent<GangAuction>();
            if (auctionUI != null)
            {
                // The label is written only when the auction panel and the label are both visible
                // and a supporting gang is known for that city.
                if (auctionUI.SupportLbl.gameObject.activeSelf && Client.GangCityMgr.GetSupportGang(cityId) != null)
                {
                    // Text 7090, then the supporting gang's name, then text 22.
                    auctionUI.SupportLbl.text = CDataMgr.GetText(7090) + Client.GangCityMgr.GetSupportGang(cityId).gang_name + CDataMgr.GetText(22);
                }
            }
        }
    }

    void InitGangCityData()
    {
        m_GridView.RefreshDataSources<St_GangCity>(mGangCityList);
    }

    /// <summary>
    /// Entry point for a grid click: stores the city and state, then redraws the labels, button and
    /// rewards from them.
    /// </summary>
    void CityClickHandle(St_GangCity city,GangCityState state)
    {
        m_CurrChooseCity = city;
        m_CurrCityState = state;
        ShowCurrentSelectInfo();
        FreshBidBtnState();
        SetAward();
    }

    public St_GangCity CurrSelectCity
    {
        get
        {
            return m_CurrChooseCity;
        }
    }

    private void SetAward()
    {
        // Needs m_CurrChooseCity set, so it runs only after a city has been chosen.
        int numRec = CDataMgr.WarDendfit.GetRecordCount();
        int index = 0;
        //数据表中TYPE为1表示物品
        for (int i = 0; i < numRec; i++)
        {
            // Row must belong to the selected city and carry award type 1.
            if (CDataMgr.WarDendfit.GetDataByNumber<int>(i, WDB_WarDendfit.CityID) == m_CurrChooseCity.cityId && CDataMgr.WarDendfit.GetDataByNumber<int>(i, WDB_WarDendfit.WarAwardType) == 1)
            {
                int id = CDataMgr.WarDendfit.GetDataByNumber<int>(i, WDB_WarDendfit.ItemId);
                int num = CDataMgr.WarDendfit.GetDataByNumber<int>(i, WDB_WarDendfit.Count);
                CItem item = new CItem(id, 0);
                if (item != null)
                {
                    m_Awards[index].gameObject.SetActive(true);
                    // Items whose function code is 20 are shown through a CEquipItem built from
                    // the same id.
                    if (item.GetFunction() == 20)
                    {
                        m_Awards[index].SetItem(new CEquipItem(id));
                    }
                    else
                    {
                        m_Awards[index].SetItem(item);
                    }

                    // The count is written to the first UILabel found under the reward cell.
                    UILabel numLabel = m_Awards[index].GetComponentInChildren<UILabel>();

                    if (numLabel != null)
                    {
                        numLabel.text = Helper.GetBagItemNum(num);
                    }

                    index++;
                    // Only the first two matching rows are shown.
                    if (index >= 2)
                    {
                        break;
                    }
                }
            }
        }
        // Hides any of the first two cells left unfilled, e.g. one matching row hides the second
        // cell.
        for (int j = index; j < 2 && j < m_Awards.Length; j++)
        {
            m_Awards[j].gameObject.SetActive(false);
        }
    }

    void CalculateStartPos()
    {
        // Uses the device's local clock.
        DayOfWeek dayOfWeek = System.DateTime.Now.DayOfWeek;
        if (dayOfWeek == DayOfWeek.Sunday || dayOfWeek == DayOfWeek.Saturday)
        {
            // Weekends are treated as Friday, so Saturday and Sunday open on the same city as
            // Friday.
            dayOfWeek = DayOfWeek.Friday;
        }
        if ((int)dayOfWeek > (int)DayOfWeek.Tuesday && (int)dayOfWeek < (int)DayOfWeek.Friday)
        {
            // Wednesday (3) gives startPos 1 and Thursday (4) gives 2.
            startPos = (int)dayOfWeek - (int)DayOfWeek.Tuesday;
        }
        else if (dayOfWeek == DayOfWeek.Friday)
        {
            // Friday (5) gives 5 - 3 = 2; Monday and Tuesday match neither branch and keep
            // startPos at 0.
            startPos = (int)dayOfWeek - (int)DayOfWeek.Wednesday;
        }
        checkIndex = (int)dayOfWeek;
    }

    void ShowCurrentSelectInfo()
    {
        m_CityName.text = CDataMgr.GetText(30149) + string.Format("[fff8e7]{0}[-]", m_CurrChooseCity.cityName);
        m_CityHoldTime.text = CDataMgr.GetText(30158) + string.Format("[fff8e7]{0}[-]", m_CurrChooseCity.HoldTime);
        
        GetCityBidTimeDesc();
    }

    void GetCityBidTimeDesc()
    {
        // States not listed here leave the description and owner labels unchanged.
        switch (m_CurrCityState)
        {
            case GangCityState.TERRITORY_STATE_LOCK:
                m_CityDesc.text = CDataMgr.GetText(30151) + string.Format("[fff8e7]{0}[-]", m_CurrChooseCity.bidTimeDec);
                m_OccupyGangName.text = CDataMgr.GetText(30150) + string.Format("[fff8e7]{0}[-]", CDataMgr.GetText(6309));
                break;
            case GangCityState.TERRITORY_STATE_OCCUPIED:
                m_CityDesc.text = CDataMgr.GetText(30151) + string.Format("[fff8e7]{0}[-]", m_CurrChooseCity.bidTimeDec);
                // Only the occupied state shows a real owner gang name; every other state shows
                // text 6309 as the owner.
                m_OccupyGangName.text = CDataMgr.GetText(30150) + string.Format("[fff8e7]{0}[-]", Client.GangCityMgr.GetCityGangName(m_CurrChooseCity.cityId));
                break;
            case GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING:
                m_CityDesc.text = CDataMgr.GetText(30151) + string.Format("[fff8e7]{0}[-]", CDataMgr.GetText(9045));
                m_OccupyGangName.text = CDataMgr.GetText(30150) + string.Format("[fff8e7]{0}[-]", CDataMgr.GetText(6309));
                break;
            case GangCityState.TERRITORY_STATE_READY_FOR_BATTLE:
                m_CityDesc.text = CDataMgr.GetText(30151) + string.Format("[fff8e7]{0}[-]",CDataMgr.GetText(7065));
                m_OccupyGangName.text = CDataMgr.GetText(30150) + string.Format("[fff8e7]{0}[-]", CDataMgr.GetText(6309));
                break;
            case GangCityState.TERRITORY_STATE_BATTLE:
                m_CityDesc.text = CDataMgr.GetText(30151) + string.Format("[fff8e7]{0}[-]", CDataMgr.GetText(4109));
                m_OccupyGangName.text = CDataMgr.GetText(30150) + string.Format("[fff8e7]{0}[-]", CDataMgr.GetText(6309));
                break;
        }
    }

    void FreshBidBtnState()
    {
        // The sprites are reset first so every state starts from the same look before its own
        // settings.
        imgBtn.target.spriteName = "button_pu_big";
        imgBtn.normalSprite = "button_pu_big";
        imgBtn.hoverSprite = "button_pu_big"; 
        imgBtn.pressedSprite = "button_pu_big_light";
        switch (m_CurrCityState)
        {
            case GangCityState.TERRITORY_STATE_BATTLE:
                m_BidBtnText.text = CDataMgr.GetText(7079);
                imgBtn.enable = true;
                break;
            case GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING:
                m_BidBtnText.text = CDataMgr.GetText(7075);
                imgBtn.enable = true;
                break;
            case GangCityState.TERRITORY_STATE_LOCK:
                m_BidBtnText.text = CDataMgr.GetText(7075);
                // A locked city keeps the bid caption but its button is disabled.
                imgBtn.enable = false;
                break;
            case GangCityState.TERRITORY_STATE_OCCUPIED:
                m_BidBtnText.text = CDataMgr.GetText(7074);
                imgBtn.enable = true;
                imgBtn.target.spriteName = "button_pu_big";
                imgBtn.normalSprite = "button_pu_big";
                imgBtn.hoverSprite = "button_pu_big";
                imgBtn.pressedSprite = "button_pu_big_light";
                // For an occupied city the button is enabled only when the player's gang id equals
                // the owning gang id.
                imgBtn.enable = Client.GangCityMgr.GetCurRoleGangId() == Client.GangCityMgr.GetCityGangID(m_CurrChooseCity.cityId);
                break;
            case GangCityState.TERRITORY_STATE_READY_FOR_BATTLE:
                m_BidBtnText.text = CDataMgr.GetText(7065);
                imgBtn.enable = true;
                break;
        }
    }

    void ShowBidLogic()
    {
        // Bidding and ready-for-battle states open the auction panel, the battle state enters the
        // fight, and locked or occupied states open the occupation panel.
        if (m_CurrCityState != GangCityState.TERRITORY_STATE_LOCK && m_CurrCityState != GangCityState.TERRITORY_STATE_OCCUPIED && m_CurrCityState != GangCityState.TERRITORY_STATE_BATTLE)
        {
            // The two panels are shown one at a time, so the other one is hidden first.
            if (GangOccupyObj.activeSelf)
            {
                GangOccupyObj.SetActive(false);
            }
            GangAuctionObj.SetActive(true);
            GangAuction auctionUI = GangAuctionObj.GetComponent<GangAuction>();
            if (auctionUI != null)
            {

                auctionUI.InitCurCityAuctionData(m_CurrChooseCity, m_CurrCityState);
            }
            RefreshSupportLbl(m_CurrChooseCity.cityId);
        }
        else if (m_CurrCityState == GangCityState.TERRITORY_STATE_BATTLE)
        {
            // The selected city id is written to GangMgr.GangID and then sent as the battle to
            // enter; OnGangBattleEnter loads the scene when the server answers.
            Client.GangMgr.GangID = m_CurrChooseCity.cityId;
            Client.GangMgr.UnInit();
            CClientSendMessage.SendGangBattleEnter(Client.GangMgr.GangID);
        }
        else
        {
            if (GangAuctionObj.activeSelf)
            {
                GangAuctionObj.SetActive(false);
            }
            GangOccupyObj.SetActive(true);
            GangOccupy occupyUI = GangOccupyObj.GetComponent<GangOccupy>();
            if (occupyUI != null)
            {
                // Owner text defaults to text 6309 and is replaced by the gang name only for an
                // occupied city.
                string occupy = CDataMgr.GetText(6309);
                bool isGang = false;
                if (m_CurrCityState == GangCityState.TERRITORY_STATE_OCCUPIED)
                {
                    occupy = Client.GangCityMgr.GetCityGangName(m_CurrChooseCity.cityId);
                    // isGang is true only when the player's gang owns this occupied city.
                    if (Client.GangCityMgr.GetCurRoleGangId() == Client.GangCityMgr.GetCityGangID(m_CurrChooseCity.cityId))
                    {
                        isGang = true;
                    }
                }

                occupyUI.InitOccupyData(isGang, occupy, m_CurrChooseCity.dendfit,m_CurrChooseCity.cityName,
                    delegate()
                    {
                        PBInt cityId = new PBInt();
                        cityId.int_value = m_CurrChooseCity.cityId;
                        Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_GET_AWARD, cityId);
                    });
            }
        }
    }

    void OnGetSupportAwardBtn()
    {
        // The reply arrives in OnCheckGangSupportAward, which opens the award panel.
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANGTERRITORY_CHECK_SUPPORT_AWARD);
    }

    void OnCheckGangSupportAward(S2CGangBattleSupportResult data)
    {
        if (data == null)
        {
            return;
        }
        GangSupportAwardUI.SetActive(true);
        GangAwardController awardController = GangSupportAwardUI.GetComponent<GangAwardController>();
        if (awardController != null)
        {
            // A can_award value of 1 means the award can be taken; any other value is false.
            bool isSupportt = data.can_award == 1 ? true : false;
            awardController.DisPlay(data.support_gang_name, isSupportt, delegate()
            {
                // Claim request; GainGangSupportAward disables the button when the server
                // confirms.
                Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_SUPPORT_AWARD);
            });
        }
    }

    void OnCloseSupportAward()
    {
        if (GangSupportAwardUI.activeSelf)
        {
            GangSupportAwardUI.SetActive(false);
        }
    }

    void Update()
    {
        // The shared client is updated every frame while this screen is active, before the
        // countdown advances.
        Singleton<Client>.Instance.Update();
        if (bUpdateTime)
        {
            // smoothDeltaTime is added, so a tick fires once about a second of frame time has
            // built up.
            mDelta += Time.smoothDeltaTime;
            UpdateTimeLable();
        }
    }

    void OnGetGangCityTimeCountDown(int count)
    {
        fightTimeStart = count;
        // Splits seconds into hours, minutes and seconds, e.g. 3725 gives 1, 2 and 5, shown as
        // "01:02:05".
        int leftHour = count / (60 * 60);
        int leftMinute = (count / 60) % 60; ;
        int leftSeconds = count % 60; ;

        string str = string.Format("{0:d2}:{1:d2}:{2:d2}", leftHour, leftMinute, leftSeconds);
        if (GetShowLbl() != null)
        {
            GetShowLbl().text = str;
        }
        // Turns on the per-frame countdown in Update.
        bUpdateTime = true;
    }

    void UpdateTimeLable()
    {
        if (mDelta >= 1.0f)
        {
            // A negative count stops the countdown without touching the labels.
            if (fightTimeStart < 0)
            {
                bUpdateTime = false;
                return;
            }
            // The current value is shown before it is decremented, so the first tick after a
            // server reply shows the same value again.
            int count = fightTimeStart;
            int leftHour = count / (60 * 60);
            int leftMinute = (count / 60) % 60; ;
            int leftSeconds = count % 60; ;
            string str = string.Format("{0:d2}:{1:d2}:{2:d2}", leftHour, leftMinute, leftSeconds);
            fightTimeStart--;
            // Resetting to zero instead of subtracting one second drops any extra frame time.
            mDelta = 0.0f;
            if (GetShowLbl() != null)
            {
                GetShowLbl().text = str;
            }
            FreshTime(str);
            // When 30 seconds remain, a fresh count is requested and its reply resets
            // fightTimeStart.
            if (fightTimeStart == 30)
            {
                CClientSendMessage.SendGetGangCityTimeCount();
            }
        }
    }

    UILabel GetShowLbl()
    {
        // Only an open auction panel in the bidding or ready-for-battle state supplies a label;
        // otherwise null is returned and only the main label is updated.
        if (GangAuctionObj.activeSelf)
        {
            GangAuction auctionUI = GangAuctionObj.GetComponent<GangAuction>();
            if (auctionUI != null)
            {
                if (auctionUI.CityState == GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING)
                {
                    return auctionUI.auctionTime;
                }
                else if(auctionUI.CityState == GangCityState.TERRITORY_STATE_READY_FOR_BATTLE)
                {
                    return auctionUI.fightTime;
                }
            }
        }
        return null;
    }

    void FreshTime(string time)
    {
        // Uses the selected city's state, not the auction panel's, so the prefix can differ from
        // the panel shown; other states clear the label.
        if (m_CurrCityState == GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING)
        {
            m_TimeCountLbl.text = CDataMgr.GetText(7088) + "  "+time;
        }
        else if (m_CurrCityState == GangCityState.TERRITORY_STATE_READY_FOR_BATTLE)
        {
            m_TimeCountLbl.text = CDataMgr.GetText(7076) + "  " + time;
        }
        else
        {
            m_TimeCountLbl.text = string.Empty;
        }
    }

}

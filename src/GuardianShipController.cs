/*
 * Drives the convoy map screen. Awake subscribes seven client events and loads the background.
 * Start builds the path, flag, castle and player-slot markers, fills the daily-count labels and
 * sends a convoy-enter request. Later server events refill the player slots, the local countdown,
 * the award button and the counters. Update ticks the countdown once per second and calls TimeOver
 * at zero. OnDestroy removes the same handlers and clears the background texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuardianShipController : MonoBehaviour
{

    public GameObject m_ConvoyPeopleUI;
    public GameObject m_ConvoyLogUI;

    public UILabel m_TimeLabel;
    public UILabel m_ConvoyNumLabel;
    public UILabel m_RobMeNumLabel;
    public UILabel m_RobOtherNumLabel;

    public GameObject m_ClearCDBtn;

    public UIImageButton m_AwardBtn;

    /// <summary>
    /// One slot per birth point, created in CreatePeople, in BirthPoints order. The slots are
    /// reused; RefreshPeople and ReplacePeopleToMe only re-fill them.
    /// </summary>
    List<PeopleFlagController> peoples = new List<PeopleFlagController>();


    public UITexture m_background;

    public GameObject m_wayPointPrefab;
    public GameObject m_wayFlagPrefab;
    public GameObject m_peoplePrefab;

    public GameObject m_wayParent;

    void Awake()
    {
        Client.Instance.ObtainConvoyAwardSuccess += ConvoyAward;
        Client.Instance.RefreshMySelfConvoy += RefreshMySelf;
        Client.Instance.RefreshConvoyPlayer += RefreshPeople;
        Client.Instance.ConvoyDirectComplete += TimeOver;
        Client.Instance.DayCountUpdate += UpdateDayNumber;
        Client.Instance.ReplaceFirstPeople += ReplacePeopleToMe;
        Client.Instance.DayCountReset += ResetCount;
        DownloadBgTexture();
    }

    void OnDestroy()
    {
        Client.Instance.ObtainConvoyAwardSuccess -= ConvoyAward;
        Client.Instance.RefreshMySelfConvoy -= RefreshMySelf;
        Client.Instance.RefreshConvoyPlayer -= RefreshPeople;
        Client.Instance.ConvoyDirectComplete -= TimeOver;
        Client.Instance.DayCountUpdate -= UpdateDayNumber;
        Client.Instance.ReplaceFirstPeople -= ReplacePeopleToMe;
        Client.Instance.DayCountReset -= ResetCount;
        ClearBgTextrue();
    }

    void DownloadBgTexture()
    {
        Texture2D texture = m_background.AysnLoadTex("Textures/UITexture/GangCity/duizhanditu", ".jpg");
        // When the load returns null, the material keeps its current texture.
        if (texture != null)
        {
            m_background.material.mainTexture = texture;
        }
    }

    void ClearBgTextrue()
    {
        m_background.material.mainTexture = null;
        m_background = null;
    }

    void Start() {

        // The markers and slots are built before SendConvoyEnter. RefreshPeople can only fill
        // slots that already exist.
        InitUI();

        m_TimeLabel.text = string.Empty;
        m_RobMeNumLabel.text = string.Empty;
        m_ClearCDBtn.SetActive(false);
        m_AwardBtn.enable = false;
        //护送次数
        int hs_num = Client.QueryDayCountByType(DayCountEnum.DC_CONVOY_COUNT);
        // Row 1 of ConvoyExplain holds the limits: column 1 the convoy maximum, column 2 the rob
        // maximum, column 3 the robbed-me maximum and column 4 the per-minute cost used in
        // OnClearCD.
        int all_hs_num = CDataMgr.ConvoyExplain.GetData<int>(1, 1);
        m_ConvoyNumLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3195), hs_num, all_hs_num);

        //被劫次数
        int hj_num = Client.QueryDayCountByType(DayCountEnum.DC_WREST_COUNT);
        int all_hj_num = CDataMgr.ConvoyExplain.GetData<int>(1, 2);
        m_RobOtherNumLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3197),hj_num,all_hj_num);

        CClientSendMessage.SendConvoyEnter();
	}

    /// <summary>
    /// Only the label for the changed count type is rebuilt; other DayCountEnum values are ignored.
    /// </summary>
    void UpdateDayNumber(DayCountEnum type)
    { 
        //护送次数
        if (type == DayCountEnum.DC_CONVOY_COUNT)
        {
            int hs_num = Client.QueryDayCountByType(DayCountEnum.DC_CONVOY_COUNT);
            int all_hs_num = CDataMgr.ConvoyExplain.GetData<int>(1, 1);
            m_ConvoyNumLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3195), hs_num, all_hs_num);
        }
        else if (type == DayCountEnum.DC_WREST_COUNT)
        {
            //被劫次数
            int hj_num = Client.QueryDayCountByType(DayCountEnum.DC_WREST_COUNT);
            int all_hj_num = CDataMgr.ConvoyExplain.GetData<int>(1, 2);
            m_RobOtherNumLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3197), hj_num, all_hj_num);
        }
    }

    void InitUI()
    {
        CreateWayPoints();
        CreatRedFlag();
        CreateCastle();
        CreatePeople();
    }

    void CreateWayPoints()
    {
        // Path points are laid out path zero first, then path one, then path two. Each is drawn as
        // a rotated 10×28 "lineline" sprite.
        foreach (var v in Client.GuardianShipMgr.PathZero)
        {
            CreateWayPoint(v);
        }
        foreach (var v in Client.GuardianShipMgr.PathOne)
        {
            CreateWayPoint(v);
        }
        foreach (var v in Client.GuardianShipMgr.PathTwo)
        {
            CreateWayPoint(v);
        }
    }

    void CreateWayPoint(PosAndAngle paa)
    {
        GameObject obj = NGUITools.AddChild(m_wayParent, m_wayPointPrefab);
        obj.transform.localPosition = paa.pos;
        obj.transform.localEulerAngles = paa.rotaion;

        UISprite sp = obj.GetComponent<UISprite>();
        if (sp != null)
        {
            sp.spriteName = "lineline";
            sp.transform.localScale = new Vector3(10f, 28f, 1f);
        }
    }

    //创建红旗点
    void CreatRedFlag()
    {
        GameObject obj = NGUITools.AddChild(m_wayParent, m_wayPointPrefab);

        UISprite sp = obj.GetComponent<UISprite>();
        if (sp != null)
        {
            sp.spriteName = "watchflag";
            sp.transform.localScale = new Vector3(68f, 163, 1f);
            // The position is set only when the prefab has a UISprite.
            obj.transform.localPosition = Client.GuardianShipMgr.RedFlagPoint;
        }
    }

    //创建城堡
    void CreateCastle()
    {
        GameObject obj = NGUITools.AddChild(m_wayParent, m_wayFlagPrefab);

        UISprite sp = obj.GetComponent<UISprite>();
        if (sp != null)
        {
            sp.spriteName = "watchalcazar";
            sp.transform.localScale = new Vector3(144, 142, 1f);
            obj.transform.localPosition = Client.GuardianShipMgr.CastlePoint;
        }
    }

    void RefreshPeople(List<net_protocol.PBConvoyPlayer> players)
    {
        //默认位置 清空
        foreach (var v in peoples)
        {
            v.ResetPeople();
        }

        //有可能玩家超过默认位置了
        int count = 0;
        // Players beyond the slot count are dropped. With 5 slots and 7 players, only the first 5
        // are shown; with 3 players, slots 3 and 4 stay reset.
        int max = peoples.Count;
        foreach (net_protocol.PBConvoyPlayer pbp in players)
        {
            if (count < max)
            {
                PeopleFlagController pfc = peoples[count];
                pfc.SetData(pbp.role_id, pbp.convoy_id, pbp.role_name, pbp.role_level, pbp.convoy_obj);
                count++;
            }
        }
    }

    void CreatePeople()
    {
        foreach (var v in Client.GuardianShipMgr.BirthPoints)
        {
            GameObject obj = NGUITools.AddChild(m_wayParent, m_peoplePrefab);
            PeopleFlagController pfc = obj.GetComponent<PeopleFlagController>();
            pfc.SetData(v.wayNumber, v.pos);
            obj.transform.localPosition = v.pos;
            peoples.Add(pfc);
        }
    }


    void RefreshMySelf(net_protocol.PBConvoyPlayer player)
    {
        int count = CDataMgr.ConvoyExplain.GetData<int>(1, 3);
        int rob_me = 0;
        if (player != null)
        {
            // left_time seeds the countdown that updateTimes decrements once per second.
            seconds = player.left_time;
            rob_me = player.wrest_count;

            // State 2 enables the award button; other states leave it as it was.
            if (player.state == 2)
            {//已经到达终点,没有领取奖励
                m_AwardBtn.enable = true;
            }
        }
        else
        {
            seconds = 0;
        }


        string timeString = CDataMgr.GetText(EClientText.E_CT_3193);
        if (seconds > 0)
        {
            m_updateTimeFlag = true;
            m_ClearCDBtn.SetActive(true);

            // The seconds are split into hours, minutes and seconds, so 3725 gives "01:02:05".
            int ihour = (seconds / 3600) % 60;
            int iminute = (seconds / 60) % 60;
            int isecond = (seconds) % 60;

            timeString = string.Format("{0:d2}:{1:d2}:{2:d2}",ihour, iminute, isecond);
        }


        //被劫次数
        m_RobMeNumLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3196), rob_me, count);
        m_TimeLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3194), timeString);
    }

    /// <summary>
    /// 玩家数据变化
    /// </summary>
    /// <param name="player"></param>
    void ReplacePeopleToMe(net_protocol.PBConvoyPlayer player)
    {
        RefreshMySelf(player);

        //第一个位置放置玩家自身
        foreach (var v in peoples)
        {
            // Only the first slot still marked IsOriginal takes the player; if none is, the player
            // is not placed.
            if (v.IsOriginal)
            {
                v.SetData(player.role_id, player.convoy_id, player.role_name, player.role_level, player.convoy_obj);
                break;
            }
        }
    }

    float mDelta = 0.0f;
    void Update()
    {
        // Client.Instance.Update is driven from this component's frame loop for as long as the
        // screen is alive.
        Client.Instance.Update();
        //求剩余时间
        if (m_updateTimeFlag)
        {
            // The elapsed time is reset to 0 rather than reduced by 1, so any time past one second
            // is dropped at each tick.
            mDelta += Time.smoothDeltaTime;
            if (mDelta >= 1.0f)
            {
                updateTimes();
                mDelta = 0;
            }
        }
    }

    int seconds = 0;
    
    void updateTimes()
    {
        // The current value is shown before it is decremented. A value of 1 displays "00:00:01",
        // and the next tick calls TimeOver.
        if (seconds > 0)
        {
            int ihour = (seconds / 3600) % 60;
            int iminute = (seconds / 60) % 60;
            int isecond = (seconds) % 60;

            string timeString = string.Format("{0:d2}:{1:d2}:{2:d2}", ihour, iminute, isecond);
            m_TimeLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3194),timeString);
            seconds--;
        }
        else
        {
            TimeOver();
        }
    }

    bool m_updateTimeFlag = false;

    /// <summary>
    /// Also runs from the ConvoyDirectComplete event. It stops the countdown, shows 0 times robbed,
    /// hides the clear-CD button, enables the award button and asks the server for fresh convoy
    /// data.
    /// </summary>
    void TimeOver()
    {
        m_updateTimeFlag = false;
        int count = CDataMgr.ConvoyExplain.GetData<int>(1, 3);
        m_RobMeNumLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3196), 0, count);
        m_TimeLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3194), CDataMgr.GetText(EClientText.E_CT_3193));
        m_ClearCDBtn.SetActive(false);
        m_AwardBtn.enable = true;

        //提示您已成功到达终点
        Client.ShowSystemText(EClientText.E_CT_3212);
        
        //请求最新信息
        CClientSendMessage.SendConvoyRefresh();
    }

    void OnRefreshMap()
    {
        CClientSendMessage.SendConvoyRefresh();
    }

    void OnOpenLog()
    {
        // The log and people panels are kept mutually exclusive; opening one hides the other.
        m_ConvoyLogUI.SetActive(true);
        if (m_ConvoyPeopleUI.active)
        {
            m_ConvoyPeopleUI.SetActive(false);
        }
    }

    void OnConvoyPeople()
    {
        m_ConvoyPeopleUI.SetActive(true);
        if (m_ConvoyLogUI.active)
        {
            m_ConvoyLogUI.SetActive(false);
        }
    }

    void OnClearCD()
    {
        MessageBox mb = new MessageBox();
        // Partial minutes round up: 61 seconds left gives 2 minutes, so the price shown is twice
        // the column-4 cost. The request is sent only if the box is confirmed.
        int min = Mathf.CeilToInt(seconds / 60.0f);
        int cost_val = CDataMgr.ConvoyExplain.GetData<int>(1,4);
        string content = string.Format(CDataMgr.GetText(EClientText.E_CT_3204), min * cost_val);
        mb.Show(content, gameObject, () => {
            CClientSendMessage.SendConvoyDirectComplete();
        }, null);
    }

    void OnObtainAward()
    {
        CClientSendMessage.SendConvoyDrawAward();
    }

    void ConvoyAward(string message)
    {
        MessageBox mb = new MessageBox();
        mb.ShowSingleBtn(message, gameObject, () => {
            // The award button is disabled only after the player presses the box's button.
            m_AwardBtn.enable = false;
        });
    }

    /// <summary>
    /// 每天自动重置
    /// </summary>
    void ResetCount()
    {
        // Rebuilds both daily-count labels exactly as Start does.
        int hs_num = Client.QueryDayCountByType(DayCountEnum.DC_CONVOY_COUNT);
        int all_hs_num = CDataMgr.ConvoyExplain.GetData<int>(1, 1);
        m_ConvoyNumLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3195), hs_num, all_hs_num);
        

        //被劫次数
        int hj_num = Client.QueryDayCountByType(DayCountEnum.DC_WREST_COUNT);
        int all_hj_num = CDataMgr.ConvoyExplain.GetData<int>(1, 2);
        m_RobOtherNumLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3197), hj_num, all_hj_num);
    }

    
}

/*
 * Runs the auction panel for one gang city. InitCurCityAuctionData takes the city and its state,
 * pulls the bid and support lists from Client.GangCityMgr, rebuilds the ranked bid rows under
 * ParentTrans, fills the bidder icons and sets which labels and buttons show for that state. A bid
 * is typed into inputNumber, which is prefilled with a computed minimum, then checked and
 * confirmed in a message box before it is sent. Clicking a bidder icon opens a support panel that
 * can send a support message. Index i of mBidList lines up with both ranking row i and icon i, and
 * disabling the panel clears the lists and destroys the rows.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using net_protocol;
using UnityEngine;

public class GangAuction : MonoBehaviour
{
    /// <summary>
    /// Ranking row objects in rank order, so entry i shows mBidList[i]; RefreshBidList reuses,
    /// appends or trims them to match the bid count.
    /// </summary>
    private List<GameObject> mBidGoList = new List<GameObject>();               //帮派竞标列表
    public UILabel Lbl_TiShiLbl;
    public UILabel Lbl_fightTime;
    public UILabel Lbl_EnterFight;
    public UILabel fightTime;                                       //交战开始时间
    public UILabel cityName;                                        //城名
    public UILabel inputNumber;
    public UILabel Lbl_auctionTime;                                 //拍卖开始时间标签
    public UILabel auctionTime;                                     //拍卖倒计时
    public Transform ParentTrans;
    public UILabel SupportLbl;
    public UIImageButton IntoFightBtn;

    private St_GangCity mCity;
    private GangCityState mCityState;
    private List<S2CGangBattleBidding> mBidList;
    private List<S2CGangBattleSupport> mSupportList;
    private int mCurCityMoney;

    /// <summary>
    /// Bidder icons; icon i stands for the gang at mBidList[i], and initSupportUI fills only the
    /// first two.
    /// </summary>
    public GangIcon[] gIcons;

    public St_GangCity City
    {
        get { return mCity; }
    }

    public GangCityState CityState
    {
        get { return mCityState; }
    }

    /// <summary>
    /// Called with the clicked icon: marks it selected, deselects every other icon and opens a
    /// support panel for that icon's gang.
    /// </summary>
    void OnSelectItemCell(GangIcon gicon)
    {
        for (int i = 0; i < gIcons.Length; i++)
        {
            if (gIcons[i] == gicon)
            {
                gIcons[i].Select(true);
                CreateGangSupport(gIcons[i]);
                continue;
            }
            gIcons[i].Select(false);
        }
    }

    /// <summary>
    /// Starts with every timing and fight label hidden; initCurUIState later shows the ones that
    /// match the city state.
    /// </summary>
    void OnEnable()//列表页面初始化显示
    {
        //此处默认显示
        fightTime.gameObject.SetActive(false);
        Lbl_fightTime.gameObject.SetActive(false);
        auctionTime.gameObject.SetActive(false);

        Lbl_EnterFight.gameObject.SetActive(false);
        Lbl_auctionTime.gameObject.SetActive(false);
        Lbl_TiShiLbl.gameObject.SetActive(false);
    }
    void OnDisable()
    {
        // Dropping the lists and rows here means the next InitCurCityAuctionData builds the rows
        // from scratch through the childCount == 0 branch of RefreshBidList.
        ClearList();
    }

    /// <summary>
    /// 数据清空
    /// </summary>
    void ClearList()
    {
        if (mBidList != null)
        {
            mBidList = null;
        }

        if (mSupportList != null)
        {
            mSupportList = null;
        }

        if (mBidGoList != null)
        {
            mBidGoList.Clear();
        }
        //删除已生成的OBJECT;
        if (ParentTrans != null && ParentTrans.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so childCount stays constant while this
            // loop runs and every child is reached.
            for (int i = 0; i < ParentTrans.childCount; ++i)
            {
                if (ParentTrans.GetChild(i).gameObject != null)
                {
                    Destroy(ParentTrans.GetChild(i).gameObject);
                }
            }
        }

    }

    void OnClose()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    #region 竞价
    public void InitCurCityAuctionData(St_GangCity icity, GangCityState state)              //初始化当前城市数据
    {
        mCity = icity;
        mCityState = state;

        // Both lists must be loaded first because initSupportUI, SetInputTextNum and
        // initCurUIState all read mBidList.
        RefreshBidList();
        InitSupportList();

        initSupportUI();                                                            //初始化
        SetInputTextNum();
        // Runs after initSupportUI, which switches the fight button off, so the battle state can
        // switch it back on.
        initCurUIState();
    }
    /// <summary>
    /// 根据城市状态判断竞拍页面显示
    /// </summary>
    private void initCurUIState()
    {
        // The three state checks are independent; any other state leaves the labels as OnEnable
        // hid them.
        if (mCityState == GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING)
        {
            //如果开始时间为空则显示
            auctionTime.gameObject.SetActive(true);
            Lbl_auctionTime.gameObject.SetActive(true);
            Lbl_TiShiLbl.gameObject.SetActive(true);
            Lbl_TiShiLbl.text = CDataMgr.GetText(7086);
        }

        if (mCityState == GangCityState.TERRITORY_STATE_READY_FOR_BATTLE)//交战提醒
        {
            fightTime.gameObject.SetActive(true);
            Lbl_fightTime.gameObject.SetActive(true);
            Lbl_fightTime.text = CDataMgr.GetText(7088);
            
        }

        if (mCityState == GangCityState.TERRITORY_STATE_BATTLE)//交战中
        {
            fightTime.gameObject.SetActive(false);
            Lbl_fightTime.gameObject.SetActive(false);
            Lbl_EnterFight.gameObject.SetActive(true);
            Lbl_EnterFight.text = CDataMgr.GetText(7071);

            // Entering the fight is offered only when the city has at least one bidder.
            if ((mBidList != null )&&( mBidList.Count > 0))
            {
               SetIntoFightBtnstate(true);
            }
        }

    }
    /// <summary>
    /// 初始化支持页面UI
    /// </summary>
    void initSupportUI()
    {
        cityName.text = mCity.cityName;
        SupportLbl.gameObject.SetActive(false);
        for (int i = 0; i < gIcons.Length; i++ )
        {
            // Turning each icon off and on again re-runs its OnDisable and OnEnable, which resets
            // it before it is refilled.
            gIcons[i].gameObject.SetActive(false);
            gIcons[i].gameObject.SetActive(true);
        }
       // Both icons start unclickable and the fight button off; the code below re-enables them
       // only when bidders exist.
       ChangeSupportIconBoxState(false);
       SetIntoFightBtnstate(false);

        if (mBidList!=null)
        {
            if (mBidList.Count > 0)
            {
                gIcons[0].GangName.text = mBidList[0].gang.gang_name;
                gIcons[0].SetEnable(true);
                BoxCollider box = gIcons[0].gameObject.GetComponent<BoxCollider>();
                // The first icon becomes clickable, with the support hint shown, only while the
                // city is ready for battle.
                if ((box != null)&&(mCityState== GangCityState.TERRITORY_STATE_READY_FOR_BATTLE))
                {
                    box.enabled = true;
                    SupportLbl.gameObject.SetActive(true);
                    SupportLbl.text = CDataMgr.GetText(7080);
                }
            }

            if (mBidList.Count > 1)
            {
                gIcons[1].GangName.text = mBidList[1].gang.gang_name;
                gIcons[1].SetEnable(true);
                // With two bidders every icon's collider is requested on, which again takes effect
                // only in the ready-for-battle state.
                ChangeSupportIconBoxState(true);
            }
        }
    }

    /// <summary>
    /// 判断控制两个图标框是否可触发
    /// </summary>
    /// <param name="bEnable"></param>
    void ChangeSupportIconBoxState(bool bEnable)
    {
        for (int i = 0; i< gIcons.Length; i++)
        {
            BoxCollider box = gIcons[i].gameObject.GetComponent<BoxCollider>();
            if (box != null)
            {
                // Disabling always applies, but enabling takes effect only in
                // TERRITORY_STATE_READY_FOR_BATTLE, so callers can pass true in any state.
                if (bEnable == true)
                {
                    if (mCityState == GangCityState.TERRITORY_STATE_READY_FOR_BATTLE)
                    {
                        box.enabled = bEnable;
                    }

                }
                else
                {
                    box.enabled = bEnable;
                }
            }
        }
    }

    /// <summary>
    /// 出价数据生成方法
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="money"></param>
    /// <param name="name"></param>
    void AddAuctionRanking(int idx, int money, string name)
    {
        // The prefab is loaded on every call; if it cannot be loaded, no row is created for this
        // rank.
        GameObject mGo = (GameObject)Resources.Load("Prefab/UI/GangCity/AuctionRanking", typeof(GameObject));
        if (mGo != null)
        {
            Transform trans = mGo.transform;
            GameObject clone = (GameObject)Instantiate(mGo);
            if (clone!=null)
            {
                clone.transform.parent = ParentTrans;
                clone.name = "AuctionRanking-" + idx;
                // Rows stack 62 units apart starting at y = 0, so rank 1 sits at 0 and rank 3 at
                // -124; x is copied from the prefab's own position.
                clone.transform.localPosition = new Vector3(trans.position.x, -((idx - 1) * 62), 0.0f);
                clone.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // Dragging any row moves ParentTrans, so the whole list scrolls together.
                clone.GetComponent<UIDragObject>().target = ParentTrans;

                AuctionRanking arank = clone.GetComponent<AuctionRanking>();
                if (arank != null)
                {
                    arank.SetRankData(idx, money, name);
                }
                mBidGoList.Add(clone);
            }
        }
    }

    void RefreshBidList()
    {
        // If the manager has no list for this city, mBidList keeps whatever it held before.
        if (mCity != null && Client.GangCityMgr.GetBidList(mCity.cityId) != null)
        {
            mBidList = Client.GangCityMgr.GetBidList(mCity.cityId);
        }
        // With no bids, the existing rows are left as they are.
        if (mBidList != null && mBidList.Count > 0)
        {
            int bidCount = mBidList.Count;

            // No rows exist yet, so one row is built per bid, ranked from 1.
            if(ParentTrans.childCount == 0)
            {
                for (int i = 0; i < bidCount; i++ )
                {
                    AddAuctionRanking(i + 1, mBidList[i].bidding_price,mBidList[i].gang.gang_name);
                } 
            }
            else
            {
                // Example: 5 rows and 3 bids rewrites rows 1 to 3 with the new data, then destroys
                // rows 5 and 4, removing from the end so the remaining indices stay valid.
                if (bidCount <= mBidGoList.Count)                                                   //服务器数据少于现有
                {
                    for (int i = 0; i < bidCount;i++ )
                    {
                        AuctionRanking arank = mBidGoList[i].GetComponent<AuctionRanking>();
                        if(arank != null)
                        {
                            arank.SetRankData(i + 1, mBidList[i].bidding_price, mBidList[i].gang.gang_name);
                        }
                    }

                    if (mBidGoList.Count - bidCount > 0)
                    {
                        for (int i = mBidGoList.Count - 1; i >= bidCount; i--)
                        {
                            Destroy(mBidGoList[i]);
                            mBidGoList.RemoveAt(i);
                        }
                    }
                }
                else if (bidCount > mBidGoList.Count)
                {
                    // There are more bids than rows, so the existing rows are rewritten and rows
                    // for the rest are appended; for example, 2 rows and 4 bids adds ranks 3 and
                    // 4.
                    for (int i = 0; i < mBidGoList.Count; i++)
                    {
                        AuctionRanking arank = mBidGoList[i].GetComponent<AuctionRanking>();
                        if (arank != null)
                        {
                            arank.SetRankData(i + 1, mBidList[i].bidding_price, mBidList[i].gang.gang_name);
                        }
                    }
                    for (int i = mBidGoList.Count; i < bidCount; i++)
                    {
                        AddAuctionRanking(i + 1, mBidList[i].bidding_price, mBidList[i].gang.gang_name);
                    }
                }
            }
        }
    }


    void InitSupportList()
    {
        // As with the bid list, a missing list leaves the previous mSupportList in place.
        if (Client.GangCityMgr.GetsupportList(mCity.cityId) != null)
        {
            mSupportList = Client.GangCityMgr.GetsupportList(mCity.cityId);
        }
    }


    /// <summary>
    /// 获取帮私支持人数
    /// </summary>
    /// <param name="id">当前帮派id</param>
    /// <returns></returns>
    int GetSupportNum(long id)
    {
        // Re-reads the support list so the count follows the manager's current data; the result is
        // the supportNum of the first entry for the gang id, or 0 when nothing matches or there is
        // no list.
        InitSupportList();
        int num = 0;
        if (mSupportList !=null)
        {
            for (int i = 0; i < mSupportList.Count; i++ )
            {
                if (mSupportList[i].gang.gang_id == id)
                {
                    num = mSupportList[i].supportNum;
                    break;
                }
           }
        }
        return num;
    }

	//创建帮派支持预制
    void CreateGangSupport(GangIcon gicon)
    {
        // Each click creates a new panel under this panel's parent, placed in front at z = -15.
        GameObject mGo = (GameObject)Resources.Load("Prefab/UI/GangCity/GangSupport", typeof(GameObject));
        if (mGo != null)
        {
            Transform trans = mGo.transform;
            GameObject clone = (GameObject)Instantiate(mGo, trans.position, trans.rotation);
            if (clone != null)
            {
                clone.transform.parent = gameObject.transform.parent;
                clone.transform.localPosition = new Vector3(1f, 1f, -15f);
                clone.transform.localScale = new Vector3(1f, 1f, 1f);

                GangSupport gs = clone.GetComponent<GangSupport>();
                if (gs != null)
                {
                    for (int i = 0; i < gIcons.Length; i++ )
                    {
                        // The clicked icon's index picks the matching bidder in mBidList, so icon
                        // i must correspond to bid i.
                        if (gIcons[i] == gicon)
                        {
                            long gangid = mBidList[i].gang.gang_id;
                            gs.level.text = mBidList[i].gang.gang_level.ToString();
                            gs.gangName.text = mBidList[i].gang.gang_name;
                            gs.colonel.text = mBidList[i].gang.leader_name;
                            int tmpNum = GetSupportNum(mBidList[i].gang.gang_id);
                            gs.support.text = tmpNum.ToString();


                            // The support button is enabled only when the manager reports no
                            // supported gang for this city.
                            if (Client.GangCityMgr.GetSupportGang(mCity.cityId) != null)
                            {
                                gs.SetEnable(false);
                            }
                            else
                            {
                                gs.SetEnable(true);
                            }
                            // The callback sends the support for the captured gang id, then shows
                            // the count one higher locally without re-reading the support list.
                            gs.InitSupportData(delegate
                            {
                                PBGangBattleTerritorySupport pbTerritorySupport = new PBGangBattleTerritorySupport();
                                pbTerritorySupport.territory_id = mCity.cityId;
                                pbTerritorySupport.gang_id = gangid;
                                Client.NetWork.SendNetMessage<PBGangBattleTerritorySupport>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_SUPPORT, pbTerritorySupport);

                                gs.support.text = (tmpNum + 1).ToString();

                            });
                        }
                    }

                }
            }
        }
    }


    /// <summary>
    /// Writes the minimum acceptable bid into inputNumber, and does nothing when there is no bid
    /// list or no current gang.
    /// </summary>
    void SetInputTextNum()
    {
        if (mBidList == null)
        {
            return;
        }
        if (Client.GangCityMgr.Gang.CurGang == null)
        {
            return;
        }

        int minno = 0;
        // No bids yet: the minimum is the base price, cityMoney.
        if (mBidList.Count == 0)
        {
            minno = mCity.cityMoney;
        }
        else if (mBidList.Count == 1)
        {
            // One bid, with cityMoney at 1000: another gang bidding exactly 1000 gives 1001,
            // another gang at any other price gives 1000, and our own bid of 1200 gives 1201.
            var idFirst = mBidList[0].gang.gang_id;
            if (idFirst != Client.GangCityMgr.Gang.CurGang.gang_id)
            {
                if (mBidList[0].bidding_price == mCity.cityMoney)
                {
                    minno = mCity.cityMoney + 1;
                }
                else
                {
                    minno = mCity.cityMoney;
                }
            }
            else
            {
                minno = mBidList[0].bidding_price + 1;
            }
        }
        else if (mBidList.Count >= 2)
        {
            // Two or more bids start from the second-highest price times cityAuMoneyLv, e.g. 2000
            // × 1.5 = 3000. If our gang leads at 2800, the minimum is the larger of 3000 and 2801.
            // If another gang leads at exactly 3000, it becomes 3001, otherwise 3000.
            var priceFive = (int)(mBidList[1].bidding_price * mCity.cityAuMoneyLv);
            if (mBidList[0].gang.gang_id == Client.GangCityMgr.Gang.CurGang.gang_id)
            {
                if (priceFive > mBidList[0].bidding_price + 1)
                {
                    minno = priceFive;
                }
                else
                {
                    minno = mBidList[0].bidding_price + 1;
                }
            }
            else
            {
                if (priceFive == mBidList[0].bidding_price)
                {
                    minno = priceFive + 1;
                }
                else
                {
                    minno = priceFive;
                }
            }
        }

        inputNumber.text = string.Format("{0}",minno);
    }

    //出价
    void OnSendAuction()
    {
        // Bids are accepted only while the city is in bidding, from a gang leader whose gang level
        // reaches the city's unlock level.
        if (mCityState != GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7066),1);
            return;
        }
        if (Client.GangCityMgr.ISLeader() == false)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7067), 1);
            return;
        }
        if (Client.GangCityMgr.GetCurRoleGang().gang_level < mCity.unLockLevel)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7084), 1);
            return;
        }
        
        // Empty input is ignored without any message.
        if (0 < inputNumber.text.Length)
        {
            int price = -1;
            string sn = inputNumber.text.TrimStart();
            sn = sn.TrimEnd();
            // CheckNumber accepts only digits with no leading zero, so the TrimStart('0') below
            // leaves the text unchanged.
            if (CheckNumber(sn) == true)
            {
                price = int.Parse(sn.TrimStart('0'));
                string text = string.Empty;
                // A CurBidPrice of 0 selects the first-bid confirmation text, otherwise the raise
                // text; either one is formatted with the price.
                if (Client.GangCityMgr.CurBidPrice == 0)
                {
                    text = CDataMgr.GetText(7069);
                }
                else
                {
                    text = CDataMgr.GetText(7089);
                }

                var boxBid = new MessageBox();
                boxBid.Show(string.Format(text, price), gameObject, delegate
                {
                    var value = new PBGangBattleTerritoryBid();
                    value.territory_id = mCity.cityId;
                    value.bidding_price = price;
                    value.gang_id = Client.GangCityMgr.Gang.CurGang.gang_id;
                    Client.NetWork.SendNetMessage<PBGangBattleTerritoryBid>(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_BID, value);
                    

                    // Recomputes the minimum from mBidList as it currently stands; the list itself
                    // is not re-read here.
                    SetInputTextNum();//刷新待竞标金额

                }, null);
            }
            else
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(7070),1);
                inputNumber.text = mCurCityMoney.ToString();
            }
        }
    }


    /// <summary>
    /// 正则表达式检查竞标数
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    bool CheckNumber(string text)
    {
        // Example: "250" passes, while "0250", "0", "-5" and "2 5" fail.
        var reg = new Regex(@"^[0-9]+$");
        Match m = reg.Match(text);
        if (m.Success == true)
        {
            if (text.StartsWith("0") == false)
            {
                return true;
            }
        }
        return false;
    }

    void SetIntoFightBtnstate(bool bEnable)
    {

        if (bEnable)
        {
            IntoFightBtn.enable = true;
        }
        else
        {
            IntoFightBtn.enable = false;
        }

    }


    void Awake()
    {
    }

    void OnDestroy()
    {
    }
    #endregion

    #region 其他按钮
    void OnIntoFightBtn()
    {
        // The city id is stored as GangMgr.GangID before UnInit and is then sent with the enter
        // request.
        Client.GangMgr.GangID = mCity.cityId;
        Client.GangMgr.UnInit();
        CClientSendMessage.SendGangBattleEnter(Client.GangMgr.GangID);
        // The button stays off after sending until initCurUIState switches it on again.
        SetIntoFightBtnstate(false);
	}
	#endregion
}

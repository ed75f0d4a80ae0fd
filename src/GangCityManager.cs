/*
 * Keeps the client's copy of the gang territory battle state and the static city table. Server
 * messages come in through the Init and Refresh methods: the first replaces the whole territory
 * list, and the others patch a single territory found by territory_id. UI queries then scan that
 * list in a straight line. InitGangBattleTerritoryList and RefreshGangTerritoryBidList re-sort
 * every territory's bids from highest to lowest price, so GetBidList returns lists already in that
 * order. Init fills the separate city configuration list from the GangTower data table, and
 * GetGangCity and GangCityList read it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net_protocol;

public class GangCityManager
{
    /// <summary>
    /// Starts as an empty message, so queries made before the first InitGangBattleTerritoryList run
    /// against it. It is only ever reassigned to a non-null value, so the null checks in the query
    /// methods never fail.
    /// </summary>
    private S2CGangBattleTerritoryList mTerritoryList = new S2CGangBattleTerritoryList();

    /// <summary>
    /// Holds St_GangCity objects, one per non-null GangTower row added by Init.
    /// </summary>
    private ArrayList mGangCityList = new ArrayList();

    /// <summary>
    /// Only read and written through CurBidPrice. Nothing else in this class changes it.
    /// </summary>
    private int mCurBidPrice;

    /// <summary>
    /// Created lazily by the Gang getter.
    /// </summary>
    private GangManager mGang;

    public GangCityManager()
    {
    }

    /// <summary>
    /// 设置帮会争夺城market状态---初始化数据
    /// </summary>
    /// <param name="data"></param>
    public void InitGangBattleTerritoryList(S2CGangBattleTerritoryList data)
    {
        // A null message is ignored and the previous list is kept.
        if (data != null)
        {
            mTerritoryList = data;
            // Puts each territory's bids in descending price order right after a full replacement.
            SortGangBattleTerritoryBidList();
        }

    }

    /// <summary>
    /// 设置帮会争夺城market状态
    /// </summary>
    /// <param name="data"></param>
    public void RefreshGangTerritoryList(S2CGangBattleTerritory data)
    {
        if (data != null)
        {
            // Replaces the whole territory entry whose id matches. If no entry matches, the update
            // is dropped, but the bids are still re-sorted.
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == data.territory_id)
                {
                    // The list now holds a new object, so any bid or support list handed out
                    // earlier for this territory still points at the old data.
                    mTerritoryList.territory[i] = data;
                    break;
                }
            }
            SortGangBattleTerritoryBidList();
        }

    }

    /// <summary>
    /// 设置帮会争夺城市竞价---帮会竞标
    /// </summary>
    /// <param name="data"></param>
    public void RefreshGangTerritoryBidList(PBGangBattleTerritoryBid data)
    {
        // Updates the bid of an existing gang or appends a new one for the matching territory,
        // then re-sorts.
        if (data != null)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == data.territory_id)
                {
                    // index counts the entries that were checked without matching. It equals Count
                    // only when the gang was not found.
                    int index = 0;
                    if (mTerritoryList.territory[i].gangBiddingList != null)
                    {
                        // continue skips to the next territory, so a territory whose bidding list
                        // has no entries collection gets no new bid. The same happens when
                        // gangBiddingList itself is null.
                        if (mTerritoryList.territory[i].gangBiddingList.gangBidding == null)
                            continue;

                        // Example: with three bids and the gang at j=1, the loop breaks with index
                        // 1, so the price is updated in place. With no match, index reaches 3 and
                        // a new bid is appended. An empty list gives index 0 == Count 0, which
                        // also appends.
                        for (int j = 0; j < mTerritoryList.territory[i].gangBiddingList.gangBidding.Count; j++)
                        {
                            if (data.gang.gang_id == mTerritoryList.territory[i].gangBiddingList.gangBidding[j].gang.gang_id)
                            {
                                mTerritoryList.territory[i].gangBiddingList.gangBidding[j].bidding_price = data.bidding_price;
                                break;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        if (index == mTerritoryList.territory[i].gangBiddingList.gangBidding.Count)
                        {
                            S2CGangBattleBidding bidding = new S2CGangBattleBidding();
                            bidding.bidding_price = data.bidding_price;
                            bidding.gang = data.gang;
                            mTerritoryList.territory[i].gangBiddingList.gangBidding.Add(bidding);
                        }
                    }
                }
            }
            // Re-sorting after every change keeps the highest bidder first.
            SortGangBattleTerritoryBidList();
        }

    }

    /// <summary>
    /// 征伐  修改征伐本基据点 防守支持队伍
    /// </summary>
    /// <param name="data"></param>
    public void RefreshGangTerritorySupportList(PBGangBattleTerritorySupport data)
    {
        // Records one more supporter role for a gang on a territory. Unlike the bid refresh, the
        // support list is never sorted.
        if (data != null)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == data.territory_id)
                {
                    // Only gangSupport is null-checked here; gangSupportList is dereferenced
                    // directly.
                    if (mTerritoryList.territory[i].gangSupportList.gangSupport != null)
                    {//帮会征伐信息不为空  则该城已有帮会支持 按false处理,按序号累计支持人数
                        int index = 0;
                        if (mTerritoryList.territory[i].gangSupportList.gangSupport.Count > 0)
                        {   //  for 遍历本城所有帮会
                            for (int j = 0; j < mTerritoryList.territory[i].gangSupportList.gangSupport.Count; j++)
                            {
                                // Gangs are matched by gang_id. The matched entry's gang object is
                                // replaced with the incoming one, so its details are refreshed as
                                // well.
                                if (mTerritoryList.territory[i].gangSupportList.gangSupport[j].gang.gang_id == data.gang.gang_id)
                                {
                                    mTerritoryList.territory[i].gangSupportList.gangSupport[j].gang = data.gang;
                                    // Role ids are not checked for duplicates, so every message
                                    // adds one role id and one to supportNum.
                                    mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id.Add(data.supporter_role_id);
                                    mTerritoryList.territory[i].gangSupportList.gangSupport[j].supportNum += 1;
                                    break;
                                }
                                else
                                {
                                    index++;
                                }
                            }
                            // As in the bid refresh, index reaches Count only when no gang
                            // matched, and then a new support entry is created.
                            if (mTerritoryList.territory[i].gangSupportList.gangSupport.Count == index)
                            {
                                S2CGangBattleSupport supports = new S2CGangBattleSupport();
                                supports.gang = data.gang;
                                // supportNum is incremented from the new object's initial value
                                // rather than being set.
                                supports.supportNum += 1;
                                supports.supporter_role_id.Add(data.supporter_role_id);
                                mTerritoryList.territory[i].gangSupportList.gangSupport.Add(supports);
                            }
                        }
                        else
                        {
                            // The empty-list case builds the same new entry as the no-match case
                            // above.
                            S2CGangBattleSupport supports = new S2CGangBattleSupport();
                            supports.gang = data.gang;
                            supports.supportNum += 1;
                            supports.supporter_role_id.Add(data.supporter_role_id);
                            mTerritoryList.territory[i].gangSupportList.gangSupport.Add(supports);
                        }
                    }
                }
            }
        }

    }


    /// <summary>
    /// Sorts each territory's bids in place by descending bidding_price. Territories without a
    /// bidding list or entries are skipped.
    /// </summary>
    private void SortGangBattleTerritoryBidList()
    {
        for (int i = 0; i < mTerritoryList.territory.Count; i++)
        {
            if (mTerritoryList.territory[i].gangBiddingList == null)
                continue;

            if (mTerritoryList.territory[i].gangBiddingList.gangBidding == null)
                continue;

            // Lists with fewer than two entries are already in order.
            if (mTerritoryList.territory[i].gangBiddingList.gangBidding.Count >= 2)
            {
                mTerritoryList.territory[i].gangBiddingList.gangBidding.Sort(delegate (S2CGangBattleBidding p0, S2CGangBattleBidding p1)
                {
                    // Comparing p1 to p0 reverses the order. Example: prices 100, 300, 200 become
                    // 300, 200, 100. List.Sort is not stable, so equal prices may swap places.
                    return p1.bidding_price.CompareTo(p0.bidding_price);
                });
            }
        }

    }

    public void ClearTerritoryList()
    {
    }

    /// <summary>
    /// 获取自己的gang_id
    /// <summary>
    /// <returns></returns>
    public long GetCurRoleGangId()
    {
        // Returns the gang id carried by the last full list message.
        if (mTerritoryList != null)
            return mTerritoryList.gang_id;
        return -1;
    }

    /// <summary>
    /// 获取自己的帮会信息
    /// <summary>
    /// <returns></returns>
    public PBGang GetCurRoleGang()
    {
        if (mTerritoryList != null)
            return mTerritoryList.gang;
        return null;
    }

    /// <summary>
    /// 是否是领袖
    /// <summary>
    /// <returns></returns>
    public bool ISLeader()
    {
        // Only the value 1 counts as admin; any other value returns false.
        if (mTerritoryList != null)
            return mTerritoryList.isGangAdmin == 1 ? true : false;
        return false;
    }

    /// <summary>
    /// 获取帮会争夺城市竞价信息
    /// <summary>
    /// <returns></returns>
    public List<S2CGangBattleBidding> GetBidList(int CityId)
    {
        // Stays null when no territory has this id or the matching territory has no bidding list.
        List<S2CGangBattleBidding> bidlist = null;
        if (mTerritoryList != null && mTerritoryList.territory != null && mTerritoryList.territory.Count > 0)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == CityId)
                {
                    if (mTerritoryList.territory[i].gangBiddingList != null)
                        bidlist = mTerritoryList.territory[i].gangBiddingList.gangBidding;
                    // Only the first territory with a matching id is looked at.
                    break;
                }
            }
        }

        return bidlist;
    }
    /// <summary>
    /// 获取帮会争夺城市支持信息
    /// <summary>
    /// <returns></returns>
    public List<S2CGangBattleSupport> GetsupportList(int CityId)
    {
        // Same lookup as GetBidList but for supports. The returned live list is in arrival order,
        // not sorted.
        List<S2CGangBattleSupport> bidlist = null;
        if (mTerritoryList != null && mTerritoryList.territory != null && mTerritoryList.territory.Count > 0)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == CityId)
                {
                    if (mTerritoryList.territory[i].gangSupportList != null)
                        bidlist = mTerritoryList.territory[i].gangSupportList.gangSupport;
                    break;
                }
            }
        }

        return bidlist;
    }


    /// <summary>
    /// 获得征伐时间
    /// <summary>
    /// <returns></returns>
    public int GetBattleTime()
    {
        int time = -1;
        if (mTerritoryList != null)
        {
            // curr_time comes from the last full list message and is not advanced locally.
            time = mTerritoryList.curr_time;
        }
        return time;
    }
    /// <summary>
    /// 是否有城被占领
    /// <summary>
    /// <returns></returns>
    public bool HasOccupiedCity()
    {
        // True as soon as any territory is in the occupied state. The territory collection itself
        // is not null-checked.
        if (mTerritoryList != null)
            if (mTerritoryList.territory.Count > 0)
                for (int i = 0; i < mTerritoryList.territory.Count; i++)
                    if (mTerritoryList.territory[i].territory_state == (int)GangCityState.TERRITORY_STATE_OCCUPIED)
                        return true;
        return false;
    }
    /// <summary>
    /// 获得自己支持的城城ID 
    /// <summary>
    /// <returns></returns>
    public int GetSupportTerritoryID()
    {
        // 0 means the current role supports no territory.
        int territory_id = 0;
        if (mTerritoryList != null && mTerritoryList.territory != null && mTerritoryList.territory.Count > 0)
        {
            // The scan does not stop at a match, so if the role appears under several territories,
            // the last one in list order wins.
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].gangSupportList.gangSupport != null && mTerritoryList.territory[i].gangSupportList.gangSupport.Count > 0)
                {
                    for (int j = 0; j < mTerritoryList.territory[i].gangSupportList.gangSupport.Count; j++)
                    {
                        if (mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id.Count > 0)
                        {
                            for (int z = 0; z < mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id.Count; z++)
                            {
                                // The current role is identified by Client.ClientRole.role_id.
                                if (mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id[z] == Client.ClientRole.role_id)
                                {
                                    territory_id = mTerritoryList.territory[i].territory_id;
                                }
                            }
                        }
                    }
                }
            }
        }
        return territory_id;

    }
    /// <summary>
    /// 获取 购买城市所需金额
    /// <summary>
    /// <returns></returns>
    public int CurBidPrice
    {
        get { return mCurBidPrice; }
        set { mCurBidPrice = value; }
    }
    /// <summary>
    /// 获取 自己在该城支持的帮会
    /// <summary>
    /// <returns></returns>
    public PBGang GetSupportGang(int mCityId)
    {
        // Returns the first gang on this city whose supporter list contains the current role, or
        // null.
        if (mTerritoryList != null && mTerritoryList.territory != null && mTerritoryList.territory.Count > 0)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == mCityId)
                {
                    if (mTerritoryList.territory[i].gangSupportList.gangSupport != null && mTerritoryList.territory[i].gangSupportList.gangSupport.Count > 0)
                    {
                        for (int j = 0; j < mTerritoryList.territory[i].gangSupportList.gangSupport.Count; j++)
                        {
                            if (mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id.Count > 0)
                            {
                                for (int z = 0; z < mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id.Count; z++)
                                {
                                    if (mTerritoryList.territory[i].gangSupportList.gangSupport[j].supporter_role_id[z] == Client.ClientRole.role_id)
                                    {
                                        return mTerritoryList.territory[i].gangSupportList.gangSupport[j].gang;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }


    public St_GangCity GetGangCity(int id)
    {
        // Entries are matched by Sequence, not by cityId.
        St_GangCity gangCity = null;
        for (int i = 0; i < mGangCityList.Count; i++)
        {
            gangCity = mGangCityList[i] as St_GangCity;
            // If no Sequence matches, the loop ends holding the last entry, and that entry is
            // returned. Example: sequences 1, 2, 3 looked up with 5 return the entry with sequence
            // 3. Null is returned only when the list is empty.
            if (gangCity.Sequence == id)
            {
                break;
            }
        }
        return gangCity;
    }

    /// <summary>
    /// 获取所在城状态 used for UI
    /// 根据序列id不同
    /// </summary>
    public GangCityState GetCityState(int cityId)
    {
        // Cities missing from the territory list are reported as locked.
        GangCityState gcs = GangCityState.TERRITORY_STATE_LOCK;
        if (mTerritoryList != null)
        {

            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == cityId)
                {
                    // The raw int state is cast to the enum without range checking.
                    gcs = (GangCityState)mTerritoryList.territory[i].territory_state;
                    break;
                }
            }
        }

        return gcs;

    }
    /// <summary>
    /// 检查是否有城市在拍卖
    /// <summary>
    /// <returns></returns>
    public bool HasAuctionCityState()
    {
        // Treats both bidding/signing and ready-for-battle as auction states. GetCurBidTerritoryId
        // uses the same test.
        if (mTerritoryList != null)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_state == (int)GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING || mTerritoryList.territory[i].territory_state == (int)GangCityState.TERRITORY_STATE_READY_FOR_BATTLE)
                    return true;
            }
        }
        return false;

    }

    /// <summary>
    /// 拍卖中城市ID
    /// <summary>
    /// <returns></returns>
    public int GetCurBidTerritoryId()
    {
        // Returns the first territory in list order that is in either auction state, or -1 when
        // there is none.
        if (mTerritoryList != null && mTerritoryList.territory.Count > 0)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_state == (int)GangCityState.TERRITORY_STATE_BIDDING_OR_SIGNING || mTerritoryList.territory[i].territory_state == (int)GangCityState.TERRITORY_STATE_READY_FOR_BATTLE)
                    return mTerritoryList.territory[i].territory_id;
            }
        }
        return -1;
    }

    /// <summary>
    /// 获取所在城市帮会名
    /// <summary>
    /// <returns></returns>
    public string GetCityGangName(int cityId)
    {
        // The default is a single space, not an empty string. It is returned when the city is not
        // found or has no occupant.
        string gangName = " ";
        if (mTerritoryList != null)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].territory_id == cityId)
                {
                    if (mTerritoryList.territory[i].occupant_gang != null)
                    {
                        gangName = mTerritoryList.territory[i].occupant_gang.gang_name;
                    }
                    break;
                }
            }
        }

        return gangName;
    }

    /// <summary>
    /// 获取占据城市帮会ID
    /// <summary>
    /// <returns></returns>
    public long GetOccupantGangID()
    {
        // Keeps overwriting while scanning, so the last occupied territory in list order wins.
        // Example: occupants 7, none, 9 give 9. Returns 0 when nothing is occupied.
        long gangID = 0l;
        if (mTerritoryList != null)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
                if (mTerritoryList.territory[i].occupant_gang != null)
                {
                    gangID = mTerritoryList.territory[i].occupant_gang.gang_id;
                }
            }
        }
        return gangID;
    }
    public long GetCityGangID(int cityId)
    {
        // -2 is returned both when the city id is not found and when the city has no occupant.
        long gangID = -2l;
       
        if (mTerritoryList != null)
        {
            for (int i = 0; i < mTerritoryList.territory.Count; i++)
            {
               
                if (mTerritoryList.territory[i].territory_id == cityId)
                {
                    if (mTerritoryList.territory[i].occupant_gang != null)
                    {
                        gangID = mTerritoryList.territory[i].occupant_gang.gang_id;
                    }
                     break;
                }
            }
        }
        return gangID;
    }

    /// <summary>
    /// Exposes the live list, so callers share the same St_GangCity objects.
    /// </summary>
    public ArrayList GangCityList
    {
        get { return mGangCityList; }
    }

    /// <summary>
    /// Appends to mGangCityList without clearing it, so a second call adds every city again.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < CDataMgr.GangTower.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.GangTower.GetDataByNumber(i);

            // Rows that come back null are skipped, so the list can be shorter than the record
            // count.
            if (line != null)
            {
                St_GangCity gangCity = new St_GangCity();
                gangCity.cityId = line.GetData<int>(WDB_GangTower.ID);
                gangCity.cityName = line.GetData<string>(WDB_GangTower.Name);
                gangCity.unLockLevel = line.GetData<int>(WDB_GangTower.UnLockLevel);
                gangCity.icon_UnActive = line.GetData<string>(WDB_GangTower.Icon_UnActive);
                gangCity.icon_Active = line.GetData<string>(WDB_GangTower.Icon_Active);
                gangCity.icon_Widths = line.GetData<string>(WDB_GangTower.Icon_Widths);
                gangCity.icon_Heights = line.GetData<string>(WDB_GangTower.Icon_Heights);
                gangCity.pos_X = line.GetData<int>(WDB_GangTower.PosX);
                gangCity.pos_Y = line.GetData<int>(WDB_GangTower.Posy);
                gangCity.cityLevel = line.GetData<int>(WDB_GangTower.Level);
                gangCity.bidTimeDec = line.GetData<string>(WDB_GangTower.MoneyTime);
                gangCity.cityMoney = line.GetData<int>(WDB_GangTower.Money);
                // The two columns are simply added together. Example: Hour 20 and Minute 30 give
                // 50.
                gangCity.cityAcStopTime = line.GetData<int>(WDB_GangTower.Hour) + line.GetData<int>(WDB_GangTower.Minute);
                gangCity.readTime = line.GetData<int>(WDB_GangTower.ReadyTime);
                gangCity.cityAuMoneyLv = line.GetData<float>(WDB_GangTower.Money_1);
                gangCity.CustomsID = line.GetData<int>(WDB_GangTower.CustomsID);
                // Sequence is the key that GetGangCity looks up.
                gangCity.Sequence = line.GetData<int>(WDB_GangTower.Sequence);
                gangCity.OpenTime = line.GetData<string>(WDB_GangTower.OpenTime);
                gangCity.dendfit = line.GetData<string>(WDB_GangTower.Dendfit);
                gangCity.HoldTime = line.GetData<string>(WDB_GangTower.HoldTime);

                mGangCityList.Add(gangCity);
            }
        }
    }

    /// <summary>
    /// The first read creates a GangManager. Setting null makes the next read create a fresh one.
    /// </summary>
    public GangManager Gang
    {
        get
        {
            if (mGang == null)
            {
                mGang = new GangManager();
                return mGang;
            }
            else
            {
                return mGang;
            }
        }
        set { mGang = value; }
    }


}

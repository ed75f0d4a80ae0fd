/*
 * Keeps the client's copy of gang state: the player's own gang in a GangClientData holder (gang
 * record, members, applicant messages, donation and prayer logs, buildings and skills), the list
 * of all gangs, and the gangs the player has applied to. Server data arrives through the Init, Set
 * and Add methods, which replace, append to or update these lists in place, and the UI reads it
 * back through properties and lookups by role id, gang id or building category. Init flags tell
 * whether each list has been loaded, and the Me and Master member records are cached until
 * SetCurrMemberList or Clear resets them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;
public class GangManager {
    /// <summary>
    /// Positions are stored on members as plain ints, so every check casts these values; only 0, 8
    /// and 9 are named.
    /// </summary>
    public enum GangPosition
    {
        NEUM_GANG_POS_COMMON_MEMBER= 0, ///军衔：普通成员
        ENUM_GANG_POS_ASSISTANT= 8, ///军衔：副首领
        ENUM_GANG_POS_LEADER= 9 ///军衔：首领
    }

	private bool mGangListInit = false;		    // 帮派列表初始化
    private bool mDonateListInit = false;		// 帮派捐赠记录初始化
    private bool mPrayLiatInit = false;			// 祈福记录
    private bool mBuildingListInit = false;     // 本帮派建筑列表初始化
    private bool m_BossUIOpened = false;        // 官员的界面是否打开
    public bool mDisbandGang = false;           // 本帮派是否在解散中 

	/// <summary>
	/// Created once with the manager and never replaced in this class, so the setters fill its
	/// fields instead; Clear empties it in place.
	/// </summary>
	GangClientData mCurGang = new GangClientData ();		// 本帮派

	List<PBGang> mGangList = new List<PBGang> ();			// 平台帮派列表

    /// <summary>
    /// Gangs the player has applied to; rows added by AddGangInApplyList carry only gang_id.
    /// </summary>
    List<S2CAppliedGangDataRow> mGangApplyedList = new List<S2CAppliedGangDataRow>();    

    /// <summary>
    /// Set by InitCurrentGang and reset by Clear.
    /// </summary>
    bool m_HasGang = false;
    public bool IsGangActivityOpened { get; set; }

    public bool HasGang
    {
        get { return m_HasGang; }
    }
    public bool BossUIOpened
    {
        get { return m_BossUIOpened; }
        set { m_BossUIOpened = value; }
    }
    public S2CGangDonateList DonateList
    {
        get { return mCurGang.DonateList; }
    }

    public S2CGangPrayList PrayList
    {
        get
        {
            if (mCurGang == null)
            {
                return null;
            }
            return mCurGang.PrayList;
        }
    }

    public S2CGangBuildingInitData BuildingList
    {
        get
        {
            if (mCurGang == null)
            {
                return null;
            }
            return mCurGang.BuildingList;
        }
    }

    // 根据建筑类型得到相应的建筑数据
    public S2CGangBuilding GetBuildingByCategory(int category)
    {       
        // Returns the first building whose category matches, or null when no building list has
        // arrived yet or none matches.
        if (mCurGang == null || mCurGang.BuildingList == null)
        {
            return null;
        }

        foreach (var building in mCurGang.BuildingList.building)
        {
            if (building.building_category == category)
            {
                return building;
            }
        }      
        return null;
    }
		
		public bool GangListInited { get { return mGangListInit; } }
    public bool HaveInitCurGangDonateList { get { return mDonateListInit; } }
    public bool  HaveInitCurGangPrayList{get{return mPrayLiatInit;}}
    public bool HaveInitCurBuildingList { get { return mBuildingListInit; } }
		PBGangMember mySelf;
    /// <summary>
    /// Scans the member list once for the logged-in role's id and caches the match; if no member
    /// matches, the result stays null and the next read scans again. Field edits such as
    /// SetMemberPosition show through because the cached record is the same object as the list
    /// entry.
    /// </summary>
    public PBGangMember Me
    {
        get
        {
            if (mySelf == null && mCurGang != null && mCurGang.MemberList != null)
            {
                foreach (var item in mCurGang.MemberList.member)
                {
                    if (item.member_role_id == Client.ClientRole.role_id)
                    {
                        mySelf = item;
                        break;
                    }
                }
            }
            return mySelf;
        }
    }
    PBGangMember m_Master;
    public PBGangMember Master
    {
        get
        {            
            // Cached without null checks: needs MemberList and myGang set, and keeps the old
            // leader until Clear or a new member list even if the leader changes.
            if (m_Master == null)
            {
                foreach (var item in mCurGang.MemberList.member)
                {
                    if (item.member_role_id == mCurGang.myGang.leader_id)
                    {
                        m_Master = item;
                        break;
                    }
                }
            }
            return m_Master;
        }
    }
    /// <summary>
    /// Updates level and experience only when the gang record is loaded; otherwise the call is
    /// ignored.
    /// </summary>
    public void SetCurGangLevel(int level,int exp)
    {
        if (CurGang != null)
        {
            CurGang.gang_level = level;
            CurGang.gang_exp = exp;
        }
    }
    public PBGang CurGang
    {
        get
        {
            if (mCurGang == null)
            {
                return null;
            }
            return mCurGang.myGang;
        }
    }

    public List<PBGang> GlobalGangList { get { return mGangList; } }

	/// <summary>
	/// Appends to what is already there; ClearGangList empties the list and resets the flag. A null
	/// argument changes nothing.
	/// </summary>
	public void InitGangList(List<PBGang> gang)
	{
	    if (gang != null)
	    {
	        mGangList.AddRange(gang);
	        mGangListInit = true;
	    }
	}

    /// <summary>
    /// Appends a further batch without a duplicate check and without touching the init flag;
    /// ExtraGangList and its gang list must not be null.
    /// </summary>
    public void AddExtraGangToList(S2CGangList ExtraGangList)
    {
        foreach (var item in ExtraGangList.gang)
        {
            mGangList.Add(item);
        }
    }

    /// <summary>
    /// Marks the player as in a gang even when gang is null.
    /// </summary>
    public void InitCurrentGang(PBGang gang)
    {
        if (mCurGang != null)
        {
        	mCurGang.myGang = gang;
            m_HasGang = true;
        }
    }

		public S2CGangMemberList GangMemberList
		{
			get
			{
				return mCurGang.MemberList;
			}
		}

    /// <summary>
    /// Drops only the gang record; members, logs, init flags and HasGang are kept, unlike Clear.
    /// </summary>
    public void ClearCurGang()
    {
        mCurGang.myGang = null;
    }

    /// <summary>
    /// Resets both cached records so Me and Master are looked up again in the new list.
    /// </summary>
    public void SetCurrMemberList(S2CGangMemberList  members)
    {
        if (mCurGang != null)
        {
            mCurGang.MemberList = members;
            mySelf = null;
            m_Master = null;
        }
    }
    public void RemoveGangMember(long mID)
    {
        if (mCurGang != null && mCurGang.MemberList != null && mCurGang.MemberList.member != null)
        {
            // Returns right after Remove because the foreach enumerator would throw on its next
            // step once the list has changed; only the first match is removed.
            foreach (var item in mCurGang.MemberList.member)
            {
                if (item.member_role_id == mID)
                {
                    mCurGang.MemberList.member.Remove(item);
                    return;
                }
            }
        }
    }
    public void RemoveMessageByID(long mID)
    {
        if (mCurGang != null && mCurGang.MessageList != null && mCurGang.MessageList.member != null)
        {
            // Same early return after Remove as in RemoveGangMember.
            foreach (var item in mCurGang.MessageList.member)
            {
                if (item.member_role_id == mID)
                {
                    mCurGang.MessageList.member.Remove(item);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Returns false when the role is not in the member list; otherwise overwrites current and
    /// total contribution.
    /// </summary>
    public bool SetMemberCon(long roleid,int now,int total)
    {
        var m = FindMemberById(roleid);
        if (m == null)
        {
            return false;
        }
        m.gang_contribution = now;
        m.gang_contribution_aggregate = total;
        return true;
    }

    public PBGangMember FindMemberById(long mId)
    {
        if (mCurGang != null && mCurGang.MemberList != null && mCurGang.MemberList.member != null)
        {
            foreach (var item in mCurGang.MemberList.member)
            {
                if (item.member_role_id == mId)
                {
                    return item;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Appends without a duplicate check and needs MemberList to be set.
    /// </summary>
    public void AddGangMember(PBGangMember m)
    {
        if (m != null)
        {
            mCurGang.MemberList.member.Add(m);
        }
    }
    /// <summary>
    /// Sorts the member list in place with GangMemberCompare's ordering; needs MemberList to be
    /// set.
    /// </summary>
    public void SortCurGangMember()
    {
        GangMemberCompare c = new GangMemberCompare();
        GangMemberList.member.Sort(c.Compare);
        Debug.Log("sort");
    }

    /// <summary>
    /// Adds an applicant unless one with the same role id is listed, returning false for a
    /// duplicate. With no list yet it creates one and skips the check, relying on a new
    /// S2CGangMemberList having a non-null member list.
    /// </summary>
    public bool AddMessageToList(PBGangMember Gang)
    {
        if (mCurGang.MessageList == null)
        {
            mCurGang.MessageList = new S2CGangMemberList();
        }
        else
        {
            foreach (var i in mCurGang.MessageList.member)
            {
                if (i.member_role_id == Gang.member_role_id)
                {
                    return false;
                }
            }
        }
        mCurGang.MessageList.member.Add(Gang);
        return true;
    }

    public bool SetMessageList(S2CGangMemberList msgList)
    {
        if (mCurGang != null )
        {
            mCurGang.MessageList = msgList;
            return true;
        }
        return false;
    }

    public void SetPrayList(S2CGangPrayList data)
    {
        if (mCurGang != null && data != null)
        {
            mCurGang.PrayList = data;
            mPrayLiatInit = true;
        }
    }

    // 添加祈福消息
    public void AddPraytoList(S2CPrayData pray)
    {
        // Does nothing until SetPrayList has given a list. The newest entry goes to index 0, and
        // the Add branch on an empty list has the same effect. After the insert, a count of 10 or
        // more drops the last entry: with 9 entries the insert makes 10 and the oldest is removed,
        // leaving 9.
        if (mCurGang != null && mCurGang.PrayList != null && mCurGang.PrayList.data != null)
        {                   
            if (mCurGang.PrayList.data.Count == 0)
            {
                mCurGang.PrayList.data.Add(pray);
            }
            else
            {
                mCurGang.PrayList.data.Insert(0, pray);
            }

            if (mCurGang.PrayList.data.Count >= 10)
            {
                mCurGang.PrayList.data.RemoveAt(mCurGang.PrayList.data.Count - 1);
            }
        }

    }

    public void SetBuildingList(S2CGangBuildingInitData buildData)
    {
        if (mCurGang != null)
        {
            // Marks the list as loaded even when buildData is null.
            mCurGang.BuildingList = buildData;
            mBuildingListInit = true;
        }
    }

    public void AddBuildingtoList(S2CGangBuilding building)
    {
        if (mCurGang == null)
        {
            return;
        }

        // Creates an empty holder when none exists; the loop below then relies on its building
        // list being non-null.
        if (mCurGang.BuildingList == null)
        {
            mCurGang.BuildingList = new S2CGangBuildingInitData();
        }

        bool found = false;
        // A matching category takes only the new level, and the other fields of the incoming
        // building are ignored; a new category appends the passed object itself.
        foreach (var buildingData in mCurGang.BuildingList.building)
        {
            if (buildingData.building_category == building.building_category)
            {
                buildingData.building_level = building.building_level;
                found = true;
                break;
            }
        }

        if (!found)
        {
            mCurGang.BuildingList.building.Add(building);
        }
    }

    public void UpdateSkill(Skill skillData)
    {
        if (mCurGang == null)
        {
            return;
        }

        if (mCurGang.BuildingList == null)
        {
            mCurGang.BuildingList = new S2CGangBuildingInitData();
        }

        bool found = false;
        // Matched by skill_id: the stored skill takes level and pos, and a new id appends the
        // passed object itself.
        foreach (var skill in mCurGang.BuildingList.skills)
        {
            if (skill.skill_id == skillData.skill_id)
            {
                skill.level = skillData.level;
                skill.pos = skillData.pos;
                found = true;
                break;
            }
        }

        if (!found)
        {
            mCurGang.BuildingList.skills.Add(skillData);
        }
    }

    // 设置捐赠列表
    public void SetDonateList(List<S2CDonateData> data)
    {
        if (mCurGang == null)
        {
            return;
        }

        // Always starts a fresh list and marks it loaded, even when data is null, which leaves it
        // empty.
        mCurGang.DonateList = new S2CGangDonateList();
        mDonateListInit = true;

        // Copies at most the first 10 records: with 15 records the loop stops when count reaches
        // 10.
        int count = 0;
        if (data != null && mCurGang != null && mCurGang.DonateList != null && mCurGang.DonateList.data != null)
        {
            foreach (var i in data)
            {
                mCurGang.DonateList.data.Add(i);
                if (++count == 10)
                {
                    break;
                }                
            }
        }           
    }

    public void AddDonatetoList(S2CDonateData donate)
    {
        // Newest entry first, with the same trim as AddPraytoList. On an empty list the holder is
        // replaced by a new S2CGangDonateList before adding, and nothing is added until
        // SetDonateList has given a list.
        if (mCurGang != null && mCurGang.DonateList !=null && mCurGang.DonateList.data != null)
        {
            if (mCurGang.DonateList.data.Count == 0)
            {
                mCurGang.DonateList = new S2CGangDonateList();
                mCurGang.DonateList.data.Add(donate);
            }
            else
            {
                mCurGang.DonateList.data.Insert(0, donate);
            } 
            
            if (mCurGang.DonateList.data.Count >= 10)
            {
                mCurGang.DonateList.data.RemoveAt(mCurGang.DonateList.data.Count-1);
            }
        }
    }

    /// <summary>
    /// 设置某个成员的职位
    /// </summary>
    /// <param name="menber_role_id"></param>
    /// <param name="gang_position"></param>
    public void SetMemberPosition(long menber_role_id,int gang_position)
    {
        // Changes only the first member with that role id; an unknown id is ignored.
        if (mCurGang != null && mCurGang.MemberList != null && mCurGang.MemberList.member != null)
        {
            foreach (var item in mCurGang.MemberList.member)
            {
                if (item.member_role_id ==menber_role_id)
                {
                    item.gang_position = gang_position;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 设置本帮派的宣言
    /// </summary>
    /// <param name="intro"></param>
    public void SetCurGangIntro(string intro)
    {
        if (mCurGang != null && mCurGang.myGang !=null)
        {
            mCurGang.myGang.intro = intro;
        }
    }

    public bool IsMySelf(long RoleID)
    {
        return Client.ClientRole.role_id == RoleID;
    }
    public void SetCurGangContriBution(int gang_exp)
    {
        if (CurGang != null)
        {
            CurGang.gang_exp = gang_exp;
        }
    }

    // 祈福返回帮派贡献接口
    public void SetCurGangContribution(int currContri)
    {
        // Unlike SetCurGangContriBution there is no null check, so CurGang must be loaded.
        CurGang.gang_exp = currContri;
    }

    //申请列表
    public S2CGangMemberList GangMessageList
    {
        // Reads or replaces the applicant list directly on the holder, without the duplicate check
        // of AddMessageToList.
        get
        {
            return mCurGang.MessageList;
        }
        set
        {
            mCurGang.MessageList = value;
        }
    }

    /// 得到用户职位
    public string GetJob(int pos)
    {
        // Maps a position to a text id: 9 gives 9013, 8 gives 9014, and any other value, including
        // 0, gives 9015.
        return (pos == (int)GangManager.GangPosition.ENUM_GANG_POS_LEADER ? 
            CDataMgr.GetText(9013) :
            (pos == (int)GangManager.GangPosition.ENUM_GANG_POS_ASSISTANT ? CDataMgr.GetText(9014) : CDataMgr.GetText(9015))
            );
    }

    public bool IsLeader(Int64 roleid)
    {
        bool IsLeader= false;
        // True for a member at position 8 or 9, so assistants count as well as the leader; the
        // member list is scanned once per position.
        IsLeader = IsSpecifiedPosition(roleid, GangPosition.ENUM_GANG_POS_ASSISTANT)
             || IsSpecifiedPosition(roleid, GangPosition.ENUM_GANG_POS_LEADER);
        return IsLeader;
    }

    public bool IsSpecifiedPosition(Int64 roleid , GangPosition position)
    {
        bool isPosition=false;

        // Matches role id and position together; false when the member list is missing or the role
        // is not found.
        if (mCurGang == null || GangMemberList == null)
        {
            return false;
        }
        foreach (var item in mCurGang.MemberList.member)
        {
            if (item.member_role_id == roleid && item.gang_position == (int)position)
            {

                isPosition = true;
                break;
            }
        }
        return isPosition;
    }

    // 添加申请帮战列表信息
    public void InitApplyGangList(S2CAppliedGangDataList Glist)
    {
        // Appends every row as received, without the duplicate check that AddGangInApplyList
        // makes.
        if (Glist != null && Glist.gangData != null && mGangApplyedList != null)
        {
            foreach (var i in Glist.gangData)
            {
                mGangApplyedList.Add(i);
            }
        }
    }

    public bool HaveApplyThisGang(Int64 gangid)
    {
        if (mGangApplyedList == null)
        {
            return false;
        }

        // Linear scan by gang_id; false on an empty list.
        for (int i = 0; i < mGangApplyedList.Count; ++i)
        {
            S2CAppliedGangDataRow G = mGangApplyedList[i];
            if (G.gang_id ==gangid)
            {
                return true;
            }
        }
        return false;
    }
    public void ClearAppliedList()
    {
        if (mGangApplyedList != null && mGangApplyedList != null)
        {
            mGangApplyedList.Clear();
        }
    }
    public void ClearGangList()
    {
        // Also clears GangListInited, so it stays false until InitGangList gets a non-null list.
        if (mGangList != null)
        {
            mGangList.Clear();
        }
        mGangListInit = false;
    }

    //添加帮派到已申请帮派列表 
    public void AddGangInApplyList(Int64 gang_id)
    {
        if (!HaveApplyThisGang(gang_id))
        {
            S2CAppliedGangDataRow appliedRow = new S2CAppliedGangDataRow();
            appliedRow.gang_id = gang_id;
            mGangApplyedList.Add(appliedRow);
        }
    }

    public void RemoveMemberFromApplyList(Int64 gang_id)
    {
        // The loop bound is read once, so the break right after Remove is what keeps
        // mGangApplyedList[i] from reading past the shortened list; only the first row with that
        // id is removed.
        int count = mGangApplyedList.Count;
        for (int i = 0; i < count; ++i)
        {
            S2CAppliedGangDataRow appliedRow = mGangApplyedList[i];
            if (appliedRow.gang_id == gang_id)
            {
                mGangApplyedList.Remove(appliedRow);
                break;
            }
        }
    }

    /// <summary>
    /// Empties the lists in place while keeping the objects, so the log init flags stay set and the
    /// next Set call replaces the data; the gang list is dropped, as the list asked for again after
    /// leaving a gang is appended.
    /// </summary>
    public void Clear()
    {
        mCurGang.Clear();
        ClearGangList();
        m_Master = null;
        mySelf = null;
        
        m_HasGang = false;
        IsGangActivityOpened = false;
    }
}

/// <summary>
/// Plain holder for the player's own gang data; GangManager replaces whole fields through its
/// setters and reads them back through its properties.
/// </summary>
public class GangClientData
{
	public PBGang	myGang;

    public S2CGangMemberList  MemberList;

    public S2CGangMemberList  MessageList;//添加申请列表

    public S2CGangDonateList  DonateList;   //帮派捐赠记录
    public S2CGangPrayList  PrayList;   //帮派祈福记录
    public S2CGangBuildingInitData BuildingList;

    /// <summary>
    /// Null lists are skipped; existing ones are emptied in place, so any other reference to the
    /// same list objects sees them empty too.
    /// </summary>
    public void Clear()
    {
        myGang = null;

        if (MemberList != null)
        {
            MemberList.member.Clear();
        }

        if (MessageList != null)
        {
            MessageList.member.Clear();
        }

        if (DonateList != null)
        {
            DonateList.data.Clear();
        }
        if (PrayList != null)
        {
            PrayList.data.Clear();
        }

        if (BuildingList != null)
        {
            BuildingList.building.Clear();
            BuildingList.skills.Clear();
        }
    }
}

/*
 * Holds the client's friend state: the friend list, pending applications, received gifts, nearby
 * players and a FlowerManager. InitFriendList replaces the friend list with the server's list,
 * creates a new FlowerManager, marks the manager initialised and sorts. Addfriend also re-sorts.
 * Each remove method drops only the first entry with a matching id. Server broadcasts update a
 * friend's online flag or level and ask the client to refresh. The file also holds a display
 * record for a player's basic info, a function-entry record and a GVG manager that exposes an
 * ArrayList.
 */
using System.Collections.Generic;
using net_protocol;
public class PlayerBasicInfoForShow
{
    public string Name;
    public string Zhiye;
    public string Dengji;
    public string Qishituan;
    public bool online;

    public PlayerBasicInfoForShow() { }

    public void SetData(string name, string zhiye, string dengji, string qishituan, bool Online)
    {
        Name = name;
        Zhiye = zhiye;
        Dengji = dengji;
        Qishituan = qishituan;
        online = Online;
    }
}
public class HeroFriendManager
{
    private List<PBFriend> mFriendApplyList; //申请列表
    private List<PBFriendPresent> mFriendGiftList; //礼物列表
    private List<PBFriend> mNearPlayerList; //附近玩家列表
    List<PBFriend> mFriendList = new List<PBFriend >();//玩家好友列表
    private FlowerManager mFlowerMgr;   //鲜花
    public HeroFriendManager() {}      
    /// <summary>
    /// Set true by InitFriendList; the Inited setter can also change it directly.
    /// </summary>
    private bool mInited ;
    /// <summary>
    /// Public flag read by the main-button hint check; starts true.
    /// </summary>
    public bool CanGetGiftToday = true;
    public void InitFriendList(S2CFriendList friendlist)
    {
        mFlowerMgr = new FlowerManager();
        mFriendList = friendlist.friends;
        mInited = true;
        SortFriendList();
    }

    /// <summary>
    ///  mainButton: 主界面入口小红点。
    /// </summary>
    public bool CheckShouldShowFriendHint(bool IsMainButton = false)
    {
        // Returns false only when there are no applications, no gifts and no claimable flowers;
        // otherwise the hint shows. For the main button, gifts also count as none when today's
        // gift flag, read through Client.FriendMgr, is false. So two gifts, no applications, no
        // flowers and the flag false give false here but true for the other caller.
        if (IsMainButton)
        {
            if (FriendApplyList == null || mFriendApplyList.Count == 0)
            {
                if (mFriendGiftList == null || mFriendGiftList.Count == 0 || !Client.FriendMgr.CanGetGiftToday)
                {
                    if (mFlowerMgr == null || mFlowerMgr.FlowerList == null || mFlowerMgr.GetFlowerCanGetCount() == 0)
                    {
                        return false;
                    }
                }
            }
        }
        else
        {
            if (FriendApplyList == null || mFriendApplyList.Count == 0)
            {
                if (mFriendGiftList == null || mFriendGiftList.Count == 0)
                {
                    if (mFlowerMgr == null || mFlowerMgr.FlowerList == null || mFlowerMgr.GetFlowerCanGetCount() == 0)
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    public bool Inited
    {
        get
        {
            return mInited;
        }
        set
        {
            mInited = value;
        }
    }
    public List<PBFriend> Friends
    {
        get
        {
            return mFriendList;
        }
    }
    public FlowerManager FlowerMgr
    {
        get
        {
            return mFlowerMgr;
        }
    }
    public List<PBFriendPresent> GiftList
    {
        get
        {
            return mFriendGiftList;
        }
        set
        {
            mFriendGiftList = value;
        }
    }
    public List<PBFriend> FriendApplyList
    {
        get
        {
            return mFriendApplyList;
        }
        set
        {
            mFriendApplyList = value;
        }
    }
    public List<PBFriend> NearFriendList
    {
        get
        {
            return mNearPlayerList;
        }
        set
        {
            mNearPlayerList = value;
        }
    }
    public void Addfriend(PBFriend friend) //接受好友
    {
        mFriendList.Add(friend);
        SortFriendList();
    }

    /// <summary>
    /// 移除附近玩家
    /// </summary>
    public void RemoveNearPlayer(long roleId)
    {
        if (NearFriendList == null)
        {
            return;
        }
        for (int i = 0; i < NearFriendList.Count; ++i)
        {
            if (NearFriendList[i].roleId == roleId)
            {
                NearFriendList.RemoveAt(i);
                break;
            }
        }
    }
    /// <summary>
    /// 过滤申请列表
    /// </summary>
    public void RemoveApply(long roleId)
    {
        if (FriendApplyList == null)
        {
            return;
        }
        for (int i = 0; i < FriendApplyList.Count; ++i)
        {
            if (FriendApplyList[i].roleId == roleId)
            {
                FriendApplyList.RemoveAt(i);
                break;
            }
        }
    }
    /// <summary>
    /// 更新状态、等级
    /// </summary>
    public void HandleFriendBroadCast(PBFriendBroadcast broad)
    {

        // Only the first friend with the role id is changed. Type 1 marks online, type 2 marks
        // offline and type 3 adds one level; other types change nothing but still trigger the
        // refresh. No refresh runs if the id is not a friend.
        foreach (PBFriend one in mFriendList)
        {
            if (broad.role_id == one.roleId)
            {
                switch (broad.type)
                {
                    case 1: one.is_online = 1; break;
                    case 2: one.is_online = 0; break;
                    case 3: one.level += 1; break;
                }
                Client.DoRefreshFriendData();
                break;
            }
        }
    }
    public void RemoveFriend(PBLong removereq)  //删除好友
    {
        if (mFriendList == null)
        {
            return;
        }
        // Each removal inside foreach is followed at once by break, so the enumeration does not
        // continue over the changed list.
        foreach (PBFriend one in mFriendList)
        {
            if (removereq.long_value == one.roleId)
            {
                Friends.Remove(one);
                break;
            }
        }

        // Also drops the first gift sent by that role from the gift list reached through
        // Client.FriendMgr.
        if (Client.FriendMgr.GiftList != null)
        {
            for (int i = 0; i < Client.FriendMgr.GiftList.Count; ++i)
            {
                if (Client.FriendMgr.GiftList[i].fromRoleId == removereq.long_value)
                {
                    Client.FriendMgr.GiftList.RemoveAt(i);
                    break;
                }
            }
        }
    }
    public void SortFriendList()
    {
        // Zero or one friend needs no sort; otherwise CompareFriedsInfo decides the order.
        if (Friends.Count <= 1)
        {
            return;
        }
        CompareFriedsInfo cmp = new CompareFriedsInfo();
        Friends.Sort(new System.Comparison<PBFriend>(cmp.Compare));
    }
    public void RemoveFriendPresent(long presentId)
    {
        if (GiftList != null)
        {
            for (int i = 0; i < GiftList.Count; ++i)
            {
                if (GiftList[i].presentId == presentId)
                {
                    GiftList.RemoveAt(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Clears is_send on the first friend with this role id; an unknown id changes nothing.
    /// </summary>
    public void SetFriendCanNotSend(long roleId)
    {
        for (int i = 0; i < Friends.Count; ++i)
        {
            if (Friends[i].roleId == roleId)
            {
                Friends[i].is_send = 0;
                break;
            }
        }
    }
    /// <summary>
    /// Renames only the first match; an id that is not in the list changes nothing.
    /// </summary>
    public void RenameFriend(long roleID, string newName)
    {
        int friendCount = mFriendList.Count;
        for (int index = 0; index < friendCount; index++)
        {
            PBFriend frd = mFriendList[index];
            if (frd.roleId == roleID)
            {
                frd.role_name = newName;
                break;
            }
        }
    }
}

public class St_Func
{
    public St_Func() { }
    public int Id;
    public string Name;
    public int UnLockLevel;
    public string Icon_UnActive;
    public string Icon_Active;
    public int Pos_X;
    public int Pos_Y;
}
public class GVGSystemManager
{
    System.Collections.ArrayList mFuncLists = new System.Collections.ArrayList();
    public GVGSystemManager() { }
    public System.Collections.ArrayList  GetFuncLists()
    {
        return mFuncLists;
    }
    public void Init()
    {
    
    }
}

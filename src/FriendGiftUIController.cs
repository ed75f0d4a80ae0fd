/*
 * Shows the player's friends in a table view, each paired with the gift they sent, while the panel
 * is enabled. OnEnable subscribes to client events, builds one cell per friend, then asks the
 * server for gifts and the friend apply list. The gift reply arrives through OnGetGiftList, which
 * copies gifts into the cells, sorts them and binds them to the table. RemovePresentGift marks a
 * claimed gift's cell, and day-count updates refresh the remaining-count label and the manager's
 * CanGetGiftToday flag. OnDisable unsubscribes and drops the list, so cells are rebuilt on each
 * enable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using net_protocol;

public class FriendGiftUIController : MonoBehaviour 
{
    /// <summary>
    /// One cell per friend, holding at most one gift; replaced on enable and set to null on
    /// disable.
    /// </summary>
    private List<FriendGiftCellInfo> mFriendAndGift = new List<FriendGiftCellInfo>();

    public UILineFlowLayout GiftCellParent;
    public TableViewController mTableViewCtrl;

    public GameObject OneKeyBtns;
    public UILabel GiftLeftCountLbl;

    void OnEnable()
    {
        // The one-key buttons show only when the VIP data grants the Friend privilege.
        if (Client.VipMgr.Vip.Friend)
        {
            OneKeyBtns.SetActive(true);
        }
        else
        {
            OneKeyBtns.SetActive(false);
        }

        // Subscribing before sending the gift query lets the reply's event reach OnGetGiftList.
        Singleton<Client>.Instance.QueryFriendGift += OnGetGiftList;
        Singleton<Client>.Instance.RemovePresentGift += RemovePresentGift;
        Singleton<Client>.Instance.DayCountUpdate += RefrshCountLbl;

        // New cells carry no gift data until the gift query reply fills them.
        mFriendAndGift = new List<FriendGiftCellInfo>();

        for (int i = 0; i < Client.FriendMgr.Friends.Count; i++)
        {
            FriendGiftCellInfo  cell = new FriendGiftCellInfo();
            cell.PbFriend = Client.FriendMgr.Friends[i];
            mFriendAndGift.Add(cell);
        }

        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_FRIEND_QUERY_PRESENT);

        CClientSendMessage.SendGetFriendApplyList();

        // Fills the label from the day counts already held, without waiting for an update event.
        RefrshCountLbl(DayCountEnum.FRIEND_PRESENT_STAMINA);
    }
    void OnGetGiftList()
    {
        if (!Client.FriendMgr.Inited || Client.FriendMgr.GiftList == null)
            return;

        for (int i = 0; i < Client.FriendMgr.GiftList.Count; i++)
        {
            for (int j = 0; j < mFriendAndGift.Count; j++)
            {
                // Gifts are matched to friends by role ID. A gift from someone not in the list is
                // ignored, and if two gifts share a sender, the later one overwrites the earlier.
                if (Client.FriendMgr.GiftList[i].fromRoleId == mFriendAndGift[j].PbFriend.roleId)
                {
                    mFriendAndGift[j].presentId     = Client.FriendMgr.GiftList[i].presentId;
                    mFriendAndGift[j].presentType   = Client.FriendMgr.GiftList[i].valueType;
                    mFriendAndGift[j].presentStatus = Client.FriendMgr.GiftList[i].status;
                    break;
                }
            }
        }

        // Sorts by presentStatus in descending order, so a status-2 cell comes before status 1 and
        // 0. List.Sort is unstable, so cells with equal status may change order.
        mFriendAndGift.Sort((cell0, cell1) =>
        {
            return cell1.presentStatus.CompareTo(cell0.presentStatus);
        });

        mTableViewCtrl.Init();

        RefreshUI();
    }

    private void RefreshUI()
    {
        if (!Client.FriendMgr.Inited)
            return;
        // Unity's overloaded equality makes this == null true once the component is destroyed.
        if (mFriendAndGift == null || this == null || gameObject == null)
            return;

        mTableViewCtrl.SetDataSources(mFriendAndGift, false);
    }

    void RefrshCountLbl(DayCountEnum daycount)
    {
        if (daycount == DayCountEnum.FRIEND_PRESENT_STAMINA)
        {
            int leftcount = 0;

            // Stays 0 if no day-count entry has this type.
            foreach (PBDayCount count in Singleton<Client>.Instance.m_DayCountList)
            {
                if ((int)daycount == count.type)
                {
                    leftcount = count.count;
                    break;
                }
            }

            GiftLeftCountLbl.text = string.Format(CDataMgr.GetText(41509), leftcount);

            // Only a count of exactly 0 clears the flag; any other value sets it.
            if (leftcount == 0)
            {
                Client.FriendMgr.CanGetGiftToday = false;
            }
            else
            {
                Client.FriendMgr.CanGetGiftToday = true;
            }
        }
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.QueryFriendGift -= OnGetGiftList;
        Singleton<Client>.Instance.RemovePresentGift -= RemovePresentGift;
        Singleton<Client>.Instance.DayCountUpdate -= RefrshCountLbl;
        mFriendAndGift = null;
    }
    void RemovePresentGift(long presentId)
    {
        for(int i = 0; i < mFriendAndGift.Count; i ++)
        {
            if(presentId == mFriendAndGift[i].presentId)
            {
                // Changes only the first cell with this presentId and does not re-sort the list.
                mFriendAndGift[i].presentStatus = 2;
                break;
            }
        }

        // Adds 2 to the layout's refresh counter instead of rebinding the table's data.
        GiftCellParent.mRefreshCount += 2;
    }

    void OnOneKeyGetBtn()
    {
        // The request is sent only through DoPrivilegeAction for the Friend privilege.
        Client.VipMgr.DoPrivilegeAction(WDB_VipField.Friend, () =>
        {
            CClientSendMessage.SendOneKeyGetGift();
        }
        );
    }

    void OnOneKeyGiveBtn()
    {
        Client.VipMgr.DoPrivilegeAction(WDB_VipField.Friend, () =>
        {
            CClientSendMessage.SendOneKeyGiveStamina();
        }
        );
    }
}

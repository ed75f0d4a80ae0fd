/*
 * Runs the friends screen: tab buttons switch pages, and badges count pending gifts, friend
 * applications and claimable flowers. Each enable subscribes to client events and sends the
 * friend-list, application-list and present queries, then queries nearby players a frame later.
 * Each disable unsubscribes and clears the gift and application lists. The event handlers only
 * recompute the badges from Client.FriendMgr, so the badges show whatever the responses have
 * filled in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class FriendsMainUIController : MonoBehaviour
{
    public GameObject[] UIPages;
    public UIRadioButton[] UIChangeTaps;
    public GameObject InviteCount;
    public GameObject GiftCount;
    public GameObject FlowerCount;
    public UIRadioButton KakaoFriendsBtn;
    private int currentOpenPage = -1;

    void SendFriendQueries()
    {
        // Called from OnEnable, so these requests are repeated each time the screen is
        // enabled.
        CClientSendMessage.SendGetFriendList();
        CClientSendMessage.SendGetFriendApplyList();
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_FRIEND_QUERY_PRESENT);
        StartCoroutine(WaitToQueryNearFriend());
    }

    IEnumerator WaitToQueryNearFriend()
    {
        // In a Unity coroutine, yielding a plain int waits one frame, not ten, so the
        // nearby-player request goes out on the next frame.
        yield return 10;
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_FRIEND_NEAR_PLAYER_LIST);
    }
    void OnClose()
    {
        base.gameObject.transform.parent.gameObject.SetActive(false);
    }

    void OnDisable()
    {

        // Because these lists are cleared, the gift and application badges start hidden on the
        // next enable until new responses fill the lists again.
        Client.FriendMgr.GiftList = null;
        Client.FriendMgr.FriendApplyList = null;
        Singleton<Client>.Instance.FriendApplyList -= RefreshApplyList;
        Singleton<Client>.Instance.RemovePresentGift -= RemovePresentGift;
        Singleton<Client>.Instance.QueryFriendGift -= QueryFriendGift;
        Singleton<Client>.Instance.RefreshFriendData -= RefreshFriendListAndCount;
        Singleton<Client>.Instance.FlowerGet -= OnFlowerGet;
    }

    void OnEnable()
    {        
        Singleton<Client>.Instance.FriendApplyList += RefreshApplyList;
        Singleton<Client>.Instance.RemovePresentGift += RemovePresentGift;
        Singleton<Client>.Instance.QueryFriendGift += QueryFriendGift;         
        Singleton<Client>.Instance.RefreshFriendData += RefreshFriendListAndCount;
        Singleton<Client>.Instance.FlowerGet += OnFlowerGet;
        SendFriendQueries();

        for (int i = 0; i < UIChangeTaps.Length; ++i)
        {
            // Each tab carries its index as user_data and this object as a receiver, which matches
            // the int cast in OnRadioBtnClick.
            UIChangeTaps[i].user_data = i;
            UIChangeTaps[i].user_data_recvs = new GameObject[1];
            UIChangeTaps[i].user_data_recvs[0] = base.gameObject;
        }

        if (KakaoFriendsBtn != null)
        {
			bool isKakaoAccount=PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.KakaoAccount,false);
			KakaoFriendsBtn.gameObject.SetActive(isKakaoAccount);
        }

        // Page 0 is opened directly, and the first tab is also sent OnClick.
        OnRadioBtnClick(0);
        if (UIChangeTaps.Length > 0)
        {
            UIChangeTaps[0].SendMessage("OnClick");
        }
        RefreshGiftCount();
        RefreshApplyList();
        RefreshFlowerList();
    }

    void RemovePresentGift(long id)
    {
        RefreshGiftCount();
    }

    void QueryFriendGift()
    {
        RefreshGiftCount();
    }

    void OnFlowerGet(S2CGrantFlowerItem msg)
    {
        RefreshFlowerList();
    }

    void RefreshGiftCount()
    {
        if (Client.FriendMgr.GiftList == null||Client.FriendMgr.GiftList.Count<=0)
        {
            GameObjectOperator.SetGameObjectUnActive(GiftCount);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(GiftCount);
            (GiftCount.GetComponentsInChildren(typeof(UILabel), true)[0] as UILabel).text = Client.FriendMgr.GiftList.Count.ToString();
        }
    }
    void RefreshApplyList()
    {
        if (Client.FriendMgr.FriendApplyList == null||Client.FriendMgr.FriendApplyList.Count<=0)
        {
            GameObjectOperator.SetGameObjectUnActive(InviteCount);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(InviteCount);
            (InviteCount.GetComponentsInChildren(typeof(UILabel), true)[0] as UILabel).text = Client.FriendMgr.FriendApplyList.Count.ToString();
        }
    }

    void RefreshFlowerList()
    {
        int flowerCount=0;
        if (Client.FriendMgr.FlowerMgr.FlowerList != null)
        {
            // The badge shows only when at least one flower can be claimed. A null list or a count
            // of 0 hides it.
            flowerCount = Client.FriendMgr.FlowerMgr.GetFlowerCanGetCount();
            if (flowerCount > 0)
            {
                GameObjectOperator.SetGameObjectActive(FlowerCount);
                (FlowerCount.GetComponentsInChildren(typeof(UILabel), true)[0] as UILabel).text = flowerCount.ToString();
                return;
            }
        }

        GameObjectOperator.SetGameObjectUnActive(FlowerCount);
    }

    void OnRadioBtnClick(object obj)
    {
        int index = (int)obj;
        if (currentOpenPage != index)
        {
            // currentOpenPage starts at -1, so the first call hides nothing. Moving from page 0 to
            // page 2 hides 0 and shows 2, and repeating the current index does nothing.
            if (currentOpenPage < UIPages.Length&&currentOpenPage>=0)
            {
                UIPages[currentOpenPage].SetActive(false);
            }
            currentOpenPage = index;
            UIPages[index].SetActive(true);
        }
    }

    void RefreshFriendListAndCount()
    {
         RefreshGiftCount();
    }
}

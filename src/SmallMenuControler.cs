/*
 * Runs the small pop-up menu opened on a player from the gang, friend or chat screens. Callers
 * configure it through SetBasicData or a chat overload, which chooses the extra items, records the
 * chosen role id, fills the add/remove friend label and positions the menu. While enabled it
 * listens to three Client events that open detail views. Most actions close it through CloseSelf,
 * and OnDisable unsubscribes and calls Client.DoCloseFriendMenu.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class SmallMenuControler : MonoBehaviour
{
    public enum EMenuEnvType
    {
        GangUI,
        FriendUI,
        ChatUI
    }

    public GameObject FlowerItem;
    public GameObject EquipItem;

    public UILabel m_AddAndDel;

    public UILabel m_ShowDetial;
    public GameObject MenuBackGround;

    /// <summary>
    /// Role id used by the detail request, the friend add/remove actions and the flower action.
    /// </summary>
    private long mChooseId;

    private PlayerBasicInfoForShow CurFriendBasicInfo;
    /// <summary>
    /// Only the chat overload taking a message sets this; a positive room type and room id switch
    /// the detail item to an activity entry.
    /// </summary>
    private net_protocol.S2CChatMessage mCacheMessage;

    private UIChatLabel m_chatLabel;

    //选中的role_id
    public void OnGetPlayerID(long id)
    {
        mChooseId = id;
    }

    private void Start()
    {
        ResizeMenu();
    }

    private void OnEnable()
    {
        Singleton<Client>.Instance.SetFriendDetial += OnShowPlayerUI;
        Singleton<Client>.Instance.SetPlayerBasicInfo += SetBasicInfo;
        Singleton<Client>.Instance.GetPlayerDetail += OnGetPlayerDetail;
    }

    //大屏窗口关的时候,关闭小窗
    private void OnDisable()
    {
        Singleton<Client>.Instance.SetFriendDetial -= OnShowPlayerUI;
        Singleton<Client>.Instance.SetPlayerBasicInfo -= SetBasicInfo;
        Singleton<Client>.Instance.GetPlayerDetail -= OnGetPlayerDetail;

        Client.DoCloseFriendMenu();
    }

    private void ShowFriendDetail(GameObject g)
    {
        // A linked activity room is entered only when the next scene is GameHall; otherwise a tip
        // is shown and nothing is entered.
        if (mCacheMessage != null && mCacheMessage.room_type > 0 &&
            mCacheMessage.room_id > 0)
        {
            if (Client.NextScene != "GameHall")
            {
                Client.DoTishiCentreSimple(47135, 1);

                return;
            }

            Singleton<Client>.Instance.mCacheActivityChatMsg = mCacheMessage;
            ActivityUI.DoEnterActivity(mCacheMessage.room_type);
        }
        else
        {
            // Without a room link, the menu shows the tooltip of the chat label's item with one
            // extra cancel button.
            if (m_chatLabel != null && m_chatLabel.ShowItem != null)
            {
                List<ToolTipButton> extraButtons = new List<ToolTipButton>()
                {
                    new ToolTipButton(219, ItemOperateAbstract.E_ITEM_CANCLE)
                };

                Client.DoCustomItemToolTips(m_chatLabel.ShowItem, m_chatLabel.gameObject, extraButtons);
            }
        }
    }

    private void ShowPlayerDetail()
    {
        CClientSendMessage.SendGetPlayerDetail(mChooseId);
    }

    #region 处理网络消息

    private void OnGetPlayerDetail(OtherPlayerInfo info)
    {
        // The detail event reaches every listener, so only the reply for the chosen role opens the
        // equipment screen.
        if (info.PlayerId == mChooseId)
        {
            PlayerEquipController.PreSetPlayerInfo(info);
            Client.DoUINodeShow("PlayerEquipUI");

            CloseSelf();
        }
    }

    #endregion

    #region add or del friend

    private void AddOrDelFriend()
    {
        // Destroy takes effect at the end of the frame, so the rest of this method still runs.
        CloseSelf();

        if (IsMyself())
        {
            return;
        }

        var dialog = new MessageBox();

        // The request is sent only from the confirm callback: removal for a friend, an application
        // for anyone else.
        if (IsFriend())
        {
            dialog.Show(string.Format(CDataMgr.GetText(9002), CurFriendBasicInfo.Name, 0),
                gameObject, (() => { CClientSendMessage.SendRemoveFriend(mChooseId); }));
        }
        else
        {
            dialog.Show(string.Format(CDataMgr.GetText(9035), CurFriendBasicInfo.Name, 0),
                gameObject, (() => { CClientSendMessage.SendFriendApply(mChooseId); }));
        }
    }

    #endregion

    /// <summary>
    /// 点击聊天按钮
    /// </summary>
    private void OnChat()
    {
        // The menu closes whether a tip is shown or the chat room is opened and searched by name.
        if ((CurFriendBasicInfo == null) || !CurFriendBasicInfo.online)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-10316));
        }
        else
        {
            Client.DoUINodeShow("ChatRoomUI");

            if (!string.IsNullOrEmpty(CurFriendBasicInfo.Name))
            {
                CClientSendMessage.SendSearchFriend(CurFriendBasicInfo.Name);
            }
        }

        CloseSelf();
    }


    private void OnMessageBoxClickCancel()
    {
        // Hides rather than destroys, so OnDisable still unsubscribes and closes the friend menu.
        gameObject.SetActive(false);
    }


    #region 网络回调

    private void OnShowPlayerUI(net_protocol.S2CFriendDetail detial)
    {
        Client.DoUINodeShow("Playerdetial");
        Client.DoShowFriendDetial(CurFriendBasicInfo, detial);

        CloseSelf();
    }

    private void SetBasicInfo(PlayerBasicInfoForShow p)
    {
        // With neither level nor job text, the detail entry's collider is disabled so it takes no
        // clicks.
        if (String.IsNullOrEmpty(p.Dengji) && String.IsNullOrEmpty(p.Zhiye))
        {
            m_ShowDetial.gameObject.transform.parent.collider.enabled = false;
        }
            

        CurFriendBasicInfo = p;
        // For the player's own entry the add/remove label is cleared and made unclickable, and the
        // friend check is skipped.
        if (IsMyself())
        {
            m_AddAndDel.text = string.Empty;
            m_AddAndDel.transform.parent.collider.enabled = false;
            return;
        }

        if (IsFriend())
        {
            m_AddAndDel.text = CDataMgr.GetText(7389);
        }
        else
        {
            m_AddAndDel.text = CDataMgr.GetText(64);
        }
    }

    public void SetBasicDataForChatUI(PlayerBasicInfoForShow p, long id, UIChatLabel chatLabel, Vector3 menuPosition, Transform parent = null)
    {
        EMenuEnvType eMenuEvnType = EMenuEnvType.ChatUI;
        m_chatLabel = null;
        m_chatLabel = chatLabel;

        SetBasicData(eMenuEvnType, p, id, menuPosition, parent);
    }

    public void SetBasicDataForChatUI(PlayerBasicInfoForShow p, long id, UIChatLabel chatLabel, Vector3 menuPosition, net_protocol.S2CChatMessage msg)
    {
        EMenuEnvType eMenuEvnType = EMenuEnvType.ChatUI;
        m_chatLabel = null;
        m_chatLabel = chatLabel;

        // Set before SetBasicData so ActiveMenuItem and ShowFriendDetail see the room link.
        mCacheMessage = msg;

        SetBasicData(eMenuEvnType, p, id, menuPosition);
    }

    public void SetBasicData(EMenuEnvType menuEvnType, PlayerBasicInfoForShow p, long id, Vector3 menuPosition, Transform parent = null)
    {
        ActiveMenuItem(menuEvnType);

        //选中的role_id
        OnGetPlayerID(id);

        SetBasicInfo(p);
        // Runs after SetBasicInfo, so each SetBasicData call leaves the detail entry clickable;
        // only a later SetPlayerBasicInfo event with empty level and job can disable it again.
        m_ShowDetial.gameObject.transform.parent.collider.enabled = true;

        // Changing the parent keeps the world transform, so local scale and rotation are saved
        // here and restored afterwards.
        var localScale = transform.localScale;
        var localRotation = transform.localRotation;
        if (parent != null)
        {
            transform.parent = parent;
        }
        else
        {
            transform.parent = UIRoot.mSelf.mCamera.transform;
        }
        transform.localScale = localScale;
        transform.localRotation = localRotation;
        transform.localPosition = TipPositionHelper.GetRightLocalPostion(transform.gameObject,
            menuPosition);
    }

    private void ActiveMenuItem(EMenuEnvType menuEvnType)
    {
        // Chat menus show the equipment item and friend menus the flower item; the gang type
        // enables neither.
        if (menuEvnType == EMenuEnvType.ChatUI)
        {
            EquipItem.SetActive(true);

            if (mCacheMessage != null && mCacheMessage.room_type > 0 &&
            mCacheMessage.room_id > 0)
            {
                // The localization component is removed at once, not at frame end, so it is gone
                // before the label text is replaced.
                LocalizationLabelText loalizedText = m_ShowDetial.GetComponent<LocalizationLabelText>();
                if (loalizedText != null)
                {
                    DestroyImmediate(loalizedText);
                }

                m_ShowDetial.text = CDataMgr.GetText(4010);
            }
        }
        else if (menuEvnType == EMenuEnvType.FriendUI)
        {
            FlowerItem.SetActive(true);
        }
    }

    #endregion

    private void CloseSelf()
    {
        // Unity's overloaded null check makes this return quietly once the menu is already
        // destroyed.
        if (this == null || gameObject == null)
        {
            return;
        }
        Destroy(gameObject);
    }

    private bool IsFriend()
    {
        // Friendship is matched by role name, not id; an empty name or an uninitialized friend
        // list gives false.
        if (String.IsNullOrEmpty(CurFriendBasicInfo.Name))
        {
            return false;
        }

        if (Client.FriendMgr.Inited)
        {
            foreach (net_protocol.PBFriend friend in Client.FriendMgr.Friends)
            {
                if (CurFriendBasicInfo.Name.Equals(friend.role_name))
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool IsMyself()
    {
        if (String.IsNullOrEmpty(CurFriendBasicInfo.Name))
        {
            return false;
        }

        return CurFriendBasicInfo.Name.Equals(Client.ClientRole.name);
    }

    private void OnSendFlower()
    {
        if ((CurFriendBasicInfo == null) || !CurFriendBasicInfo.online)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-10316));
            CloseSelf();
        }
        else
        {
            // Without the flower table nothing happens and the menu stays open.
            if (CDataMgr.FlowerNum != null)
            {
                int minLevel = CDataMgr.FlowerNum.GetData<int>(1, WDB_FlowerNum.FlowerLevel);
                // The level text is parsed with TryParse; an empty or non-numeric level (a chat
                // menu's, which knows none) is not checked here.
                int targetLevel;
                if (int.TryParse(CurFriendBasicInfo.Dengji, out targetLevel) && targetLevel < minLevel)
                {
                    // With a minimum level of 20, target level 15 shows tip 7334; target level 25
                    // or no level goes on to the own-level check, where level 18 shows tip 7333.
                    Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(7334), minLevel));
                }
                else if (Client.ClientRole.level < minLevel)
                {
                    Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(7333), minLevel));
                }
                else
                {
                    // The recipient id and name are stored on Client before the flower list
                    // request is sent and FlowerUI opens.
                    Singleton<Client>.Instance.CurFlowerPresentRole = mChooseId;
                    Singleton<Client>.Instance.CurFlowerPresentName = CurFriendBasicInfo.Name;

                    net_protocol.PBInt param = new net_protocol.PBInt();
                    param.int_value = 0;
                    Client.NetWork.SendNetMessage<net_protocol.PBInt>(NetOpcodes_C2SEnum.C2S_FLOWER_LIST, param);

                    CloseSelf();

                    Client.DoUINodeShow("FlowerUI");
                }
            }
        }
        
    }

    //重置菜单大小
    private void ResizeMenu()
    {
        // The background is hidden first so its own size stays out of the measured bounds.
        MenuBackGround.gameObject.SetActive(false);

        var widget = NGUIMath.CalculateRelativeWidgetBounds(transform);

        //重置大小
        Vector3 size = MenuBackGround.transform.localScale;
        int menuReduceSize = 30;
        // Height becomes the items' full height plus 30, so extents.y 60 gives 150; x and z scale
        // are kept.
        MenuBackGround.gameObject.transform.localScale =
            new Vector3(size.x, widget.extents.y * 2 + menuReduceSize,
                size.z);

        MenuBackGround.gameObject.SetActive(true);
    }
}

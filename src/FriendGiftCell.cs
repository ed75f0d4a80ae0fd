/*
 * Friend row for the stamina-gift screen, built from a FriendGiftCellInfo that pairs a friend with
 * a pending present. SetCellData fills the labels and calls setAllBtnState, which derives both
 * buttons from the friend's is_send flag and the present's type and status. Clicks only send
 * requests; the cell redraws when the Client raises SendFriendStamina or RemovePresentGift, and
 * each handler ignores events for another friend or present. SetPlayerInfo and the handlers read
 * mFriendAndGift, so SetCellData must run first.
 */
using UnityEngine;
using net_protocol;

/// <summary>
/// 好友增送信息
/// </summary>
public class FriendGiftCell : FriendCommonCell
{
    public UIImageButton SendGiftBtn;
    public UIImageButton GetGiftBtn;

    private FriendGiftCellInfo mFriendAndGift;

    void OnEnable()
    {
        // Subscribed only while enabled; removal in OnDisable works with a fresh delegate because
        // delegates compare equal by target and method.
        Singleton<Client>.Instance.SendFriendStamina += new Client.OnSendFriendStamina(RefreshCell);
        Singleton<Client>.Instance.RemovePresentGift += new Client.OnRemovePresentGift(RemovePresentGift);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.SendFriendStamina -= new Client.OnSendFriendStamina(RefreshCell);
        Singleton<Client>.Instance.RemovePresentGift -= new Client.OnRemovePresentGift(RemovePresentGift);
    }

    public override void SetPlayerInfo(PBFriend friendInfo, GameObject dragPanelObject, GameObject scrollBtn)
    {
        base.SetPlayerInfo(friendInfo, dragPanelObject, scrollBtn);
        setAllBtnState();
    }

    /// <summary>
    /// 刷新
    /// </summary>
    void RefreshCell(long roleID)
    {
        // The event reaches every enabled gift cell, so only the cell whose RoleId matches reacts.
        if (roleID != RoleId)
        {
            return;
        }

        setAllBtnState();
        // When is_send is 0 the send button is now disabled, and its text 63 is also floated over
        // it as a tip.
        if (mFriendAndGift.PbFriend.is_send == 0)
        {
            // 添加提示信息
            TextTip.WorldAdd(CDataMgr.GetText(63), SendGiftBtn.gameObject.transform.position, gameObject.transform.parent.gameObject);

        }
    }

    public override void SetCellData(object cellData)
    {
        if (cellData == null)
        {
            return;
        }

        FriendGiftCellInfo friendInfo = cellData as FriendGiftCellInfo;
        mFriendAndGift = friendInfo;
        PBFriend tmpPBFriend = mFriendAndGift.PbFriend;
        SetPlayerBaseInfo(tmpPBFriend.role_name, tmpPBFriend.level, tmpPBFriend.combat_power, tmpPBFriend.roleId, tmpPBFriend.occupation, tmpPBFriend.upgraded_occupation);
        setAllBtnState();
    }


    void setAllBtnState()
    {
        #region 赠送按钮
       
        if (mFriendAndGift.PbFriend.is_send == 1)
        {
            SetBtnState(SendGiftBtn, true);
        }
        else
        {
            SetBtnState(SendGiftBtn, false);
        }
        #endregion

        #region 受领按钮
        // presentType 0 means no present, so the receive button is hidden; otherwise status 1
        // enables it with text 41512 and any other status disables it with text 41513.
        if (mFriendAndGift.presentType != 0)
        {
            GetGiftBtn.gameObject.SetActive(true);
            if (mFriendAndGift.presentStatus == 1)
             {
                SetBtnState(GetGiftBtn, true, 41512, 41513);
            }
            else
            {
                SetBtnState(GetGiftBtn, false, 41512, 41513);
            }
        }
        else 
        {
            GetGiftBtn.gameObject.SetActive(false);
        }
        #endregion
    }


    /// <summary>
    /// Disabling also turns off the collider so clicks stop reaching the button, and swaps to the
    /// grey sprite; the defaults 62 and 63 are the send button's texts.
    /// </summary>
    void SetBtnState(UIImageButton ImageBtn, bool isActive, int activeTxt = 62, int inactiveTxt = 63)
    {
        if (isActive)
        {
            GameObjectOperator.GetComponentInChildren<UILabel>(ImageBtn.gameObject).text = CDataMgr.GetText(activeTxt);
            ImageBtn.GetComponent<Collider>().enabled = true;
            ImageBtn.enable = true;
            ImageBtn.target.spriteName = "button_pu_big";
        }
        else
        {
            GameObjectOperator.GetComponentInChildren<UILabel>(ImageBtn.gameObject).text = CDataMgr.GetText(inactiveTxt);
            ImageBtn.GetComponent<Collider>().enabled = false;
            ImageBtn.enable = false;
            ImageBtn.target.spriteName = "button_gry_big";
        }
    }


    void OnGetGiftBtn()
    {
        CClientSendMessage.SendGetGift(mFriendAndGift.PbFriend.roleId, mFriendAndGift.presentId);
    }

    void OnSendGiftBtn()
    {
        CClientSendMessage.SendPresntFriendStamina(mFriendAndGift.PbFriend.roleId);
    }

    void RemovePresentGift(long presentId)
    {
        // Acts only if the present's status is already 2 when the event arrives; this method does
        // not change presentStatus, so the button redraws disabled.
        if (presentId == mFriendAndGift.presentId && mFriendAndGift.presentStatus == 2)
        {
            setAllBtnState();
            TextTip.WorldAdd(CDataMgr.GetText(41513), GetGiftBtn.gameObject.transform.position, gameObject.transform.parent.gameObject);
        }

    }
}

/// <summary>
/// 这是好友邀请中的一个简易类，只记载了好友信息和穿赠信息，因此可以视为好徐协议的一个参考，后续根据需求再补充吧
/// </summary>
public class FriendGiftCellInfo
{
    public PBFriend PbFriend;
    public long presentId;//礼物ID
    public int presentType;//礼物类型
    public int presentStatus;//礼物状态 1-- 未接收 2--已接收
}

/*
 * Friend row with chat and flower actions. SetCellData fills the base row, enables chat only for
 * online friends and disables the flower button once a flower was sent. The flower click checks
 * both players against the level limit, then records the recipient on the Client singleton,
 * requests the flower list and shows FlowerUI.
 */
using UnityEngine;
using System;

using net_protocol;

/// <summary>
/// 这是点击好友后，出来的这一栏对应的类，重构为主要用来交互的选项
/// </summary>
public class FriendMainCell : FriendCommonCell 
{
    public UIImageButton ChatBtn;
    public UIImageButton FlowerBtn;

    private bool mSelected;

    public override void SetPlayerInfo(PBFriend friendInfo, GameObject dragPanelObject, GameObject scrollBtn)
    {
        base.SetPlayerInfo(friendInfo, dragPanelObject, scrollBtn);
    }

    public override void SetCellData(object cellData)
    {
        if (cellData == null)
        {
            return;
        }
        // The base call stores the record in PbFriend, which both button handlers use.
        base.SetCellData(cellData);
        PBFriend friendInfo = cellData as PBFriend;

        if (friendInfo.is_online == 0)
        {
            ChatBtn.enable = false;
        }
        else
        {
            ChatBtn.enable = true;
        }

        if (friendInfo.is_send_flower)
        {
            FlowerBtn.enable = false;
        }
        else
        {
            FlowerBtn.enable = true;
        }
    }

    void OnChatBtn()
    {
        //打开聊天界面
        Client.DoOpenUI(PbFriend, "ChatRoomUI");
    }
    void OnFlowerBtn()
    {
        if (PbFriend == null)
        {
            return;
        }
        //获得等级限制
        if (CDataMgr.FlowerNum != null)
        {
            // The limit comes from row 1 of the FlowerNum table, and the friend is checked before
            // the player: limit 20 with a level 18 friend shows text 7334 and stops.
            int needLevel = CDataMgr.FlowerNum.GetData<int>(1, WDB_FlowerNum.FlowerLevel);
            if (Convert.ToInt32(PbFriend.level) < needLevel)
            {
                Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(7334), needLevel), 1); //对方 等级不足。
                return;
            }
            if (Client.ClientRole.level < needLevel)
            {
                Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(7333), needLevel), 1); //你  等级不足。
                return;

            }

            // The recipient is stored before the C2S_FLOWER_LIST request with value 0 is sent and
            // FlowerUI opens.
            Singleton<Client>.Instance.CurFlowerPresentRole = PbFriend.roleId;
            Singleton<Client>.Instance.CurFlowerPresentName = PbFriend.role_name;
            net_protocol.PBInt request = new net_protocol.PBInt();
            request.int_value = 0;

            Client.NetWork.SendNetMessage<net_protocol.PBInt>(net_protocol.NetOpcodes_C2SEnum.C2S_FLOWER_LIST, request);
            Client.DoUINodeShow("FlowerUI", true);
        }
    }
}

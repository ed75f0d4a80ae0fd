/*
 * Fills one seat of a hero room's UI, either from the local role (SetRoleMaster) or from a server
 * room-player record (SetData). Both paths first call DisplayPlayerOperate, which toggles every
 * seat widget together, sets the close marker through SetClose and clears bMaster. They then hide
 * or reveal the VIP, master and ready markers and load the head image from the player table.
 * Status, RoleId and bMaster stay on the component, and OnClick passes SeatID to the registered
 * handler unless the seat is master.
 */
using UnityEngine;
public class HeroRoomSeatController : MonoBehaviour  {

    public UnityEngine.GameObject UIClose;
    public UILabel UIName;
    public UILabel UILevel;
    public UILabel UINobility;
    public UILabel UIWin;
    public UILabel UIVip;
    public UILabel UIPing;
    public UILabel UIDelayText;
    public UITexture UIImg;
    public UISprite UIVipImg;
    public UISprite UIReadyImg;
    public UISprite UIMasterImg;
    public UnityEngine.GameObject Circle;
    public long RoleId;
    public int Status;
    public bool bMaster;
    public int SeatID;

    public delegate void OnClickHandle(int seat);
    /// <summary>
    /// Set through SetClickHandle and invoked by OnClick; until it is registered, clicks do
    /// nothing.
    /// </summary>
    OnClickHandle mClickHandle;
    public void SetClickHandle(int seat, OnClickHandle handle)
    {
        SeatID = seat;
        mClickHandle = handle;
    }

    public void SetRoleMaster()
    {
        // Must run before bMaster is set below, because DisplayPlayerOperate resets bMaster to
        // false; it also reactivates the VIP widgets, so the hiding branch has to follow it.
        DisplayPlayerOperate(true, false);
        UIName.text = Client.ClientRole.name;
        UILevel.text = "[fff8e7]" + CDataMgr.GetText(EClientText.E_CT_10520) + "[-]" +
                        " [fff8e7]" + Client.ClientRole.level + "[-]";
        // Only VIP levels above 2 keep the VIP label and icon; at level 2 or below both are
        // deactivated.
        if (Client.VipMgr.Vip.Level > 2)
        {
            UIVip.text = "V";
            UIVip.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            UIVip.gameObject.SetActive(false);
            UIVipImg.gameObject.SetActive(false);
        }
        UINobility.text = "[fff8e7]" + CDataMgr.GetText(EClientText.E_CT_4028) + " : " + "[-]" +
                                    "[fff8e7]" + Client.CurPlayerBattleAttr.combat_power + "[-]";
        UIWin.text = CDataMgr.GetText(EClientText.E_CT_4028) + " : " + 20;
        RoleId = Client.ClientRole.role_id;
        bMaster = true;
        UIMasterImg.gameObject.SetActive(true);
        UIReadyImg.gameObject.SetActive(false);
        // The role's occupation is mapped to a player table row for the head image; a missing row
        // leaves the current material in place.
        var player = CDataMgr.Players.GetData(Client.GetPlayerByProfession(Client.ClientRole.occupation));
        if (player != null)
        {
            var url = player.GetData<string>(PlayerTableFiled.HeadImg);
            UIImg.material = TextureMgr.Instance.GetMaterialPath(url, UIImg);
        }
    }

    public void SetData(net_protocol.PBRooomPlayer roomSeat)
    {
        if (roomSeat != null)
        {
            Status = roomSeat.state;
            var role = roomSeat.player;
            // A seat with state 5 is shown empty with the close marker; a null player with any
            // other state is shown empty without it.
            if(roomSeat.state == 5 || roomSeat.player == null)
            {
                DisplayPlayerOperate(false, roomSeat.state==5);
            }
            else
            {
                DisplayPlayerOperate(true,  false);
                UIName.text = role.name;
                UILevel.text = "[fff8e7]" + CDataMgr.GetText(EClientText.E_CT_10520) + "[-]" +
                                " [fff8e7]" + role.level + "[-]";
                if (role.vip > 2)
                {
                    UIVip.text = "V";
                    UIVip.effectStyle = UILabel.Effect.Outline;
                }
                else
                {
                    UIVip.gameObject.SetActive(false);
                    UIVipImg.gameObject.SetActive(false);
                }
                UINobility.text = "[fff8e7]" + CDataMgr.GetText(EClientText.E_CT_4028) + " : "  + "[-]" +
                                            "[fff8e7]" + role.battleAttr.combat_power + "[-]";
                UIWin.text = CDataMgr.GetText(EClientText.E_CT_4028) + " : " + 20;
                RoleId = role.role_id;
                UIMasterImg.gameObject.SetActive(false);
                UIReadyImg.gameObject.SetActive(false);
                // Overrides the Status of 4 that SetClose wrote inside DisplayPlayerOperate, so
                // Status mirrors the server state.
                Status = roomSeat.state;
                if (roomSeat.isMaster == 1)
                {
                    bMaster = true;
                    UIMasterImg.gameObject.SetActive(true);
                }
                else
                {
                    // The ready marker appears only for non-master seats in state 1; a master seat
                    // never shows it.
                    if (roomSeat.state == 1)
                    {
                        UIReadyImg.gameObject.SetActive(true);
                    }
                }

                var player = CDataMgr.Players.GetData(Client.GetPlayerByProfession(role.occupation));
                if (player != null)
                {
                    var url = player.GetData<string>(PlayerTableFiled.HeadImg);
                    UIImg.material = TextureMgr.Instance.GetMaterialPath(url, UIImg);
                }
            }
        }
       
    }

    public void DisplayPlayerOperate(bool operate, bool bClose)
    {
        UIName.gameObject.SetActive(operate);
        UILevel.gameObject.SetActive(operate);
        UIPing.gameObject.SetActive(operate);
        UINobility.gameObject.SetActive(operate);
        UIWin.gameObject.SetActive(operate);
        UIImg.gameObject.SetActive(operate);
        UIVip.gameObject.SetActive(operate);
        UIVipImg.gameObject.SetActive(operate);
        UIReadyImg.gameObject.SetActive(operate);
        UIMasterImg.gameObject.SetActive(operate);
        Circle.SetActive(operate);
        UIDelayText.gameObject.SetActive(operate);
        SetClose(bClose);
        bMaster = false;
    }

    /// <summary>
    /// Maps the close marker to Status: shown gives 5 and clears RoleId, hidden gives 4. When
    /// UIClose is not assigned, Status and RoleId are left untouched.
    /// </summary>
    public void SetClose(bool operate)
    {
        if(UIClose != null)
        {
            UIClose.SetActive(operate);
            Status = 5;
            if (!operate)
            {
                Status = 4;
            }
            else
                RoleId = 0;
        }
    }

    /// <summary>
    /// Clicks on a master seat are ignored, so the handler only receives the SeatID of other seats.
    /// </summary>
    void OnClick()
    {
        if (!bMaster && mClickHandle != null)
            mClickHandle(SeatID);
    }
}

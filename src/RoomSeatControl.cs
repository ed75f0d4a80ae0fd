/*
 * Renders one seat in the room panel and holds that seat's occupant RoleId and Status, which
 * RoomControl reads and changes. Display fills the seat from server data and DisplayCreater from
 * the local role. DisplayPlayerOperate shows or hides all player widgets together, then sets the
 * closed overlay. It goes through SetClose, so each call also rewrites Status. Clicking a seat
 * whose master icon is hidden hands it to the owning RoomControl to empty, close or reopen.
 */
using UnityEngine;
using net_protocol;

public class RoomSeatControl : MonoBehaviour
{
    public GameObject UIClose;
	public UILabel UIName;
    public UILabel UILevel;
    public UILabel UINobility;
	public UILabel UIWin; 
    public UILabel UIVip;

    public UILabel UIPing;//ping
    public UILabel UIDelayText;

    public UITexture UIImg;
    public UISprite UIVipImg;
	public UISprite UIReadyImg;
    public UISprite UIMasterImg;
    public GameObject Circle;
    public GameObject upLine;
    public GameObject downLine;
    /// <summary>
    /// 0 means the seat has no occupant.
    /// </summary>
    public long  RoleId;
    /// <summary>
    /// Holds a RoomSeatFlag value as an int.
    /// </summary>
    public int Status;
    public string[] ImgNames;
	
	/// <summary>
	/// Set by every display call. OnClick uses it, so a seat must be displayed before it is
	/// clicked.
	/// </summary>
	RoomControl m_cRoom;
    string texPath;

    private void OnDisable()
    {
    }

    /// <summary>
    /// Closed or empty seats hide the player widgets, and closed seats also show the overlay. For
    /// an occupied seat, Status is taken from the server after DisplayPlayerOperate has reset it.
    /// The master icon takes precedence, so a master seat never shows the ready icon.
    /// </summary>
    public void Display(RoomControl croom, PBPveRoomSeat roomSeat)
    {
        m_cRoom = croom;
        if (roomSeat != null)
        {
            PlayerAttr attr = roomSeat.player;
            if ((roomSeat.status == (int)RoomSeatFlag.ROOMSEAT_CLOSED) || (roomSeat.player == null))
            {
                DisplayPlayerOperate(croom, false, (roomSeat.status == (int)RoomSeatFlag.ROOMSEAT_CLOSED));
            }
            else
            {
                DisplayPlayerOperate(croom, true, false);
                SetName(attr.name);				
                SetLevel(attr.level);
                SetVipLevel(attr.vip);
                SetNobility(attr.battleAttr.combat_power);
                // A fixed 20 is shown here, not a value from the message.
                SetWin(20);

                RoleId = attr.role_id;
                UIMasterImg.gameObject.SetActive(false);
                UIReadyImg.gameObject.SetActive(false);
                Status = roomSeat.status;
                if (roomSeat.isMaster == 1)
                {
                    UIMasterImg.gameObject.SetActive(true);
                }
                else if (roomSeat.status == (int)RoomSeatFlag.ROOMSEAT_READY)
                {
                    UIReadyImg.gameObject.SetActive(true);
                }
                SetImg(attr.occupation);
            }
        }

    }

    /// <summary>
    /// DisplayPlayerOperate leaves Status as can-invite through SetClose(false). The ready icon is
    /// hidden and the master icon shown afterward.
    /// </summary>
    public void DisplayCreater(RoomControl croom)
    {
        m_cRoom = croom;
        DisplayPlayerOperate(croom, true, false);
        SetName(Client.ClientRole.name);
        SetLevel(Client.ClientRole.level);

        RoleId = Client.ClientRole.role_id;
        SetVipLevel(Client.VipMgr.Vip.Level);
        SetNobility(Client.CurPlayerBattleAttr.combat_power);
        SetWin(20);
        UIReadyImg.gameObject.SetActive(false);
        UIMasterImg.gameObject.SetActive(true);
        SetImg(Client.ClientRole.occupation);
    }


    /// <summary>
    /// With operate true every widget is shown, including the ready and master icons; callers hide
    /// those afterward as needed.
    /// </summary>
    public void DisplayPlayerOperate(RoomControl croom, bool operate, bool bClose)
    {
        m_cRoom = croom;
        this.Visible = true;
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
        upLine.SetActive(operate);
        downLine.SetActive(operate);
        UIDelayText.gameObject.SetActive(operate);
        SetClose(bClose);
    }

    public void SetName(string name)
    {
        if (UIName != null)
        {
            UIName.text = name;
        }
    }

    public void SetLevel(int level)
    {
        if (UILevel != null)
        {
            UILevel.text = string.Format("[fff8e7]{0}[-]", CDataMgr.GetText(EClientText.E_CT_10520));
            UILevel.text += string.Format(" [fff8e7]{0}[-]", level);
        }
    }
    /// <summary>
    /// A level above 2 shows "V" with an outline. A level of 2 or less hides both VIP widgets, so
    /// this must run after DisplayPlayerOperate has shown them.
    /// </summary>
    public void SetVipLevel(int level)
    {
        if (UIVip != null)
        {
            if (level > 2)
            {
                UIVip.text = "V";
                UIVip.effectStyle = UILabel.Effect.Outline;
            }
            else
            {
                UIVip.gameObject.SetActive(false);
                UIVipImg.gameObject.SetActive(false);
            }
        }
    }
    public void SetNobility(int nobility)
    {
        if (UINobility != null)
        {
            UINobility.text = string.Format("[fff8e7]{0}[-]", CDataMgr.GetText(EClientText.E_CT_4028)+" : ");
            UINobility.text += string.Format("[fff8e7]{0}[-]", nobility);
        }
    }

    public void SetWin(int win)
    {
        if (UIWin != null)
        {
            UIWin.text = (CDataMgr.GetText(EClientText.E_CT_4028) + " : " + win);
        }
    }

    /// <summary>
    /// Maps the occupation to a player table row, reads its head image path and loads it as a
    /// ".png" material sized by width. If no row is found, the image is left unchanged.
    /// </summary>
    public void SetImg(int profession)
    {
        if (UIImg != null)
        {
             WDBSheetLine line = CDataMgr.Players.GetData(Client.GetPlayerByProfession(profession));
             if (line != null)
             {
                 texPath = line.GetData<string>(PlayerTableFiled.HeadImg);
                 UIImg.material= Singleton<TextureMgr>.Instance.GetMaterialPath(texPath,UIImg,TextureMgr.TextureResizeType.ResizeBasedOnWidth, false, ".png");
             }   
        }
    }

    /// <summary>
    /// Status changes only when UIClose is assigned. true sets it to closed and clears RoleId;
    /// false sets it to can-invite and keeps RoleId.
    /// </summary>
    public void SetClose(bool operate)
    {
        if (UIClose != null)
        {
            UIClose.SetActive(operate);
            Status = (int)RoomSeatFlag.ROOMSEAT_CLOSED;
            if (!operate)
            {
                Status = (int)RoomSeatFlag.ROOMSEAT_CAN_INVITE;
            }
            else
            {
                RoleId = 0;
            }
        }
    }

    void OnClick()
    {
        // The master's seat shows the master icon, so clicking it does nothing.
        if (UIMasterImg != null && !UIMasterImg.gameObject.activeSelf)
        {
            m_cRoom.OnRoomSeatClose(this);
        }
    }
    
    public bool Visible
    {
        get
        {
            return this.gameObject.activeSelf;
        }
        set
        {
            this.gameObject.SetActive(value);
        }
    }


}

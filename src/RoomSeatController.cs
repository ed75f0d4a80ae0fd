/*
 * Renders one seat of a room as a player's details, an empty slot or a closed slot. RoomController
 * fills it through Display for a seat sent by the server, or through DisplayCreater for the local
 * creator. Both paths go through DisplayPlayerOperate, which switches every detail widget on or
 * off together and then sets the close marker, Status and RoleId through SetClose. Clicking a seat
 * that is not showing the master marker hands the seat to the stored RoomController through
 * OnRoomSeatClose.
 */
using UnityEngine;
using net_protocol;

public class RoomSeatController : MonoBehaviour {
    public int index = 0;
    public UISprite UIClose;
    public UILabel UIName;
    public UILabel UILevel;
    public UILabel UINobility;
    public UILabel UIWin;
    public UILabel UIVip;
    public UILabel UIPing;
    public UILabel UIPingText;
    public UISprite UIImg;
    public UISprite UIVipImg;
    public UISprite UIReadyImg;
    public UISprite UIMasterImg;
    public UISprite UIKuangImg;
    /// <summary>
    /// Role id of the player shown here; SetClose resets it to 0 when the seat is shown as closed.
    /// </summary>
    public long RoleId = 0;

    /// <summary>
    /// Holds a NetCommon.PBRooomStatusType_* value: set by SetClose, then overwritten with the
    /// server state in Display.
    /// </summary>
    public int Status = 0;

    /// <summary>
    /// Sprite names indexed by occupation; SetImg reads it.
    /// </summary>
    public string[] ImgNames;

    /// <summary>
    /// Room that owns this seat, stored by every Display call so OnClick can report back to it.
    /// </summary>
    private RoomController m_cRoom;

	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// 显示该玩家信息
    /// </summary>
    /// <param name="croom"> 房间信息</param>
    /// <param name="roomSeat">玩家信息</param>
    public void Display(RoomController croom, PBRooomPlayer roomSeat)
    {
        // A null seat leaves every widget as it was; only the room reference is updated.
        m_cRoom = croom;
        if (roomSeat != null)
        {
            PlayerAttr _player = roomSeat.player;

            // A closed seat and an open seat with no player both hide the details, but only the
            // closed one shows the close marker.
            if (roomSeat.state == NetCommon.PBRooomStatusType_CLOSE || roomSeat.player == null)
            {
                DisplayPlayerOperate(croom, false, roomSeat.state == NetCommon.PBRooomStatusType_CLOSE);
            }
            else
            {
                // DisplayPlayerOperate switches on both the master and ready sprites, so they are
                // hidden again below and at most one is re-shown, with master taking precedence
                // over ready.
                DisplayPlayerOperate(croom, true, false);
                SetName(_player.name);
                SetLevel(_player.level);
                SetVipLevel(_player.vip);
                SetNobility(_player.prestige);
                // The win label is always given the constant 20 here.
                SetWin(20);
                RoleId = _player.role_id;
                UIMasterImg.gameObject.SetActive(false);
                UIReadyImg.gameObject.SetActive(false);
                // Set after DisplayPlayerOperate because SetClose inside it resets Status to
                // EMPTY.
                Status = roomSeat.state;
                if (roomSeat.isMaster == 1)
                {
                    UIMasterImg.gameObject.SetActive(true);
                }
                else if (roomSeat.state == NetCommon.PBRooomStatusType_READY)
                {
                    UIReadyImg.gameObject.SetActive(true);
                }
                SetImg(_player.occupation);
            }
        }
    }

    /// <summary>
    /// 显示主机
    /// </summary>
    /// <param name="croom">房间信息</param>
    public void DisplayCreater(RoomController  croom)
    {
        m_cRoom = croom;
        // Same order as Display: widgets are switched on first, then filled from Client.ClientRole
        // and the VIP manager; Status keeps the value SetClose gives it.
        DisplayPlayerOperate(croom,true,false);
        SetName(Client.ClientRole.name);
        SetLevel(Client.ClientRole.level);
        RoleId = Client.ClientRole.role_id;
        SetVipLevel(Client.VipMgr.Vip.Level);
        SetNobility(Client.ClientRole.prestige);
        SetWin(20);
        UIReadyImg.gameObject.SetActive(false);
        UIMasterImg.gameObject.SetActive(true);
        SetImg(Client.ClientRole.occupation);
    }

    /// <summary>
    /// 显示玩家控制信息
    /// </summary>
    /// <param name="croom"></param>
    /// <param name="operate"></param>
    /// <param name="bClose"></param>
    public void DisplayPlayerOperate(RoomController croom, bool operate, bool bClose = false)
    {
        m_cRoom = croom;
        Visible = true;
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
        UIKuangImg.gameObject.SetActive(operate);
        SetClose(bClose);
    }

    /// <summary>
    /// 设置名称
    /// </summary>
    /// <param name="name">名称</param>
    public void SetName(string name)
    {
        if (UIName != null)
        {
            UIName.text = name;
        }
    }

    /// <summary>
    /// 设置等级
    /// </summary>
    /// <param name="level">等级</param>
    public void SetLevel(int level)
    {
        if (UILevel != null)
        {
            UILevel.text = "Lv" + level.ToString();
        }
    }

    /// <summary>
    /// A positive level writes "V". Zero or less hides both VIP widgets, and nothing here re-shows
    /// them. Display calls DisplayPlayerOperate first, which switches them back on before each
    /// refill.
    /// </summary>
    public void SetVipLevel(int level)
    {
        if (UIVip != null)
        {
            if (level > 0)
            {
                UIVip.text = "V";
            }
            else
            {
                UIVip.gameObject.SetActive(false);
                UIVipImg.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置爵位
    /// </summary>
    /// <param name="nobility">爵位</param>
    public void SetNobility(int nobility)
    {
        if (UINobility != null)
        {
            // The prestige value is turned into a display name by WDB_KnightField.GetKnight.
            UINobility.text = CDataMgr.GetText(EClientText.E_CT_6002) + " : " + WDB_KnightField.GetKnight(nobility);
        }
    }

    /// <summary>
    /// 设置胜负场次
    /// </summary>
    /// <param name="win"></param>
    public void SetWin(int win)
    {
        if (UIWin != null)
        {
            UIWin.text = CDataMgr.GetText(EClientText.E_CT_4028) + " : " + win.ToString();
        }
    }

    /// <summary>
    /// 设置头像
    /// </summary>
    /// <param name="profession"></param>
    public void SetImg(int profession)
    {
        // An out-of-range profession keeps the previous sprite: with three names, profession 3 or
        // -1 changes nothing.
        if (ImgNames != null && ImgNames.Length > profession && profession >= 0 && UIImg != null )
        {
            UIImg.spriteName = ImgNames[profession];
        }
    }

    /// <summary>
    /// 设置关闭按钮状态
    /// </summary>
    /// <param name="operate"></param>
    public void SetClose(bool operate)
    {
        // With no close sprite assigned, neither Status nor RoleId changes.
        if (UIClose != null)
        {
            UIClose.gameObject.SetActive(operate);
            // Shown means CLOSE, and the role id is cleared. Hidden means EMPTY.
            Status = NetCommon.PBRooomStatusType_CLOSE;
            if (operate == false)
            {
                Status = NetCommon.PBRooomStatusType_EMPTY;
            }
            else
            {
                RoleId = 0;
            }
        }
    }

    /// <summary>
    /// Invoked by NGUI on click. The seat whose master marker is showing ignores clicks, and
    /// nothing happens when the marker is unassigned.
    /// </summary>
    void OnClick()
    {
        if (UIMasterImg != null && !UIMasterImg.gameObject.active)
        {
            m_cRoom.OnRoomSeatClose(this);
        }
    }

	/// <summary>
	/// Reads and writes the active state of this seat's GameObject.
	/// </summary>
	public bool Visible 
    {  
        get { return gameObject.active; }  
        set { gameObject.SetActive(value); }  
    } 
}

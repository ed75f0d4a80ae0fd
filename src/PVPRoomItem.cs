/*
 * Shows one room entry in a PVP room list and lets the player join it. Init fills the labels from
 * the room data, stores the ID, name and a type derived from the room size, and attaches the entry
 * under the given parent. A click writes the type and name to the PVP manager and sends an
 * enter-room request with the ID. Press state is tracked for IsPress.
 */
using UnityEngine;

public class PVPRoomItem : MonoBehaviour {

    public int m_ID;
    public UILabel m_IDLabel;
    public UILabel m_NameLabel;
    public UILabel m_LimitLabel;
    public UILabel m_StateLabel;
    public UILabel m_NumLabel;

    UIDragObject m_Drag;
    private PVPRoom pvpRoom;
    /// <summary>
    /// Size 2 maps to 1 and size 4 maps to 2; any other size leaves the current value.
    /// </summary>
    int m_Type;
    string m_strName;

    void Awake()
    {
        m_Drag = this.GetComponent<UIDragObject>();
    }

    void OnClick()
    {
        pvpRoom.m_RoomName.text = CDataMgr.GetText(EClientText.E_CT_8715);
        pvpRoom.m_RoomName.text += m_ID;
        PVPController.mSelf.PvpMgr.Type = m_Type;
        PVPController.mSelf.PvpMgr.RoomName = m_strName;
        // Type and name are stored before the request is sent.
        CClientSendMessage.SendPvpEnterRoom(m_ID , Client.Pvp.RoomTP);
    }

    bool m_bPress;
    public bool IsPress()
    {
        return m_bPress;
    }

    void OnPress(bool pressed)
    {
        m_bPress = pressed;
    }

    public void Init(PVPRoom pr, int ID, string name, int playercout, int size, int level, int state, Transform parent)
    {
        pvpRoom = pr;

        m_ID = ID;
        m_IDLabel.text = ID.ToString();
        m_NameLabel.text = name;
        m_strName = name;
        // For example, level 3 shows text 4203.
        m_LimitLabel.text = CDataMgr.GetText((EClientText)(4200 + level));
        // Any state other than 2 shows the waiting text.
        if (state == 1)        //1 为等待状态
            m_StateLabel.text = CDataMgr.GetText(EClientText.E_CT_4018);
        else if (state == 2)    //2 为战斗状态
            m_StateLabel.text = CDataMgr.GetText(EClientText.E_CT_4019);
        else
            m_StateLabel.text = CDataMgr.GetText(EClientText.E_CT_4018);

        // For example, 2 players in a size-4 room shows "2/4".
        m_NumLabel.text = string.Format("{0:D}/{1:D}", playercout, size);      //2/4

        if (size == 2)
        {
            m_Type = 1;
        }
        else if (size == 4)
        {
            m_Type = 2;
        }

        this.transform.parent = parent;
        // The scale is reset to 1 after reparenting.
        Vector3 scale = this.transform.localScale;
        scale.x = 1;
        scale.y = 1;
        scale.z = 1;
        this.transform.localScale = scale;

        // Dragging the entry moves the parent. m_Drag is set in Awake.
        m_Drag.target = parent;
    }
}

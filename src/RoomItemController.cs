/*
 * Shows one room entry in the hall list. DisplayItem fills its labels from a room message and
 * stores the click callback. It also looks up the room's scene through the RoomSceneController
 * found in Awake, to get the scene name and unlock level. NGUI's OnClick message passes the item
 * to the stored callback. The id label doubles as the key by which the hall finds and reuses
 * items.
 */
using UnityEngine;
using net_protocol;
/// <summary>
/// Gui房间内的选项
/// </summary>
public class RoomItemController : MonoBehaviour
{
    public UILabel UIID;
    public UILabel UIName;
    public UILabel UIFubenName;
    public UILabel UIStatus;
    public UILabel UINum;
    public UISprite UILimit;
    public UISprite UISelected;
    //房间最大总人数
    public int TotalNum = 0;
    public int Num = 0;
    public int SceneLevel = 0;

    private string m_sSceneName;
    public delegate void DHandler(RoomItemController cRoomItem);

    private RoomSceneController RoomControler;
    private int m_iSceneId;

    private DHandler m_dOnClickHandler;

    private void Awake()
    {
        // A GameObject named Room carrying a RoomSceneController must exist when the item wakes;
        // otherwise this line throws.
        RoomControler = GameObject.Find("Room").GetComponent<RoomSceneController>();
    }
    void OnDestroy()
    {
        RoomControler = null;
    }
    void Update()
    {
    }

    //最好使用ID进行查找
    /// <summary>
    /// 显示房间信息
    /// </summary>
    /// <param name="room"></param>
    /// <param name="onClickHandler"></param>
    public void DisplayItem(PBRooom room,DHandler onClickHandler)
    {
        if (room != null)
        {
            m_dOnClickHandler = onClickHandler;
            Visible = true;
            // Selection is reset on every refresh, and the hall reselects the item when needed.
            Selected = false;
            UIID.text = room.id.ToString();
            UIName.text = room.name;
            if (room.secen_id > 0 && RoomControler != null)
            {
                ModelGameScene mSceneInfo = RoomControler.GetMGameScene(room.secen_id);
                if (mSceneInfo != null)
                {
                    m_iSceneId = room.secen_id;
                    m_sSceneName = mSceneInfo.SceneName;
                    SceneLevel = mSceneInfo.UnLockLevel;
                }
                UIFubenName.text = m_sSceneName;
            }
            TotalNum = room.size;
            Num = room.playerCount;
            UINum.text = Num.ToString() + "/" + TotalNum.ToString();
            // A full room shows the full-room text instead of the count. For example, 4 of 4 shows
            // that text, while 3 of 4 shows "3/4".
            if (Num == TotalNum)
            {
                UINum.text = CDataMgr.GetText(EClientText.E_CT_4019);//"满员";
            }
            SetStatus(room.state);
            // The limit sprite is shown when the player is below the scene's unlock level.
            UILimit.gameObject.SetActive(Client.ClientRole != null && Client.ClientRole.level < SceneLevel);
        }
    }

    /// <summary>
    /// Is selected 最好使用ID进行查找
    /// </summary>
    public bool Selected
    {
        get
        {
            if (UISelected != null)
            {
                return UISelected.gameObject.active;
            }
            return false;
        }
        set
        {
            if (UISelected != null)
            {
                UISelected.gameObject.SetActive(value);
            }
        }
    }

    public int GetSceneId()
    {
        return m_iSceneId;
    }

    public void SetStatus(int status)
    {
        // Any status other than these three leaves the previous status text in place.
        if (status == EStatus.E_STATUS_ROOM_FIGHT)//战斗中
        {
            UIStatus.text = CDataMgr.GetText(EClientText.E_CT_4109);//"战斗中";
        }
        else if (status == EStatus.E_STATUS_READY)
        {
            UIStatus.text = CDataMgr.GetText(EClientText.E_CT_4018);//"等待中";
        }
        else if (status == EStatus.E_STATUS_CLOSE)
        {
            UIStatus.text = CDataMgr.GetText(EClientText.E_CT_4019);//"满员";
        }
    }

    void OnClick()
    {
        // Before DisplayItem has run, no handler is set and clicks do nothing.
        if (m_dOnClickHandler != null)
        {
            m_dOnClickHandler.Invoke(this);
        }
    }

    public bool Visible
    {
        get
        {
            return gameObject.active;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }
}

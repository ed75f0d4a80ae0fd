/*
 * Shows one room row in a room list, with its id, name, scene name, player count and status, and
 * forwards clicks to a handler given with the data. DisplayItem and SetData fill the row the same
 * way but look up the scene record from different sources. DisplayItem uses the PVEMoreControl
 * found in Awake on the object named "PVEMove", and SetData uses Client.PveMoreSceneMgr.
 * GetSceneId returns the id from the last successful lookup.
 */
using UnityEngine;
using net_protocol;

public class RoomItemControl : MonoBehaviour
{
	public UILabel UIID;
	public UILabel UIName;
	public UILabel UIFubenName;//副本名字
	public UILabel UIStatus;
	public UILabel UINum;

	public int TotalNum;
	public int Num;
	public int SceneLevel;//场景的等级

	public delegate void DHandler(RoomItemControl cRoomItem);

	string m_sSceneName = "";
	PVEMoreControl cPveMore;

	int m_iSceneId = 0;

	DHandler m_dOnClickHandler = null;

	
	void Awake()
	{
		cPveMore = GameObject.Find("PVEMove").GetComponent<PVEMoreControl>();

	}

	void OnDestroy()
	{
		cPveMore = null;
	}

	public void DisplayItem(PBRooom room, DHandler onClickHandler)
	{
		if (room != null)
		{
			m_dOnClickHandler = onClickHandler;
			Visible = true;
			Selected = false;
			UIID.text = ""+room.id;
			UIName.text = room.name;
			// Scene fields only change when the record is found. Otherwise UIFubenName shows the
			// name kept in m_sSceneName from an earlier call, which is empty on first use.
			if (room.secen_id > 0 && cPveMore != null)
			{
                ModelGameScene mScene  = cPveMore.GetMGameScene(room.secen_id);
                if (mScene != null)
                {
                    m_iSceneId = room.secen_id;
                    m_sSceneName = mScene.SceneName;
                    // Parsing the ToString text converts UnLockLevel whatever its type; int.Parse
                    // throws if that text is not an integer.
                    SceneLevel = int.Parse(mScene.UnLockLevel.ToString());
                }
				UIFubenName.text = m_sSceneName;
			}

			TotalNum = room.size;
			Num = room.playerCount;
			UINum.text = ""+Num+"/"+TotalNum;
            // A full room, for example 4 of 4, shows the full-room text instead of "4/4".
            if (Num == TotalNum)
            {
                UINum.text = CDataMgr.GetText(EClientText.E_CT_4019);
            }
            SetStatus(room.state);
		}
	}

	/// <summary>
	/// 房间的列表数据来源
	/// </summary>
	/// <param name="room">Room.</param>
	/// <param name="onClickHandler">On click handler.</param>
    public void SetData(PBRooom room, DHandler onClickHandler)
    {
        if (room != null)
        {
            m_dOnClickHandler = onClickHandler;
            Visible = true;
            Selected = false;
            UIID.text = "" + room.id;
            UIName.text = room.name;
            if (room.secen_id > 0)
            {
                ModelGameScene tableRecord = Client.PveMoreSceneMgr.GetMGameScene(room.secen_id);
                if (tableRecord != null)
                {
                    m_iSceneId = room.secen_id;
                    m_sSceneName = tableRecord.SceneName;
                    SceneLevel = int.Parse( tableRecord.UnLockLevel.ToString());
                }
                UIFubenName.text = m_sSceneName;
            }

            TotalNum = room.size;
            Num = room.playerCount;
            UINum.text = "" + Num + "/" + TotalNum;
            if (Num == TotalNum)
            {
                UINum.text = CDataMgr.GetText(EClientText.E_CT_4019);
            }
            SetStatus(room.state);
        }
    }
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="RoomItemControl"/> is selected.
	/// </summary>
	/// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
	public bool Selected
	{
		// The setter ignores its value and the getter returns false, so no selection state is
		// kept.
		set
		{
		}
        get
        {
            return false;
        }
	}
    /// <summary>
    /// 获取房间使用的场景的ID
    /// </summary>
    /// <returns></returns>
    public int GetSceneId()
    {
        return m_iSceneId;
    }
    /// <summary>
    /// 设置当前副本的状态
    /// </summary>
    /// <param name="status"></param>
    public void SetStatus(int status)
    {
        // Status values other than ready and waiting leave the previous text in place.
        if (status == (int)RoomStatu.ROOM_STATUE_READY)
        {
            UIStatus.text = CDataMgr.GetText(EClientText.E_CT_4109);//准备中
        }
        else if (status == (int)RoomStatu.ROOM_STATUE_WAITE)
        {
            UIStatus.text = CDataMgr.GetText(EClientText.E_CT_4018);//等待中
        }
    }

	void OnClick()
	{
		// Until a display call supplies a handler, clicks do nothing.
		if (m_dOnClickHandler != null)
		{
			m_dOnClickHandler(this);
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

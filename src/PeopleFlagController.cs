/*
 * Drives a clickable convoy marker along one of two waypoint paths. SetData(int, Vector3) runs
 * first: it fixes the spawn position, picks the path and loads the tween duration into speed.
 * SetData(long, …) then attaches player data and starts moving. Each leg is a TweenPosition whose
 * finish callback calls StartMove again until the castle point is reached. EndMove then respawns
 * the marker at the first birth point with wayNumber 0. A client-wide event drives ControlMove,
 * and OnClick sends it false while the wrest dialog is open and true again on either button.
 */
using UnityEngine;

public class PeopleFlagController : MonoBehaviour {
	#region static data

	public UILabel m_peopleName;
	public UILabel m_peopleLevel;
	public UISprite m_logo;

	#endregion

	#region per-instance data

	private int way = 0;
	private string playerName;
	private int playerLevel;
	private long playerID;
	private int convoyID = 0; // 劫持押镖ID
	private int speed = 0;
	private bool m_original = false;
    private Vector3 m_originalPos = Vector3.zero;
    private int m_originalWay;
	/// <summary>
	/// Never read in the shown code.
	/// </summary>
	private static MessageBox.OnCancel wb;

	#endregion

	#region properties

	public int WayType
	{
		get{ return way; }
	}

	public bool IsOriginal
	{
		get { return m_original; }	
	}
	
	#endregion

	#region methods

	void Awake()
	{
		// Unsubscribed in OnDestroy so the client event does not keep calling a destroyed marker.
		Singleton<Client>.Instance.ControlMovePeople += ControlMove;
	}
	
	void OnDestroy()
	{
		Singleton<Client>.Instance.ControlMovePeople -= ControlMove;
	}

	/// <summary>
	/// Depends on the other overload having set speed and the path first; otherwise speed is 0 and
	/// the path is whatever way holds.
	/// </summary>
	public void SetData(long roleID, int cid, string name, int level, int convoyIcon)
	{
		playerID = roleID;
		convoyID = cid;
		playerName = name;
		playerLevel = level;
		m_peopleLevel.text = string.Format("Lv.{0}", level);
		m_peopleName.text = name;
		
		m_logo.gameObject.SetActive(true);
		string sprite = CDataMgr.ConvoyPeople.GetData<string>(convoyIcon, WDB_ConvoyPeopleField.PeopleIcon);
		m_logo.spriteName = sprite;

		int width = CDataMgr.ConvoyPeople.GetData<int>(convoyIcon, WDB_ConvoyPeopleField.Width);
		int height = CDataMgr.ConvoyPeople.GetData<int>(convoyIcon, WDB_ConvoyPeopleField.Height);
		m_logo.transform.localScale = new Vector3(width, height, 1);
		// Labels sit above the logo, name 20 and level 40 units above its height.
		m_peopleLevel.transform.localPosition = new Vector3(0, height + 40 ,0);
		m_peopleName.transform.localPosition = new Vector3(0, height + 20,0);

		StartMove();
	}

	public void SetData(int wayNum, Vector3 pos)
	{
		way = wayNum;
        m_originalPos = pos;
		// Way 0 is a birth point: a roll of 51–100 picks path 1, anything else path 2.
		if (wayNum == 0) // 出生点
		{
			m_original = true;
			if (NGUITools.RandomRange(1, 100) > 50)
			{
				way = 0x1;
			}
			else
			{
				way = 0x2;
			}
		}

        // The resolved path is stored, so ResetPeople returns to this same path rather than
        // rolling again.
        m_originalWay = way;
		speed = CDataMgr.ConvoyExplain.GetData<int>(1, 4);

		playerID = 0;
		m_peopleLevel.text = string.Empty;
		m_peopleName.text = string.Empty;
		m_logo.gameObject.SetActive(false);
	}

    public void ResetPeople()
    {
        playerID = 0;
        m_peopleLevel.text = string.Empty;
        m_peopleName.text = string.Empty;
        m_logo.gameObject.SetActive(false);
        transform.localPosition = m_originalPos;
        way = m_originalWay;
		
		// 删除运动组件
		TweenPosition tp = gameObject.GetComponent<TweenPosition>();
		if (tp != null)
		{
		   DestroyImmediate(tp);
		}
    }

	/// <summary>
	/// Unlike SetData, it neither records the original position nor marks the marker as original.
	/// </summary>
	private void RefreshPos(int wayNum, Vector3 pos)
	{
		way = wayNum;
		if (wayNum == 0) // 出生点
		{
			if (NGUITools.RandomRange(1, 100) > 50)
			{
				way = 0x1;
			}
			else
			{
				way = 0x2;
			}
		}
		transform.localPosition = pos;

		StartMove();
	}

	void OnClick()
	{
		// Only markers carrying another player's role can be clicked.
		if( playerID > 0 && playerID != Client.ClientRole.role_id)
		{
			MessageBox mb = new MessageBox();
			
			int count = Client.QueryDayCountByType(DayCountEnum.DC_WREST_COUNT);
			if (count > 0)
			{
				Client.DoControlMovePeople(false);

				string txt = string.Format(CDataMgr.GetText(EClientText.E_CT_3205), playerLevel , playerName);
				mb.Show(txt, gameObject, delegate {
				    Client.DoControlMovePeople(true);
				    CClientSendMessage.SendConvoyWrest(convoyID , playerID);
				    return;
				}, delegate {
				    Client.DoControlMovePeople(true);
				    return;
				});

			}
			else
			{
				string txt = CDataMgr.GetText(EClientText.E_CT_3203);
				mb.ShowSingleBtn(txt,base.gameObject);
			}
		}

	}


	public void StartMove()
	{
		// Empty slots (playerID 0) stay put.
		if (playerID > 0) // 只有玩家进行移动
		{
			Vector3 pos = GetNextWayPoint();
			// speed is the tween's duration in seconds, not a rate, so longer legs move faster.
			TweenPosition tp = TweenPosition.Begin(gameObject, speed, pos);
			tp.method = UITweener.Method.Linear;
			tp.style = UITweener.Style.Once;
			tp.eventReceiver = gameObject;

			if (IsArrivedCastle(pos))
			{
				tp.callWhenFinished = "EndMove";
			}
			else
			{
				tp.callWhenFinished = "StartMove";
			}

		}
	}

	/// <summary>
	/// Picks the path point with the smallest whole-number x distance among those not behind the
	/// current x. With current x 10 and points at x 5, 12 and 30, point 5 is skipped and 12
	/// (distance 2) beats 30 (distance 20). With no point ahead, or with a way that matches no
	/// case, it returns Vector3.zero.
	/// </summary>
	private Vector3 GetNextWayPoint()
	{
		Vector3 src = transform.localPosition;
		Vector3 result = Vector3.zero;
		float len = 0;
		// 根据路线来进行判定
		switch ((ConvoyBirthType)way)
		{
			case ConvoyBirthType.CB_Way_One:
				{
					foreach (PosAndAngle var in Client.GuardianShipMgr.PathOne)
					{
						if (var.pos.x >= src.x) // 需要不小于当前x轴坐标
						{
							int dist = (int)Mathf.Abs(var.pos.x - src.x);
							if (len == 0 || dist < len)
							{
								len = dist;
								result = var.pos;
							}
						}
					}
				}
				break;
			case ConvoyBirthType.CB_Way_Two:
				{
					foreach (PosAndAngle var in Client.GuardianShipMgr.PathTwo)
					{
						if (var.pos.x >= src.x)
						{
							int dist = (int)Mathf.Abs(var.pos.x - src.x);
							if (len == 0 || dist < len)
							{
								len = dist;
								result = var.pos;
							}
						}
					}
				}
				break;
		}

		return result;
	}

	private bool IsArrivedCastle(Vector3 pos)
	{
		// Exact Vector3 equality, so the castle point must be stored identically in the path list.
		return pos == Client.GuardianShipMgr.CastlePoint;
	}

	private void EndMove()
	{
		// 选择出生点
		foreach (BirthPoint birthPos in Client.GuardianShipMgr.BirthPoints)
		{
			if (birthPos.wayNumber == 0)
			{
				RefreshPos(birthPos.wayNumber, birthPos.pos);
				break;
			}
		}
	}
	
	private void ControlMove(bool flag) 
	{
		TweenPosition tp = gameObject.GetComponent<TweenPosition>();
		if (tp != null)
		{
		    // Enabling or disabling the tween pauses or resumes the current leg without losing its
		    // progress.
		    if (tp.enabled != flag)
		    {
		        tp.enabled = flag;
		    }
		}
	}

    #endregion
}

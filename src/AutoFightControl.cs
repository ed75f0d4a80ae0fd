/*
 * Runs the auto-fight panel, where the player picks a fight count with radio buttons and sees the
 * current scene's monsters as a list of cells. The player then sends a hang-begin request and
 * watches one scrolling cell appear for each award batch. Progress comes from the events on
 * Singleton<Client>: OnHangBegin, HandleOfflineAction and OnHangCancel set or clear m_bStart and
 * the start-button text, and OnHangAction adds award cells and springs the list into view. Those
 * cells and the monster cells are placed from the running counts achi_node_count and
 * monster_cell_count, which the Remove methods zero. Awake subscribes to the events, Start builds
 * the buttons and monster list once, and OnEnable rebuilds them on later activations.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class AutoFightControl : MonoBehaviour
{
	/// <summary>
	/// Set true only at the end of Start; OnEnable checks it because Unity calls OnEnable before
	/// Start on the first activation, so that first time the monster list is built by Start
	/// instead.
	/// </summary>
	private bool m_bGOstart;
	public GameObject[] m_RaidoBtnList;
	public GameObject m_FightResultList;
    public UICheckBox_Ex m_CheckBox;
	public float achi_node_space = 10;
	public float achi_node_height = 120;
	public Vector3 achi_node_moveable_position_default;
    public UILabel m_LabelStartButton;
	public int m_CurSceneID = -1;
	/// <summary>
	/// Seconds: the raw interval from OnHangBegin, or lefttime % interval from HandleOfflineAction.
	/// </summary>
	private float m_RequestHangActionInterval;
	
	/// <summary>
	/// Number of award cells under m_FightResultList; AddFighInfoCell raises it, and
	/// RemoveAllFightInfoCell and Reset zero it. It drives both the cell offsets and the scroll
	/// target.
	/// </summary>
	private int achi_node_count = 0;
	private int m_AutoSell = 0;
	/// <summary>
	/// True while a hang run is active; while set, OnEnterAutoFight shows the remaining time
	/// instead of sending a new request.
	/// </summary>
	private bool m_bStart = false;
    private int m_curInterval = 0;
    /// <summary>
    /// Remaining seconds, taken from lefttime.
    /// </summary>
    private float m_TotalTime = 0;
    private float m_recordTotalTime = 0;
    List<net_protocol.PBHangAward> m_OfflineAward;
    public OfflineRecord m_OfflineRecord;
    private int m_TotalCount;

	/// <summary>
	/// Stays -1 until OnChoosedButton stores a choice, and is passed unchanged to SendHangBegin.
	/// </summary>
	private int m_userSelectFightCount = -1;	//用户选择的挑战次数

	//挂机怪物定义
	public GameObject m_MonsterListController;
	public Vector3 default_monster_cell_position;
	public float monster_cell_space = 10;
	public float monster_cell_height = 20;
	public int monster_cell_count = 0;

    public UILabel mLblLeftCount;

	void Awake()
	{
		// Subscribed here and removed in OnDestroy rather than in OnEnable/OnDisable, so these
		// handlers also run while the panel is inactive.
		Singleton<Client>.Instance.HangBegin += OnHangBegin ;
        Singleton<Client>.Instance.HangCancel += OnHangCancel ;
        Singleton<Client>.Instance.HangAction += OnHangAction ;
        Singleton<Client>.Instance.HangAccelerate += OnHangAccelerate ;
        Singleton<Client>.Instance.DayCountUpdate += OnDayCountUpdate;
	}

	void Start () 
	{
        Reset();

        // The scene's Difficulty value; RefreshUIBtn treats 2 specially and every other value the
        // same.
        int type = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.Difficulty );

        RefreshUIBtn(type);

		SetMonsterListToUI();

        m_bGOstart = true;

        // The checkbox starts from the stored AutoResolve flag; OnCheckAutoResolve writes changes
        // back to it.
        m_CheckBox.isChecked = Singleton<Client>.Instance.AutoResolve;

        if (mLblLeftCount != null)
        {
            // The remaining-count label is shown only when the current scene's Level is 1.
            Helper.SetGameObjVisible(mLblLeftCount.gameObject, Client.CurrentScene.Level == 1);
        }
    }

    void OnCheckAutoResolve(bool check)
    {
        Singleton<Client>.Instance.AutoResolve = check;
    }

	/// <summary>
	/// Sets up the three radio buttons. Button 0 carries 1 fight, button 1 carries 5 (or 2 when
	/// type is 2), and button 2 carries -1 with its own text. Labels for buttons 0 and 1 show the
	/// count and count times the scene's CostTili; with a cost of 6 they read 1/6 and 5/30.
	/// </summary>
	void RefreshUIBtn(int type)
	{
        int count = 1;
        int free_count = 5;

        string name = CDataMgr.GetText(EClientText.E_CT_3057);
        if (type == 2)
        {
            count = 1;
            free_count = 2;
            name = CDataMgr.GetText(EClientText.E_CT_3058);
        }

        m_RaidoBtnList[2].GetComponent<UIRadioButton>().user_data = -1;
        m_RaidoBtnList[2].GetComponentInChildren<UILabel>().text = name;

        UIRadioButton radio = m_RaidoBtnList[0].GetComponent<UIRadioButton>();
        radio.user_data = count;
        UILabel label = m_RaidoBtnList[0].GetComponentInChildren<UILabel>();
        int need_tili = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.CostTili);
        label.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3059), count, count * need_tili);
		// Button 0 is the default selection; DontRequireReceiver keeps SendMessage from logging an
		// error when no component handles "Set".
		radio.SendMessage("Set", true, SendMessageOptions.DontRequireReceiver);

        radio = m_RaidoBtnList[1].GetComponent<UIRadioButton>();
        radio.user_data = free_count;
        label = m_RaidoBtnList[1].GetComponentInChildren<UILabel>();
        label.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3059), free_count, free_count * need_tili);

        UpdateLeftCount();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.HangBegin -= OnHangBegin;
        Singleton<Client>.Instance.HangCancel -= OnHangCancel;
        Singleton<Client>.Instance.HangAction -= OnHangAction;
        Singleton<Client>.Instance.HangAccelerate -= OnHangAccelerate ;
        Singleton<Client>.Instance.DayCountUpdate -= OnDayCountUpdate;
    }

    /// <summary>
    /// Restores counters and the start-button text only; existing award cells stay in place until
    /// RemoveAllFightInfoCell runs.
    /// </summary>
    void Reset()
	{
		achi_node_count = 0;
		m_AutoSell = 0;

        m_LabelStartButton.text = CDataMgr.GetText(6014);
	}

	void SetFightCountChecked(int itemid)
	{
		UIRadioButton radio = m_RaidoBtnList[itemid].GetComponent<UIRadioButton>();
		radio.SendMessage("Set", true, SendMessageOptions.DontRequireReceiver);
	}

    void OnEnable()
    {
		// The scene id is captured on every activation; SetMonsterListToUI and OnEnterAutoFight
		// read it.
		m_CurSceneID = Client.CurrentScene.ID;
        RemoveAllFightInfoCell();
		RemoveAllMonsterCell();

        if (m_bGOstart)
        {
			SetFightCountChecked(0);
			SetMonsterListToUI();
        }
    }

    void OnDisable()
    {
    }
	
	void OnClose()
	{
		if (m_bStart)
		{
		}

		Reset();
		
		gameObject.SetActive(false);
	}

	void OnEnterAutoFight()
    {
		if (m_bStart)
		{
			MessageBox msgbox = new MessageBox();
			// Remaining minutes, truncated and then rounded up by one: 125 s gives 2, then 3; 0 s
			// still shows 1.
			int need_minute = (int)(m_TotalTime / 60)  ;		//换算成分钟
			need_minute += 1;
			msgbox.Show(	string.Format(CDataMgr.GetText(EClientText.E_CT_310), need_minute),
											gameObject, delegate() { }, null);
			return;
		}

		List<MonsterInfo> current = null;
		List<MonsterInfo> next = null;
		// If the scene's monster list can't be fetched, no request is sent.
		if (!Client.FetchMonsterListBySceneID(m_CurSceneID, m_CurSceneID, ref current, ref next))
			return;

		List<net_protocol.PBCount> monsters;
		Client.MonsterInfo2PBCount(current, out monsters);
		
		// m_bStart is not set here; it becomes true only when OnHangBegin or HandleOfflineAction
		// runs.
		CClientSendMessage.SendHangBegin(m_CurSceneID, m_userSelectFightCount, Singleton<Client>.Instance.AutoResolve);
    }

	void OnAccClick()
	{
		if (!m_bStart)
		{
			return;
		}
	}

	void OnChoosedButton(object data)
	{
		m_userSelectFightCount = (int)data;
	}

	void OnActivate(bool ischecked)
    {
        m_AutoSell = ischecked ? 1 : 0;
    }

	/// <summary>
	/// Starts a run: stores timing and count, clears old award cells, and switches the button text
	/// and m_bStart.
	/// </summary>
	void OnHangBegin(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<net_protocol.PBHangAward> awards, List<net_protocol.PBMonsterCount> monster)
	{
		m_RequestHangActionInterval = (float)interval;
		m_curInterval = interval;
        m_TotalTime = lefttime;
        m_TotalCount = totalcount;
		
        RemoveAllFightInfoCell();

        m_LabelStartButton.text = CDataMgr.GetText(6016);
        m_bStart = true;
	}

	void OnHangCancel(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<net_protocol.PBHangAward> awards, List<net_protocol.PBMonsterCount> monster)
	{
        m_bStart = false;
        Reset();
	}
	
	/// <summary>
	/// Public entry to resume a run from offline data. Integer % throws DivideByZeroException when
	/// interval is 0. lefttime 125 with interval 60 gives 5. A lefttime of 0 leaves m_bStart false.
	/// </summary>
	public void HandleOfflineAction(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<net_protocol.PBHangAward> awards, List<net_protocol.PBMonsterCount> monster)
	{
        m_CurSceneID = sceneid;
		m_RequestHangActionInterval = (float)(lefttime % interval);
        m_curInterval = interval;
        m_TotalTime = lefttime;
        m_TotalCount = totalcount;
        m_OfflineAward = awards;

        m_LabelStartButton.text = CDataMgr.GetText(6016);
        m_bStart = lefttime == 0 ? false : true;

		RemoveAllFightInfoCell();
	}

    /// <summary>
    /// Adds one cell per award, then picks where to scroll. AddFighInfoCell has already raised
    /// achi_node_count, so the tests below see the new count.
    /// </summary>
    void OnHangAction(int sceneid, int totalcount, List<net_protocol.PBHangAward> awards)
    {
        foreach (PBHangAward award in awards)
            AddFighInfoCell(award);

        Vector3 target_position = m_FightResultList.transform.localPosition;
        // Several awards at once: the list snaps to y -51 and targets (n-1)*(height+space) - 51;
        // with the defaults 120 and 10, 3 awards give 2*130-51 = 209.
        if (awards.Count > 1)
        {
            Vector3 current_position = m_FightResultList.transform.localPosition;
            current_position.x = m_FightResultList.transform.localPosition.x;
            current_position.y = -51;
            current_position.z = m_FightResultList.transform.localPosition.z;
            m_FightResultList.transform.localPosition = current_position;
            target_position.y = (awards.Count - 1) * (achi_node_height + achi_node_space) - 51;
        }
        else if (achi_node_count > 1 && awards.Count > 0)
        {
            Vector3 current_position = m_FightResultList.transform.localPosition;
            target_position.y = current_position.y + awards.Count * (achi_node_height + achi_node_space);
        }

        // With at most one cell, this overrides the targets above: the list jumps to y -90 and
        // springs up to 110. The two-argument Vector3 sets z to 0.
        if (achi_node_count <= 1)
        {
            target_position.y = 110;
            m_FightResultList.transform.localPosition = new Vector3(target_position.x, target_position.y - 200);
        }

        float speed = 4;

        // The third argument shrinks as the batch grows: 2 awards give 4*2/2 = 4, and 8 awards
        // give 4*4/8 = 2. An empty batch starts no spring.
        if (awards.Count > 0)
        {
            if (awards.Count > 4)
            {
                SpringPosition.Begin(m_FightResultList.gameObject, target_position, (speed * 4 / awards.Count));
            }
            else
            {
                SpringPosition.Begin(m_FightResultList.gameObject, target_position, (speed * 2 / awards.Count));
            }
        }
    }

	void OnHangAccelerate(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<net_protocol.PBHangAward> awards, List<net_protocol.PBMonsterCount> monster)
	{
	}
	
	/// <summary>
	/// Destroys every award cell and zeroes the count. It also disables any running SpringPosition,
	/// so the list is not pulled to an old target after being moved back to its default position.
	/// </summary>
	void RemoveAllFightInfoCell()
	{
		if (m_FightResultList == null)
			return;
		
		//清空所有飘动节点
		NGUITools.RemoveChild(m_FightResultList.transform);

		//复位
		achi_node_count = 0;
		
		SpringPosition position = m_FightResultList.GetComponent<SpringPosition>();
		if (position != null)
		{
			position.enabled = false;
		}

		m_FightResultList.transform.localPosition = achi_node_moveable_position_default;
	}

	/// <summary>
	/// Moves the list so the last cell is in view; with 3 cells and the defaults, y = 2*120 + 2*10
	/// - 5 = 255. A single cell leaves the position unchanged.
	/// </summary>
	void PutFightResultListToEnd()
	{
		if (achi_node_count == 1)
			return;
		Vector3 position = m_FightResultList.transform.localPosition;
		position.x = 0;
        position.y = ((achi_node_count - 1) * achi_node_height + (achi_node_count - 1) * achi_node_space) - (achi_node_space * 0.5f);
		position.z = 0;
		m_FightResultList.transform.localPosition = position;
	}

	/// <summary>
	/// Same reset as RemoveAllFightInfoCell, for the monster list and monster_cell_count.
	/// </summary>
	void RemoveAllMonsterCell()
	{
		if (m_MonsterListController == null)
			return;
		
		//清空所有怪物信息
		NGUITools.RemoveChild(m_MonsterListController.transform);
		
		//复位
		monster_cell_count = 0;
		
		SpringPosition position = m_MonsterListController.GetComponent<SpringPosition>();
		if (position != null)
		{
			position.enabled = false;
		}
		
		m_MonsterListController.transform.localPosition = default_monster_cell_position;
	}

	/// <summary>
	/// Loads the prefab on each call and stacks cells downward: y = -height/2 -
	/// (height+space)*count. With the defaults 20 and 10, the first cell sits at -10 and the third
	/// at -70.
	/// </summary>
	void AddMonsterCell(string mondesc)
	{
		GameObject cell = (GameObject)Resources.Load("Prefab/UI/MonsterItemCell", typeof(GameObject));
		GameObject item = NGUITools.AddChild(m_MonsterListController, cell);
		Vector3 scale = item.transform.localScale;
		scale.Set(1, 1, 1);
		item.transform.localScale = scale;

		Vector3 position = item.transform.localPosition;
		position.x = 0;
		position.y = -monster_cell_height/2 - ((monster_cell_height+monster_cell_space) * monster_cell_count);
		position.z = 0;
		item.transform.localPosition = position;
		item.GetComponent<UIDragObject>().target = m_MonsterListController.transform;

		UILabel mondesclabel = item.GetComponentInChildren<UILabel>();
		mondesclabel.text = mondesc;

		++monster_cell_count;
	}
    
 	/// <summary>
 	/// The first cell keeps the prefab's own y. Each later one sits (height+space) lower per
 	/// existing cell, so the third lands at -260 with the defaults. Dragging any cell moves the
 	/// whole list.
 	/// </summary>
 	void AddFighInfoCell(PBHangAward pbhangaward)
	{
		GameObject cell = (GameObject) Resources.Load("Prefab/UI/FightInfoCell", typeof(GameObject));
		GameObject item = NGUITools.AddChild(m_FightResultList, cell);
		Vector3 scale = item.transform.localScale;
		scale.Set(1, 1, 1);
		item.transform.localScale = scale;

		Vector3 position = item.transform.localPosition;
		position.x = 0;
		if (achi_node_count > 0)
		{
			position.y = -(achi_node_height + achi_node_space) * achi_node_count;
		}
		position.z = 0;
		item.transform.localPosition = position;
		item.GetComponent<UIDragObject>().target = m_FightResultList.transform;
 
		FightInfoCellController info = item.GetComponent<FightInfoCellController>();
		info.m_LabelFightOrder.text = string.Format(CDataMgr.GetText(6013), pbhangaward.action_id);
		info.m_LabelFightName.text = Client.ClientRole.name;

		SetAwardToUI(info, pbhangaward.awards);

		++achi_node_count;
	}

	/// <summary>
	/// Builds one cell per current-scene monster, reading "name * num"; mondesc is cleared after
	/// each so cells don't accumulate text.
	/// </summary>
	void SetMonsterListToUI()
	{
		List<MonsterInfo> current = null;
		List<MonsterInfo> next = null;
		if (!Client.FetchMonsterListBySceneID(m_CurSceneID, m_CurSceneID, ref current, ref next))
			return;
		
		string mondesc = string.Empty;
		foreach (MonsterInfo monster in current)
		{
			mondesc = mondesc + monster.name + " * " + monster.num.ToString();
			AddMonsterCell(mondesc);
			mondesc = string.Empty;
		}
	}
    
    /// <summary>
    /// Splits awards into two labels. Exp overwrites its own label. Gold, bind gold and XIAOWU are
    /// joined with commas. Items are joined with spaces, and items missing from the item table are
    /// skipped. Unknown types are ignored.
    /// </summary>
    void SetAwardToUI(FightInfoCellController fic, List<PBAward> pbawards)
    {
        string awardItem = string.Empty;
        string awardMisc = string.Empty;
        foreach (PBAward pb in pbawards)
        {
            if (pb.type == (int)PBAwardType.EPBAT_EXP)
            {
                fic.m_LabelExp.text = CDataMgr.GetText(3003) + "+" + string.Format("{0:d}", pb.param1);
                continue;
            }
            if (pb.type == (int)PBAwardType.EPBAT_GOLD)
            {
                if (awardMisc != string.Empty)
					awardMisc += (",");
                awardMisc = awardMisc + CDataMgr.GetText(3004) + "+" + string.Format("{0:d}", pb.param1);
                continue;
            }
            if(pb.type == (int)PBAwardType.EPBAT_ITEM)
            {
                int itemid = (int)pb.param1;
				WDBSheetLine line = CDataMgr.Item.GetData(itemid);
				if (line == null)
				{
					continue;
				}
				int name_field_index = -1;
				CDataMgr.Item.GetFieldByName("Name", out name_field_index);
				if (awardItem != string.Empty)
					awardItem += (" ");

				CItemProto item = new CItemProto();
                item.Init(itemid);
				Color color = CItemData.QualityColors[item.GetQuality()];
				// The item name is wrapped in NGUI color markup, using its quality color inside
				// brackets and closed by [-].
				awardItem += string.Format("[{0}]{1}[-]", Helper.ConvertColorToString(color), line.GetData(name_field_index));
                continue;
            }
            if (pb.type == (int)PBAwardType.EPBAT_BINDGOLD)
            {
                if (awardMisc != string.Empty)
					awardMisc += (",");

                awardMisc = awardMisc + CDataMgr.GetText(3005) + "+" + string.Format("{0:d}", pb.param1);
                continue;
            }
            if (pb.type == (int)PBAwardType.EPBAT_XIAOWU)
            {
                if (awardMisc != string.Empty)
					awardMisc += (",");

                awardMisc = awardMisc + CDataMgr.GetText(4031) + "+" + string.Format("{0:d}", pb.param1);
                continue;
            }
        }
        fic.m_LabelAwardSomeThing.text = awardMisc;
        // When no item was named, a fixed text is shown instead of an empty label.
        if (awardItem == string.Empty)
            fic.m_LabelAwardItem.text = CDataMgr.GetText(6309);
        else
        {
            fic.m_LabelAwardItem.text = awardItem;
        }
    }
    
    void SetTimeToUI()
    {
        int hour = (int)((m_TotalTime  / 3600));
        int minitue = (int)((m_TotalTime - hour * 60 * 60) / 60);
        int second = (int)(m_TotalTime - hour * 60 * 60 - minitue * 60);
        string time = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minitue, second);
    }

    /// <summary>
    /// Only changes to the hang-times day count refresh the label.
    /// </summary>
    void OnDayCountUpdate(DayCountEnum type)
    {
        if (type != DayCountEnum.HANG_TIMES)
            return;

        UpdateLeftCount();
    }

    /// <summary>
    /// Shows remaining over maximum, with the VIP level's Refine value as the maximum; max 10 and 3
    /// used gives "(7/10)" in green, and 0 or fewer left turns it gray.
    /// </summary>
    void UpdateLeftCount()
    {
        if (mLblLeftCount == null)
            return;

        int cur = Client.QueryDayCountByType(DayCountEnum.HANG_TIMES);
        int max = CDataMgr.Vip.GetDataByNumber<int>(Client.VipMgr.Vip.Level, WDB_VipField.Refine);
        int left = max - cur;
        mLblLeftCount.text = string.Format("({0}/{1})", left, max);
        mLblLeftCount.color = left <= 0 ? Color.gray : Color.green;
    }
}

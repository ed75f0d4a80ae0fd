/*
 * Drives an activity panel in two modes chosen in Awake: a gang-scene list of activities, or a
 * hall view with one tab per activity type. Start subscribes to the client's left-seconds event
 * and builds either the gang list or the tabs. Choosing a tab stores chooseType and asks the
 * server for remaining times; the reply arrives through HandleActivityLeftSecond and rebuilds the
 * rows for that type, reusing pooled cells in m_CacheList. Selecting a row fills a detail style
 * and sets currAc, which OpenStatus and OnEnter then use to enable and run the enter action
 * through DoEnterActivity. SetUIOpenData can preselect an activity: it clicks the matching tab,
 * then a repeating poll clicks the matching row once the rows exist.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using net_protocol;


public class ActivityUI : MonoBehaviour {

	/// <summary>
	/// Compared with Activity.ShowArea: the hall list drops SHOW_AT_GANGSCENE and the gang list
	/// drops SHOW_AT_GANGHALL, so SHOW_AT_BOTH appears in both lists.
	/// </summary>
	public enum ShowArea
	{
		SHOW_AT_GANGHALL = 0,
		SHOW_AT_GANGSCENE,
		SHOW_AT_BOTH
	};
    public string tapsPrefabName = "HeroActivity/TapsBtn";
    public string normalBtnPrefabName = "HeroActivity/NormalBtn";
	/// <summary>
	/// Tab x = i * (tapsBtnWidth + tapsSpace) + tapsStartX. With the defaults and tapsStartX 0, the
	/// third tab (i = 2) sits at 330.
	/// </summary>
	public int tapsStartX;
	public int tapsSpace = 4;
	public int tapsBtnWidth = 161;
	/// <summary>
	/// Row y = -j * (normalBtnSpace + normalBtnHeight), which is -61 per row with the defaults.
	/// </summary>
	public int normalBtnSpace = 5;
	public int normalBtnHeight = 56;
    /// <summary>
    /// LoadSelectData resets the list and the scroll line to these Y values on every rebuild.
    /// </summary>
    public int startPosY = 175;
    public int RollineStartY = 178;
	public UILabel lbl_award;
	public GameObject rolllineBtn;
	public GameObject BtnList;
	public GameObject TapsBtnList;
	public GameObject m_MainContainer;
    public GameObject movelist1;
    public GameObject movelist2;
    public GameObject m_GamehallNode;
	public GameObject m_LeftBack;
	public GameObject m_GangLine;
	public UIImageButton m_EnterBtn;                 

	/// <summary>
	/// style0 is used for InterfaceType 0 and also sets a title; style1 is used for InterfaceType
	/// 1.
	/// </summary>
	public ActivityUIStyle style0;
	public ActivityUIStyle style1;
	
	private List<ActivityType> m_TypeList;
	/// <summary>
	/// Row pool indexed by j. It only grows, and rows beyond the current count stay hidden.
	/// </summary>
	private List<GameObject> m_CacheList = new List<GameObject>();
	/// <summary>
	/// Stays -1 until a tab reports its type; that value is passed to LoadSelectData when the
	/// server reply arrives.
	/// </summary>
	private int chooseType = -1;

	//data step control
	private bool isGangScene;	
	private bool m_CurrOpenStatus;
	/// <summary>
	/// The selected activity read by OpenStatus and OnEnter; LoadSelectData clears it when no row
	/// was auto-selected.
	/// </summary>
	private Activity currAc;
	private static readonly int InvalidID = -1;
	/// <summary>
	/// Pending preselect id; InvalidID means none is pending.
	/// </summary>
	private int mCacheOpenActivity = InvalidID;
	private bool mFindTargetCell;
	/// <summary>
	/// Static, so ActivityHelper's gang rule sees whichever instance ran Start last.
	/// </summary>
	public static ShowArea mCurrArea = ShowArea.SHOW_AT_GANGHALL;

	/// <summary>
	/// Gang mode needs an existing controller with gang activity opened. In that mode InitData is
	/// skipped, so the type list and daily quest setup are not built here.
	/// </summary>
	void Awake () {

		if (GangSenceController.mSelf != null && 
		    GangSenceController.mSelf.GangMgr.IsGangActivityOpened) {
			isGangScene = true;
			// background
			BackgroundGenerator bgGenerator = GetComponent<BackgroundGenerator>();
			if (bgGenerator != null) {
				bgGenerator.m_BGConfigKey = "GangUI";
			}
		} else {
			InitData();
		}//end if
	}//end Awake()

	void Start () {
		// Removed again in OnDestroy; until then every server reply rebuilds the list.
		Singleton<Client>.Instance.ActivityLeftSecond += new Client.OnActivityLeftSecond(HandleActivityLeftSecond);

		if (isGangScene) {
			mCurrArea = ShowArea.SHOW_AT_GANGSCENE;
			InitGangActivity();
		} else {
			mCurrArea = ShowArea.SHOW_AT_GANGHALL;
			m_GamehallNode.SetActive(true);
			InitTapsUI();
		}//end if
	}//end Start()

	/// <summary>
	/// Rebuilds m_TypeList from the type table, keeping only rows with Show == 1. Indices run from
	/// 0 through recordCount, and null rows are skipped.
	/// </summary>
	void InitData () {
		if (m_TypeList != null)
			m_TypeList.Clear();
		
		m_TypeList = null;
		m_TypeList = new List<ActivityType>();
		int recordCount = CDataMgr.ActivityType.GetRecordCount();
		for (int i = 0; i <= recordCount; i++) {
			WDBSheetLine tempLine = CDataMgr.ActivityType.GetData(i);
			if (tempLine != null) {
				if (tempLine.GetData<int>(CActivityTypeField.Show) == 1) {
					ActivityType _type = new ActivityType();
					
					_type.Show = tempLine.GetData<int>(CActivityTypeField.Show);
					_type.typeID = tempLine.GetData<int>(CActivityTypeField.TypeID);
					_type.typeName = tempLine.GetData<string>(CActivityTypeField.Name);
					
					m_TypeList.Add(_type);
				}//end if
			}//end if
		}//end for

		Client.QuestMgr.InitDailyActivityQuest();
		
	}//end InitData()
	
	/// <summary>
	/// Creates one radio tab per type. Each tab carries its typeID as user_data and this panel as
	/// its receiver, and only the first tab starts checked.
	/// </summary>
	void InitTapsUI () {
		for (int i = 0; i < m_TypeList.Count; i++) {
			GameObject item = NGUITools.AddChild(TapsBtnList, Resources.Load(UIPrefabDummy.GetUIPrefabPath(tapsPrefabName)) as GameObject);
			
			item.GetComponentInChildren<UILabel>().text = m_TypeList[i].typeName;

			UIRadioButton radio = item.GetComponent<UIRadioButton>();
			radio.user_data = m_TypeList[i].typeID;
			radio.user_data_recvs = new GameObject[1];
			radio.user_data_recvs[0] = this.gameObject;
			
			item.transform.localPosition = new Vector3(i * (tapsBtnWidth + tapsSpace) + tapsStartX, 0, 0);
			if (i == 0)
				radio.check = true;
			
			// effect
			ActivityTapsEffect tapsEffect = item.GetComponent<ActivityTapsEffect>();
			if (tapsEffect == null)
				tapsEffect = item.AddComponent<ActivityTapsEffect>();
			tapsEffect.SetData(m_TypeList[i].typeID);

		}//end for	
	}//end InitTapsUI()

	/// <summary>
	/// The gang layout uses fixed offsets and sizes. Rows are added without a time list, so no
	/// countdown value is assigned to them.
	/// </summary>
	private void InitGangActivity() {
		bool isFirst = true;

		m_GamehallNode.SetActive(false);
		m_GangLine.SetActive(true);

		m_MainContainer.transform.localPosition = Vector3.zero;
		Vector3 newScale = m_LeftBack.transform.localScale;
		newScale.y = 576f;
		m_LeftBack.transform.localScale = newScale;
		Vector3 newPos = BtnList.transform.localPosition;
		newPos.y = 139f;
		BtnList.transform.localPosition = newPos;

		int j = 0;
		for (int i = 0; i < Client.ActivityMgr.ActivityList.Count; i++) {
			Activity ac = Client.ActivityMgr.ActivityList[i] as Activity;
			if (ac != null && ac.Show == 1 && ac.ShowArea != (int)ShowArea.SHOW_AT_GANGHALL)
				SetItem(ac, null, ref j, ref isFirst);
		}//end for
	}//end InitGangActivity

	/// <summary>
	/// A null value is ignored. Otherwise the list is rebuilt only when the requested time reply
	/// arrives.
	/// </summary>
	private void OnChooseActivityType(object user_data) {
		if(user_data != null) {
			CClientSendMessage.SendActivityLeftSecond();
			chooseType = (int)user_data;
		}//end if
	}// end OnChooseActivityType()
	
	/// <summary>
	/// Records the target and clears mFindTargetCell so SelectActivityCell can run again for the
	/// new id.
	/// </summary>
	private void SetUIOpenData(object para) {
		if (para == null)
			return;

		int activityId = (int)para;
		mCacheOpenActivity = activityId;
		mFindTargetCell = false;
		StartCoroutine(WaitToSelectActivity(activityId));
	}//end SetUIOpenData()

    private IEnumerator WaitToSelectActivity(int activityId) {
        // Yielding a plain value waits one frame, so the tabs created in Start exist before the
        // search.
        yield return 1;
        // The activity's type is read from the table; every tab whose boxed user_data equals it is
        // clicked.
        int type = CDataMgr.Activity.GetData<int>(activityId, CActivityTableField.Type);
        UIRadioButton[] btns = GetComponentsInChildren<UIRadioButton>();
        for (int i = 0; i < btns.Length; i++) {
            if (btns[i].user_data.Equals(type)) {
                btns[i].gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
    }//end WaitToSelectActivity()

    /// <summary>
    /// Polled by InvokeRepeating until the target cell is found. After that, mFindTargetCell blocks
    /// further selection until SetUIOpenData requests another activity.
    /// </summary>
    private void SelectActivityCell() {
        if (mFindTargetCell)
            return;

        ActivityItemCell[] cellArray = GetComponentsInChildren<ActivityItemCell>();
        for (int i = 0; i < cellArray.Length; i++) {
            if ( ( cellArray[i].user_data as Activity ).ID == mCacheOpenActivity) {
                cellArray[i].gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                mFindTargetCell = true;
                // Once found, polling stops and the pending id is cleared, so later rebuilds
                // auto-select the first row again.
                CancelInvoke("SelectActivityCell");
                mCacheOpenActivity = InvalidID; 
                return;
            }//end if
        }//end for
    }//end SelectActivityCell()

	/// <summary>
	/// Hides and unchecks all pooled rows, clears details and scroll positions, then lays out rows
	/// for this type. While a preselect is pending, isFirst starts false so no row is auto-checked
	/// and SelectActivityCell chooses instead.
	/// </summary>
	private void LoadSelectData(int type, S2CActivityLeftSecond timeList) {

		for (int i = 0; i < m_CacheList.Count; i++) {
			ActivityItemCell cell = m_CacheList[i].GetComponent<ActivityItemCell>();
			cell.check = false;
			m_CacheList[i].SetActive(false);
		}
		style0.gameObject.SetActive(false);
		style1.gameObject.SetActive(false);

        // reset
        lbl_award.text = string.Empty;
        BtnList.transform.localPosition = new Vector3(BtnList.transform.localPosition.x, startPosY, BtnList.transform.localPosition.z);
        rolllineBtn.transform.localPosition = new Vector3(rolllineBtn.transform.localPosition.x, RollineStartY, rolllineBtn.transform.localPosition.z);

		bool isFirst = true;
		if (mCacheOpenActivity != InvalidID)
			isFirst = false;

		int _max = timeList.item.Count;

        int j = 0;
        for (int i = 0; i < Client.ActivityMgr.ActivityList.Count; i++) {
            Activity ac = Client.ActivityMgr.ActivityList[i] as Activity;
            // Keeps rows of the chosen type that are shown and not gang-only.
            if (ac != null && ac.Type == type && ac.Show == 1 && ac.ShowArea != (int)ShowArea.SHOW_AT_GANGSCENE) {
                SetItem(ac, timeList, ref j, ref isFirst);
            }
        }//end for

		// isFirst still true means no row was added and no preselect is pending, so the previous
		// selection is dropped.
		if (isFirst) {
			currAc = null;
		}//end if

		// Aligns the spring's target with the reset Y so it does not animate the list back to an
		// older position.
		SpringPosition listPosition = BtnList.GetComponent<SpringPosition>();
		if (listPosition != null) {
			listPosition.target = new Vector3(listPosition.target.x, startPosY, listPosition.target.z);
		}
		
	}// end LoadSelectData()
	
	/// <summary>
	/// Fills row j and advances the shared counter j. It reuses a pooled row when one exists and
	/// otherwise creates, names and pools a new one.
	/// </summary>
	private void SetItem(Activity ac, S2CActivityLeftSecond timeList, ref int j, ref bool isFirst) {
		GameObject item;
		UIDragObject o = null;
		if (j >= m_CacheList.Count) {
			item = NGUITools.AddChild(BtnList, Resources.Load(UIPrefabDummy.GetUIPrefabPath(normalBtnPrefabName)) as GameObject);
			item.name = "Activity_Item_Cell_" + j;
			m_CacheList.Add(item);
			// Only newly created rows get a drag component; it is configured further down to move
			// rolllineBtn.
			o = item.AddComponent<UIDragObject>();
		} else {
			item = m_CacheList[j];
			item.SetActive(true);
		}

		// Example: j = 3 gives y = -3 * 61 = -183.
		item.transform.localPosition = new Vector3(0f, -j*(normalBtnSpace + normalBtnHeight), 0);
		
		ActivityItemCell cell = item.GetComponent<ActivityItemCell>();
		cell.user_data_recvs = new GameObject[1];
		cell.user_data_recvs[0] = this.gameObject;
        cell.user_data = ac;

        cell.mAc = ac;

        if (o != null) {
            o.target = rolllineBtn.transform;
            o.scale = new Vector3(0, -1, 0);
            o.restrictWithinPanel = true;
            o.backTop = true;
        }

		// The first entry with a matching id sets the countdown. If nothing matches or the list is
		// null, a reused row keeps its earlier mTimeStramp.
		if (timeList != null) {
			for (int k = 0; k < timeList.item.Count; k++) { 
				if (timeList.item[k].id == ac.ID) {
					cell.mTimeStramp = timeList.item[k].left_second;
					break;
				}//end if
			}//end for
		}//end if
		
		cell.InitItem();
		
		// isFirst is passed by ref, so only the first row placed in one rebuild is checked.
		if (isFirst) {
			isFirst = false;
			cell.check = true;
		}
		
		j ++;
	}//end SetItem()

	/// <summary>
	/// Resets both scroll lists and hides both styles. An InterfaceType other than 0 or 1 shows
	/// neither style, though the award label is still set.
	/// </summary>
	private void OnChooseActivity(object user_data) {
		if (user_data != null) {
            movelist1.transform.localPosition = Vector3.zero;
            movelist2.transform.localPosition = Vector3.zero;
            Activity data = user_data as Activity;
            currAc = data;
			style0.gameObject.SetActive(false);
			style1.gameObject.SetActive(false);
			if (data.InterfaceType == 0) {
				style0.gameObject.SetActive(true);
                style0.lbl_time.text = data.time;
				style0.lbl_DesCribe.text = data.Desc;
				style0.title_name.text = data.InterfaceNum;
				style0.level_desc.text = data.LvExplanation;
			} else if (data.InterfaceType == 1) {
				style1.gameObject.SetActive(true);
				style1.lbl_time.text = data.time;
				style1.lbl_DesCribe.text = data.Desc;
				style1.level_desc.text = data.LvExplanation;
			}//end if
			lbl_award.text = data.award;
		}// end if
	}//end OnChooseActivity()
	
	private void OpenStatus(object openStatus) {
		if (currAc != null) {

            // These four ids always enable the enter button, whatever status is passed in.
            if (currAc.ID == 104 ||
                currAc.ID == 306 ||
                currAc.ID == 207 ||
                currAc.ID == 105) {
                    m_EnterBtn.enable = true;
                    return;
            }
        }

		if (currAc != null && currAc.ID == 502) {
			// Enabled only once the role level reaches MinLevel from row 1 of the reward table.
			int openLv = CDataMgr.SevenKillReward.GetData<int>(1, WDB_SevenKillReward.MinLevel);
			if (Client.ClientRole.level < openLv) {
				m_EnterBtn.enable = false;
			} else {
				m_EnterBtn.enable = true;
			}
			return;
		}

		if (currAc != null && currAc.ID == 503) {
			if (Client.ClientRole.level < currAc.Lv) {
				m_EnterBtn.enable = false;
			} else {
				m_EnterBtn.enable = true;
			}
			return;
		}

		// A null status leaves the button unchanged; otherwise the button follows the status
		// value.
		if (openStatus != null) {
			m_CurrOpenStatus = (bool)openStatus;
			m_EnterBtn.enable = m_CurrOpenStatus;
		}// end if
	}//end OpenStatus()
	
	void OnDestroy() {
		Singleton<Client>.Instance.ActivityLeftSecond -= HandleActivityLeftSecond;
		GameObject.Destroy(gameObject);
	}

	/// <summary>
	/// Does nothing without a selection; below the activity level it shows a system text instead of
	/// entering.
	/// </summary>
	private void OnEnter() {
		if (currAc != null) {
            // 判断级别
            if (Client.ClientRole.level < currAc.Lv) {
                Client.ShowSystemText(EClientText.E_CT_1100);
                return;
            }
		} else {
			return;
		}

        DoEnterActivity(currAc.ID, this.gameObject);
	}

    /// <summary>
    /// Static dispatch from an activity id to its entry action. Four cases load the same PVPUI
    /// scene and differ only in the openPvpType set first. Four others open ExpActivityUI after
    /// setting CurrActivityFbTp, and some set PveMoreType before loading a scene. Ids with no case
    /// do nothing.
    /// </summary>
    public static void DoEnterActivity(int id, GameObject goToDestroy = null) {
		Debug.Log("id: " + id);

		switch((ENUM_ACTIVITY)id) {
		case ENUM_ACTIVITY.ENUM_ACTIVITY_PVP:
			Singleton<Client>.Instance.openPvpType = ENUM_OPENPVP_TYPE.ENUM_OPENPVP_ASYNC;
            Singleton<Client>.Instance.AsyncLoadLevel("PVPUI", EClientState.E_CS_PVPUI);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_HAPPYTRIGER:
			Client.DoUINodeShow("HappyTigerUI", true);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_PVE:
            Client.CurrentScene.PveMoreType = 1;
            Singleton<Client>.Instance.AsyncLoadLevel("PVEMore", EClientState.E_CS_PVEMulity);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_SLZT:
            Singleton<Client>.Instance.AsyncLoadLevel("TowerScene", EClientState.E_CS_Tower);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_JTZ:
			Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_ENTER);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_YSWBZ:
			Singleton<Client>.Instance.AsyncLoadLevel("StoreHouse", EClientState.E_CS_StoreHouse);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_BJSH:
			Singleton<Client>.Instance.AsyncLoadLevel("GuardianShip", EClientState.E_CS_GuardianShip);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_PRACTICE:
			Singleton<Client>.Instance.openPvpType = ENUM_OPENPVP_TYPE.ENUM_OPENPVP_PRACTICE;
            Singleton<Client>.Instance.AsyncLoadLevel("PVPUI", EClientState.E_CS_PVPUI);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_DIANTANG:
			Singleton<Client>.Instance.openPvpType = ENUM_OPENPVP_TYPE.ENUM_OPENPVP_ZSDT;
            Singleton<Client>.Instance.AsyncLoadLevel("PVPUI", EClientState.E_CS_PVPUI);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_CASTLE:
			Client.PveMoreSceneMgr.CurrBattleTp = BattleTypes.BT_CASTLE;
            Singleton<Client>.Instance.AsyncLoadLevel("HeroPveMore", EClientState.E_CS_PVEMulity);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_GWGC:
			// This case only deactivates the passed object, when one was given.
			if (goToDestroy != null)
				goToDestroy.SetActive(false);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_EXPFB:
			Singleton<Client>.Instance.CurrActivityFbTp = E_ACTIVITY_FB_TYPE.E_EXP;
			Client.DoUINodeShow("ExpActivityUI", true);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_MONEYFB:
			Singleton<Client>.Instance.CurrActivityFbTp = E_ACTIVITY_FB_TYPE.E_MONEY;
			Client.DoUINodeShow("ExpActivityUI", true);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_FAME:
			Singleton<Client>.Instance.CurrActivityFbTp = E_ACTIVITY_FB_TYPE.E_FAME;
			Client.DoUINodeShow("ExpActivityUI", true);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_LADDER_FB:
			Singleton<Client>.Instance.CurrActivityFbTp = E_ACTIVITY_FB_TYPE.E_LADDER;
			Client.DoUINodeShow("ExpActivityUI", true);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_SCENE_THROUGH:
			CClientSendMessage.SendGoIntoSceneThrough();
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_WORLD_BOSS:
			Client.DoUINodeShow("WorldBossUI", true);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_GANG_BOSS:
			Client.DoUINodeShow("GangBoss", true);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_GANG_PVE:
			Client.DoUINodeShow("GangPveUI", true);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_PUSH_TOWER:
			Client.CurrentScene.PveMoreType = 2;
			Singleton<Client>.Instance.AsyncLoadLevel("PushTowerUIScene", EClientState.E_CS_PushTower);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_LADDER:
			Singleton<Client>.Instance.openPvpType = ENUM_OPENPVP_TYPE.ENUM_OPENPVP_LADDER;
			Singleton<Client>.Instance.AsyncLoadLevel("PVPUI", EClientState.E_CS_PVPUI);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_PVStride:
			Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_ENTER);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_FieldBoss:
			Client.DoUINodeShow("FieldBossChooseLine", true);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_SEVEN_PVP:
			Singleton<Client>.Instance.openPvpType = ENUM_OPENPVP_TYPE.ENUM_OPENPVP_SEVEN_PK;
            Singleton<Client>.Instance.AsyncLoadLevel("PVPsenven", EClientState.E_CS_SevenPK);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_GANG_GVG:
			Singleton<Client>.Instance.openPvpType = ENUM_OPENPVP_TYPE.ENUM_OPENPVP_GANGGVG_PK;
            Singleton<Client>.Instance.AsyncLoadLevel("GangGvG", EClientState.E_CS_GangGvG);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_CONVOY:
            Singleton<Client>.Instance.AsyncLoadLevel("ConvoyScene", EClientState.E_CS_Convoy);
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_CHALLENGE:
			CClientSendMessage.SendChallengeInfo();
			break;
		case ENUM_ACTIVITY.ENUM_ACTIVITY_BALANCE_TOWER:
			Client.CurrentScene.PveMoreType = 5;
			Singleton<Client>.Instance.AsyncLoadLevel("BalanceTowerUIScene", EClientState.E_CS_BalanceTower);
			break;
		}//end switch

	}//end DoEnterActivity()

	/// <summary>
	/// Rebuilds for the stored tab type. Any earlier repeat is cancelled first so polls do not
	/// stack, then polling restarts after 0.2 s at 0.1 s intervals if a preselect is pending.
	/// </summary>
	private void HandleActivityLeftSecond(S2CActivityLeftSecond req) {
		LoadSelectData(chooseType, req);
		CancelInvoke("SelectActivityCell");
		if (mCacheOpenActivity != InvalidID)
			InvokeRepeating("SelectActivityCell", 0.2f, 0.1f);
	}//end
	
	/// <summary>
	/// Only hides the panel; the subscription stays until OnDestroy.
	/// </summary>
	private void OnClose() {
		gameObject.SetActive(false);
	}//end OnClose()
	
}//end class

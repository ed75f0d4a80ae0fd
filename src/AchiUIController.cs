/*
 * Builds and runs an achievement screen: a left column of category rows, each an
 * AchiType1Controller with subcategory buttons, and a right column of achievement entries for the
 * chosen subcategory. OnEnable rebuilds all rows through AddTypes, refreshes the data, opens the
 * first row at once and clicks its first button, then subscribes to Client's AchiChanged.
 * ChooseType1 handles open and close requests from rows and re-stacks every row beneath them.
 * OnChoosedButton stores the selected AchiType and rebuilds the right-hand nodes from
 * Client.AchiMgr. SetAchiPointData fills in the point slider and the completion counters.
 */
using UnityEngine;
using System.Collections;

public class AchiUIController : MonoBehaviour {
	
	
	public GameObject achi_type1_prefeb;
	/// <summary>
	/// Rows are placed at type1_start_postion + type1_space * index. With the defaults, these are
	/// -40, -108, -176 and so on.
	/// </summary>
	public float type1_start_postion = -40;
	public float type1_space = -68;
	public ArrayList achi_type1 = new ArrayList();
	
	public Transform left_box_moveable;
	public UIPanel panel;
	
	/// <summary>
	/// 当前选择的类型1类型2
	/// </summary>
	private AchiType currentChooseType12 = null;
	
	public GameObject achi_node;
	public Transform achi_node_moveable;
	
	//新的架构数据如下
	public float achi_node_space = 10;
	public float achi_node_height = 57;
	/// <summary>
	/// Counts the nodes placed since the last RemoveAchiNodes and sets each new node's y position.
	/// </summary>
	private int achi_node_count = 0;
	/// <summary>
	/// Restored on each refresh, so a new list starts at the top.
	/// </summary>
	public Vector3 achi_node_moveable_position_default;
	
	public UILabel label_CurrentAchiPoint;
	public UILabel label_CurrentCompletedValue;
	public UILabel label_CurrentCompletedPercent;
	public UISlider slider_AchiPointPercent;
	
	
	private void RemoveTypeAll(){
		foreach(AchiType1Controller type1 in this.achi_type1){
			// Destroy takes effect later in the frame, but the list is cleared at once so new rows
			// index from 0.
			Destroy(type1.gameObject);
		}
		this.achi_type1.Clear();
	}
	private AchiType1Controller AddType1(string name){
		GameObject result = (GameObject) Instantiate(achi_type1_prefeb);
		result.transform.parent = left_box_moveable;
		
		Vector3 scal = result.transform.localScale;
		scal.Set(1,1,1);
		result.transform.localScale = scal;
		
		Vector3 pos = result.transform.localPosition;
		pos.x = 0;
		pos.y = type1_start_postion + type1_space * achi_type1.Count;
		pos.z = 0;
		result.transform.localPosition = pos;
		
		result.GetComponent<UIDragObject>().target = left_box_moveable;
		AchiType1Controller type1 = result.GetComponent<AchiType1Controller>();
		// Each row's buttons report to this GameObject. Their userData is the AchiType passed to
		// AddChild, and OnChoosedButton casts its argument to AchiType.
		type1.type2_choosed_data_recv = this.gameObject;
		type1.movePanleObject = left_box_moveable;
		type1.main = this;
		type1.panel = this.panel;
		
		result.GetComponentInChildren<UILabel>().text = name;
		
		// The row copies the spacing so that its closed height matches the layout step used in
		// ChooseType1.
		type1.type1_space = this.type1_space;
		achi_type1.Add(type1);
		return type1;
	}
	private void AddAchiNode(AchiDataClient data){
		GameObject result = (GameObject) Instantiate(achi_node);
		result.transform.parent = achi_node_moveable;
		
		Vector3 scal = result.transform.localScale;
		scal.Set(1,1,1);
		result.transform.localScale = scal;
		
		Vector3 pos = result.transform.localPosition;
		pos.x = 0;
		// Node centres step down by the height plus the gap. With 57 and 10, they are -28.5,
		// -95.5, -162.5 and so on.
		pos.y = - achi_node_height / 2 - (achi_node_height + achi_node_space) * achi_node_count;
		pos.z = 0;
		result.transform.localPosition = pos;
		
		result.GetComponent<UIDragObject>().target = achi_node_moveable;
		
		result.GetComponent<AchiOneController>().SetData(data);
		achi_node_count ++;
	}
	
	
	/// <summary>
	/// Seven rows are built in a fixed order, each with its subcategories as category pairs plus a
	/// display text. Each LastAdd leaves its row closed with its children hidden.
	/// </summary>
	private void AddTypes(){
		AchiType1Controller type1 = AddType1(CDataMgr.GetText(EClientText.E_CT_5000));
		CAchiType2UIData[] type1_type2s = new CAchiType2UIData[4];
		type1_type2s[0] = new CAchiType2UIData();
		type1_type2s[0].SetData((int)EAchieveCategory.E_WAC_ARMS_STAR, (int)EAchieveCategory.E_WAC_STAR_SMALL, CDataMgr.GetText(EClientText.E_CT_5100));
		type1_type2s[1] = new CAchiType2UIData();
		type1_type2s[1].SetData((int)EAchieveCategory.E_WAC_ARMS_STAR, (int)EAchieveCategory.E_WAC_STAR_MEDIUM, CDataMgr.GetText(EClientText.E_CT_5101));
		type1_type2s[2] = new CAchiType2UIData();
		type1_type2s[2].SetData((int)EAchieveCategory.E_WAC_ARMS_STAR, (int)EAchieveCategory.E_WAC_STAR_BIG, CDataMgr.GetText(EClientText.E_CT_5102));
		type1_type2s[3] = new CAchiType2UIData();
		type1_type2s[3].SetData((int)EAchieveCategory.E_WAC_ARMS_STAR, (int)EAchieveCategory.E_WAC_STAR_EQUIP, CDataMgr.GetText(EClientText.E_CT_5103));
		type1.LastAdd(type1_type2s);
		
		AchiType1Controller type2 = AddType1(CDataMgr.GetText(EClientText.E_CT_5001));
		CAchiType2UIData[] type2_type2s = new CAchiType2UIData[2];
		type2_type2s[0] = new CAchiType2UIData();
		type2_type2s[0].SetData((int)EAchieveCategory.E_WAC_GEM_NUM, (int)EAchieveCategory.E_WAC_GEM_NUM_NORMAL, CDataMgr.GetText(EClientText.E_CT_5104));
		type2_type2s[1] = new CAchiType2UIData();
		type2_type2s[1].SetData((int)EAchieveCategory.E_WAC_GEM_NUM, (int)EAchieveCategory.E_WAC_GEM_NUM_SPECIAL, CDataMgr.GetText(EClientText.E_CT_5105));
		
		type2.LastAdd(type2_type2s);
		
		AchiType1Controller type3 = AddType1(CDataMgr.GetText(EClientText.E_CT_5002));
		CAchiType2UIData[] type3_type2s = new CAchiType2UIData[2];
		type3_type2s[0] = new CAchiType2UIData();
		type3_type2s[0].SetData((int)EAchieveCategory.E_WAC_EQUIP_LEVELUP, (int)EAchieveCategory.E_WAC_EQUIP_LEVELUP_ONE, CDataMgr.GetText(EClientText.E_CT_5106));
		type3_type2s[1] = new CAchiType2UIData();
		type3_type2s[1].SetData((int)EAchieveCategory.E_WAC_EQUIP_LEVELUP, (int)EAchieveCategory.E_WAC_EQUIP_LEVELUP_MORE, CDataMgr.GetText(EClientText.E_CT_5107));
		
		type3.LastAdd(type3_type2s);
		
		AchiType1Controller type4 = AddType1(CDataMgr.GetText(EClientText.E_CT_5003));
		CAchiType2UIData[] type4_type2s = new CAchiType2UIData[5];
		type4_type2s[0] = new CAchiType2UIData();
		type4_type2s[0].SetData((int)EAchieveCategory.E_WAC_GEM_LEVELUP, (int)EAchieveCategory.E_WAC_GEM_LEVELUP_SINGLE, CDataMgr.GetText(EClientText.E_CT_5108));
		type4_type2s[1] = new CAchiType2UIData();
		type4_type2s[1].SetData((int)EAchieveCategory.E_WAC_GEM_LEVELUP, (int)EAchieveCategory.E_WAC_GEM_LEVELUP_MULITY, CDataMgr.GetText(EClientText.E_CT_5109));
		type4_type2s[2] = new CAchiType2UIData();
		type4_type2s[2].SetData((int)EAchieveCategory.E_WAC_GEM_LEVELUP, (int)EAchieveCategory.E_WAC_GEM_LEVELUP_ALL, CDataMgr.GetText(EClientText.E_CT_5110));
		type4_type2s[3] = new CAchiType2UIData();
		type4_type2s[3].SetData((int)EAchieveCategory.E_WAC_GEM_LEVELUP, (int)EAchieveCategory.E_WAC_GEM_LEVELUP_SUPER, CDataMgr.GetText(EClientText.E_CT_5111));
		type4_type2s[4] = new CAchiType2UIData();
		type4_type2s[4].SetData((int)EAchieveCategory.E_WAC_GEM_LEVELUP, (int)EAchieveCategory.E_WAC_GEM_LEVELUP_MAX, CDataMgr.GetText(EClientText.E_CT_5122));

		type4.LastAdd(type4_type2s);
		
		AchiType1Controller type5 = AddType1(CDataMgr.GetText(EClientText.E_CT_5004));
		CAchiType2UIData[] type5_type2s = new CAchiType2UIData[5];
		type5_type2s[0] = new CAchiType2UIData();
		type5_type2s[0].SetData((int)EAchieveCategory.E_WAC_PVE, (int)EAchieveCategory.E_WAC_PVE_WIN, CDataMgr.GetText(EClientText.E_CT_5112));
		type5_type2s[1] = new CAchiType2UIData();
		type5_type2s[1].SetData((int)EAchieveCategory.E_WAC_PVE, (int)EAchieveCategory.E_WAC_PVE_OPERATIONALL, CDataMgr.GetText(EClientText.E_CT_5113));
		type5_type2s[2] = new CAchiType2UIData();
		type5_type2s[2].SetData((int)EAchieveCategory.E_WAC_PVE, (int)EAchieveCategory.E_WAC_PVE_SCORE, CDataMgr.GetText(EClientText.E_CT_5114));
		type5_type2s[3] = new CAchiType2UIData();
		type5_type2s[3].SetData((int)EAchieveCategory.E_WAC_PVE, (int)EAchieveCategory.E_WAC_PVE_REVIVE, CDataMgr.GetText(EClientText.E_CT_5115));
		type5_type2s[4] = new CAchiType2UIData();
		type5_type2s[4].SetData((int)EAchieveCategory.E_WAC_PVE, (int)EAchieveCategory.E_WAC_PVE_BREAK, CDataMgr.GetText(EClientText.E_CT_5116));
		
		type5.LastAdd(type5_type2s);
		
		AchiType1Controller type6 = AddType1(CDataMgr.GetText(EClientText.E_CT_5005));
		CAchiType2UIData[] type6_type2s = new CAchiType2UIData[2];
		type6_type2s[0] = new CAchiType2UIData();
		type6_type2s[0].SetData((int)EAchieveCategory.E_WAC_PVE_BOATTLE, (int)EAchieveCategory.E_WAC_PVE_BOATTLE_WIN, CDataMgr.GetText(EClientText.E_CT_5117));
		type6_type2s[1] = new CAchiType2UIData();
		type6_type2s[1].SetData((int)EAchieveCategory.E_WAC_PVE_BOATTLE, (int)EAchieveCategory.E_WAC_PVE_BOATTLE_OPERATIONALL, CDataMgr.GetText(EClientText.E_CT_5118));
		
		type6.LastAdd(type6_type2s);
		
		AchiType1Controller type7 = AddType1(CDataMgr.GetText(EClientText.E_CT_5006));
		CAchiType2UIData[] type7_type2s = new CAchiType2UIData[3];
		type7_type2s[0] = new CAchiType2UIData();
		type7_type2s[0].SetData((int)EAchieveCategory.E_WAC_PVE_ARENASCORE, (int)EAchieveCategory.E_WAC_PVE_ARENASCORE_MEDal, CDataMgr.GetText(EClientText.E_CT_5119));
		type7_type2s[1] = new CAchiType2UIData();
		type7_type2s[1].SetData((int)EAchieveCategory.E_WAC_PVE_ARENASCORE, (int)EAchieveCategory.E_WAC_PVE_ARENASCORE_HERO, CDataMgr.GetText(EClientText.E_CT_5120));
		type7_type2s[2] = new CAchiType2UIData();
		type7_type2s[2].SetData((int)EAchieveCategory.E_WAC_PVE_ARENASCORE, (int)EAchieveCategory.E_WAC_PVE_ARENASCORE_GOD, CDataMgr.GetText(EClientText.E_CT_5121));
		
		type7.LastAdd(type7_type2s);
	}
	
	void OnEnable (){
		// The rows are rebuilt on every enable, so repeated enables do not pile them up.
		this.RemoveTypeAll();
		this.AddTypes();
		
		// On the first enable no subcategory is chosen yet, so only the point data is filled in.
		this.OnEnterResp();
		
		// This assumes AddTypes produced at least one row, and that it has at least one child for
		// Click0.
		this.ChooseType1((AchiType1Controller)this.achi_type1[0], true, true);
		((AchiType1Controller)this.achi_type1[0]).Click0();
		
		//for listener
		Singleton<Client>.Instance.AchiChanged += this.OnAchiChanged;
	}
	
	void OnDisable(){
		//for listener
		Singleton<Client>.Instance.AchiChanged -= this.OnAchiChanged;
	}
	/// <summary>
	/// 由运动局部那里来的信息
	/// </summary>
	public void ChooseType1(AchiType1Controller type1, bool type2_opened, bool immediately){
		// A closed row opens and all other rows close. An open row just closes, so at most one row
		// is open.
		if(type1.GetType2Opened() == false){
			//不相等才执行
			for(int i = 0; i < this.achi_type1.Count; i ++){
				AchiType1Controller ob = (AchiType1Controller)this.achi_type1[i];
				if(ob != type1){
					ob.SetType2Opened(false, immediately);
				}
			}
			type1.SetType2Opened(true, immediately);
		}else{
			type1.SetType2Opened(false, immediately);
		}
		
		
		// After the open states change, every row is re-stacked from the top. The y position
		// advances by the row's child height if it is open, or by type1_space if it is closed. For
		// example, if row 0 is open with GetChildHeight -220, row 1 lands at -40 - 220 = -260.
		float type1_y = type1_start_postion;

		for(int i = 0; i < this.achi_type1.Count; i ++){
			AchiType1Controller ob = (AchiType1Controller)this.achi_type1[i];
			Vector3 pres_local_pos = ob.gameObject.transform.localPosition;
			pres_local_pos.y = type1_y;
			if(immediately){
				//立刻显示
				ob.gameObject.transform.localPosition = pres_local_pos;
				
			}else{
				// When not immediate, each row slides to its new y over 0.2 seconds, alongside the
				// row's own FeintPostion run.
				TweenPosition tp = TweenPosition.Begin(ob.gameObject, 0.2f, pres_local_pos);
				tp.method = UITweener.Method.Linear;
			}
			
			if(ob.GetType2Opened()){
			   type1_y += ob.GetChildHeight();
			}else{
			   type1_y += this.type1_space;
			}
		}
		
		
	}
	

	
	public void OnChoosedButton(object data){
		this.currentChooseType12 = (AchiType)data;

		foreach(AchiType1Controller type1 in this.achi_type1){
			// Each row flags a reset of its buttons for its next opening. Only closed rows set the
			// flag.
			type1.nextResetType2();
		}
		this.RefreshRightAchiNode();
	}
	private void RemoveAchiNodes(){
		NGUITools.RemoveChild(this.achi_node_moveable);
		this.achi_node_count = 0;
		// A running spring would keep moving the list after the position is reset, so it is
		// disabled first.
		SpringPosition sp = this.achi_node_moveable.gameObject.GetComponent<SpringPosition>();
		if(sp != null){
			sp.enabled = false;
		}
		this.achi_node_moveable.localPosition = this.achi_node_moveable_position_default;
	}

	public void RefreshRightAchiNode(){
		this.RemoveAchiNodes();
		
		// A null result leaves the right column empty.
		ArrayList data = Client.AchiMgr.GetAchiDataClient(this.currentChooseType12.type1, this.currentChooseType12.type2);
		if(data != null){
			foreach(AchiDataClient achi in data){
				this.AddAchiNode(achi);
			}
		}
	}
	#region communication
	private void OnEnterResp(){
		if(this.currentChooseType12 != null){
			this.RefreshRightAchiNode();
		}
		this.SetAchiPointData();
		
	}
	private void OnAchiChanged(AchiDataClient data){
		// A null data argument refreshes the list unconditionally. Otherwise, only a change in the
		// shown category pair triggers a rebuild. The point totals are updated in every case.
		if(this.currentChooseType12 != null){
			if(data != null){
				int type1 =  (int)data.GetData(WDB_Achi.Category1);
				int type2 = (int)data.GetData(WDB_Achi.Category2);
				if(this.currentChooseType12.type1 == type1 && this.currentChooseType12.type2 == type2){
					this.RefreshRightAchiNode();
				}
				
			}else{
				this.RefreshRightAchiNode();
			}
		}
		this.SetAchiPointData();
	}
	
	private void SetAchiPointData(){
		{
			int current_point = Client.AchiMgr.CurrentAchiPoint;
			this.label_CurrentAchiPoint.text = current_point.ToString();
			int total_point = Client.AchiMgr.TotalAchiPoint;
			// With a total of zero, the slider is left as it was instead of dividing by zero.
			if(total_point != 0){

				this.slider_AchiPointPercent.sliderValue = (float)current_point / (float)total_point;
			}
		}
		{
			int totalCount = Client.AchiMgr.TotalCount;
			int completedCount = Client.AchiMgr.CompleteCount;
			this.label_CurrentCompletedValue.text = string.Format("{0:d}/{1:d}", completedCount, totalCount);
			// This uses integer percent with truncation: 7 of 30 gives 700/30 = 23%. Zero total
			// shows 0%.
			this.label_CurrentCompletedPercent.text = string.Format("{0:d}%", totalCount != 0 ? completedCount * 100 / totalCount : 0);
		}
		
	}
	#endregion
}

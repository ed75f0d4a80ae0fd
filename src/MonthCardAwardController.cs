/*
 * Requests month-card data on wake and fills a table view with one row per pending daily award.
 * Client events deliver the data reply and each successful claim, and the shared mList feeds the
 * table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonthCardData
{
	public int              num = 0;
	public string           icon = null;
	public string           content = null;
	public string           title = null;
	public int              index = 0;
}
public class MonthCardAwardController : MonoBehaviour {
	
	public TableViewController  mTableView;
	private List<MonthCardData>     mList = new List<MonthCardData>();
	
	void Awake() 
	
	{
		// Handlers are attached before the request is sent so that the reply reaches
		// GetMonthCardData.
		Singleton<Client>.Instance.GetMonthCardData += GetMonthCardData; 
		Singleton<Client>.Instance.MonthCardDalyAward += GainAwardSuccess;
		
		CClientSendMessage.SendGetMonthCardData ();
	}
	
	void OnDestroy()
	{
		mTableView.transform.localPosition = new Vector3 (135, 82, 0);
		
		Singleton<Client>.Instance.GetMonthCardData -= GetMonthCardData; 
		Singleton<Client>.Instance.MonthCardDalyAward -= GainAwardSuccess;
	}
	
	private void GainAwardSuccess()
	{
		// A successful claim drops the first row and rebinds the table. With an empty list it only
		// rebinds.
		if (mList.Count > 0) {
			MonthCardData data = mList [0];
			mList.Remove (data);
		}
		mTableView.SetDataSources<MonthCardData> (mList, false);
	}
	
	private void GetMonthCardData(string end_time, int award_count)
	{
		if (!string.IsNullOrEmpty (end_time)) {
			string _time = "";
			
			// end_time is read as three dash-separated parts, each followed by a localized text,
			// then a fixed end-of-day time.
			String[] str = end_time.Split('-');
			
			_time = string.Format ("{0}{1}{2}{3}{4}{5}23:59:59", str [0], CDataMgr.GetText (7147), str [1], CDataMgr.GetText (7148), str [2], CDataMgr.GetText (7149));
			
			gameObject.transform.parent.parent.parent.GetComponentInChildren<UILabel> ().text = string.Format (CDataMgr.GetText (30141), _time);
		} else {
			gameObject.transform.parent.parent.parent.GetComponentInChildren<UILabel> ().text = string.Format (CDataMgr.GetText (30142));
		}
		
		
		
		// Every row gets the same amount, from the DayDiamond column of table row 1. Only index
		// differs, so an award_count of 3 gives three identical rows.
		for (int i = 0; i < award_count; i++) {
			MonthCardData _data = new MonthCardData ();
			
			int field;
			
			CDataMgr.MonthCard.GetFieldByName ("DayDiamond", out field);
			
			_data.num = CDataMgr.MonthCard.GetData<int> (1, field);
			
			_data.content = string.Format ("{0} {1:d}", _data.num, CDataMgr.GetText (EClientText.E_CT_7006));
			
			_data.icon = CDataMgr.RewardTypeIcon.GetDataByNumber<string> (4, 2);
			
			_data.title = CDataMgr.GetText (3214);
			
			_data.index = i;
			
			mList.Add (_data);
		}
		
		// The clip panel is set before Init, and the data is bound after Init.
		mTableView.ClipPanel = transform.parent.parent.gameObject.GetComponent<UIPanel>();
		mTableView.Init();
		mTableView.SetDataSources<MonthCardData> (mList, false);
		
		mTableView.transform.localPosition = new Vector3 (135, 82, 0);
	}
}

/*
 * Drives the convoy preparation panel. On Awake it places six score-reward boxes along the
 * progress bar in proportion to their configured score thresholds, fills the cost labels, and
 * reads the daily score, the box-claim bitmask and the free gold refresh count. While enabled it
 * listens to Client events for star changes, day and data count updates, convoy info and convoy
 * start, then requests convoy info from the server. The star level stored in curQuality sets the
 * reward labels and decides whether a refresh asks for confirmation first. A positive remaining
 * convoy time disables the buttons and starts a once-per-second countdown that re-enables them at
 * zero.
 */
using UnityEngine;
using System.Collections;
using net_protocol;
using System.Collections.Generic;

public class ConvoyOperatePanelUI : MonoBehaviour {
	
	/// <summary>
	/// Sets how many boxes are created and how many low bits of the box-state mask are read, so
	/// ConvoyApBox rows 1 through mBoxNum must exist.
	/// </summary>
	private const int mBoxNum=6;
	
	public UILabel mCurHasScoreLbl;
	public UILabel mExpAddLbl;
	public UILabel mScoreAddLbl;
	public UILabel mTimeCostLbl;
	public UILabel mBloodAddLbl;
	public UILabel mGoldRefreshCostLbl;
	public UILabel mDiamondRefreshCostLbl;
	public UILabel mConvoyTime;
	public UILabel mConvoyBtnLbl;
	public UIImageButton[] btnList;
	
	public GameObject mScoreBoxParrent;
	public GameObject mScoreBoxCloneHost;
	public UISlider mScoreProgress;
	public GameObject mIconListParrent;
	
	public Transform progressBarTrans;

    public UILabel mRefreshTimeTips;
    public GameObject refreshEffectCloneHost;
    public GameObject mEffectParrent;

	public BoxCollider goldRefreshBox;
	public BoxCollider diamondRefreshBox;
	
	/// <summary>
	/// Star level at which a gold or diamond refresh shows a confirmation box before sending.
	/// </summary>
	private int maxQuality=7;
	
	/// <summary>
	/// Largest box threshold, filled in by CreateScoreBox and used as the denominator of the
	/// progress slider.
	/// </summary>
	private int maxScore;
	private int maxOpenNeedScore;
	/// <summary>
	/// Progress bar length taken from its local x scale, along which the boxes are positioned.
	/// </summary>
	private float sliderLegth;
	
	private int curQuality;
	
	List<ScoreBoxController> scoreBoxCtrlList;

    private GameObject mCloneEffect;
	/// <summary>
	/// Experience for the current star from the reward table, kept so RefreshInfo can subtract the
	/// extra experience from it.
	/// </summary>
	private int mSumExpAdd;
	/// <summary>
	/// Seconds left on the running convoy, counted down by RefreshRemainTime.
	/// </summary>
	private int mRemainTime;
	
    /// <summary>
    /// sliderLegth and maxOpenNeedScore must be set before CreateScoreBox, which divides by one and
    /// scales by the other; the score update then rebuilds box states, which the box-state update
    /// refines.
    /// </summary>
    void Awake()
    {
		maxScore=0;
		sliderLegth=progressBarTrans.transform.localScale.x;
		// The threshold of the last box row is the full bar length, so with thresholds 10 to 60 a
		// box needing 30 sits at half the bar.
		maxOpenNeedScore=GetBoxOpenNeedScore(mBoxNum);
		CreateScoreBox();
		SetCommonData();
		
		UpdateScoreAndBoxState(DayCountEnum.CONVOY_SCORECOUNT);
		UpdateScoreAndBoxState(DayCountEnum.CONVOY_BOXSTATE);

		UpdateGoldRefreshTime(DataCountEnum.CONVOY_GOLD_REFRESH_TIME);
    }

	/// <summary>
	/// Handlers are attached before the info request so that the reply reaches RefreshInfo.
	/// </summary>
	void OnEnable(){
		Client.Instance.RefreshConvoyStar +=new Client.OnRefreshConvoyStar(RefreshConvoyStar);
		Client.Instance.DayCountUpdate +=new Client.OnDayCountUpdate(UpdateScoreAndBoxState);
		Client.Instance.ConvoyMainInfo +=new Client.OnConvoyMainInfo(RefreshInfo);
		Client.Instance.RefreshConvoyStart +=new Client.OnRefreshConvoyStart(RefreshConvoyStart);
		Client.Instance.DataCountUpdate+=new Client.OnDataCountUpdate(UpdateGoldRefreshTime);

		CClientSendMessage.SendConvoyInfo();
	}

	/// <summary>
	/// Removes each handler added in OnEnable; a new delegate with the same target and method
	/// matches the one that was added.
	/// </summary>
	void OnDisable(){
		Client.Instance.RefreshConvoyStar -=new Client.OnRefreshConvoyStar(RefreshConvoyStar);
		Client.Instance.DayCountUpdate -=new Client.OnDayCountUpdate(UpdateScoreAndBoxState);
		Client.Instance.ConvoyMainInfo -=new Client.OnConvoyMainInfo(RefreshInfo);
		Client.Instance.RefreshConvoyStart -=new Client.OnRefreshConvoyStart(RefreshConvoyStart);
		Client.Instance.DataCountUpdate-=new Client.OnDataCountUpdate(UpdateGoldRefreshTime);
	}

	void OnDestroy(){
		if(scoreBoxCtrlList!=null&&scoreBoxCtrlList.Count>0){
			scoreBoxCtrlList.Clear();
			scoreBoxCtrlList=null;
		}
	}
	
	/// <summary>
	/// Each box is cloned from the template and placed at x = sliderLegth * needScore /
	/// maxOpenNeedScore, keeping the template's y; for example, a length of 500 with 20 out of 60
	/// gives about 166.7. maxScore ends as the largest threshold.
	/// </summary>
	void CreateScoreBox(){
		scoreBoxCtrlList=new List<ScoreBoxController>();
		for (int i = 0; i < mBoxNum; i++) {
			GameObject parentIcon=NGUITools.AddChild(mScoreBoxParrent,mScoreBoxCloneHost);
			GameObjectOperator.SetGameObjectActive(parentIcon);
			ScoreBoxController ctrl=parentIcon.GetComponent<ScoreBoxController>();
			int needScore=GetBoxOpenNeedScore(i+1);
			float posX=sliderLegth*(needScore*1f/maxOpenNeedScore);
			float posY=parentIcon.transform.localPosition.y;
			parentIcon.transform.localPosition=new Vector3(posX,posY,0);
			maxScore=needScore>=maxScore?needScore:maxScore;
			ctrl.SetData(i,needScore);
			scoreBoxCtrlList.Add(ctrl);
		}
	}
	
	/// <summary>
	/// index is the ConvoyApBox row key, starting at 1, so box i uses row i+1.
	/// </summary>
	int GetBoxOpenNeedScore(int index){
		WDBSheetLine sheetLine=CDataMgr.ConvoyApBox.GetData(index);
		return sheetLine.GetData<int>(WDB_ConvoyApBox.ApNum);
	}
	
	/// <summary>
	/// Subscribed to every day-count update, so it only acts on the score and box-state types and
	/// ignores the rest.
	/// </summary>
	void UpdateScoreAndBoxState(DayCountEnum daycount){
		if(daycount==DayCountEnum.CONVOY_BOXSTATE){
			int boxState=Client.QueryDayCountByType(DayCountEnum.CONVOY_BOXSTATE);
			RefreshBoxState(boxState);
		}
		else if (daycount==DayCountEnum.CONVOY_SCORECOUNT) {
			int curScore=Client.QueryDayCountByType(DayCountEnum.CONVOY_SCORECOUNT);
			mCurHasScoreLbl.text=curScore.ToString();
			SetScoreBoxState(curScore);
		}
	}
	
	/// <summary>
	/// The label shows the config total minus the queried count, so a total of 3 with 1 returned
	/// shows 2.
	/// </summary>
	void UpdateGoldRefreshTime(DataCountEnum req){
		if(req!=DataCountEnum.CONVOY_GOLD_REFRESH_TIME){
			return;
		}
        int hasFreeTimes = Client.Instance.QueryDataCountByEnum(req);
		int totalFreeTimes = CDataMgr.GameConfig.GetData<int>(310,WDB_GameConfig.Param);
        mRefreshTimeTips.text = string.Format(CDataMgr.GetText(47530),totalFreeTimes - hasFreeTimes);
	}
	
	/// <summary>
	/// When extra_exp is positive, the experience label shows mSumExpAdd minus it, after
	/// SetConvoyStar has just reset mSumExpAdd for info.star; for example, 120 minus 20 shows 100.
	/// </summary>
	void RefreshInfo(S2CConvoyInfo info){
		SetConvoyStar(info.star);
		StartConvoyTimePass(info.time_up);
		if(info.extra_exp>0){
			int normalExp=mSumExpAdd-info.extra_exp;
			mExpAddLbl.text=string.Format(CDataMgr.GetText(47503),normalExp);
		}
	}
	
	/// <summary>
	/// Bit i of boxState marks box i as claimed, so 5 (binary 101) marks boxes 0 and 2; a box left
	/// in CanotOpen by the score check keeps that state whatever its bit says.
	/// </summary>
	void RefreshBoxState(int boxState){
		for (int i = 0; i < mBoxNum; i++) {
			ScoreBoxController ctrl=scoreBoxCtrlList[i];
			int checkVar=1<<i;
			int result=checkVar&boxState;
			if(ctrl.CurBoxState != BoxState.CanotOpen){
				if(result>0){
					ctrl.SetBoxState(BoxState.HasGet);
				}else{
					ctrl.SetBoxState(BoxState.NotOpen);
				}
			}
		}
	}
	
	/// <summary>
	/// First pass sets each box to reachable or not by score, and then the claim mask turns
	/// reachable boxes into claimed ones. The slider is curScore / maxScore, so 30 of 60 gives 0.5.
	/// </summary>
	void SetScoreBoxState(int curScore){
		for (int i = 0; i < scoreBoxCtrlList.Count; i++) {
			ScoreBoxController ctrl=scoreBoxCtrlList[i];
			if(curScore>=ctrl.OpenNeedScore){
				ctrl.SetBoxState(BoxState.NotOpen);
			}else{
				ctrl.SetBoxState(BoxState.CanotOpen);
			}
		}
		RefreshBoxState(Client.QueryDayCountByType(DayCountEnum.CONVOY_BOXSTATE));
		
		mCurHasScoreLbl.text=curScore.ToString();
		mCurHasScoreLbl.color=Color.green;
		mScoreProgress.sliderValue=curScore*1f/maxScore;
	}
	
	/// <summary>
	/// Stores the start info in ConvoyMgr when it exists, updates star and timer, and then destroys
	/// the panel.
	/// </summary>
	void RefreshConvoyStart(S2CConvoyInfo req){
		if(Client.ConvoyMgr!=null){
			Client.ConvoyMgr.CurrentInfo=req;
		}
		SetConvoyStar(req.star);
		StartConvoyTimePass(req.time_up);
		OnPanelClose();
	}

	/// <summary>
	/// Costs come from GameConfig rows and are written once from Awake.
	/// </summary>
	void SetCommonData(){
		mGoldRefreshCostLbl.text="X"+CDataMgr.GameConfig.GetData<int>(305,WDB_GameConfig.Param);
		mDiamondRefreshCostLbl.text="X"+CDataMgr.GameConfig.GetData<int>(316,WDB_GameConfig.Param);
		mTimeCostLbl.text=string.Format(CDataMgr.GetText(47506),CDataMgr.GameConfig.GetData<int>(298,WDB_GameConfig.Param));
	}
	
	/// <summary>
	/// A star change pushed by the server both updates the labels and plays the star effect.
	/// </summary>
	void RefreshConvoyStar(int convoyStar){
		SetConvoyStar(convoyStar);
		ShowStarEffect();
	}

    /// <summary>
    /// The effect object is cloned once and reused; each call shows it, tells every star under the
    /// icon list to pulse, and hides it again after 0.3 seconds.
    /// </summary>
    void ShowStarEffect()
    {
        if (mCloneEffect == null)
        {
            mCloneEffect = NGUITools.AddChildNotLoseScale(mEffectParrent, refreshEffectCloneHost);
            mCloneEffect.SetActive(false);
        }

        if (!mCloneEffect.activeSelf)
            mCloneEffect.SetActive(true);

		mIconListParrent.BroadcastMessage("BroadShowStarEffectMsg",SendMessageOptions.DontRequireReceiver);

		
        StartCoroutine("DisableStarEffect", 0.3f);
    }

    IEnumerator DisableStarEffect(float time)
    {
        yield return new WaitForSeconds(time);
        mCloneEffect.SetActive(false);
    }
	
	/// <summary>
	/// curQuality is what the refresh handlers compare with maxQuality; the broadcast reaches the
	/// ConvoyStarController under the icon list.
	/// </summary>
	void SetConvoyStar(int convoyStar){
		curQuality=convoyStar;
		SetStarAdd(convoyStar);
		mIconListParrent.BroadcastMessage("SetCurConvoyStar",convoyStar);
	}

	
	/// <summary>
	/// Scans ArmsConvoy for the first row whose quality equals starLv and shows Param / 100 with
	/// integer division (1550 gives 15); with no match, the blood label keeps its text. Experience
	/// and score then come from the reward table for the role level and star.
	/// </summary>
	void SetStarAdd(int starLv){
		int count=CDataMgr.ArmsConvoy.GetRecordCount();
		for (int i = 0; i < count; i++) {
			WDBSheetLine sheetLine=CDataMgr.ArmsConvoy.GetDataByNumber(i);
			int quality=sheetLine.GetData<int>(WDB_ArmsConvoy.Quality);
			if(quality==starLv){
				int param=sheetLine.GetData<int>(WDB_ArmsConvoy.Param);
				mBloodAddLbl.text=string.Format(CDataMgr.GetText(47504),param/100);
				break;
			}
		}
		
		float exp_1 = Client.ConvoyMgr.GetArmsConvoyRewardData(
			Client.ClientRole.level, starLv,WDB_ArmsConvoyReward.WinNum_1);
		int score_1 = Client.ConvoyMgr.GetArmsConvoyRewardData(
			Client.ClientRole.level, starLv,WDB_ArmsConvoyReward.WinNum_2);		
		mExpAddLbl.text=string.Format(CDataMgr.GetText(47503),(int)exp_1);
		mScoreAddLbl.text=string.Format(CDataMgr.GetText(47505),score_1);
		mSumExpAdd=(int)exp_1;
	}
	
	void SetImageBtnEnable(bool enable){
		for (int i = 0; i < btnList.Length; i++) {
			btnList[i].enable=enable;
		}
	}
	
	/// <summary>
	/// The label is reset to the idle text first, and only a positive time disables the buttons;
	/// CancelInvoke stops a running countdown so that two never tick at once.
	/// </summary>
	void StartConvoyTimePass(int remainTime){
		mConvoyBtnLbl.text=CDataMgr.GetText(47509);
		mRemainTime = remainTime;
		if(mRemainTime>0){
			SetImageBtnEnable(false);
			mConvoyBtnLbl.text=CDataMgr.GetText(47527);
			this.CancelInvoke("RefreshRemainTime");
			InvokeRepeating("RefreshRemainTime",0,1);
		}
	}
	
	/// <summary>
	/// Displays before decrementing, so a start of 3 shows 3, 2, 1, 0 and re-enables the buttons on
	/// the tick that shows 0.
	/// </summary>
	void RefreshRemainTime(){
		mConvoyTime.text=ChangeTimeStyle(mRemainTime);
		if(mRemainTime<=0){
			SetImageBtnEnable(true);
			mConvoyBtnLbl.text=CDataMgr.GetText(47509);
			this.CancelInvoke("RefreshRemainTime");
		}
		else{
			mRemainTime--;
		}
	}
	
	/// <summary>
	/// Splits seconds into hh:mm:ss with two digits per field from tens and ones, so 3725 gives
	/// 01:02:05; hours above 99 make the first field longer.
	/// </summary>
	string ChangeTimeStyle(int timeSec){
		int hour=timeSec/3600;
		timeSec-=hour*3600;
		
		int minute=timeSec/60;
		timeSec-=minute*60;
		
		int sec=timeSec;
		
		string hourStr=hour/10+""+hour%10;
		string minuteStr=minute/10+""+minute%10;
		string secStr=sec/10+""+sec%10;
		return hourStr+":"+minuteStr+":"+secStr;
	}

	IEnumerator SetGoldRefreshBtnEnable(float time)
	{
		yield return new WaitForSeconds(time);
		goldRefreshBox.enabled = true;
	}

	/// <summary>
	/// The collider is off for one second to absorb repeated clicks; at maxQuality the send waits
	/// for the message box callback.
	/// </summary>
	void DoGoldRefresh()
	{
		goldRefreshBox.enabled = false;
		StartCoroutine("SetGoldRefreshBtnEnable", 1.0f);
		if(curQuality==maxQuality){
			MessageBox.JustShow(CDataMgr.GetText(47526),SendGoldRefreshMsg);
		}else{
			SendGoldRefreshMsg();
		}
	}
	
	void SendGoldRefreshMsg(){
		// Refresh type 1 is gold and 2 is diamond.
		CClientSendMessage.SendConvoyStarUp(1);
	}

	IEnumerator SetDiamondRefreshBtnEnable(float time)
	{
		yield return new WaitForSeconds(time);
		diamondRefreshBox.enabled = true;
	}
	
	/// <summary>
	/// Same flow as the gold refresh, with the diamond collider and type 2.
	/// </summary>
	void DoDiamondRefresh()
	{
		diamondRefreshBox.enabled = false;
		StartCoroutine("SetDiamondRefreshBtnEnable", 1.0f);
		if(curQuality==maxQuality){
			MessageBox.JustShow(CDataMgr.GetText(47526),SendDiamondRefreshMsg);
		}else{
			SendDiamondRefreshMsg();
		}
	}
	
	void SendDiamondRefreshMsg(){
		CClientSendMessage.SendConvoyStarUp(2);
	}
	
	/// <summary>
	/// Sends the start request directly; the panel closes only when the server's start reply
	/// reaches RefreshConvoyStart.
	/// </summary>
	void DoStartConvoy(){
		ConfirmStart();
	}
	
	void ConfirmStart(){
		CClientSendMessage.SendConvoyStart();
	}
	
	void OnPanelClose(){
		GameObject.Destroy(this.gameObject);
	}
}

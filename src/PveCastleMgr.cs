/*
 * Runs a wave-based castle-defence PVE mode on the client. Only the client whose scene has
 * IsPveMoreServer set spawns monsters, asks the server for waves and reports results; other
 * clients copy counters from the server messages. Start resets state, loads the scene's config and
 * pre-creates monster objects. BeginBrushMonster requests the first wave, and GetBrushGroupMsg
 * turns spawning on for the returned group. Each Update then spawns at lanes built by InitSrcPos
 * and checks whether the next wave can be requested. Counters for passed, killed and spawned
 * monsters and the wave number are shared between the host's sends and the incoming syncs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_protocol;

public class PveCastleMgr
{
	/// <summary>
	/// Number of spawn lanes InitSrcPos builds. BurshMonster indexes lanes by brush position, so a
	/// wave should not have more positions than this.
	/// </summary>
	public int BrushMonsterPosCount=4;
	/// <summary>
	/// Seconds the wave message stays up before ShowingCastleMsg hides it.
	/// </summary>
	private const float mShowCastleMsgTime= 5;
	private float mShowCastleMsgStartTime;
	//战斗当前波次
	private SafeInteger mCurrBrushMonsterGroup= (SafeInteger)0;
	//当前波生成怪物数量
	private SafeInteger mTotleMonster= (SafeInteger)0;
	/// <summary>
	/// Monsters that crossed the line; shown against FailedMonsterCount.
	/// </summary>
	private SafeInteger mPassMonster= (SafeInteger)0;
	/// <summary>
	/// Raised by DeathMonster and overwritten by server syncs.
	/// </summary>
	private SafeInteger mDeathMonster= (SafeInteger)0;
	public float PveCastleStopX=150;

	/// <summary>
	/// Result code set by PveCastleResoult (the caller's value), by PassScene (0) or by the server
	/// end message.
	/// </summary>
	private int mCurrResoult = 0;
	private bool bBeginBrush=false;
	private bool bShowMsg=false;
	/// <summary>
	/// True while a wave request is out, so UpdateNeedBrushMonster does not send it again each
	/// frame.
	/// </summary>
	private bool bSendingGroupMsg= false;
	/// <summary>
	/// Once set, Update does nothing further.
	/// </summary>
	private bool bCastleEnd=false;
	/// <summary>
	/// Lazily loaded through CurrCastleScene; many methods read the field directly, so it must be
	/// loaded first.
	/// </summary>
	private ModelCastleScene mCurrCastleScene;
	/// <summary>
	/// Spawn lanes, appended by InitSrcPos.
	/// </summary>
	private List<Vector3> mSrcBrushPosList=new List<Vector3>();

	public int CurrBrushGroup
	{
		get{
			return (int)mCurrBrushMonsterGroup;
		}
	}
	public int PassMonsterNum
	{
		get{
			return (int)mPassMonster;
		}
	}
	public int DeathMonsterNum
	{
		get{
			return (int)mDeathMonster;
		}
	}
	public int CurrResoult
	{
		get{
			return mCurrResoult;
		}
	}
	/// <summary>
	/// Reloads config whenever the cached scene differs from the current scene id. If no row
	/// matches, the previous value is kept.
	/// </summary>
	public ModelCastleScene CurrCastleScene
	{
		get{
			if (mCurrCastleScene==null || mCurrCastleScene.SceneID!=Client.CurrentScene.ID)
			{
				InitData(Client.CurrentScene.ID);
			}
			return mCurrCastleScene;
		}
	}

	/// <summary>
	/// Order matters: InitPveCastle loads the scene config that PreCreateMonster walks.
	/// </summary>
	public  void Start()
	{
		InitPveCastle();
		PreCreateMonster();
	}
	/// <summary>
	/// Lanes sit 100 units right of the range and are centred in equal vertical slices. With
	/// VerticalRange 400 and 4 lanes, y is 50, 150, 250, 350.
	/// </summary>
	public  void InitSrcPos(MoveRange mRange)
	{
		int VerticalRange = mRange.VerticalRange;
		float xPos= mRange.right+100;
		float yPos=0;
		for (int index=0; index<BrushMonsterPosCount;index++)
		{
			yPos= (float)VerticalRange/(float)BrushMonsterPosCount/2+index*((float)VerticalRange/(float)BrushMonsterPosCount);
			mSrcBrushPosList.Add(new Vector3(xPos,yPos));
		}
	}
	/// <summary>
	/// Shows the pass counter before any monster exists, then requests the first wave.
	/// </summary>
	public  void BeginBrushMonster()
	{
		SceneControl.mSelf.DisPlayCastlePassEffect((int)mPassMonster,(int)mCurrCastleScene.FailedMonsterCount);
		//发送第一轮怪物的信息  
		SendMsgToGetGroup ();
	}

	public void Update()
	{
		if (bCastleEnd) {
			return;
		}
		ShowingCastleMsg ();
		// Spawning runs only while a wave reply has arrived and the wave number is within the
		// configured total.
		if (bBeginBrush && (int)mCurrBrushMonsterGroup <= (int)mCurrCastleScene.TotleMonsterGroup)
		{

			BurshMonster();
		}

		UpdateNeedBrushMonster ();
	}
	void InitPveCastle()
	{
		mCurrBrushMonsterGroup= (SafeInteger)0;
		mTotleMonster= (SafeInteger)0;
		mPassMonster= (SafeInteger)0;
		mDeathMonster= (SafeInteger)0;
		bBeginBrush=false;
		bSendingGroupMsg= false;
		bCastleEnd=false;
		// The local is unused; reading the property is what triggers InitData for the current
		// scene.
		ModelCastleScene castleScene=CurrCastleScene;
	}
	/// <summary>
	/// Takes the first CastleAct row whose SceneID matches and builds the scene model from it,
	/// including its brush list.
	/// </summary>
	void InitData(int sceneId)
	{
		for (int index=0; index< CDataMgr.CastleActDB.GetRecordCount();index++)
		{
			WDBSheetLine record =CDataMgr.CastleActDB.GetDataByNumber(index);
			if (record!=null)
			{
				int currSceneId=record.GetData<int>(WDB_CastleAct.SceneID);
				if (currSceneId ==sceneId)
				{
					mCurrCastleScene=new ModelCastleScene();
					mCurrCastleScene.SceneID = record.GetData<int>(WDB_CastleAct.SceneID);
					mCurrCastleScene.RoomLevel= record.GetData<int>(WDB_CastleAct.RoomLevel);
					mCurrCastleScene.TotleMonsterGroup=(SafeInteger)record.GetData<int>(WDB_CastleAct.FinalGroup);
					mCurrCastleScene.FailedMonsterCount = (SafeInteger)record.GetData<int>(WDB_CastleAct.FailMonsterNum);
					mCurrCastleScene.BrushLessMonster = (SafeInteger)record.GetData<int>(WDB_CastleAct.FreshNeedMon);
					mCurrCastleScene.BeginXPos= record.GetData<int>(WDB_CastleAct.CharBorn);
					mCurrCastleScene.SceneLength= record.GetData<int>(WDB_CastleAct.SceneLength);
					mCurrCastleScene.MaxExp= record.GetData<int>(WDB_CastleAct.MaxExp);
					mCurrCastleScene.SetBrushList();
					break;
				}
			}
		}
	}
	/// <summary>
	/// Gathers distinct monster ids for the current scene: each row's must-spawn id plus ids from
	/// MonsterGroup. MonsterGroup is parsed as "id,x;id,x", and pieces without exactly two comma
	/// parts are skipped. Ids of 0 or less are dropped.
	/// </summary>
	public List<int> GetMonsterAssets()
	{
		List<int> monsterAssetList=new List<int>();
		for (int index=0; index< CDataMgr.CastleMonsterDB.GetRecordCount();index++)
		{
			WDBSheetLine record =CDataMgr.CastleMonsterDB.GetDataByNumber(index);
			if (record!=null)
			{
				int sceneId= record.GetData<int>(WDB_CastleMonster.SceneID);
				if (sceneId!=mCurrCastleScene.SceneID )
				{
					continue;
				}
				int mustBrushMonsterId= record.GetData<int>(WDB_CastleMonster.MustFreID);
				if (mustBrushMonsterId>0 && !monsterAssetList.Contains(mustBrushMonsterId))
				{
					monsterAssetList.Add(mustBrushMonsterId);
				}
				string monsterMsg=record.GetData<string>(WDB_CastleMonster.MonsterGroup);
				if (!string.IsNullOrEmpty(monsterMsg))
				{
					string[] subMonsterMsgList= monsterMsg.Split(';');
					if (subMonsterMsgList!=null && subMonsterMsgList.Length>0)
					{
						for (int groupIndex=0; groupIndex<subMonsterMsgList.Length;groupIndex++)
						{
							string[] groupMsgList=subMonsterMsgList[groupIndex].Split(',');
							if (groupMsgList!=null && groupMsgList.Length==2)
							{
								int monsterId= int.Parse(groupMsgList[0]);
								if (monsterId>0 && !monsterAssetList.Contains(monsterId))
								{
									monsterAssetList.Add(monsterId);
								}
							}
						}
					}
				}
			}
		}
		return monsterAssetList;
	}


	void UpdateNeedBrushMonster()
	{
		if (!bSendingGroupMsg) {
			if (CanBrushNextGroup ())
			{
				SendMsgToGetGroup ();
			}
		}
	}
	/// <summary>
	/// Falls back to 10 when no brush entry matches the current wave. GetBrushPeriodMax below has
	/// the same fallback.
	/// </summary>
	float GetBrushPeriodMin()
	{
		float brushPeriodMin = 10.0f;
		for (int index=0; index < mCurrCastleScene.BrushList.Count;index++)
		{
			if (mCurrCastleScene.BrushList[index].Group == (int)mCurrBrushMonsterGroup)
			{
				brushPeriodMin = mCurrCastleScene.BrushList[index].BrushPeriodMin;
				break;
			}
		}
		return brushPeriodMin;
	}
	float GetBrushPeriodMax()
	{
		float brushPeriodMax = 10.0f;
		for (int index=0; index < mCurrCastleScene.BrushList.Count;index++)
		{
			if (mCurrCastleScene.BrushList[index].Group == (int)mCurrBrushMonsterGroup)
			{
				brushPeriodMax = mCurrCastleScene.BrushList[index].BrushPeriodMax;
				break;
			}
		}
		return brushPeriodMax;
	}
	/// <summary>
	/// Walks every wave and position so that each monster id gets one AddMonsterObj call.
	/// Must-spawn ids pass 1 and the other ids pass 3. The local list only de-duplicates across the
	/// loop.
	/// </summary>
	void PreCreateMonster()
	{
		List<int> monsterAssetList = new List<int> ();
		for (int groupIndex=0;groupIndex < mCurrCastleScene.BrushList.Count;groupIndex++)
		{
			ModelCastleBrush castleBrush= mCurrCastleScene.BrushList[groupIndex];
			for (int posIndex=0; posIndex< castleBrush.PosList.Count;posIndex++)
			{
				ModelCastleMonsterGroup castleMonsterGroup = castleBrush.PosList[posIndex].ModelMonsterGroup;
				int mustBrushId = castleMonsterGroup.MustMonsterID;
				if ( mustBrushId> 0 && !monsterAssetList.Contains(mustBrushId))
				{
					SceneControl.mSelf.AddMonsterObj(mustBrushId,1);
					monsterAssetList.Add(mustBrushId);
				}
				for(int index=0;index< castleMonsterGroup.MonsterList.Count;index++)
				{
					if (!monsterAssetList.Contains(castleMonsterGroup.MonsterList[index].MonsterID))
					{
						SceneControl.mSelf.AddMonsterObj(castleMonsterGroup.MonsterList[index].MonsterID,3);
						monsterAssetList.Add(castleMonsterGroup.MonsterList[index].MonsterID);
					}

				}
			}
		}
		monsterAssetList.Clear ();
	}
	/// <summary>
	/// Only positions that report CanBrush this frame spawn. The spawn counter rises for each such
	/// position, even when the id is 0 or this client is not the host, which does no actual spawn.
	/// </summary>
	void BurshMonster()
	{
		for (int index=0; index < mCurrCastleScene.BrushList.Count;index++)
		{
			ModelCastleBrush castleBrush= mCurrCastleScene.BrushList[index];
			if ((int)mCurrBrushMonsterGroup == castleBrush.Group)
			{
				for(int subIndex=0;subIndex < castleBrush.PosList.Count;subIndex++)
				{
					if (castleBrush.PosList[subIndex].CanBrush())
					{
						int monsterId = castleBrush.PosList[subIndex].ModelMonsterGroup.GetBrushMonsterID();
						if (monsterId>0 && Client.CurrentScene.IsPveMoreServer)
						{
							SceneControl.mSelf.CastleBrushMonster(monsterId,1,mSrcBrushPosList[subIndex],new Vector3(-1,1),-1);
						}
						mTotleMonster++;
					}
				}
				break;
			}
		}

	}

	/// <summary>
	/// Host path: removes the monster, counts it and updates the UI. It then sends the full
	/// counters and a separate lost-monster notice.
	/// </summary>
	public void PassMonster(long session)
	{
		if (Client.CurrentScene.IsPveMoreServer) {
			ModelGameObject currMonsterModel = SceneControl.mSelf.GetModelGo (session);
			if (currMonsterModel != null) {
				currMonsterModel.CMove.ClearCastlePos ();
				currMonsterModel.Valid = false;
				SceneControl.mSelf.RemoveModelGo (session);
				mPassMonster++;
				PassMonsterUIInfo (currMonsterModel);
				CClientSendMessage.SendPveCastlePassMonster (session, (int)mPassMonster, (int)mDeathMonster, (int)mTotleMonster, (int)mCurrBrushMonsterGroup);
				SendPassMonsterMsg ();
			}
		}
	}
	/// <summary>
	/// 收到pve怪物越界信息 
	/// </summary>
	public void PassMonsterMsg(long session,int passCount,int deathCount,int totleCount,int brushGroup)
	{
		ModelGameObject currMonsterModel = SceneControl.mSelf.GetModelGo (session);
		if (currMonsterModel != null&&currMonsterModel.Valid) {

			currMonsterModel.CMove.ClearCastlePos ();
			currMonsterModel.Valid = false;
			SceneControl.mSelf.RemoveModelGo (session);
			PassMonsterUIInfo (currMonsterModel);

			mPassMonster =(SafeInteger)passCount;
			mDeathMonster = (SafeInteger)deathCount;
			mTotleMonster = (SafeInteger)totleCount;
			mCurrBrushMonsterGroup = (SafeInteger)brushGroup;
		}
	}
	public void DeathMonster()
	{
		mDeathMonster++;
	}
	/// <summary>
	/// Bosses map to info type 0 and all other actors to type 1. Only the first matching player
	/// info is hidden.
	/// </summary>
	void PassMonsterUIInfo(ModelGameObject mobj)
	{
		if (mobj == null)
			return;
		int currType=0;
		if (mobj.ActorType != LittleEnemy.LE_BOSS) {
			currType=1;
		}
		if (SceneControl.mSelf.UIRPlayerPanel.PlayerInfos != null) {
			foreach (UIPlayerInfo playerInfo in SceneControl.mSelf.UIRPlayerPanel.PlayerInfos.Values) {
				if (playerInfo.Type == currType) {
					playerInfo.Visible =false;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Host only. Stops spawning, reports the final counters and shows the end screen; the log
	/// treats result 1 as a win.
	/// </summary>
	public void PveCastleResoult(int resoult)
	{
		if (Client.CurrentScene.IsPveMoreServer) {
			mCurrResoult = resoult;
			bCastleEnd = true;
			bBeginBrush = false;
			CClientSendMessage.SendPveCastleEnd (resoult, (int)mDeathMonster, (int)mCurrBrushMonsterGroup, (int)mPassMonster);
			SceneControl.mSelf.PveCastleEnd (resoult);
			Debug.Log ("PveCastle End Resoult Win = " + (resoult == 1));
		}
	}
	void SendPassMonsterMsg()
	{
		if (Client.CurrentScene.IsPveMoreServer) {
			Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_CASTLE_DEFENSE_UP_LOST_MONSTERS);
		}
	}
	public void SetPassMonsterCount(int count)
	{
		Debug.Log ("The PassMonster Count From Server : = " + count);
		mPassMonster = (SafeInteger)count;
		SceneControl.mSelf.DisPlayCastlePassEffect((int)mPassMonster,(int)mCurrCastleScene.FailedMonsterCount);
	}
	/// <summary>
	/// Host only. The current wave must be fully brushed at every position. On the final wave, any
	/// valid group-1 object blocks the next request. Earlier waves allow it while live ones are at
	/// most BrushLessMonster; with BrushLessMonster 3, four alive blocks and three allows. Returns
	/// false if no brush entry matches the current wave.
	/// </summary>
	bool CanBrushNextGroup()
	{
		if (!Client.CurrentScene.IsPveMoreServer)
		{
			return false;

		}
		for (int index=0; index<mCurrCastleScene.BrushList.Count;index++)
		{
			ModelCastleBrush castleBrush = mCurrCastleScene.BrushList[index];
			if (castleBrush.Group == (int)mCurrBrushMonsterGroup)
			{
				bool canBrushNext=true;
				for (int subIndex=0; subIndex<castleBrush.PosList.Count;subIndex++)
				{
					if (!castleBrush.PosList[subIndex].BrushOver())
					{
						canBrushNext=false;
						break;
					}
				}
				if (canBrushNext)
				{
					if ((int)mCurrBrushMonsterGroup ==  (int)mCurrCastleScene.TotleMonsterGroup)
					{
						//判断怪物是否死光或者怪物越界
						Dictionary<long, ModelGameObject>.Enumerator modelEnumerator = SceneControl.mSelf.ModelGoDicEnumerator;
						while (modelEnumerator.MoveNext())
						{
							ModelGameObject mobj = modelEnumerator.Current.Value;
							if (mobj.GroupType==1 && mobj.Valid)
							{
								canBrushNext=false;
								break;
							}
						}
					}
					else
					{
						int count=0;
						Dictionary<long, ModelGameObject>.Enumerator modelEnumerator = SceneControl.mSelf.ModelGoDicEnumerator;
						while (modelEnumerator.MoveNext())
						{
							ModelGameObject mobj = modelEnumerator.Current.Value;
							if (mobj.GroupType==1 && mobj.Valid)
							{
								count++;
							}
						}
						if (count > (int)mCurrCastleScene.BrushLessMonster)
						{
							canBrushNext=false;
						}
					}
				}
				return canBrushNext;
			}
		}
		return false;
	}
	/// <summary>
	/// 魔天塔关闭  结果 == 通关
	/// </summary>
	public void PassScene()
	{
		if (Client.CurrentScene.IsPveMoreServer) {
			bCastleEnd = true;
			bBeginBrush = false;
			mCurrResoult = 0;
			CClientSendMessage.SendPveCastleEnd (0, (int)mDeathMonster, (int)mCurrBrushMonsterGroup, (int)mPassMonster);
			SceneControl.mSelf.PveCastleEnd (0);
		}
	}
	/// <summary>
	/// Non-host path: adopts the server's counters and result, and shows the end screen if the
	/// scene controller exists.
	/// </summary>
	public void PveCastleEndMsg(int resoult,int death,int group,int pass)
	{
		if ((int)mDeathMonster != death) {
			mDeathMonster = (SafeInteger)death;
		}
		if ((int)mCurrBrushMonsterGroup != group) {
			mCurrBrushMonsterGroup = (SafeInteger)group;
		}
		if ((int)mPassMonster != pass) {
			mPassMonster = (SafeInteger)pass;
		}

		if (SceneControl.mSelf != null) {
			SceneControl.mSelf.PveCastleEnd (resoult);
		}
		mCurrResoult = resoult;
	}
	/// <summary>
	/// Showing picks the current wave's BrushMsg and restarts the timer. Hiding sends an empty
	/// message.
	/// </summary>
	void ShowCastleMsg(bool bActive)
	{
		string msg = string.Empty;
		if (bActive) {
			for (int index = 0; index < mCurrCastleScene.BrushList.Count; index++) {
				if (mCurrCastleScene.BrushList [index].Group == (int)mCurrBrushMonsterGroup) {
					msg = mCurrCastleScene.BrushList [index].BrushMsg;
					break;
				}
			}
			mShowCastleMsgStartTime = Time.time;
		} 
		bShowMsg = bActive;
		SceneControl.mSelf.ShowPveCastleMsg (msg, bActive);
	}
	void DisPlayCastleEffect()
	{
		//显示本波次怪物信息  越界的怪物
		ShowCastleMsg(true);
		SceneControl.mSelf.DisPlayCastleGroupEffect((int)mCurrBrushMonsterGroup,(int)mCurrCastleScene.TotleMonsterGroup);
	}
	void ShowingCastleMsg()
	{
		//过段时间自动关闭
		if (bShowMsg && Time.time - mShowCastleMsgStartTime >=mShowCastleMsgTime) {
			ShowCastleMsg(false);
		}
	}
	/// <summary>
	/// Clears bBeginBrush on every client so spawning pauses until the wave reply. Only the host
	/// actually sends the request.
	/// </summary>
	void SendMsgToGetGroup()
	{
		//发送CS 获取本波次信息
		bBeginBrush = false;
		if (Client.CurrentScene.IsPveMoreServer) {
			bSendingGroupMsg = true;
			Client.NetWork.SendNetEmptyMessage (NetOpcodes_C2SEnum.C2S_ROOOM_INFO_SYN);
		}
	}
	/// <summary>
	/// Resets the previous wave's brush state and, when within the total, the new wave's. For group
	/// 3 of 5 that is ReSet(2) then ReSet(3). A group past the total only resets the last wave, and
	/// Update then spawns nothing.
	/// </summary>
	public void GetBrushGroupMsg(int group)
	{
		Debug.Log ("Brush Group = " + group +" **   I am MainClient is " + Client.CurrentScene.IsPveMoreServer);
		//本波次怪物信息
		bBeginBrush = true;
		bSendingGroupMsg = false;
		mCurrBrushMonsterGroup = (SafeInteger)group;
		//重置怪物生成信息
		mCurrCastleScene.ReSet ((int)mCurrBrushMonsterGroup-1);
		if ((int)mCurrBrushMonsterGroup <=  (int)mCurrCastleScene.TotleMonsterGroup) {
			mCurrCastleScene.ReSet ((int)mCurrBrushMonsterGroup);
		}
		//跑马灯、特效
		DisPlayCastleEffect();
	}
	/// <summary>
	/// Overwrites the three monster counters with the server's values.
	/// </summary>
	public void BrushMonsterGroupMsg(int passCount,int deathCount,int totleCount,int brushGroup)
	{
		mPassMonster = (SafeInteger)passCount;
		mDeathMonster = (SafeInteger)deathCount;
		mTotleMonster = (SafeInteger)totleCount;
	}

}

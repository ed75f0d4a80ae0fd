/*
 * Runs the client side of a gang battle scene. It loads the battle background, spawns the local
 * player and a model for each other participant, and keeps their visuals, movement range and HUD
 * in step with Client.GangMgr. Network notifications from the Client singleton are hooked in Awake
 * and unhooked in OnDestroy, and each handler refreshes counts, the member button, player states
 * or the award summary. Each LateUpdate turns clicks into moves, brings the local player out of
 * protected states, starts a PvP fight when an enemy comes close, and advances the battle timer
 * state. The static mGangSelf and CityControl.mSelf point at this instance only between Awake and
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GangBattleControl : CityControl
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no battle scene is alive.
	/// </summary>
	public static GangBattleControl mGangSelf;
	public UIPlayerInfo mPlayerInfo;
	/// <summary>
	/// True for two seconds after a PvP start request is sent; UpdateBattle sends no other request
	/// while it is set.
	/// </summary>
	bool m_bSendMessage = false;
    public LifeBallControl BallControl;
    public GangLeave LeaveFriends;
    public GangLeave LeaveEnemys;
	public UILabel KillNum;
	public GameObject MemeberBtn;
	public UILabel RemindLblTitle;
	public UILabel RemindLbl;
	public GangBattleSummary BattleSummary;

	/// <summary>
	/// Both maps are keyed by session id and hold only other players; InitNetPlayer picks the map
	/// from its IsEnemy flag.
	/// </summary>
	protected Dictionary<long, ModelGameObject> m_EnemyNetPlayers = new Dictionary<long, ModelGameObject>();
	protected Dictionary<long, ModelGameObject> m_FriendNetPlayers = new Dictionary<long, ModelGameObject>();

    /// <summary>
    /// Half the side of the square around the local player, in world units, in which an enemy
    /// triggers a PvP request.
    /// </summary>
    private const int MIN_DIST = 100;

    /// <summary>
    /// Time of the last PvP start request, in UTC, which UpdateBattle compares against
    /// DateTime.UtcNow.
    /// </summary>
    public DateTime mBeginTime;
	
	protected void Awake ()
	{
		mGangSelf = this;
		CityControl.mSelf = this;
		Client.IsFashionActive = true;
		// Every handler added here is removed in OnDestroy, so the singleton never keeps calling
		// into a destroyed scene.
		Singleton<Client>.Instance.NetDisconnect += OnDisconnect;
		Singleton<Client>.Instance.GangBattleEnterNotify += OnGangBattleEnterNotify;
	
		Singleton<Client>.Instance.GangBattleQuitNotify += OnGangBattleQuitNotify;
		Singleton<Client>.Instance.GangBattleState += OnGangBattleState;
		Singleton<Client>.Instance.GangBattlePvpEnd += OnGangBattlePvpEnd;

		Singleton<Client>.Instance.GangBattleFight += OnGangBattleFight;
		Singleton<Client>.Instance.GangBattleFightCountDown += OnGangBattleFightCountDown;
		Singleton<Client>.Instance.GangBattleAward += OnGangBattleAward;

		ShowCursorEffect(false,null);
	}

	protected void OnDestroy()
	{
		Singleton<Client>.Instance.NetDisconnect -= OnDisconnect;

		Singleton<Client>.Instance.GangBattleEnterNotify -= OnGangBattleEnterNotify;
		Singleton<Client>.Instance.GangBattleQuitNotify -= OnGangBattleQuitNotify;
		Singleton<Client>.Instance.GangBattleState -= OnGangBattleState;
		Singleton<Client>.Instance.GangBattlePvpEnd -= OnGangBattlePvpEnd;
		Singleton<Client>.Instance.GangBattleFight -= OnGangBattleFight;
		Singleton<Client>.Instance.GangBattleFightCountDown -= OnGangBattleFightCountDown;
		Singleton<Client>.Instance.GangBattleAward -= OnGangBattleAward;

		// Models are torn down before the static references are cleared, and the repeating
		// SetLeftTime timer is stopped by its method name.
		DestroyAllPlayer ();
		DestroyNetPlayer ();
		mGangSelf = null;
		CityControl.mSelf = null;
		CancelInvoke ("SetLeftTime");
		Client.IsFashionActive = false;
	}

	protected void Start () 
	{
		DoStart ();
	}
	public static GangBattleControl GetGangBattleControl()
	{
		return mGangSelf;
	}

	/// <summary>
	/// Starts from OldRange and widens to NewRange only in two cases. In city mode that happens
	/// during ready or fight countdown. In PvP mode it happens when winType is 0 and the player
	/// still has lives. Calls with -1 or with the default 1 can therefore widen the range only
	/// through the city branch.
	/// </summary>
	void SetRange(int winType = 1)
	{
		mMoveRange.left   = Client.GangMgr.OldRange.left;
		mMoveRange.right  = Client.GangMgr.OldRange.right;

		if (Client.GangMgr.EnterGangBattleType == ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_CITY)
		{
			if ((Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN ||
				Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_READY )
				)
			{
				mMoveRange.left   = Client.GangMgr.NewRange.left;
				mMoveRange.right  = Client.GangMgr.NewRange.right;
                print("mMoveRange.left = "+mMoveRange.left+"mMoveRange.right = "+mMoveRange.right);
			}
		}
		else if (Client.GangMgr.EnterGangBattleType == ENUM_ENTERGANGBATTLE.ENUM_ENTERGANGBATTLE_PVP)
		{
			// No battle record for the local role leaves the old range in place.
			net_protocol.PBGangBattlePlayer pb = Client.GangMgr.GetBattlePlayer (Client.ClientRole.role_id);
			if (pb != null)
			{
				if (winType == 0)
				{
					
					if (pb.left_count != 0)
					{
						mMoveRange.left   = Client.GangMgr.NewRange.left;
						mMoveRange.right  = Client.GangMgr.NewRange.right;
                        print("mMoveRange.left = " + mMoveRange.left + "mMoveRange.right = " + mMoveRange.right);
					}
							
				}
			}

			

		}
	
		
	}
	/// <summary>
	/// Loads the background prefab named in the GangTower table for this gang, and returns early if
	/// the level fails to load. In that case no player, HUD or timer is set up.
	/// </summary>
	public override void DoStart ()
	{
		m_iProSessionId = Client.GetPlayerByProfession (Client.ClientRole.occupation);
		string backGround = CDataMgr.GangTower.GetData<string>(Client.GangMgr.GangID, WDB_GangTower.BackGround);
		string backGroundPath = "Assets/Resources/" + backGround + ".prefab";
		GameObject backGroundPrefab = Singleton<Client>.Instance.BundleManager.GetAsset(backGroundPath) as GameObject;
		if (LevelMgr.Load(string.Empty, backGroundPrefab) == null)
			return;
		// This level range is replaced at once by SetRange below.
		mMoveRange = LevelMgr.gMoveRange;

		BackMusic.Instance.Play ("Assets/Music/background/background2.mp3", true);
		Client.GangMgr.SetInitPos ();
		// The local player must exist before SetProtectedState and InitMainPlayerInfo, since both
		// return or skip when no player model is found.
		InitLocalPlayer (true);


        print("Client.GangMgr.WinType = "+Client.GangMgr.WinType)
        ;SetRange(Client.GangMgr.WinType);


		SetBattleLife ();
		SetLeave ();

		InitBaseAssest ();
		SetProtectedState (Client.GangMgr.WinType);
		InitMainPlayerInfo (mPlayerInfo);

		SetMemberState ();
		InitNetPlayer ();
	
		// Fires at once and then every second, until OnDestroy cancels it.
		InvokeRepeating ("SetLeftTime", 0, 1);

		Client.DoGangBattleAward ();

	}




	/// <summary>
	/// Hides the timer panel first, so it stays hidden in any state not handled below. While time
	/// remains, the countdown is shown with a title chosen by state (START or FIGHT_COUNTDOWN).
	/// When the time has run out in NONE or READY, the start time is shown with no title.
	/// </summary>
	void SetLeftTime()
	{
		RemindLbl.transform.parent.gameObject.SetActive (false);
		RemindLblTitle.gameObject.SetActive (true);
		if (Client.GangMgr.GetLeftTime () >= 0.0) 
		{
			RemindLbl.transform.parent.gameObject.SetActive (true);
			if (Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START) 
			{								
				RemindLbl.text = Client.GangMgr.GetFreeTime ();
				RemindLblTitle.text = CDataMgr.GetText (10204);
			}
			else if (Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN) 
			{
				RemindLbl.text = Client.GangMgr.GetFreeTime ();
				RemindLblTitle.text = CDataMgr.GetText (10203);
			}
		}
		else if (Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE || Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_READY)
		{
			RemindLbl.transform.parent.gameObject.SetActive (true);
			RemindLblTitle.gameObject.SetActive (false);
			RemindLbl.text = Client.GangMgr.GetBattleStartTime();
		}
	}

	void OnExit()
	{

		CClientSendMessage.SendGangBattleQuit ();
		

	}

	/// <summary>
	/// Index 1-my assumes exactly two camps, 0 and 1. For example, if Camp is 0, the enemy counts
	/// come from participants[1].
	/// </summary>
	void SetLeave()
	{

		if (Client.GangMgr.GangBattle == null)
			return;
		int my = Client.GangMgr.Camp;
		int leftCount = Client.GangMgr.GangBattle.participants [my].leftCount;
		int totlaCount = Client.GangMgr.GangBattle.participants [my].totalCount;
		LeaveFriends.SetText (false, totlaCount, leftCount);
		leftCount = Client.GangMgr.GangBattle.participants [1-my].leftCount;
		totlaCount = Client.GangMgr.GangBattle.participants [1-my].totalCount;
		LeaveEnemys.SetText (true, totlaCount, leftCount);

	}

	void SetBattleLife()
	{
		// The life balls show total and remaining lives from the local player's battle record.
		// Nothing changes if the record is missing.
		net_protocol.PBGangBattlePlayer pb = Client.GangMgr.GetBattlePlayer (Client.ClientRole.role_id);
		if (pb != null)
		{
			BallControl.InitLifeBall (pb.total_count, pb.left_count);
		}
	}
	protected void LateUpdate () 
	{
		// Input and battle logic are paused while the client is reconnecting.
		if (Singleton<Client>.Instance.CurrentState == EClientState.E_CS_Reconect)
		{
			return ;
		}

		if (Input.GetMouseButtonDown(0))
		{
			// Only clicks that land on no UI element become moves.
			if(false == UICamera.TouchPressObject)
			{
				Vector3 pos = mCamera2D.ScreenToWorldPoint(Input.mousePosition);
				Point goal = new Point();
				goal.x = pos.x;
				goal.y = pos.y;
				if(m_Player != null)
				{
					// The clicked world point is replaced by a valid point before the cursor
					// effect and the move use it.
					goal = GetValidPoint(goal);
					ShowCursorEffect(true, goal);
					m_Player.CMove.BeginGangBattleMove(goal);
				}
				
			}			
			
		}
		// The cursor marker is hidden once the player has no pending stop point, which means the
		// move has ended.
		if(m_Player != null && m_Player.CAction != null && m_Player.CAction.StopPoint == null)
		{
			ShowCursorEffect(false,null);
		}
        // SetState runs first so a player who has just left a protected state can be checked for
        // PvP in the same frame. UpdateBattleState then advances the phase timer.
        SetState();
		UpdateBattle ();

        UpdateBattleState();
		
	}



	/// <summary>
	/// Only the gang leader sees the member button, and only before the fight (NONE or READY). In
	/// every other case it stays hidden.
	/// </summary>
	void SetMemberState()
	{
		MemeberBtn.SetActive(false);
		if (Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE || Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_READY)
		{
			if (Client.GangCityMgr.Gang.IsLeader(Client.ClientRole.role_id))	
			{
				MemeberBtn.SetActive(true);
			}

			
		}
	}

    /// <summary>
    /// When time runs out, the state moves from countdown to START and from START to END,
    /// recomputing the range each time. The second check reads the updated state. If GetLeftTime
    /// still reports a negative value after the switch, both changes happen in one call.
    /// </summary>
    void UpdateBattleState()
    {
        if (Client.GangMgr.GetLeftTime() < 0 && Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_FIGHT_COUNTDOWN)
        {
            Client.GangMgr.BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START;
            SetRange(-1);
            
        }
        if (Client.GangMgr.GetLeftTime() < 0 && Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START)
        {
            Client.GangMgr.BattleState = ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_END;
            SetRange(-1);
           
        }
    }
    /// <summary>
    /// Works only when the local player's info exists and CanBattle is true. From NOENEMY the
    /// player goes back to normal. From SOUL the player also gets life restored from OldLife, a
    /// refreshed HUD, a reset range and the normal render mode. Either change is reported to the
    /// server.
    /// </summary>
    void SetState()
    {
        CPlayInfo info = null;
        if (Client.GangMgr.PlayerInfos.ContainsKey(Client.ClientRole.role_id))
        {
            info = Client.GangMgr.PlayerInfos[Client.ClientRole.role_id];
        }
        if (info == null || info != null && info.CanBattle() == false)
        {
            return;
        }
        if (info.CanBattle())
        {
            if (info.GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NOENEMY)
            {
                info.SetState(ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML);
        
                CClientSendMessage.SendGangBattleState(ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML);
            }
            else if (info.GetState() == ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_SOUL)
            {
                Client.GangMgr.Life = Client.GangMgr.OldLife;
                InitMainPlayerInfo(mPlayerInfo);
                SetRange();
                info.SetState(ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML);
                if (m_Player != null && m_Player.CAction != null && m_Player.CAction.SpriteRender != null)
                {
                  
                    m_Player.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
                }
                CClientSendMessage.SendGangBattleState(ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML);
            }
        }
    }
	/// <summary>
	/// Sends at most one PvP start request per two seconds, only during START and only while the
	/// local player has life. It checks enemies in dictionary order and stops at the first one
	/// close enough.
	/// </summary>
	void UpdateBattle()
	{
		if (m_bSendMessage == true) 
		{
			TimeSpan ti = DateTime.UtcNow - mBeginTime;
			if(ti.TotalSeconds >= 2)
			{
				m_bSendMessage = false;
			}
		}
		if (Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START
		    || m_bSendMessage == true
		    || Client.GangMgr.Life <= 0) 
		{
			return;
		}

		CPlayInfo info = null;
		if (Client.GangMgr.PlayerInfos.ContainsKey(Client.ClientRole.role_id))
        {
            info = Client.GangMgr.PlayerInfos[Client.ClientRole.role_id];
        }


		if (m_Player == null || info == null)
			return;

		if (info.CanBattle() == true
			&& Client.GangMgr.BattleState == ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_START)
		{
            // The range is recomputed each frame before enemies are checked.
            SetRange();
			Dictionary<long, ModelGameObject>.ValueCollection dict = m_EnemyNetPlayers.Values;
			foreach (ModelGameObject s in dict) {

                CPlayInfo sinfo = null;
                if (Client.GangMgr.PlayerInfos.ContainsKey(s.SessionId))
                {
                    sinfo = Client.GangMgr.PlayerInfos[s.SessionId];
                }
                // Enemies without info, or whose CanBattle is false, are skipped.
                if (sinfo == null || (sinfo != null && sinfo.CanBattle() == false))
                {

                }
                else
                {
                    float dx = m_Player.GObject.transform.position.x;
                    float dy = m_Player.GObject.transform.position.y;

                    float ds = s.GObject.transform.position.x;
                    float df = s.GObject.transform.position.y;
                    // This is a square check, not a distance. With the player at (0,0), an enemy
                    // at (60,-90) triggers a request, but one at (60,120) does not.
                    if (Mathf.Abs(dx - ds) < MIN_DIST && Mathf.Abs(dy - df) < MIN_DIST)
                    {
                        List<long> sessIds = new List<long>();
                        sessIds.Add(s.SessionId);
                        CClientSendMessage.SendGangBattlePvpStart(sessIds);
                        m_bSendMessage = true;
                        mBeginTime = DateTime.UtcNow;
                        break;
                    }
                }
			}

		}
		

	}

	/// <summary>
	/// Destroys every friend and enemy model and empties both maps. OnDestroy and OnDisconnect call
	/// it after DestroyAllPlayer.
	/// </summary>
	public void DestroyNetPlayer()
    {
        Dictionary<long, ModelGameObject>.ValueCollection objs = m_EnemyNetPlayers.Values;
        foreach (ModelGameObject obj in objs)
        {
            obj.DestroyAll();
        }
        m_EnemyNetPlayers.Clear();

        Dictionary<long, ModelGameObject>.ValueCollection objs1 = m_FriendNetPlayers.Values;
        foreach (ModelGameObject obj in objs1)
        {
            obj.DestroyAll();
        }
        m_FriendNetPlayers.Clear();
    }

    /// <summary>
    /// Removes the session from whichever map holds it. Unknown ids are ignored.
    /// </summary>
    void DestroryNetPlayer(long sessid)
    {
		if (m_EnemyNetPlayers.ContainsKey (sessid)) 
		{
			m_EnemyNetPlayers [sessid].DestroyAll ();
			m_EnemyNetPlayers.Remove (sessid);
		}
		if (m_FriendNetPlayers.ContainsKey (sessid))
		{
			m_FriendNetPlayers [sessid].DestroyAll ();
			m_FriendNetPlayers.Remove (sessid);
		}
			
    }
	void OnDisconnect()
	{
		DestroyAllPlayer();
		DestroyNetPlayer();
    }

	/// <summary>
	/// Maps winType to the local player's start state and render mode. 0 gives SOUL with additive
	/// rendering, or DEAD when no lives are left. 1 gives NOENEMY and 2 gives BATTLING, both with
	/// alpha blend. Any other value keeps NORAML. The state is stored with a third argument of 10,
	/// 1 or 0, and always sent to the server.
	/// </summary>
	void SetProtectedState(int winType)
	{
		if (m_Player == null)
			return;
		net_protocol.PlayerAttr palyerAtt = Client.GangMgr.GetPlayer (Client.ClientRole.role_id);
		//客户端保险
		if(palyerAtt != null && palyerAtt.state == 0)
		{
			palyerAtt.state = (int)ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML;
		}

		ENUM_PLAYER_STATE state = ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML;
        CPlayInfo info = null;
        if (Client.GangMgr.PlayerInfos.ContainsKey(Client.ClientRole.role_id))
        {
            info = Client.GangMgr.PlayerInfos[Client.ClientRole.role_id];
        }

        if (winType == 0)
        {
			if (m_Player != null && m_Player.CAction != null && m_Player.CAction.SpriteRender != null)
			{
				
				m_Player.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
			}

			state = ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_SOUL;
			net_protocol.PBGangBattlePlayer pb = Client.GangMgr.GetBattlePlayer (Client.ClientRole.role_id);
			if (pb != null)
			{
				if(pb.left_count == 0)
				{
					state = ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_DEAD;
				}
			}

            if (info != null)
            {
                info.SetData(state, DateTime.UtcNow, 10);
            }

                        
        }
        else if (winType == 1)
        {
			if (m_Player != null && m_Player.CAction != null && m_Player.CAction.SpriteRender != null)
			{
				
				m_Player.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
			}
            state = ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NOENEMY;
            if (info != null)
            {
                info.SetData(state, DateTime.UtcNow, 1);
            }
        }
        else if (winType == 2)
        {
			if (m_Player != null && m_Player.CAction != null && m_Player.CAction.SpriteRender != null)
			{
				
				m_Player.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;
			}
            state = ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_BATTLING;
            if (info != null)
            {
                info.SetData(state, DateTime.UtcNow, 0);
            }
        }

		// The kill label and the state message run on every path past the null-player check,
		// whatever winType is.
		KillNum.text = Client.GangMgr.KillCount.ToString();
		CClientSendMessage.SendGangBattleState (state);
	}
	/// <summary>
	/// A new player entering spawns any missing models; InitNetPlayer skips ids already in a map.
	/// The side counts are then refreshed.
	/// </summary>
	private void OnGangBattleEnterNotify() 
	{
		InitNetPlayer();
		SetLeave ();

	}
	/// <summary>
	/// When another player quits, that player's model is removed and the counts are updated. When
	/// the local player quits, the saved city position is restored, the battle manager is reset and
	/// the hall level is loaded.
	/// </summary>
	private void OnGangBattleQuitNotify(long sesid)
	{
		if (sesid != Client.ClientRole.role_id) 
		{
			DestroryNetPlayer (sesid);
			SetLeave ();
		} 
		else 
		{
			Client.ClientPos = Client.GangMgr.CityPos;
			Client.GangMgr.UnInit();
			Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);

		}
				
	}
	/// <summary>
	/// Fills the HUD from the local player's model and sends the current life to the server.
	/// Nothing happens if the UI or the model is missing.
	/// </summary>
	public  void InitMainPlayerInfo(UIPlayerInfo uiInfor)
	{
		ModelPlayer model = GetPlayerModel(m_iProSessionId);
		if (uiInfor !=  null &&  model != null)
		{
            uiInfor.SetHeadImg(model.Head_img);
			uiInfor.SetName((int)model.Level, model.Name);
			if(Client.GangMgr.GetLifePer() > 0)
			{
				uiInfor.SetLife (Client.GangMgr.GetOldLifePer(),Client.GangMgr.GetLifePer ());
			}
			else
			{
				uiInfor.Death(Client.GangMgr.GetOldLifePer());
			}
			uiInfor.SetLife (Client.GangMgr.GetOldLifePer(),Client.GangMgr.GetLifePer ());
			uiInfor.Visible = true;
			if(uiInfor.ChaImg.gameObject.activeSelf)
			{
				uiInfor.ChaImg.gameObject.SetActive(true);
			}
			CClientSendMessage.SendGangBattleLife (Client.GangMgr.Life);
            uiInfor.ResetAutoFight(null);
			
		}
	}


	
	public void InitLocalPlayer(bool isTmp)
	{
		base.InitLocalPlayer (isTmp);
			
	}
	/// <summary>
	/// Spawns a model, via a coroutine, for every participant except the local role. Players in any
	/// camp other than Camp are tinted red and flagged as enemies. netPlayerCount gives each spawn
	/// a running index.
	/// </summary>
	public void InitNetPlayer()
	{
		int netPlayerCount = 0;
		if (Client.GangMgr.GangBattle == null)
			return;
		for (int i=0;i < Client.GangMgr.GangBattle.participants.Count;i++) 
		{
			bool CheckMonster = i == Client.GangMgr.Camp?false:true;
			foreach (net_protocol.PBGangBattlePlayer netPlayer in   Client.GangMgr.GangBattle.participants[i].players)
			{
				if(netPlayer.player.role_id != Client.ClientRole.role_id)
				{
					// A position with both x and y at or below zero counts as unset, and is
					// replaced by that camp's initial position.
					if (netPlayer.player.cityPosition.x <=0 && netPlayer.player.cityPosition.y <=0)
					{
						Vector3 tmpPos = Client.GangMgr.GetInitPos (i);						
						netPlayer.player.cityPosition.x = tmpPos.x;
						netPlayer.player.cityPosition.y = tmpPos.y;
						netPlayer.player.cityPosition.z = tmpPos.z;
					}

					Color tCol = Color.white;
					if(CheckMonster)
					{
						tCol = Color.red;
					}

					StartCoroutine (StartInitNetPlayer (netPlayer.player, netPlayerCount,tCol,CheckMonster));
					netPlayerCount++;
				}
			}

		}

	}

    /// <summary>
    /// Searches every camp for the record whose role_id matches, and returns null when the battle
    /// data or the record is missing.
    /// </summary>
    net_protocol.PBGangBattlePlayer GetgangBattlePlayer(long sessionid)
    {
        if (Client.GangMgr.GangBattle == null)
            return null;
        for (int i = 0; i < Client.GangMgr.GangBattle.participants.Count; i++)
        {          
            foreach (net_protocol.PBGangBattlePlayer netPlayer in Client.GangMgr.GangBattle.participants[i].players)
            {
                if (netPlayer.player.role_id == sessionid)
                {
                    return netPlayer;
                }
            }

        }
        return null;
    }

    protected override void StartInitNetPlayerCallback(object userData)
    {
		// Unity's overloaded null check catches callbacks that arrive after this component is
		// destroyed.
		if (this == null || this.gameObject == null)
			return;

        base.StartInitNetPlayerCallback(userData);
        ModelGameObject model = userData as ModelGameObject;
        if (model == null)
            return;
        net_protocol.PlayerAttr player = Client.GangMgr.GetPlayer(model.SessionId);
        SetNetPlayerState(player);
        if(model.CityPlayerControl != null)
            model.CityPlayerControl.InitCityStand();
    }

    /// <summary>
    /// Returns false only when the id already exists in the chosen map. It still returns true when
    /// nothing is created because the id is not positive, the model is null or CreatePlayer fails.
    /// </summary>
    public override bool InitNetPlayer(int dir, long sessionId, ModelPlayer model, int index, string sbody, string swepon, Vector3 pos, bool bShowAttackCity, Color color, bool IsEnemy = false)
    {
		Dictionary<long, ModelGameObject> dic = null;
		if (IsEnemy) 
		{
			dic = m_EnemyNetPlayers;
		} 
		else 
		{
			dic = m_FriendNetPlayers;
		}
		if (dic.Count > 0 && dic.ContainsKey(sessionId))
		{
			return false;
		}
	

		if (sessionId > 0)
		{
			if (model != null)
			{
				ModelGameObject pm = CreatePlayer(sessionId, model, sbody, swepon, pos, true, bShowAttackCity);
				if (pm != null)
				{
					pm.Valid = true;
					pm.Working = true;
					// The direction is negated before it is applied, and the depth is updated
					// after it.
					pm.CMove.ActionControl.SetDir(dir * -1, 1, true);
					pm.CMove.ActionControl.UpdateDepth();
					pm.SetSendMsg(false);	

                    pm.CAction.m_bCheckRange = false;
                    pm.CAction.MoveRandom = true;

					PlayerRankAndVip (pm,color);
					Debug.Log("InitNetPlayer");
                    net_protocol.PlayerAttr player = Client.GangMgr.GetPlayer(pm.SessionId);
                    SetNetPlayerState(player);

					// The local role is never stored in either map, and GetGameObject returns
					// m_Player for it.
					if(sessionId != Client.ClientRole.role_id)
					{
						if (!dic.ContainsKey (sessionId))
						{
							dic.Add (sessionId, pm);
						}					
					}	

                    net_protocol.PBGangBattlePlayer pb = GetgangBattlePlayer(sessionId);
                    if (pb != null)
                    {
                        // The animation set is chosen in order: "stand1/run" by default, then
                        // "stand2/run2" for a challenge count of 2 when ShowSoul is on. The wing
                        // set "stand3/run3" is checked last, so it wins over both.
                        pm.CMove.ActionControl.CityDefaultAction = "stand1";
                        pm.CMove.m_sRunAction = "run";
                        int occupation = pb.player.upgradedOccupation;
                        occupation = Client.ChallengeMgr.GetChallengeCount(occupation);
                        if (occupation == 2 && ShowSoul)
                        {
                            pm.CMove.ActionControl.CityDefaultAction = "stand2";
                            pm.CMove.m_sRunAction = "run2";
                        }
                        if (WDB_WingConfig.ShouldShowCityFly(pb.player.wing))
                        {
                            pm.CMove.ActionControl.CityDefaultAction = "stand3";
                            pm.CMove.m_sRunAction = "run3";
                        }
                        if (pb.player.displaySoul == 1)
                        {
                            CItem s = new CItem();
                            s.Init(pb.player.equipSoul);
                            // The soul is attached only when its star count and the local role's
                            // level reach game config values 197 and 199, and ShowSoul is on.
                            if (s != null && s.ConstGhost != null && s.ConstGhost.GetStarNum() >= CDataMgr.GetGameConfig(197) && Client.ClientRole.level >= CDataMgr.GetGameConfig(199) && ShowSoul)
                            {
                                CreatePlayerSoul(pb.player.equipSoul, pm, sessionId);
                            }
                        }

                    }	
				}
			}
		}
       
		return true;
    }

    /// <summary>
    /// Looks up the local player first, then friends, then enemies. Returns null for an unknown id.
    /// </summary>
    public override ModelGameObject GetGameObject(long sessionId)
    {
        if (Client.ClientRole.role_id == sessionId)
        {
            return m_Player;
        }
        else if (m_FriendNetPlayers.ContainsKey(sessionId))
        {
            return m_FriendNetPlayers[sessionId];
        }
        else if (m_EnemyNetPlayers.ContainsKey(sessionId))
        {
            return m_EnemyNetPlayers[sessionId];
        }
        return null;
    }

    /// <summary>
    /// Clears the attack effect, then sets visuals by state. INIT, DEAD and SOUL render additive.
    /// DEAD and SOUL also move the model back to its camp's initial position. NOENEMY and NORAML
    /// use alpha blend. BATTLING turns the attack effect back on.
    /// </summary>
    void SetNetPlayerState(net_protocol.PlayerAttr player)
    {
       
        if (player == null)
        {
            return;
        }

        ModelGameObject model = GetGameObject(player.role_id);
        if (model == null)
        {
            return;
        }
        model.PlayAttackEffect(false);
        switch ((ENUM_PLAYER_STATE)player.state)
        {
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_INIT:
                {
					if (model != null && model.CAction != null && model.CAction.SpriteRender != null)
					{
						model.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
						
					}
                }
                break;
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NOENEMY:
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_NORAML:
                {

					if (model != null && model.CAction != null && model.CAction.SpriteRender != null)
					{
						model.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_AlphaBlend;

					}

                }
               
                break;
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_DEAD:
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_SOUL:
                {
                    int camp = Client.GangMgr.GetCamp(player.role_id);
                    Vector3 pos = Client.GangMgr.GetInitPos(camp);
                    model.GObject.transform.position = pos;
					if (model != null && model.CAction != null && model.CAction.SpriteRender != null)
					{
						model.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
						
					}
                    print("mo.GObject.transform.position ="+pos);
                }
                break;
            case ENUM_PLAYER_STATE.ENUM_PLAYER_STATE_BATTLING:
                {
                    model.PlayAttackEffect(true);
                }
                break;
        }
    }



    /// <summary>
    /// A state change from the server updates that player's model through the same path used at
    /// spawn.
    /// </summary>
    void OnGangBattleState(net_protocol.PlayerAttr player)
    {
        print("OnGangBattleState");
        SetNetPlayerState(player);
    }
    /// <summary>
    /// After a PvP fight ends, the local life balls and both side counts are refreshed.
    /// </summary>
    void OnGangBattlePvpEnd()
    {
		SetBattleLife ();
		SetLeave ();
	
    }

    /// <summary>
    /// When the fight phase starts, the movement range is recomputed and the leader's member button
    /// is hidden.
    /// </summary>
    void OnGangBattleFight()
    {
        SetRange(-1);
		SetMemberState ();
    }




	void OnGangBattleFightCountDown()
	{
		SetMemberState();
	}

    /// <summary>
    /// Opens the summary only when an award has arrived and is not already shown. It then clears
    /// the stored award so it is not shown a second time.
    /// </summary>
    void OnGangBattleAward()
    {
        if (Client.GangMgr.GangBattleAward == null)
        {
            return;
        }
        
        if (Client.GangMgr.RecieveAwardMsg && !Client.GangMgr.ShowAwardUI)
        {            
			GameObject go = Client.DoUINodeShow ("SummaryUI",true);
			if(go != null)
			{
				GangBattleSummary cs = go.GetComponentInChildren<GangBattleSummary>();
				cs.Init (Client.GangMgr.GangBattleAward);

			}
			Client.GangMgr.ClearAward ();
        }
    }

}

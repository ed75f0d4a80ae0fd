/*
 * Runs the PVP UI scene. Awake records a static instance and wires the PVP client's events to the
 * hall, room, ZSZZ, ladder and async arena panels. It also picks a starting look from the client's
 * last state, and then Start opens the panel chosen by openPvpType. A disconnect handler shows a
 * message box that leads back to login. OnDestroy undoes the wiring, clears the PVPManager and
 * resets the static instance, while Update ticks the shared client every frame.
 */
using UnityEngine;
using net_protocol;


public class PVPController : MonoBehaviour
{
	public GameObject m_PvpBack;
	public GameObject m_PvpHall;
	public GameObject m_PvpRoleInfo;
	public GameObject m_PvpAsync;
    public GameObject m_PvpZSZZBtn;
	public PVPHall m_Hall;
	public PVPRoom m_Room;
	public PVPAsync m_Async;
	public ScreenEffect m_Effect;


    /// <summary>
    /// These are public but hidden from the inspector, and Awake builds delegates from their
    /// methods, so both must be assigned before Awake runs.
    /// </summary>
    [HideInInspector]
    public PVPZSZZController mPvpZSZZ;
    [HideInInspector]
    public PVPLadderController mPvpLader;
    /// <summary>
    /// Set by the first controller to wake and cleared in OnDestroy; PVPCreate reaches the shared
    /// PVPManager through it.
    /// </summary>
    public static PVPController mSelf;

	private PVPManager m_PvpMgr;
	public PVPManager PvpMgr 
	{
		set
		{
			m_PvpMgr = value;
		}
		// The manager is created on first read, and assigning null makes the next read build a new
		// one.
		get
		{
			if(m_PvpMgr==null)
			{
				m_PvpMgr = new PVPManager();
			}
			return m_PvpMgr;
		}
	}

    void Awake()
    {
        if(mSelf == null)
        {
            mSelf = this;
        }
        // Each subscription here has a matching removal in OnDestroy, and the two lists must stay
        // in step so the PVP client stops calling these panels once the scene is gone.
        Client.Pvp.PvpCountChanged +=new PVP.OnPvpCountChanged(m_Hall.OnPvpCountChanged);
        Client.Pvp.RoomList +=new PVP.OnRoomList(m_Hall.OnRoomList);
        Client.Pvp.RoomCreated +=new PVP.OnRoomCreated(m_Room.OnRoomCreated);
        Client.Pvp.RoomFastEntered +=new PVP.OnRoomFastEntered(m_Room.OnRoomFastEntered);
        Client.Pvp.RoomPlayers +=new PVP.OnRoomPlayers(m_Room.OnRoomPlayers);
        Client.Pvp.RoomOuted += new PVP.OnRoomOuted(m_Room.OnRoomOuted);
        Client.Pvp.SeatMoved +=new PVP.OnSeatMoved(m_Room.OnSeatMoved);
        Client.Pvp.PlayerReadyed +=new PVP.OnPlayerReadyed(m_Room.OnPlayerReadyed);
        Client.Pvp.KickRole +=new PVP.OnKickRole(m_Room.OnKickRole);

        Client.Pvp.PvpEnterZSZZ += new PVP.OnPvpEnterZSZZ(mPvpZSZZ.OnEnterPvpZSZZ);
        Client.Pvp.ZSZZQuitMatch += new PVP.OnZSZZQuitMatch(mPvpZSZZ.OnQuitMatch);
	    Client.Pvp.ZSZZEnterMatch += new PVP.OnZSZZEnterMatch(mPvpZSZZ.EnterMatch);
	    Client.Pvp.ZSZZMatchSuccess += new PVP.OnZSZZMatchSuccess(mPvpZSZZ.OnSuccessMatch);

        Client.Pvp.LadderQuitMatch += new PVP.OnLadderQuitMatch(mPvpLader.OnQuitMatch);
        Client.Pvp.LadderEnterMatch += new PVP.OnLadderEnterMatch(mPvpLader.EnterMatch);
        Client.Pvp.LadderMatchSuccess += new PVP.OnLadderMatchSuccess(mPvpLader.OnSuccessMatch);

        Client.Pvp.ArenaOpened +=new PVP.OnArenaOpened(m_Async.OnArenaOpened);
        Client.Pvp.ArenaRecord +=new PVP.OnArenaRecord(m_Async.OnArenaRecord);
        Client.Pvp.ArenaEnded +=new PVP.OnArenaEnded(m_Async.OnArenaEnded);
        Client.Pvp.ArenaCountChanged +=new PVP.OnArenaCountChanged(m_Async.OnArenaCountChanged);

        // Coming from the hall sets the room type to TP_Pvp and applies the screen effect, coming
        // from PVP changes nothing, and coming from async PVP shows the same three panels as
        // OpenPvpAsync.
        if(Singleton<Client>.Instance.LastState==EClientState.E_CS_Hall)
        {
            Client.Pvp.RoomTP = PVP_RoomType.TP_Pvp;
            m_Effect.Apply(null);
        }
        else if(Singleton<Client>.Instance.LastState==EClientState.E_CS_PVP)
        {
            //none
        }
		else if(Singleton<Client>.Instance.LastState==EClientState.E_CS_PVPAsync)
		{
			m_PvpBack.SetActive(true);
			m_PvpRoleInfo.SetActive(true);
			m_PvpAsync.SetActive(true);
		}
	
    }

    void OnEnable()
    {
        // The handler is removed again in both OnDisable and OnDestroy, so the disconnect box only
        // appears while this controller is enabled.
        Singleton<Client>.Instance.NetDisconnect +=new Client.OnDisconnect(CloseOnDisconnect);
    }

    void OnDestroy()
    {
        // A new delegate with the same target and method compares equal to the one added in Awake,
        // so -= removes it.
        Client.Pvp.PvpCountChanged -=new PVP.OnPvpCountChanged(m_Hall.OnPvpCountChanged);
        Client.Pvp.RoomList -=new PVP.OnRoomList(m_Hall.OnRoomList);
        Client.Pvp.RoomCreated -=new PVP.OnRoomCreated(m_Room.OnRoomCreated);
        Client.Pvp.RoomFastEntered -=new PVP.OnRoomFastEntered(m_Room.OnRoomFastEntered);
        Client.Pvp.RoomPlayers -=new PVP.OnRoomPlayers(m_Room.OnRoomPlayers);
        Client.Pvp.RoomOuted -= new PVP.OnRoomOuted(m_Room.OnRoomOuted);
        Client.Pvp.SeatMoved -=new PVP.OnSeatMoved(m_Room.OnSeatMoved);
        Client.Pvp.PlayerReadyed -=new PVP.OnPlayerReadyed(m_Room.OnPlayerReadyed);
        Client.Pvp.KickRole -=new PVP.OnKickRole(m_Room.OnKickRole);

        Client.Pvp.PvpEnterZSZZ -= new PVP.OnPvpEnterZSZZ(mPvpZSZZ.OnEnterPvpZSZZ);
        Client.Pvp.ZSZZQuitMatch -= new PVP.OnZSZZQuitMatch(mPvpZSZZ.OnQuitMatch);
        Client.Pvp.ZSZZEnterMatch -= new PVP.OnZSZZEnterMatch(mPvpZSZZ.EnterMatch);
        Client.Pvp.ZSZZMatchSuccess -= new PVP.OnZSZZMatchSuccess(mPvpZSZZ.OnSuccessMatch);

        Client.Pvp.LadderQuitMatch -= new PVP.OnLadderQuitMatch(mPvpLader.OnQuitMatch);
        Client.Pvp.LadderEnterMatch -= new PVP.OnLadderEnterMatch(mPvpLader.EnterMatch);
        Client.Pvp.LadderMatchSuccess -= new PVP.OnLadderMatchSuccess(mPvpLader.OnSuccessMatch);
        
        Client.Pvp.ArenaOpened -=new PVP.OnArenaOpened(m_Async.OnArenaOpened);
        Client.Pvp.ArenaRecord -=new PVP.OnArenaRecord(m_Async.OnArenaRecord);
        Client.Pvp.ArenaEnded -=new PVP.OnArenaEnded(m_Async.OnArenaEnded);
        Client.Pvp.ArenaCountChanged -=new PVP.OnArenaCountChanged(m_Async.OnArenaCountChanged);

        Singleton<Client>.Instance.NetDisconnect -=new Client.OnDisconnect(CloseOnDisconnect);
        // Reading PvpMgr creates a manager if none exists, so Clear always has one to act on.
        PvpMgr.Clear();
        mSelf = null;
    }

	void Start () {
        Client.DoEnterPVPUIScene();
        // Any openPvpType other than these four cases opens no panel.
        switch (Singleton<Client>.Instance.openPvpType)
        {
            case ENUM_OPENPVP_TYPE.ENUM_OPENPVP_PRACTICE:
                OpenPvpHall();
                break;
            case ENUM_OPENPVP_TYPE.ENUM_OPENPVP_ASYNC:
                OpenPvpAsync();
                break;
            case ENUM_OPENPVP_TYPE.ENUM_OPENPVP_ZSDT:
                mPvpZSZZ.EnterPvP();
                break;
            case ENUM_OPENPVP_TYPE.ENUM_OPENPVP_LADDER:
                mPvpLader.EnterPvP();
                break;
        }
	}
	

	void Update () {
        Singleton<Client>.Instance.Update();
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.NetDisconnect -= new Client.OnDisconnect(CloseOnDisconnect);
    }
    void CloseOnDisconnect()
    {
        MessageBox show = new MessageBox();
        // The button loads the login scene, and assets are unloaded as soon as the box is shown,
        // not after the click.
        show.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("ConnectError1", ""), gameObject, delegate()
        {
            Singleton<Client>.Instance.AsyncLoadLevel("LoginUI", EClientState.E_CS_Login);
            return;
        }, Singleton<InnerLocalization>.Instance.GetLocalizationText("Retry", ""));
        Resources.UnloadUnusedAssets();
    }
    void OnPvpPracticeBtn()
    {
        // PVPCreate sends Client.Pvp.RoomTP as the room type when it opens a room, so this choice
        // carries into later room creation.
        Client.Pvp.RoomTP = PVP_RoomType.TP_Pvp_Practice;
        Client.Pvp.DoEnterPvpPractice();
    }
   
	private void OpenPvpHall()
	{
		m_PvpBack.SetActive(true);
		m_PvpRoleInfo.SetActive(true);
		m_PvpHall.SetActive(true);
	}
	private void OpenPvpAsync()
	{
		m_PvpBack.SetActive(true);
		m_PvpRoleInfo.SetActive(true);
		m_PvpAsync.SetActive(true);
	}

}

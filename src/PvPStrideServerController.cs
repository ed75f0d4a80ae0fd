/*
 * Switches the stride PvP screen between its panels according to the current state held by
 * Client.PvStrideMgr. Client and manager events are subscribed in Awake and removed in OnDestroy.
 * A state change calls RefreshUI and a room change calls EnterOrQuitRoomUI. Both first hide all
 * ten panels and then show only those that fit. When the player is in the room, RefreshUI also
 * sends the matching match or ready message, and Update drives the client's own Update once per
 * frame.
 */
using UnityEngine;
using net_protocol;

public class PvPStrideServerController : MonoBehaviour {

	//玩家属性UI
	public GameObject RoleInfoUI;
	//PVS积分赛UI
	public GameObject PvsIntegralUI;
	//PVS不战斗UI
	public GameObject PvsNoBattleUI;
	//PVS排位赛UI
	public GameObject PvsRankBattleUI;
	//PVS争霸赛UI
	public GameObject PvsFinalBattleUI;
	public GameObject PvsRoom;
	//PVS其他玩家属性UI
	public GameObject PvsRoleAttUI;
	//PVS排行榜(PVS特有)
	public GameObject ScoreRankUI;
	//PVS商店(PVS特有)
	public GameObject ShopUI;
	//PVS规则(PVS特有)
	public GameObject RuleUI;

	void Awake()
	{
		Singleton<Client>.Instance.QuitPvStride += new Client.OnQuitPvStride(OnQuitPvStride);
		Singleton<Client>.Instance.PvStrideStateChange += new Client.OnPvStrideStateChange(OnPvStrideStateChange);
		Client.PvStrideMgr.RoomStateChange += new PvStrideManager.OnRoomStateChange(OnRoomStateChange);
		Singleton<Client>.Instance.GetPlayerDetail += new Client.OnGetPlayerDetail(OnGetPlayerDetail);
	}

	void OnDestroy()
	{
		// Removing a freshly built delegate works because delegates compare equal by target and
		// method.
		Singleton<Client>.Instance.QuitPvStride -= new Client.OnQuitPvStride(OnQuitPvStride);
		Singleton<Client>.Instance.PvStrideStateChange -= new Client.OnPvStrideStateChange(OnPvStrideStateChange);
		Client.PvStrideMgr.RoomStateChange -= new PvStrideManager.OnRoomStateChange(OnRoomStateChange);
		Singleton<Client>.Instance.GetPlayerDetail -= new Client.OnGetPlayerDetail(OnGetPlayerDetail);
	}

    void Start()
    {
		//进来的时候就刷新一下UI
		RefreshUI(Client.PvStrideMgr.CurPvsState);
    }
	
	void OnQuitPvStride()
	{
		Client.PvStrideMgr.QuitPvStrideUI();
	}
	
	void OnPvStrideStateChange()
	{
		RefreshUI(Client.PvStrideMgr.CurPvsState);
	}
	
	void OnRoomStateChange()
	{
		EnterOrQuitRoomUI(Client.PvStrideMgr.CurPvsState);
	}

	void RefreshUI(PVS_State state)
	{
		PvsNoBattleUI.SetActive(false);
		PvsIntegralUI.SetActive(false);
		PvsRankBattleUI.SetActive(false);
		RoleInfoUI.SetActive(false);
		PvsFinalBattleUI.SetActive(false);
		PvsRoom.gameObject.SetActive(false);
		PvsRoleAttUI.SetActive(false);
		ScoreRankUI.SetActive(false);
		ShopUI.SetActive(false);
		RuleUI.SetActive(false);

		// A state outside the four cases leaves every panel hidden.
		switch (state)
		{
			case PVS_State.Pvs_NoBattle:
				PvsNoBattleUI.SetActive(true);
				break;
			case PVS_State.Pvs_IntegralBattle:
				PvsIntegralUI.SetActive(true);
				RoleInfoUI.SetActive(true);
				// In the room, the integral state requests a score-game match, while the rank and
				// final states below both send the ranking ready message.
				if (Client.PvStrideMgr.bAtPvsRoom == true)
				{
					Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_SCOREGAME_MATCH);
				}
				break;
			case PVS_State.Pvs_RankBattle:
				PvsRankBattleUI.SetActive(true);
				if (Client.PvStrideMgr.bAtPvsRoom == true)
				{
					Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_RANKINGGAME_READY);
				}
				break;
			case PVS_State.Pvs_FinalBattle:
				PvsFinalBattleUI.SetActive(true);
				if (Client.PvStrideMgr.bAtPvsRoom == true)
				{
					Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_RANKINGGAME_READY);
				}
				break;
		}
	}

	void EnterOrQuitRoomUI(PVS_State state)
	{
		PvsNoBattleUI.SetActive(false);
		PvsIntegralUI.SetActive(false);
		PvsRankBattleUI.SetActive(false);
		RoleInfoUI.SetActive(false);
		PvsFinalBattleUI.SetActive(false);
		PvsRoom.gameObject.SetActive(false);
		PvsRoleAttUI.SetActive(false);
		ScoreRankUI.SetActive(false);
		ShopUI.SetActive(false);
		RuleUI.SetActive(false);

		// Inside the room only the room panel shows; outside it the panel for the current state
		// returns, and the no-battle state shows nothing.
		if (Client.PvStrideMgr.bAtPvsRoom == true)
		{
			PvsRoom.gameObject.SetActive(true);
		}
		else
		{
			if (Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_IntegralBattle)
			{
				PvsIntegralUI.SetActive(true);
				RoleInfoUI.SetActive(true);
			}
			if (Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_RankBattle)
			{
				PvsRankBattleUI.SetActive(true);
			}
			if (Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_FinalBattle)
			{
				PvsFinalBattleUI.SetActive(true);
			}
		}
	}

	void OnPvsRoleAttrUIOpen(PlayerAttr attr)
	{
		PvsRoleAttUI.SetActive(true);
	}

	void Update()
	{
		// The client's per-frame work runs from this component, so it stops while this object is
		// inactive or destroyed.
		Singleton<Client>.Instance.Update();
	}

    void OnCloseRule() 
    {
        RuleUI.SetActive(false);
    }

	void OnGetPlayerDetail(OtherPlayerInfo info)
	{
		// The add-friend button is turned off before the info is handed to the equipment view,
		// then the attribute panel is shown.
		info.IsShowAddFriendBtn = false;
		PlayerEquipController.PreSetPlayerInfo(info);
		PvsRoleAttUI.SetActive(true);
	}
}

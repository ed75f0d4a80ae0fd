/*
 * Drives the PVP room panel. When enabled, it builds seat widgets for the current room type into
 * the shared PvpMgr.Players list. Its public handlers then fill, move, mark ready or master, and
 * clear those seats as room events arrive. A seat's list index is its seat number, so every
 * Players[seat] lookup depends on OnEnable having run with the right Type. Every three seconds it
 * also reports the local ping, and leaving the room destroys the seats and returns to the hall
 * panels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PVPRoom : MonoBehaviour
{
	public GameObject m_PvpBack;

	public GameObject m_PvpHall;

	public GameObject m_PvpRoleInfo;

	public GameObject m_PvpCreate;

	public GameObject m_PlayerPrefab;

	public UILabel m_RoomName;

	public UILabel m_PvpReady;

	private Transform m_Transform;

	public GameObject kakaoFriBtn;

	public GameObject kakaoFriCon;

	/// <summary>
	/// Paired with OnDestroy, which removes this handler and cancels the ping call that starts one
	/// second after Awake and repeats every three seconds.
	/// </summary>
	private void Awake()
	{
		Singleton<Client>.Instance.RoomPingNotify += OnRoomPingNotify;
		InvokeRepeating("ChangeSelfText", 1f, 3f);
		m_Transform = transform;
	}

	/// <summary>
	/// Seats are rebuilt on every enable, and the list is cleared first so seat numbers restart at
	/// 0. Type 1 gives seats 0 (left) and 1 (right). Type 2 gives four seats, with even numbers on
	/// the left and odd on the right. Any other Type leaves the list empty.
	/// </summary>
	private void OnEnable()
	{
		PVPController.mSelf.PvpMgr.Clear();
		if (PVPController.mSelf.PvpMgr.Type == 1)
		{
			AddSeat(new Vector3(-260f, -28f, 0f), true);
			AddSeat(new Vector3(244f, -28f, 0f), false);
		}
		else if (PVPController.mSelf.PvpMgr.Type == 2)
		{
			AddSeat(new Vector3(-379f, 18f, 0f), true);
			AddSeat(new Vector3(379f, 18f, 0f), false);
			AddSeat(new Vector3(-200f, -35f, 0f), true);
			AddSeat(new Vector3(200f, -35f, 0f), false);
		}
	}

	private void OnDestroy()
	{
		Singleton<Client>.Instance.RoomPingNotify -= OnRoomPingNotify;
		CancelInvoke("ChangeSelfText");
	}

	private void OnRoomPingNotify(long roleid, int time)
	{
		PVPPing.changeText(PVPController.mSelf.PvpMgr.Players, roleid, time);
	}

	/// <summary>
	/// Sends the same netPing twice, once as a room broadcast with the local role id and once as a
	/// player ping report. It then feeds the value to OnRoomPingNotify so the local seat updates
	/// too.
	/// </summary>
	private void ChangeSelfText()
	{
		UsPingNotify pInfo = default(UsPingNotify);
		pInfo.time = Singleton<Client>.Instance.netPing;
		pInfo.role_id = Client.ClientRole.role_id;
		Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOM_BROADCAST, NetOpcodes_S2CEnum.S2C_ROOOM_PING_NOTIFY, UsStructTo.StructToBytes(pInfo));
		net_protocol.PBInt pInt = new net_protocol.PBInt();
		pInt.int_value = Singleton<Client>.Instance.netPing;
		Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_PLAYER_PING_TIME, pInt);
		OnRoomPingNotify(Client.ClientRole.role_id, Singleton<Client>.Instance.netPing);
	}

	/// <summary>
	/// The seat number is the list index at the moment of adding, so seats must be added in layout
	/// order. Reset leaves the new seat empty and hidden.
	/// </summary>
	private void AddSeat(Vector3 vPos, bool left)
	{
		GameObject gObj = UnityEngine.Object.Instantiate(m_PlayerPrefab) as GameObject;
		Transform trans = gObj.transform;
		trans.parent = m_Transform;
		Vector3 pScale = trans.localScale;
		pScale.x = 1f;
		pScale.y = 1f;
		pScale.z = 1f;
		trans.localScale = pScale;
		trans.localPosition = vPos;
		PVPRoomPlayer roomPlayer = gObj.GetComponent<PVPRoomPlayer>();
		PVPController.mSelf.PvpMgr.Players.Add(roomPlayer);
		roomPlayer.seat = PVPController.mSelf.PvpMgr.Players.Count - 1;
		Transform transform = roomPlayer.m_SpriteRole.transform;
		Quaternion localRotation = transform.localRotation;
		localRotation.y = ((!left) ? 180 : 0);
		transform.localRotation = localRotation;
		roomPlayer.Reset();
	}

	/// <summary>
	/// Handles the local player creating a room: it switches panels, marks the client as master and
	/// fills seat 0 from the local role.
	/// </summary>
	public void OnRoomCreated(int roomId)
	{
		if (m_PvpCreate.activeSelf)
		{
			m_PvpCreate.SetActive(false);
		}
		if (!m_PvpBack.activeSelf)
		{
			m_PvpBack.SetActive(true);
		}
		if (m_PvpHall.activeSelf)
		{
			m_PvpHall.SetActive(false);
			m_PvpHall.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
		}
		if (m_PvpRoleInfo.activeSelf)
		{
			m_PvpRoleInfo.SetActive(false);
		}
		// Activating here runs OnEnable at once, which creates the seats that Players[0] below
		// relies on.
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		PVPController.mSelf.PvpMgr.IsMaster = true;
		PVPRoomPlayer firstSeat = PVPController.mSelf.PvpMgr.Players[0];
		net_protocol.PlayerAttr attr = new net_protocol.PlayerAttr();
		attr.role_id = Client.ClientRole.role_id;
		attr.name = Client.ClientRole.name;
		attr.level = Client.ClientRole.level;
		attr.occupation = Client.ClientRole.occupation;
		attr.prestige = Client.ClientRole.prestige;
		attr.battleAttr = Client.CurPlayerBattleAttr;
		attr.pvp_win = Client.Pvp.PvpWinCount;
		attr.pvp_lose = Client.Pvp.PvpLostCount;
		attr.equipGroupId = Client.ClientRole.equipGroupId;
		attr.fashion_id = Client.ClientRole.fashion_id;
		attr.fashion_battle_id = Client.ClientRole.fashion_battle_id;
		attr.fairy_display_id = Client.ClientRole.fairy_display_id;
		attr.specialIdArray.AddRange(InventoryHelper.GetRoleEquipSpecialIds());
		if (Client.MercenaryMgr.CurBattleMercenary != null)
		{
			attr.mercenary_attr_items.Clear();
			for (int i = 0; i < Client.MercenaryMgr.CurBattleMercenary.Count; i++)
			{
				net_protocol.PBMercenaryAttr bmerattr = new net_protocol.PBMercenaryAttr();
				bmerattr.mercenary_id = Client.MercenaryMgr.CurBattleMercenary[i].MercenaryID;
				attr.mercenary_attr_items.Add(bmerattr);
			}
		}
		CItem bodyItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
		if (bodyItem != null)
		{
			attr.body = bodyItem.GetID();
		}
		CItem weaponItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
		if (weaponItem != null)
		{
			attr.weapon = weaponItem.GetID();
		}
		// A valid fashion overrides the body and weapon ids taken from the equip bag just above.
		FashionData fashionData = new FashionData(Client.ClientRole);
		if (fashionData.IsValid)
		{
			attr.body = Singleton<Client>.Instance.RedEquipView.body_item_id;
			attr.weapon = Singleton<Client>.Instance.RedEquipView.weapon_item_id;
		}
		firstSeat.Init(attr, true, true);
		m_RoomName.text = CDataMgr.GetText(EClientText.E_CT_8715) + roomId;
		m_PvpReady.text = CDataMgr.GetText(EClientText.E_CT_30031);
		Singleton<Client>.Instance.openPvpType = ENUM_OPENPVP_TYPE.ENUM_OPENPVP_PRACTICE;
	}

	/// <summary>
	/// Type must be set before OnRoomPlayers activates the panel, because OnEnable reads it to
	/// decide how many seats to build. A size other than 2 or 4 keeps the previous Type.
	/// </summary>
	public void OnRoomFastEntered(net_protocol.PBPvpRoom room, List<net_protocol.PBRoomPlayer> players)
	{
		m_RoomName.text = CDataMgr.GetText(EClientText.E_CT_8715) + room.id;
		if (room.size == 2)
		{
			PVPController.mSelf.PvpMgr.Type = 1;
		}
		else if (room.size == 4)
		{
			PVPController.mSelf.PvpMgr.Type = 2;
		}
		OnRoomPlayers(players);
	}

	public void OnRoomPlayers(List<net_protocol.PBRoomPlayer> players)
	{
		if (m_PvpHall.activeSelf)
		{
			m_PvpHall.SetActive(false);
		}
		if (!m_PvpBack.activeSelf)
		{
			m_PvpBack.SetActive(true);
		}
		if (m_PvpRoleInfo.activeSelf)
		{
			m_PvpRoleInfo.SetActive(false);
		}
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		// Each server seat index is used directly as a list index. isMaster and isReday count 0 as
		// false and any other value as true.
		foreach (net_protocol.PBRoomPlayer player in players)
		{
			PVPRoomPlayer seatPlayer = PVPController.mSelf.PvpMgr.Players[player.seat];
			seatPlayer.Init(player.player, (player.isMaster == 0) ? false : true, (player.isReday == 0) ? false : true);
		}
		Singleton<Client>.Instance.openPvpType = ENUM_OPENPVP_TYPE.ENUM_OPENPVP_PRACTICE;
	}

	/// <summary>
	/// Copies the moving player's seat into the target seat, then empties the old seat. The break
	/// matters: after Set, the target seat holds the same role id, so a later target seat would
	/// otherwise match again in this loop.
	/// </summary>
	public void OnSeatMoved(long roleId, int seat)
	{
		foreach (PVPRoomPlayer player in PVPController.mSelf.PvpMgr.Players)
		{
			if (player.m_Attr != null && player.m_Attr.role_id == roleId)
			{
				if (player.seat < 0 || player.seat >= PVPController.mSelf.PvpMgr.Players.Count)
				{
					LKDebug.LogError("error: " + player.seat + " bigger than " + PVPController.mSelf.PvpMgr.Players.Count);
				}
				else
				{
					PVPController.mSelf.PvpMgr.Players[seat].Set(player);
					player.Reset();
					break;
				}
			}
		}
	}

	/// <summary>
	/// If the local role left, the whole room view is torn down. Otherwise the new master gets the
	/// master badge, and the departed seat is emptied. If the local role is the new master,
	/// IsMaster and the button text switch to the master state.
	/// </summary>
	public void OnRoomOuted(long roleId, long masterId)
	{
		if (roleId == Client.ClientRole.role_id)
		{
			OnLeaveRoom();
			return;
		}
		foreach (PVPRoomPlayer player in PVPController.mSelf.PvpMgr.Players)
		{
			if (player.m_Attr == null)
			{
				continue;
			}
			if (player.m_Attr.role_id == masterId)
			{
				player.SetMaster();
				player.SetReady(true);
				if (masterId == Client.ClientRole.role_id)
				{
					m_PvpReady.text = CDataMgr.GetText(EClientText.E_CT_30031);
					PVPController.mSelf.PvpMgr.IsMaster = true;
				}
			}
			else if (player.m_Attr.role_id == roleId)
			{
				player.Reset();
			}
		}
	}

	public void OnPlayerReadyed(bool bReady, long roleId)
	{
		if (roleId == Client.ClientRole.role_id)
		{
			PVPController.mSelf.PvpMgr.IsReady = bReady;
			if (bReady)
			{
				m_PvpReady.text = CDataMgr.GetText(EClientText.E_CT_5);
			}
			else
			{
				m_PvpReady.text = CDataMgr.GetText(EClientText.E_CT_4016);
			}
		}
		foreach (PVPRoomPlayer player in PVPController.mSelf.PvpMgr.Players)
		{
			if (player.m_Attr != null && player.m_Attr.role_id == roleId)
			{
				player.SetReady(bReady);
				break;
			}
		}
	}

	/// <summary>
	/// A kick aimed at the local role closes the room view, while anyone else's seat is just
	/// emptied.
	/// </summary>
	public void OnKickRole(long roleId)
	{
		foreach (PVPRoomPlayer player in PVPController.mSelf.PvpMgr.Players)
		{
			if (player.m_Attr != null && player.m_Attr.role_id == roleId)
			{
				if (roleId == Client.ClientRole.role_id)
				{
					OnLeaveRoom();
				}
				else
				{
					player.Reset();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Destroys every seat object before clearing the list, so the next OnEnable starts with no
	/// leftover widgets. It then swaps back to the hall panels and, if an object named PVPHall
	/// exists, forces its room list to refresh.
	/// </summary>
	private void OnLeaveRoom()
	{
		foreach (PVPRoomPlayer player in PVPController.mSelf.PvpMgr.Players)
		{
			UnityEngine.Object.Destroy(player.gameObject);
		}
		PVPController.mSelf.PvpMgr.Clear();
		if (gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
		if (!m_PvpHall.activeSelf)
		{
			m_PvpHall.SetActive(true);
		}
		if (!m_PvpRoleInfo.activeSelf)
		{
			m_PvpRoleInfo.SetActive(true);
		}
		GameObject hallObject = GameObject.Find("PVPHall");
		if (hallObject != null)
		{
			hallObject.GetComponent<PVPHall>().ForceRequestRoomList();
		}
	}
}

/*
 * One seat in the room, holding the occupant's PlayerAttr, the master and ready flags, and the
 * labels and portrait that show them. Reset empties the seat, Init fills it from server data, and
 * Set copies another seat's state and label text during a seat move. Clicking an empty seat
 * requests a move to it; the room master clicking another occupied seat requests a kick.
 */
using UnityEngine;

public class PVPRoomPlayer : MonoBehaviour
{
	/// <summary>
	/// Index of this seat in PvpMgr.Players, assigned when the seat is created and sent with move
	/// requests.
	/// </summary>
	public int seat;

	public bool m_bMaster;

	public bool m_bReady;

	public net_protocol.PlayerAttr m_Attr;

	public UILabel m_LabelName;

	public UILabel m_LabelLevel;

	public UILabel m_LabelPower;

	public UILabel m_LabelWinPercent;

	public UILabel m_LabelPing;

	public UILabel m_LabelDelay;

	public UILabel m_LabelPoint;

	public UILabel m_LabelBattleFlag;

	public UITexture m_SpriteRole;

	public UISprite m_SpriteReady;

	public UISprite m_SpriteMaster;

	public GameObject friendPrefab;

	public GameObject roleCircle;

	public GameObject CircleLight;

	private string texPath;

	public void Reset()
	{
		m_Attr = null;
		m_bReady = false;
		Visible(false);
	}

	/// <summary>
	/// Ladder mode shows points and the battle flag, practice and ZSDT show the win percent, and
	/// other modes show neither. Hiding always hides all three. The parent layout is refreshed
	/// afterwards so the shown labels are laid out again.
	/// </summary>
	private void Visible(bool bVisible)
	{
		m_LabelName.gameObject.SetActive(bVisible);
		m_LabelLevel.gameObject.SetActive(bVisible);
		m_LabelPower.gameObject.SetActive(bVisible);
		m_SpriteRole.gameObject.SetActive(bVisible);
		m_SpriteReady.gameObject.SetActive(bVisible);
		m_SpriteMaster.gameObject.SetActive(bVisible);
		m_LabelPing.gameObject.SetActive(bVisible);
		m_LabelDelay.gameObject.SetActive(bVisible);
		roleCircle.SetActive(bVisible);
		CircleLight.SetActive(bVisible);
		if (bVisible)
		{
			if (Singleton<Client>.Instance.openPvpType == ENUM_OPENPVP_TYPE.ENUM_OPENPVP_LADDER)
			{
				m_LabelPoint.gameObject.SetActive(bVisible);
				m_LabelBattleFlag.gameObject.SetActive(bVisible);
			}
			else if (Singleton<Client>.Instance.openPvpType == ENUM_OPENPVP_TYPE.ENUM_OPENPVP_PRACTICE || Singleton<Client>.Instance.openPvpType == ENUM_OPENPVP_TYPE.ENUM_OPENPVP_ZSDT)
			{
				m_LabelWinPercent.gameObject.SetActive(bVisible);
			}
		}
		else
		{
			m_LabelPoint.gameObject.SetActive(bVisible);
			m_LabelBattleFlag.gameObject.SetActive(bVisible);
			m_LabelWinPercent.gameObject.SetActive(bVisible);
		}
		m_LabelName.transform.parent.GetComponent<UILineFlowLayout>().RefreshNow(false);
	}

	public void Init(net_protocol.PlayerAttr attr, bool bMaster, bool bReady)
	{
		Visible(true);
		m_Attr = attr;
		m_bMaster = bMaster;
		m_bReady = bReady;
		// A master seat shows only the master badge, because SetMaster hides the ready sprite
		// whatever bReady is.
		if (m_bMaster)
		{
			SetMaster();
		}
		else
		{
			SetReady(bReady);
		}
		m_LabelName.text = attr.name;
		m_LabelLevel.text = CDataMgr.GetText(EClientText.E_CT_4027) + ":" + $"[fff8e7]{"Lv" + attr.level}[-]";
		m_LabelPower.text = CDataMgr.GetText(EClientText.E_CT_4028) + ":" + $"[fff8e7]{attr.battleAttr.combat_power}[-]";
		// In ladder mode, the point and battle flag values come from Client.LadderManager rather
		// than from attr.
		if (Singleton<Client>.Instance.openPvpType == ENUM_OPENPVP_TYPE.ENUM_OPENPVP_LADDER)
		{
			m_LabelPoint.text = CDataMgr.GetText(3161) + ":" + $"[fff8e7]{Client.LadderManager.CurPoint}[-]";
			if (Client.LadderManager.CurLadder == 0)
			{
				m_LabelBattleFlag.text = CDataMgr.GetText(45202) + ":" + $"[fff8e7]{Client.LadderManager.CurLadderName}[-]";
			}
			else
			{
				m_LabelBattleFlag.text = CDataMgr.GetText(45202) + ":" + $"[fff8e7]{string.Format(CDataMgr.GetText(45211), Client.LadderManager.CurLadderName, Client.LadderManager.CurLevel)}[-]";
			}
		}
		else
		{
			// The win percent is truncated, not rounded: 2 wins and 1 loss gives 2/3*100 = 66.67,
			// shown as 66%. Zero games is handled first so there is no division by zero.
			int gameCount = attr.pvp_lose + attr.pvp_win;
			string text = CDataMgr.GetText(EClientText.E_CT_6003);
			if (gameCount == 0)
			{
				m_LabelWinPercent.text = text + ":" + $"[fff8e7]0%[-]";
			}
			else
			{
				int winPercent = (int)((float)m_Attr.pvp_win / (float)gameCount * 100f);
				m_LabelWinPercent.text = text + ":" + $"[fff8e7]{winPercent + "%"}[-]";
			}
		}
		SetHead(attr.occupation);
	}

	private void SetHead(int id)
	{
		WDBSheetLine data = CDataMgr.Players.GetData(Client.GetPlayerByProfession(id));
		if (data != null)
		{
			texPath = data.GetData<string>(PlayerTableFiled.HeadImg);
			m_SpriteRole.material = Singleton<TextureMgr>.Instance.GetMaterialPath(texPath, m_SpriteRole, TextureMgr.TextureResizeType.ResizeBasedOnWidth, false, ".png", null);
		}
	}

	/// <summary>
	/// Reuses the other seat's already formatted label text instead of rebuilding it. The exception
	/// is the ladder battle flag, which is rebuilt from Client.LadderManager; the portrait is
	/// reloaded from the copied occupation.
	/// </summary>
	public void Set(PVPRoomPlayer player)
	{
		Visible(true);
		m_Attr = player.m_Attr;
		m_bMaster = player.m_bMaster;
		m_bReady = player.m_bReady;
		if (m_bMaster)
		{
			SetMaster();
		}
		else
		{
			SetReady(player.m_bReady);
		}
		m_LabelName.text = player.m_LabelName.text;
		m_LabelLevel.text = player.m_LabelLevel.text;
		m_LabelPower.text = player.m_LabelPower.text;
		if (Singleton<Client>.Instance.openPvpType == ENUM_OPENPVP_TYPE.ENUM_OPENPVP_LADDER)
		{
			m_LabelPoint.text = player.m_LabelPoint.text;
			if (Client.LadderManager.CurLadder == 0)
			{
				m_LabelBattleFlag.text = CDataMgr.GetText(45202) + ":" + $"[fff8e7]{Client.LadderManager.CurLadderName}[-]";
			}
			else
			{
				m_LabelBattleFlag.text = CDataMgr.GetText(45202) + ":" + $"[fff8e7]{string.Format(CDataMgr.GetText(45211), Client.LadderManager.CurLadderName, Client.LadderManager.CurLevel)}[-]";
			}
		}
		else
		{
			m_LabelWinPercent.text = player.m_LabelWinPercent.text;
		}
		SetHead(player.m_Attr.occupation);
	}

	/// <summary>
	/// A master seat keeps its master badge: the flag is stored, but the sprites are only changed
	/// for non-masters. For a non-master, not ready hides both badges.
	/// </summary>
	public void SetReady(bool bReady)
	{
		m_bReady = bReady;
		if (!m_bMaster)
		{
			if (bReady)
			{
				m_SpriteReady.gameObject.SetActive(true);
				m_SpriteMaster.gameObject.SetActive(false);
			}
			else
			{
				m_SpriteReady.gameObject.SetActive(false);
				m_SpriteMaster.gameObject.SetActive(false);
			}
		}
	}

	public void SetMaster()
	{
		m_bMaster = true;
		m_SpriteReady.gameObject.SetActive(false);
		m_SpriteMaster.gameObject.SetActive(true);
	}

	/// <summary>
	/// An empty seat requests a move there. An occupied seat can be kicked only when the local
	/// client is master and this seat does not hold the master.
	/// </summary>
	private void OnSeatClick()
	{
		if (m_Attr == null)
		{
			CClientSendMessage.SendPvpMoveSeat(seat);
		}
		else if (PVPController.mSelf.PvpMgr.IsMaster && !m_bMaster)
		{
			CClientSendMessage.SendPvpKickRole(m_Attr.role_id);
		}
	}

	/// <summary>
	/// Opens a new menu instance at this seat's position on each click, passing only the occupant's
	/// name and role id.
	/// </summary>
	private void OnRoleInfoClick()
	{
		if (m_Attr != null)
		{
			SmallMenuControler smallMenuControler = null;
			if (smallMenuControler == null)
			{
				smallMenuControler = (UnityEngine.Object.Instantiate(friendPrefab, base.transform.position, base.transform.rotation) as GameObject).GetComponent<SmallMenuControler>();
			}
			PlayerBasicInfoForShow pInfo = new PlayerBasicInfoForShow();
			pInfo.SetData(m_Attr.name, string.Empty, string.Empty, string.Empty, true);
			smallMenuControler.SetBasicData(SmallMenuControler.EMenuEnvType.ChatUI, pInfo, m_Attr.role_id, base.transform.position, null);
		}
	}

	/// <summary>
	/// Releases the portrait material loaded by SetHead; the next Init or Set loads it again.
	/// </summary>
	private void OnDisable()
	{
		if (m_SpriteRole != null)
		{
			m_SpriteRole.ReleaseSyncLoadMaterial();
		}
	}
}

/*
 * A list entry for one equipment part in the gem UI. It shows the part's equipment name and icon,
 * one indicator per gem slot (red when a gem sits there), and a highlighted background while it is
 * the selected part. Clicking it makes its part the current selection and raises the shared
 * refresh event, which every cell and the role page handle. It also listens to the client's embed
 * and unload events for normal, non-red slots and redraws its indicators when its own part
 * changes.
 */
using UnityEngine;
using net_protocol;

public class GemEquipCell : MonoBehaviour
{
	public struct PartIconAndName
	{
		public string Name;
		public string Icon;

		public PartIconAndName(string name, string icon)
		{
			Name = name;
			Icon = icon;
		}
	}

	public UITexture m_Tex;
	public UILabel m_EquipName;
	public UILabel m_Level;
	public UISlicedSprite m_Background;
	public UISlicedSprite[] m_Gems;

	private PBGemPart mGemPart;

	void Awake()
	{
		// Subscriptions last from Awake to OnDestroy, so a disabled cell still receives these
		// events.
		Singleton<Client>.Instance.RefreshGemEquipUI += RefreshState;
		Singleton<Client>.Instance.GemEmbed += HandleGemEmbed;
		Singleton<Client>.Instance.GemUnLoad += HandleGemUnLoad;
	}

	void OnDestroy()
	{
		Singleton<Client>.Instance.RefreshGemEquipUI -= RefreshState;
		Singleton<Client>.Instance.GemEmbed -= HandleGemEmbed;
		Singleton<Client>.Instance.GemUnLoad -= HandleGemUnLoad;
	}

	public void SetItem(PBGemPart gemPart)
	{
		mGemPart = gemPart;
		PartIconAndName info = GetIconAndName(Client.GemStoneMgr.CurGemEquipType, gemPart.part);
		m_EquipName.text = info.Name;
		m_Level.text = string.Empty;
		string iconName = "Textures/UI/Icon/" + info.Icon;
		m_Tex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(
			iconName,
			m_Tex,
			TextureMgr.TextureResizeType.NotResize,
			false);
		m_Tex.depth = 22;
		RefreshGems();
	}

	/// <summary>
	/// Looks the part up in the player's equip bag, or in the current mercenary's bag for the
	/// mercenary type. When no item is equipped there, the name and icon come from the master icon
	/// table keyed by part id.
	/// </summary>
	public static PartIconAndName GetIconAndName(GemEquipType type, int partId)
	{
		CContainer container = Client.Inventory.GetEquipBag();
		if (type == GemEquipType.Mercenary)
		{
			container = Client.Inventory.GetCurrentMercenaryBag(Client.MercenaryMgr.CurMercenarySlotId);
		}
		CItem tem = container.LookItem(partId);
		if (tem == null)
		{
			string name = string.Empty;
			string iconname = string.Empty;
			name = CDataMgr.EquipMasterICON.GetData(partId, WDB_MasterIconField.PartName).ToString();
			iconname = CDataMgr.EquipMasterICON.GetData(partId, WDB_MasterIconField.PartIcon).ToString();
			return new PartIconAndName(name, iconname);
		}
		return new PartIconAndName(tem.GetColorName(), tem.GetIcon());
	}

	void RefreshState()
	{
		// This is a reference comparison: the background shows only when this cell holds the same
		// PBGemPart object as CurGemSelect.
		m_Background.enabled = mGemPart == Client.GemStoneMgr.CurGemSelect;
	}

	void RefreshGems()
	{
		for (int i = 0; i < m_Gems.Length; i++)
		{
			// Assumes the part has at least as many gem_slot entries as there are indicator
			// sprites.
			m_Gems[i].spriteName = (mGemPart.gem_slot[i].gem_id > 0) ? "choice_on_red" : "choice_on_gray";
		}
	}

	void HandleGemEmbed(int merSlot, int partId, int gemSlot, int gemId, bool isRed)
	{
		if (isRed)
		{
			return;
		}
		if (!ConditionCheck(merSlot))
		{
			return;
		}
		if (mGemPart.part == partId)
		{
			RefreshGems();
		}
	}

	/// <summary>
	/// merSlot -1 is treated as a role event and any non-negative value as a mercenary event; the
	/// event passes only when it matches the current equip type. Example: merSlot 2 while the role
	/// view is shown returns false.
	/// </summary>
	bool ConditionCheck(int merSlot)
	{
		if (merSlot == -1 && Client.GemStoneMgr.CurGemEquipType != GemEquipType.Role)
		{
			return false;
		}
		if (merSlot >= 0 && Client.GemStoneMgr.CurGemEquipType != GemEquipType.Mercenary)
		{
			return false;
		}
		return true;
	}

	void HandleGemUnLoad(int merSlot, int partId, int gemSlot, int gemId, bool isRed)
	{
		if (isRed)
		{
			return;
		}
		if (!ConditionCheck(merSlot))
		{
			return;
		}
		if (mGemPart.part == partId)
		{
			RefreshGems();
		}
	}

	void OnClick()
	{
		Client.GemStoneMgr.CurGemSelect = mGemPart;
		Client.DoRefreshGemEquipUI();
	}
}

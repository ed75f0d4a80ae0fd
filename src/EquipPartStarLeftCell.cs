/*
 * Shows one equipment part as a list entry with its name, icon, star text and a background that
 * marks selection. SetPartId stores the part type and id and fills the display. While the object
 * is enabled it follows two client events: one redraws it when the current star type matches its
 * type, the other toggles the highlight. A click writes the slot, part and type into the managers
 * before calling the shared refresh.
 */
using UnityEngine;

public class EquipPartStarLeftCell : MonoBehaviour {

	public UITexture m_Tex;
	public UILabel m_EquipName;
	public UILabel m_Level;
	public UISlicedSprite m_Background;

	private int mPartId;
	private GemEquipType m_type;

 	public int m_merSlotID;

	public void SetPartId(GemEquipType type, int partId)
	{
		m_type = type;
		mPartId = partId;

		int star = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipPartStarLevel (partId); 

		// m_merSlotID must be set before this call, because it picks the mercenary bag when the
		// type is Mercenary.
		GemEquipCell.PartIconAndName pi = GetIconAndName (type, mPartId, m_merSlotID);

		m_EquipName.text = pi.Name;
		m_Level.text = CDataMgr.EquipPartStar.GetData<string>(star, WDB_EquipPartStar.Star);

		string IconTexPath = "Textures/UI/Icon/" + pi.Icon;

		m_Tex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(IconTexPath, m_Tex, TextureMgr.TextureResizeType.NotResize, false, ".png");
		m_Tex.depth = 22;
	}

	void OnEnable()
	{
		// Subscribing here and removing the handlers in OnDisable limits event handling to enabled
		// cells.
		Singleton<Client>.Instance.RefreshEquipPartStar += RefreshState;
		Singleton<Client>.Instance.EquipPartStarUpdateEve += Refresh;
	}

	void Refresh()
	{
		if (Singleton<Client>.Instance.EquipPartStarMgr.equipStarType == m_type) {
			SetPartId(m_type, mPartId);
		}

	}

	void OnDisable()
	{
		Singleton<Client>.Instance.RefreshEquipPartStar -= RefreshState;
		Singleton<Client>.Instance.EquipPartStarUpdateEve -= Refresh;
	}

	/// <summary>
	/// For Role only the part id has to match the selection; other types must also match the
	/// mercenary slot, so the same part on another mercenary stays unlit.
	/// </summary>
	void RefreshState()
	{
		if (Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedType == m_type) {
			if (Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedType == GemEquipType.Role) {
				m_Background.enabled = (mPartId == Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedPartId);
			} else {
				if (Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedSlotId == m_merSlotID){
					m_Background.enabled = (mPartId == Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedPartId);
				}else
				{
					m_Background.enabled = false;
				}
			}
		}else
		{
			m_Background.enabled = false;
		}
	}


	void OnClick()
	{
		Client.MercenaryMgr.ViewMercenarySlotId = this.m_merSlotID;
		Singleton<Client>.Instance.EquipPartStarMgr.CurPartSelect = mPartId;
		Singleton<Client>.Instance.EquipPartStarMgr.equipStarType = m_type;
		Client.DoRefreshEquipPartStar ();
	}

	/// <summary>
	/// Converts the part's current star level into its step through the EquipPartStar table.
	/// </summary>
	public int GetStep_Value(int partId)
	{
		int level = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipPartStarLevel (partId);
		int step = CDataMgr.EquipPartStar.GetData<int> (level,WDB_EquipPartStar.Step);
		return step;
	}

	public int GetQuality(int partId)
	{
		int quality = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipQuality (partId);
		return quality;
	}
	
	/// <summary>
	/// Searches the player's equip bag, or the mercenary bag for merSlotId, and falls back to the
	/// table's part name and icon when nothing sits at partId.
	/// </summary>
	public GemEquipCell.PartIconAndName GetIconAndName(GemEquipType type,int partId,int merSlotId)
	{
		CContainer resultBag = Client.Inventory.GetEquipBag ();
		if (type ==  GemEquipType.Mercenary) {
			resultBag = Client.Inventory.GetCurrentMercenaryBag(merSlotId);
		}
		
		CItem item = resultBag.LookItem (partId);
		if (item == null) {
			string name = CDataMgr.EquipMasterICON.GetData (partId, WDB_MasterIconField.PartName).ToString();
			string icon = CDataMgr.EquipMasterICON.GetData (partId, WDB_MasterIconField.PartIcon).ToString();
			return new GemEquipCell.PartIconAndName(name,icon);
		} else {
			return new GemEquipCell.PartIconAndName(item.GetColorName(),item.GetIcon());
		}
	}

}

/*
 * Shows one mercenary's five potential stats, one at a time, and sends upgrade requests for the
 * selected one. m_CurPotential is the shared selection: the OnPotential_N handlers set it,
 * RefreshOutLight highlights the matching entry, and RefreshUI finds the viewed mercenary's
 * level-table row and fills the detail labels through RefreshItem. OnEnable resets the selection
 * to 0 and fills the fixed type labels before the first refresh. After an upgrade, the client's
 * RefreshMercenaryPotentialUI event re-runs RefreshUI and spawns a floating label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class MercenaryPotentialUI: MonoBehaviour 
{
	public UILabel m_PotentialName;
	public UILabel m_PotentialNum;
	public UILabel m_PotentialAdd;
	public UILabel m_PotentialCost;
	public UILabel m_PotentialLeft;
	public UILabel[] m_Label;
	public UITexture[] m_Texture;
	public GameObject[] m_PotentialOutLight;
	public GameObject UpdateBtn;
	public GameObject PrefabLblUpdate;
	public UITexture m_CurTex;
	/// <summary>
	/// Selected potential index, 0 to 4, which picks the stat in RefreshUI, the highlight in
	/// RefreshOutLight and the stat sent by OnUpdatePotential.
	/// </summary>
	private int m_CurPotential;
	
	Mercenary mer;
	
	
	void Awake()
	{
		Singleton<Client>.Instance.RefreshMercenaryPotentialUI += HandleMercenaryPotential;
	}
	
	void OnDestroy()
	{
		Singleton<Client>.Instance.RefreshMercenaryPotentialUI -= HandleMercenaryPotential;
	}
	
	void OnEnable()
	{
		m_CurPotential = 0;
		Init();
		RefreshOutLight();
		RefreshUI();
	}
	
	
	
	void RefreshUI()
	{
		// The mercenary is looked up again on every refresh, so a new ViewMercenarySlotId shows on
		// the next refresh; if the slot is empty, nothing is updated, including the points-left
		// label.
		mer = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
		if(null != mer)
		{
			int nMercenaryId = mer.MercenaryID;
			int nProfession = CDataMgr.Mercenary_Rorm.GetData<int>(nMercenaryId, WDB_Mercenary_Rorm.Profession);
			int nLv = mer.Level;
			int nRecordCount = CDataMgr.Mercenary_Level.GetRecordCount();
			// Linear scan for the level row that matches the mercenary's profession and level; its
			// row number j goes to RefreshItem. If no row matches, the detail labels keep their
			// old text.
			for (int j = 0; j < nRecordCount; j++) 
			{
				int professionTemp = CDataMgr.Mercenary_Level.GetDataByNumber<int>(j, WDB_Mercenary_Level.Profession);
				int gradeTemp = CDataMgr.Mercenary_Level.GetDataByNumber<int>(j, WDB_Mercenary_Level.Grade);
				if(nProfession == professionTemp && nLv == gradeTemp)
				{
					switch(m_CurPotential)
					{
					case 0:
						RefreshItem(0, j, mer.PotentialLife);
						break;
					case 1:
						RefreshItem(1, j, mer.PotentialPhysicsAttack);
						break;
					case 2:
						RefreshItem(2, j, mer.PotentialMagicAttack);
						break;
					case 3:
						RefreshItem(3, j, mer.PotentialPhysicsDefence);
						break;
					case 4:
						RefreshItem(4, j, mer.PotentialMagicDefence);
						break;
					default:
						break;
					}
					break;
				}
			}
			m_PotentialLeft.text = Client.ClientRole.potential_points.ToString();
		}
	}
	
	/// <summary>
	/// i is the potential type and indexes both the type table and the per-stat column arrays;
	/// potentialNum is the level-table row number; potentialLv is the current stat level and the
	/// key into Mercenary_Potential. Example: at level 3 with a cap of 10 the label reads "3/10",
	/// and the effect, bonus and cost all come from the row keyed 3.
	/// </summary>
	void RefreshItem(int i, int potentialNum, int potentialLv) 
	{
		m_PotentialName.text = CDataMgr.Mercenary_PotentialType.GetDataByNumber<string>(i, WDB_Mercenary_PotentialType.PotentialTypeDesc);
		// The cap shown after the slash is read from the selected stat's column of the level row.
		int[] maxPotentialCols = { WDB_Mercenary_Level.LifePotential, WDB_Mercenary_Level.PhysicsAttackPotential, WDB_Mercenary_Level.MagicAttackPotential, WDB_Mercenary_Level.PhysicsDefencePotential, WDB_Mercenary_Level.MagicDefencePotential };
		int maxPotentialLv = CDataMgr.Mercenary_Level.GetDataByNumber<int>(potentialNum, maxPotentialCols[i]);
		m_PotentialNum.text = potentialLv.ToString()+"/"+maxPotentialLv.ToString();
		
		int effect = CDataMgr.Mercenary_Potential.GetData<int>(potentialLv, WDB_Mercenary_Potential.Effect[i]);
		string effectStr = CDataMgr.GetPublicEffectString(effect);
		
		m_PotentialAdd.text = effectStr+"+"+CDataMgr.Mercenary_Potential.GetData<int>(potentialLv, WDB_Mercenary_Potential.Num[i]);
		m_PotentialCost.text = CDataMgr.Mercenary_Potential.GetData<int>(potentialLv, WDB_Mercenary_Potential.CostPotentialDot).ToString();
		string icon = "Textures/UI/SkillIcon/" + CDataMgr.Mercenary_PotentialType.GetDataByNumber<string>(i, WDB_Mercenary_PotentialType.PotentialTypeIcon);
		m_CurTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(icon, m_CurTex, TextureMgr.TextureResizeType.NotResize, false, ".png", null);
		m_CurTex.depth = 15;
	}
	
	void OnClose()
	{
		GameObject.DestroyImmediate(gameObject);
	}
	
	/// <summary>
	/// Enables every UISlicedSprite under the outline at the selected index and disables those
	/// under all others, so only one entry looks selected.
	/// </summary>
	void RefreshOutLight()
	{
		for (int i = 0; i < m_PotentialOutLight.Length; i++) 
		{
			UISlicedSprite[] uis = m_PotentialOutLight[i].GetComponentsInChildren<UISlicedSprite>();
			if(m_CurPotential == i)
			{
				for (int j = 0; j < uis.Length; j++) 
				{
					uis[j].enabled = true;
				}
			}
			else
			{
				for (int j = 0; j < uis.Length; j++) 
				{
					uis[j].enabled = false;
				}
			}
		}
	}
	
	void OnPotential_1()
	{
		m_CurPotential = 0;
		RefreshOutLight();
		RefreshUI();
	}
	
	void OnPotential_2()
	{
		m_CurPotential = 1;
		RefreshOutLight();
		RefreshUI();
	}
	
	void OnPotential_3()
	{
		m_CurPotential = 2;
		RefreshOutLight();
		RefreshUI();
	}
	
	void OnPotential_4()
	{
		m_CurPotential = 3;
		RefreshOutLight();
		RefreshUI();
	}
	
	void OnPotential_5()
	{
		m_CurPotential = 4;
		RefreshOutLight();
		RefreshUI();
	}
	
	/// <summary>
	/// The collider is disabled so the button ignores further clicks; ResetBtn enables it again
	/// after 0.8 seconds, whether or not a refresh event has arrived.
	/// </summary>
	void OnUpdatePotential()
	{
		UpdateBtn.collider.enabled = false;
		CClientSendMessage.SendMercenaryPotentialUp(m_CurPotential);
		StartCoroutine("ResetBtn");
	}
	
	IEnumerator ResetBtn()
	{
		yield return new WaitForSeconds(0.8f);
		UpdateBtn.collider.enabled = true;
	}
	
	/// <summary>
	/// Each label's index is the key into the potential type table, so m_Texture needs at least as
	/// many entries as m_Label.
	/// </summary>
	void Init()
	{
		int nRecordCount = m_Label.Length;
		for (int j = 0; j < nRecordCount; j++) 
		{
			m_Label[j].text = CDataMgr.Mercenary_PotentialType.GetData<string>(j, WDB_Mercenary_PotentialType.PotentialTypeDesc);
			string icon = "Textures/UI/SkillIcon/" + CDataMgr.Mercenary_PotentialType.GetData<string>(j, WDB_Mercenary_PotentialType.PotentialTypeIcon);
			m_Texture[j].material = Singleton<TextureMgr>.Instance.GetMaterialPath(icon, m_Texture[j], TextureMgr.TextureResizeType.NotResize, false, ".png", null);
			m_Texture[j].depth = 15;
		}
	}
	
	void HandleMercenaryPotential()
	{
		RefreshUI();
		CreateLbl();
	}
	
	/// <summary>
	/// Spawns a feedback label under the button's parent at the button's local position with a
	/// scale of 20, then has UpdateLbl move it from there to 40 units higher.
	/// </summary>
	void CreateLbl()
	{
		Vector3 pos = UpdateBtn.transform.localPosition;	
		GameObject lbl = Instantiate(PrefabLblUpdate, pos, Quaternion.identity) as GameObject;
		Transform t = lbl.transform;
		t.parent = UpdateBtn.transform.parent;
		// The position is set again after parenting because Instantiate took it as a world
		// position.
		t.localPosition = pos;
		t.localScale = 20 * Vector3.one;
		UILabel label = lbl.GetComponent<UILabel>();
		label.text = string.Format(CDataMgr.GetText(EClientText.E_CT_12106));			
		UpdateLbl updlbl = lbl.GetComponent<UpdateLbl>();
		Vector3 start = new Vector3(pos.x, pos.y, pos.z);
		Vector3 end = new Vector3(start.x, start.y + 40, start.z);
		updlbl.Init(start, end);
		
	}
}

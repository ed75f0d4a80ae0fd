/*
 * Drives the wing redemption screen. Start builds one cell per St_Virtue in
 * Client.WingMgr.WingVirtueList, and later refreshes keep those cells, the wing labels, the light
 * button and the two mirrored wing textures in step with Client.WingMgr. The RefreshRedemptionUI
 * and HideWing handlers are attached only while the object is enabled. Unity runs OnEnable before
 * Start, so the first RefreshUI finds no cells. CreateWingVirtue then refreshes again once the
 * cells exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class RedemptionUIController : MonoBehaviour {
	public GameObject VirtueListParent;
	public GameObject WingLightBtn;
	public UITexture LeftTex;
	public UITexture RightTex;
	public UILabel Lbl_TiShi;
	public UILabel Lbl_WingTitle;
	public UILabel Lbl_WingAttr;
	public GameObject AttrBack;
	public UISprite WingTitleSp;
	private List<WingVirtueCell> VirtueList = new List<WingVirtueCell>();
	
	void OnDestroy()
	{
		if(VirtueList!=null)
		{
			VirtueList.Clear();
			VirtueList = null;	
		}

		// Clearing mainTexture drops the material's reference to the loaded wing texture. The
		// field itself is nulled only when a texture was set.
		if(LeftTex!=null&&LeftTex.material!=null&&LeftTex.material.mainTexture!=null)
		{
			LeftTex.material.mainTexture = null;
			LeftTex = null;
		}

		if(RightTex!=null&&RightTex.material!=null&&RightTex.material.mainTexture!=null)
		{
			RightTex.material.mainTexture = null;
			RightTex = null;
		}
	}
	
	void Start()
	{
		CreateWingVirtue();
		
	}
	void OnEnable()
	{
		Client.WingMgr.RefreshRedemptionUI += OnRefreshRedemptionUI;
		Client.WingMgr.HideWing += OnHideWing;

		RefreshUI();
	}
	
	void OnDisable()
	{
		Client.WingMgr.RefreshRedemptionUI -= OnRefreshRedemptionUI;
		Client.WingMgr.HideWing -= OnHideWing;
	}
	
	void OnRefreshRedemptionUI()
	{
		RefreshUI ();
		RefreshTex ();
	}

	void CreateWingVirtue()
	{
		foreach (var item in Client.WingMgr.WingVirtueList) {
			// Entries that are not St_Virtue are skipped, so the cell count can be lower than the
			// list count.
			St_Virtue data = item as St_Virtue;
			if(data!=null)
			{
				GameObject prefab = Resources.Load ("Prefab/UI/Wing/WingVirtueCell", typeof(GameObject))as GameObject;
				GameObject virtu = NGUITools.AddChild(VirtueListParent,prefab);
				virtu.transform.localScale = Vector3.one;
				// Each cell takes its layout position from its own data.Pos rather than from a
				// grid.
				virtu.transform.localPosition = data.Pos;
				WingVirtueCell vitrueCell = virtu.GetComponent<WingVirtueCell>();
				if(vitrueCell!=null)
				{
					vitrueCell.SetData(data,VirtueClick);
				}
				VirtueList.Add(vitrueCell);
			}
		}
		RefreshUI ();
		RefreshTex ();
	}
	
	void VirtueClick(St_Virtue virtue)
	{
		// Virtue entries open their detail UI. Any other type only shows a centred hint naming its
		// hell map in red, using NGUI [ff0000]...[-] colour markup, and only if the WingHell table
		// is loaded.
		if (virtue.Type == VirtueType.Virtue) {
			WingManager.DoOpenWingVirtueUI (virtue);
		} else {
			int MapId = WDB_WingHell.GetMapId (virtue.ID);
			if (CDataMgr.WingHell != null) {
				Client.DoTishiCentre (0,
				                     string.Format (CDataMgr.GetText (EClientText.E_CT_7268), 
				               string.Format ("[{0:s}]{1:s}{2:s}", "ff0000", CDataMgr.WingHell.GetData<string> (MapId, WDB_WingHell.HellName), "[-]")
				               ), 1);
			}
		}
	}

	private void RefreshUI()
	{
		RefreshWing ();
		RefreshVirtue ();
		RefreshBtn ();
	}

	void RefreshTex()
	{
		// Depth is reset to 1 first, so dropping back to level 0 lowers the textures again.
		LeftTex.depth = 1;
		RightTex.depth = 1;
		if(Client.WingMgr.CurWing.Level>0)
		{
			LeftTex.depth = 4;
			RightTex.depth = 4;
		}
		// Both sides load the same texture. The right side mirrors the left by negating x in scale
		// and position, so pos (120,30,5) gives (-120,30,0). When a load returns null, the
		// previous texture stays.
		string texName = "Textures/UITexture/WingTex/"+WDB_WingWing.GetWingString (Client.WingMgr.CurWing.Level);
		Vector3 pos = WDB_WingWing.GetWingPos (Client.WingMgr.CurWing.Level);
		Vector3 scale = WDB_WingWing.GetWingScale (Client.WingMgr.CurWing.Level);
		Texture2D texture = LeftTex.AysnLoadTex (texName, ".png");
		if (texture != null) {
			LeftTex.material.mainTexture = texture;
		}
		LeftTex.transform.localScale = scale;
		LeftTex.transform.localPosition = pos;
		
		Texture2D RightTexture = RightTex.AysnLoadTex (texName, ".png");
		if (RightTexture != null) {
			RightTex.material.mainTexture = RightTexture;
		}
		RightTex.transform.localScale = new Vector3 (-scale.x, scale.y, 1);
		RightTex.transform.localPosition = new Vector3 (-pos.x, pos.y, 0);
	}

	void RefreshWing()
	{
		// Everything is hidden first. At level 0 it stays hidden, and Lbl_TiShi keeps whatever
		// state it had.
		Lbl_WingTitle.gameObject.SetActive (false);
		Lbl_WingAttr.gameObject.SetActive (false);
		AttrBack.SetActive (false);
		WingTitleSp.gameObject.SetActive (false);
		if (Client.WingMgr.CurWing.Level>0) {
			Lbl_TiShi.gameObject.SetActive (false);
			WingTitleSp.gameObject.SetActive (true);
			Lbl_WingTitle.gameObject.SetActive (true);
			Lbl_WingTitle.text = WDB_WingWing.GetWingTitle(Client.WingMgr.CurWing.Level);
			Lbl_WingAttr.gameObject.SetActive (true);
			AttrBack.SetActive (true);
			Lbl_WingAttr.text = CDataMgr.GetText (EClientText.E_CT_7266)+
				string.Format ("[{0:s}]{1:s}{2:s}", "6fff21", WDB_WingWing.GetWingAttr(Client.WingMgr.CurWing.Level), "[-]");
		}
	}

	void RefreshVirtue()
	{
		// Cells are matched to fresh data by ID. A cell with no matching ID keeps its old data.
		for (int i=0;i<VirtueList.Count;i++) {
			WingVirtueCell cell = VirtueList[i];
			foreach (St_Virtue Virtue in Client.WingMgr.WingVirtueList) {
				if(Virtue.ID == cell.CurVirtue.ID)
				{
					cell.RefreshData(Virtue);
					break;
				}
			}

		}
	}

	void RefreshBtn()
	{
		WingLightBtn.SetActive (Client.WingMgr.IsPassedWingEvil ());
	}

	void OnHideWing()
	{
		RefreshBtn ();
	}
	
	void OnRuleBtn()
	{
		Client.DoUINodeShow ("RuleUI", true);
		// The rule text is the cell at row 2, field 1 of the WingIntroduce table.
		string str = CDataMgr.WingIntroduce.GetData<string> (2, 1);
		Client.DoOpenGiftInfo(GiftInfoTypes.WingRule,str);
	}
}

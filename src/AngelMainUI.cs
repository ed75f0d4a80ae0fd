/*
 * Runs the main angel screen, which shows the god-power piece count, the angel buttons and the
 * power slots. Awake subscribes to BreakPower, loads the background, initialises the buttons and
 * computes the break marker. OnEnable subscribes to three Client events and refreshes, and
 * OnDisable removes those three. After a pickup or sell, Refresh spawns flying sprites or rising
 * labels. These stay in Effects until DestroyEffects removes them. Update polls every frame to set
 * a red marker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AngelMainUI : MonoBehaviour
{
	
		public Chip Ctrl_Chip;
		public UIImageButton GodPowerBtn;
		public AngelMainAngelBtn[] Btns;
		public AngelMainShenLiBtn[] ShenLiBtn;
		public  GameObject PrefabSprSheni;
		public  GameObject PrefabLblSheni;
		public GameObject MoveToObject;
		public AngelBlessMovePanel PanelMove;
		public GameObject CallUpBtn0;
		public GameObject btnCallUp;
		public Transform GodChipTo;
		public GameObject RedObj;
		public UITexture leftBg;
		public UITexture rightBg;
		public GameObject angelFushionBtn;
		public GameObject BreakRedObj;
	
		/// <summary>
		/// Holds the instances made by CreateSpr and CreateLbL until DestroyEffects runs. An entry
		/// may already be destroyed, which is why that method checks for null.
		/// </summary>
		private ArrayList Effects = new ArrayList ();
		/// <summary>
		/// Scratch flags that are reset at the start of every OnChangeKindPower call.
		/// </summary>
		private bool isFront = false;
		private bool isBehind = false;
		/// <summary>
		/// Only the most recent OnChangeKindPower result from Update's loop; RedObj carries the
		/// combined outcome.
		/// </summary>
		private bool isRedObj = false;
	
	
		void Awake ()
		{
				// This handler is removed only in OnClose, not in OnDisable, so it stays
				// subscribed while the object is inactive.
				Singleton<Client>.Instance.BreakPower += IsViewRed;
				LoadBg ();
				Init ();
				IsViewRed ();
		}

		/// <summary>
		/// Shows BreakRedObj if any item in the angel bag meets all four conditions: its level-up
		/// exp is -1, award status entry 14 is false, its power has a BreakID other than -1, and it
		/// is not equipped. The marker is hidden first, so a bag with no such item clears it.
		/// </summary>
		private void IsViewRed()
		{
				if (BreakRedObj == null)
						return;
				BreakRedObj.SetActive (false);
				CContainer bag = Client.Inventory.GetAngleBag ();
				if (bag == null)
						return;
				// The bound i <= capacity - 1 equals i < capacity, so a capacity of 0 runs no
				// iterations.
				for (int i = 0; i <= bag.GetCapability () - 1; i++) {
						CItem item = bag.LookItem (i);
						if (item == null)
								continue;
						if (WDB_GodLvExp.GetUpLvExp (item.GetQuality(), item.GodGold_Mutable.Level) == -1 && !Client.AwardBtnsVisiableStatus [14]&& GetPowerBreak (item.GodGold_Mutable.PowerID) != -1 && ! item.GodGold_Mutable.IsEqip) {
								BreakRedObj.SetActive (true);
								// One match is enough, so the scan stops.
								break;
						}
				}
		}

		private int GetPowerBreak (int id)
		{
				// Reads the BreakID column of the GodPower table row for this power id.
				return CDataMgr.GodPower.GetData<int> (id, CGodPowerTableField.BreakID);
		}

		private void LoadBg ()
		{
				// Both halves share one material, loaded through leftBg. The colours are opaque
				// white, so the texture is not tinted.
				string bgPath = "angel/angelbg.png";

				leftBg.material = Singleton<TextureMgr>.Instance.GetOtherMaterial (bgPath, leftBg, TextureMgr.TextureResizeType.NotResize);
				leftBg.color = new Color (1, 1, 1, 1);
				rightBg.material = leftBg.material;
				rightBg.color = new Color (1, 1, 1, 1);
		}
	
		/// <summary>
		/// If the day count is above 0, CallUpBtn0 replaces the third button's price and name. At 0
		/// or below, the price and name show instead.
		/// </summary>
		private void InitBtn3 ()
		{
				AngelMainAngelBtn btn = Btns [2];
				int dayCount = Client.QueryDayCountByType (DayCountEnum.GODPOWER_ANGEL_CALLUP_NPC);
				if (dayCount > 0) {
						CallUpBtn0.gameObject.SetActive (true);
						btn.mMoney.gameObject.SetActive (false);
						btn.mLblName.gameObject.SetActive (false);
				} else {
						CallUpBtn0.gameObject.SetActive (false);
						btn.mMoney.gameObject.SetActive (true);
						btn.mLblName.gameObject.SetActive (true);
				}
		}

		private void InitBtn4 ()
		{
				// Works like InitBtn3 for the fourth button, but uses CanBuyVocation instead of a
				// day count.
				AngelMainAngelBtn btn = Btns [3];
				if (Client.VipMgr.CanBuyVocation ()) {
						btnCallUp.gameObject.SetActive (true);
						btn.mMoney.gameObject.SetActive (false);
						btn.mLblName.gameObject.SetActive (false);
				} else {
						btnCallUp.gameObject.SetActive (false);
						btn.mMoney.gameObject.SetActive (true);
						btn.mLblName.gameObject.SetActive (true);
				}
		}

		protected void OnEnable ()
		{
				// Subscribing before Refresh means no update is missed between the first draw and
				// the first event.
				Singleton<Client>.Instance.DayCountUpdate += HandleDayCountUpdate;
				Singleton<Client>.Instance.GodPowerUpdate += OnGodPowerUpdate;
				Singleton<Client>.Instance.GodPowerChanged += ChangeGodPower;
				// A null Seq draws the slots without creating any effects.
				Refresh (null, ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_NONE);
				if (Btns [3] != null)
						Btns [3].HideName ();
				for (int i = 0; i < Btns.Length; i++) {
						UIRadioButtonEx btn = Btns [i].gameObject.GetComponent<UIRadioButtonEx> ();
						if (btn != null) {
								btn.InitCheck(false);
						}
				}
				InitBtn3 ();
				InitBtn4 ();
		}

		/// <summary>
		/// Mirrors the three subscriptions in OnEnable, so the hidden screen receives no day-count
		/// or god-power callbacks.
		/// </summary>
		protected void OnDisable ()
		{
				Singleton<Client>.Instance.DayCountUpdate -= HandleDayCountUpdate;
				Singleton<Client>.Instance.GodPowerUpdate -= OnGodPowerUpdate;
				Singleton<Client>.Instance.GodPowerChanged -= ChangeGodPower;
		}
	
		void OnClose ()
		{
		// Drops the BreakPower handler added in Awake before the hall scene loads.
		Singleton<Client>.Instance.BreakPower -= IsViewRed;
				Singleton<Client>.Instance.AsyncLoadLevel ("GameHall", EClientState.E_CS_Hall);
		}

		void Init ()
		{
				// Each button gets the angel at its own index. A null AngelMgr or a null angel
				// leaves that button uninitialised.
				for (int i = 0; i < Btns.Length; i++) {
						if (Client.AngelMgr != null) {
								Angel angel = Client.AngelMgr.GetAngel (i);
								if (angel != null)
										Btns [i].Init (angel, i);
						}
				}
				for (int i = 0; i < ShenLiBtn.Length; i++) {
						ShenLiBtn [i].Init ();
			// Slots start hidden; Refresh later shows only the ones that hold an item.
			ShenLiBtn [i].gameObject.SetActive(false);
				}
		}

		private void OnGodPowerUpdate (List<int> Seq, ENUM_ANGEL_OPERATE op)
		{	
				Refresh (Seq, op);
		}

		/// <summary>
		/// Public entry point for re-reading the piece count from ClientRole.
		/// </summary>
		public void RefreshMoney()
		{
		ChangeGodPower ();
		}
	

		/// <summary>
		/// Spawns a flying sprite at slot SeqId's world position under PanelMove. It copies the
		/// slot's animation when the prefixes differ. Quality 2 flies to GodChipTo, and any other
		/// quality flies to MoveToObject.
		/// </summary>
		private void CreateSpr (int SeqId)
		{
				Vector3 pos = ShenLiBtn [SeqId].gameObject.transform.position;
				
				GameObject currInstance = Instantiate (PrefabSprSheni, pos, Quaternion.identity) as GameObject;
				Transform tran = currInstance.transform;
				tran.parent = PanelMove.gameObject.transform;
		tran.position = pos;
				tran.localScale = Vector3.one;
				AngelMainShenLiSpr spr = currInstance.GetComponent<AngelMainShenLiSpr> ();
		UISpriteAnimation_Ex playSpr =  ShenLiBtn [SeqId].GetSpriteAnimation();
		UISpriteAnimation_Ex anim = currInstance.GetComponent<UISpriteAnimation_Ex>();
		if (anim.namePrefix != playSpr.namePrefix)
			anim.SetAnim(playSpr.namePrefix,playSpr.ColorSeq,playSpr.Fps);
				Vector3 startPos = currInstance.transform.localPosition;
		// Adds MoveToObject's local position to its parent's local position. For example, (10,0,0)
		// plus (100,50,0) gives (110,50,0).
		Vector3 endPos = MoveToObject.transform.localPosition + MoveToObject.transform.parent.localPosition;
		if (ShenLiBtn [SeqId].Quality == 2) {
				spr.Init(startPos,GodChipTo.localPosition);
		} else {
				spr.Init (startPos, endPos);
		}
				Effects.Add (currInstance);
				
		}

		/// <summary>
		/// Spawns a label at the slot's local position under the slot's own parent. It is scaled by
		/// 20 and set to float 34 units up, so a slot at y=12 ends at y=46.
		/// </summary>
		private void CreateLbL (int SeqId)
		{
				Vector3 pos = ShenLiBtn [SeqId].gameObject.transform.localPosition;
				
				GameObject currInstance = Instantiate (PrefabLblSheni, pos, Quaternion.identity) as GameObject;
				Transform tran = currInstance.transform;
				tran.parent = ShenLiBtn [SeqId].transform.parent;
				tran.localPosition = pos;
				tran.localScale = Vector3.one * 20;
				AngelmainShenLiLbL lbel = currInstance.GetComponent<AngelmainShenLiLbL> ();
				
		Vector3 startPos = new Vector3 (pos.x, pos.y, pos.z);
		Vector3 endPos = new Vector3 (startPos.x, startPos.y + 34, startPos.z);
				lbel.Init (startPos, endPos);
				UILabel lbl = currInstance.GetComponent<UILabel> ();
		CItemData item = ShenLiBtn[SeqId].GetItem ();
		// If either the slot item or the text row is missing, the prefab's text stays unchanged.
		if (item != null) {
						WDBSheetLine sheet = CDataMgr.Text.GetData(5206);
						if(sheet!=null)
						lbl.text = string.Format(sheet.GetData(CClientTextTableField.m_nText) as string,item.GetPrice());
				}
				Effects.Add (currInstance);
		}

		private void ShenLiEffect (List<int> Seq, ENUM_ANGEL_OPERATE op)
		{
				// Only PICKUP and SELL create effects. Each id is used directly as an index into
				// ShenLiBtn.
				if (Seq == null) {
						return;
				}
				foreach (int id in Seq) {
						if (op == ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_PICKUP) {
								CreateSpr (id);
						} else if (op == ENUM_ANGEL_OPERATE.ENUM_ANGEL_OPEARTE_SELL) {
								CreateLbL (id);
						}
				}
		}

		private void Refresh (List<int> Seq, ENUM_ANGEL_OPERATE op)
		{
				if (Client.AngelMgr == null)
						return;
				if (Client.ClientRole == null)
						return;
				ChangeGodPower ();
				// Effects are created before the slot loop. This way they copy each slot's
				// position, animation and quality from before this update.
				ShenLiEffect (Seq, op);
				for (int i = 0; i < ShenLiBtn.Length; i++) {
						// Every slot is hidden first. Only slots whose AngelMgr item is non-null
						// are shown again, with index, quality and item set.
						ShenLiBtn[i].gameObject.SetActive(false);	
						CItemData itemData = Client.AngelMgr.GetItem (i);
						if (itemData != null) {
								ShenLiBtn [i].Index = i;
								ShenLiBtn [i].Quality = itemData.GetQuality ();
								NGUITools.SetActive (ShenLiBtn [i].transform, true);
								ShenLiBtn [i].SetItem (itemData);
							UISpriteAnimation_Ex playSpr =  ShenLiBtn [i].GetSpriteAnimation();
					// The animation is reset only when the effect name changes, so a slot that
					// keeps its item does not restart its animation.
					if (playSpr.namePrefix != itemData.GodPowerData.GetEffectName())
					{
						playSpr.SetAnim(itemData.GodPowerData.GetEffectName(),itemData.GodPowerData.GetColorSeq(),itemData.GodPowerData.GetSpeed());	
					}
				}
		}
		// Each angel button's active state follows angel.Active; a null angel leaves its button as
		// it is.
		for (int i = 0; i < Btns.Length; i++) {
				Angel angel = Client.AngelMgr.GetAngel (i);
				if (angel != null)
						Btns [i].SetActive (angel.Active);
		}
		}

		private void ChangeGodPower ()
		{
				Ctrl_Chip.Money = Client.ClientRole.godpower_piece;
		}

		public void DestroyEffects ()
		{
				// Called before the bless panel opens.
				for (int i = 0; i < Effects.Count; i++) {
						if (Effects [i] != null)
								DestroyObject ((GameObject)Effects [i]);
				}
				Effects.Clear ();
		}

		private void HandleDayCountUpdate (DayCountEnum daycount)
		{
				InitBtn3 ();
				InitBtn4 ();
		}
	
		/// <summary>
		/// Drives the Client update loop from this screen every frame.
		/// </summary>
		void Update ()
		{
				
				Singleton<Client>.Instance.Update ();
				if (RedObj != null) {
						// RedObj is hidden first, then shown if any GodCraft record has both of
						// its ingredients in the bag. The loop does not break, so every record is
						// checked on every frame.
						RedObj.SetActive (false);
						for (int i=0; i<CDataMgr.GodCraft.GetRecordCount(); i++) {
								isRedObj = OnChangeKindPower (CDataMgr.GodCraft.GetDataByNumber<int> (i, WDB_GodCraft.ID));
								if (isRedObj) {
										RedObj.SetActive (true);
								}
						}
			
				}
		
		}

		/// <summary>
		/// Returns true only when the bag holds an item with the Eff_1_1 ID and an item with the
		/// Eff_1_2 ID. With Front 101 and Behind 202, the bag [101, 305, 202] gives true.
		/// </summary>
		bool OnChangeKindPower (int selectID)
		{
				isFront = false;
				isBehind = false;
				int Front = CDataMgr.GodCraft.GetData<int> (selectID, WDB_GodCraft.Eff_1_1);
				int Behind = CDataMgr.GodCraft.GetData<int> (selectID, WDB_GodCraft.Eff_1_2);
				CContainer bag = Client.Inventory.GetAngleBag ();
				if (bag == null)
						return false;
				if (bag.Items != null) {
						for (int i = 0; i<bag.Items.Count; i++) {
								CItem item = bag.Items [i] as CItem;
								if (item != null) {
										// Because of the else-if, a matching item sets only
										// isFront. If Front equals Behind, isBehind never becomes
										// true and the result is false.
										if (item.GetID () == Front) {
												isFront = true;
										} else if (item.GetID () == Behind) {
												isBehind = true;
										}
								}
						}
				} else {
						// A null Items list only logs a message, and the method returns false.
						Debug.Log ("bag.items == null");
				}
				if (isFront && isBehind) {
						return true;
				}
				return false;
	
		}
}

/*
 * The embed page for the selected part. It shows the part's icon and one enchase cell per slot,
 * each displaying a lock, an empty-slot hint or the embedded gem. Two red gem cells unlock only
 * when the equipped item has red quality. While enabled, it redraws on the shared refresh event
 * and on the client's embed, unload and slot-unlock events, acting on normal slots only when the
 * event matches the current role or mercenary view and the selected part. It also opens the gem
 * bag, a red equipment exchange panel, a VIP-gated batch unload confirmation and the shop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_protocol;

public class GemRoleUI : MonoBehaviour
{
	/// <summary>
	/// Set by GemStoneUI to the selected tab plus one, with the mercenary compose tab folded into
	/// mercenary.
	/// </summary>
	public static int GemType = 1;   //1:role, 2:mercenary, 3:gem compose
	public UITexture m_EquipTex;
	public GemEnchaseCell[] m_EnchaseArray;
	public RedEquipGemCell[] mRedEquipGemCells;
	public GameObject mRedEquipExchangePrefab;
	public UILabel m_merName;
	private GameObject[] mHints;
	private GameObject[] mRedHints;
	private GameObject mBag;

	private string mLayInHintPath = "GemStone/ZLayInHint";
	private Vector3 himtPos = new Vector3(31.21f, -6.10f, 0f);
	private Vector3 hintSclae = new Vector3(22, 22, 1);

	void Awake()
	{
		// One hint is created per cell from the same prefab with a fixed offset and scale; the
		// refresh methods only toggle them.
		mHints = new GameObject[m_EnchaseArray.Length];
		for (int i = 0; i < m_EnchaseArray.Length; i++)
		{
			mHints[i] = NGUITools.AddChildByPath(mLayInHintPath, m_EnchaseArray[i].gameObject);
			mHints[i].transform.localPosition = himtPos;
			mHints[i].transform.localScale = hintSclae;
		}
		mRedHints = new GameObject[mRedEquipGemCells.Length];
		for (int i = 0; i < mRedEquipGemCells.Length; i++)
		{
			mRedHints[i] = NGUITools.AddChildByPath(mLayInHintPath, mRedEquipGemCells[i].gameObject);
			mRedHints[i].transform.localPosition = himtPos;
			mRedHints[i].transform.localScale = hintSclae;
		}

	}

	void OnEnable()
	{
		Singleton<Client>.Instance.RefreshGemEquipUI += RefreshUI;
		Singleton<Client>.Instance.GemEmbed += HandleGemEmbed;
		Singleton<Client>.Instance.GemUnLoad += HandleGemUnLoad;
		Singleton<Client>.Instance.GemMakeSlot += HandleGemMakeSlot;
	}
	private void OnExchangeBtn()
	{
		GameObject redEquipExchanege = NGUITools.AddChild(gameObject, mRedEquipExchangePrefab);
		redEquipExchanege.transform.localPosition = new Vector3(0, 0, -20);
	}
	void OnDisable()
	{
		Singleton<Client>.Instance.RefreshGemEquipUI -= RefreshUI;
		Singleton<Client>.Instance.GemEmbed -= HandleGemEmbed;
		Singleton<Client>.Instance.GemUnLoad -= HandleGemUnLoad;
		Singleton<Client>.Instance.GemMakeSlot -= HandleGemMakeSlot;
		if (mBag != null)
		{
			Destroy(mBag);
		}
	}

	void RefreshUI()
	{
		int pid = Client.GemStoneMgr.CurGemSelect.part;
		GemEquipCell.PartIconAndName info = GemEquipCell.GetIconAndName(
			Client.GemStoneMgr.CurGemEquipType,
			pid);
		string iconName = "Textures/UI/Icon/" + info.Icon;
		m_EquipTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(
			iconName,
			m_EquipTex,
			TextureMgr.TextureResizeType.NotResize,
			false);
		m_EquipTex.depth = 22;
		for (int i = 0; i < m_EnchaseArray.Length; i++)
		{
			GameObjectOperator.SetGameObjectUnActive(mHints[i]);
			// Indexing gem_slot by cell index assumes the selected part has at least as many slots
			// as there are enchase cells.
			PBGemSlot gemSlot = Client.GemStoneMgr.CurGemSelect.gem_slot[i];
			if (gemSlot.open == 0)///若孔位未开启
			{
				m_EnchaseArray[i].m_Lock.enabled = true;
				m_EnchaseArray[i].SetItemProto(null);
			}
			else
			{
				m_EnchaseArray[i].m_Lock.enabled = false;

				if (gemSlot.gem_id <= 0)///已解开，没放入
				{
					m_EnchaseArray[i].SetItemProto(null);
					GameObjectOperator.SetGameObjectActive(mHints[i]);
				}
				else///已解开，已放入
				{
					CItem gem = new CItem(gemSlot.gem_id, 0);
					gem.GemMutable.ToolTipType = EnmGem_ToolTip.EnmGem_ToolTip_ComposeMaterial;
					m_EnchaseArray[i].SetItemProto(gem);
				}
			}
		}
		RefreshRedEquip();
		m_merName.text = string.Empty;
		// Any non-role type shows the current mercenary's name; the role view leaves the label
		// empty.
		if (Client.GemStoneMgr.CurGemEquipType != GemEquipType.Role)
		{
			Mercenary merc = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.CurMercenarySlotId);
			m_merName.text = CDataMgr.Mercenary_Rorm.GetData<string>(merc.MercenaryID, WDB_Mercenary_Rorm.MercenaryName);
		}
	}

	private void RefreshRedEquip()
	{
		int pid = Client.GemStoneMgr.CurGemSelect.part;
		CContainer container = Client.Inventory.GetEquipBag();
		if (Client.GemStoneMgr.CurGemEquipType == GemEquipType.Mercenary)
		{
			container = Client.Inventory.GetCurrentMercenaryBag(Client.MercenaryMgr.CurMercenarySlotId);
		}
		CItem tem = container.LookItem(pid);
		if (tem == null)
		{
			mRedEquipGemCells[0].Lock();
			mRedEquipGemCells[1].Lock();
			return;
		}
		if (tem.GetQuality() != (int)CItem.EnmQuality.ItemColor_Red)
		{
			mRedEquipGemCells[0].Lock();
			mRedEquipGemCells[1].Lock();
		}
		else
		{
			mRedEquipGemCells[0].Unlock();
			mRedEquipGemCells[1].Unlock();
			List<PBGemSlot> redList = Client.GemStoneMgr.GetRedGem(pid);
			// Only two red slots are checked. A gem is shown when its entry exists, is open and
			// holds a gem id. The gem goes into the cell named by slot_gem, while the hint toggled
			// is the one at list position i.
			for (int i = 0; i < 2; i++)
			{
				if (i < redList.Count && redList[i].open != 0 && redList[i].gem_id > 0)
				{
					CItem gem = new CItem(redList[i].gem_id, 0);
					gem.GemMutable.ToolTipType = EnmGem_ToolTip.EnmGem_ToolTip_ComposeMaterial;
					mRedEquipGemCells[redList[i].slot_gem].SetGem(gem, i);
					GameObjectOperator.SetGameObjectUnActive(mRedHints[i]);
				}
				else
				{
					GameObjectOperator.SetGameObjectActive(mRedHints[i]);
				}
			}
		}
	}

	void HandleGemEmbed(int merSlot, int partId, int gemSlot, int gemId, bool isRed)
	{
		// Red events refresh the red cells whatever the view or selected part.
		if (isRed)
		{
			RefreshRedEquip();
			return;
		}
		if (!ConditionCheck(merSlot))
		{
			return;
		}
		if (partId == Client.GemStoneMgr.CurGemSelect.part)
		{
			// Closes a bag that an enchase cell opened by finding its clone by name, then plays
			// the effect on the filled slot; the effect also refreshes the page.
			GameObject bag = GameObject.Find("GemBagUI(Clone)");
			if (bag != null)
			{
				Destroy(bag);
			}
			StartCoroutine(PlayEffect(m_EnchaseArray[gemSlot].transform));
		}
	}

	void OnShopUI()
	{
		// The privilege check runs first, and its callback asks for confirmation before sending
		// the batch unload for the current mercenary slot.
		Client.VipMgr.DoPrivilegeAction(WDB_VipField.Gemdemount, delegate
		{
			MessageBox.JustShow(CDataMgr.GetText(45102), delegate
			{
				CClientSendMessage.SendGemUnloadBatch(Client.GemStoneMgr.CurSelectMerSlot);
			}, null);
		});
	}

	void OnGemShopUI()
	{
		Client.DoUINodeShow("ShopUI", true);
		Client.DoOpenShop(1);
	}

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
			RefreshRedEquip();
			return;
		}
		if (!ConditionCheck(merSlot))
		{
			return;
		}
		if (partId == Client.GemStoneMgr.CurGemSelect.part)
		{
			RefreshUI();
		}
	}

	void HandleGemMakeSlot(int merSlot, int partId, int gemSlot, int gemId, bool isRed)
	{
		if (isRed)
		{
			RefreshRedEquip();
			return;
		}
		if (!ConditionCheck(merSlot))
		{
			return;
		}
		if (partId == Client.GemStoneMgr.CurGemSelect.part)
		{
			RefreshUI();
		}
	}
	//打开背包事件
	public void OnOpenBag()
	{
		Client.GemStoneMgr.IsFromBag = true;
		string path = "Prefab/UI/GemStone/GemBagUI";
		GameObject obj = (GameObject)Resources.Load(path, typeof(GameObject));
		// Unlike the bag opened by a slot cell, this one is kept in mBag and destroyed in
		// OnDisable.
		mBag = NGUITools.AddChild(gameObject, obj);
		mBag.transform.localPosition = new Vector3(-0f, 0f, -30);
	}
	//打开窗口，控制界面播放动画
	IEnumerator PlayEffect(Transform slot)
	{
		GameObject gPrefab = (GameObject)Resources.Load("Prefab/UI/GemMergeUIAnim", typeof(GameObject));
		Transform initTrans = gPrefab.transform;
		// The effect is placed at the slot's local position under the slot's parent. RefreshUI
		// runs at once so the new gem appears beneath it, and the effect is removed after two
		// seconds.
		GameObject gObject = (GameObject)Instantiate(gPrefab, initTrans.position, initTrans.rotation);
		gObject.transform.parent = slot.parent;
		gObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gObject.transform.localPosition = slot.localPosition;
		RefreshUI();
		yield return new WaitForSeconds(2f);
		Destroy(gObject);
	}
}

/*
 * Each item cell shows one item: an icon, a count label with a quality color and a background
 * sprite, and a tooltip when clicked. SetItemProto stores the item in wk and pushes its icon to
 * the child ItemCellImageData. The click goes through ToolTips, which tries the item-function
 * handlers in a fixed order. If none of them handles the item, a generic tooltip opens. Each
 * handler builds a list of ToolTipButton objects whose callbacks later act on the item. Subclasses
 * can change the buttons through the virtual Add/Do methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemCellProto : MonoBehaviour
{
	/// <summary>
	/// Item shown by this cell; null after Clear or Empty, and every tooltip path reads it.
	/// </summary>
	protected CItemProto wk;

	protected ItemCellImageData m_Image;

	private UILabel m_LableItemCount;

	public bool IsUseForShopItem;

	/// <summary>
	/// Starts true, is cleared by SetItemProto and is set again by Clear; Empty leaves it
	/// unchanged.
	/// </summary>
	protected bool m_bLock = true;

	/// <summary>
	/// Finds the child ItemCellImageData once and caches it, so later calls skip the hierarchy
	/// search.
	/// </summary>
	public ItemCellImageData GetImage()
	{
		if (this.m_Image == null)
		{
			this.m_Image = base.GetComponentInChildren<ItemCellImageData>();
		}
		return this.m_Image;
	}

	public CItemProto GetItemProto()
	{
		return this.wk;
	}

	/// <summary>
	/// Builds a fresh CItemProto from the index and sends it through the same path as an existing
	/// item.
	/// </summary>
	public void SetItemProto(int index)
	{
		CItemProto cItemProto = new CItemProto();
		cItemProto.Init(index);
		this.SetItemProto(cItemProto);
	}

	/// <summary>
	/// The lock is released before the image check, so a cell with no image child still counts as
	/// filled. A null item blanks the icon.
	/// </summary>
	public void SetItemProto(CItemProto item)
	{
		this.wk = item;
		this.m_bLock = false;
		ItemCellImageData image = this.GetImage();
		if (image == null)
		{
			return;
		}
		if (this.wk == null)
		{
			image.SetImageData(null);
			return;
		}
		image.SetImageData(this.wk.GetIcon());
	}

	public void SetImageData(string Data)
	{
		this.GetImage().SetImageData(Data);
	}

	/// <summary>
	/// Searches inactive children as well and caches the first label found. The other count setters
	/// reuse this cached label, so whichever setter runs first picks the label.
	/// </summary>
	public void SetItemCount(int count)
	{
		if (this.m_LableItemCount == null)
		{
			UILabel[] labels = base.GetComponentsInChildren<UILabel>(true);
			if (labels.Length > 0)
			{
				this.m_LableItemCount = labels[0];
			}
		}
		if (this.m_LableItemCount != null)
		{
			// Zero or negative counts show nothing instead of a number.
			if (count <= 0)
			{
				this.m_LableItemCount.text = string.Empty;
			}
			else
			{
				this.m_LableItemCount.text = Helper.GetBagItemNum(count);
			}
		}
	}

	/// <summary>
	/// Unlike SetItemCount, this search skips inactive children, and it always writes the raw
	/// count. The color comes from the item's quality, or from QualityColor[2] when no item is set.
	/// </summary>
	public void SetItemCountAdColor(int count)
	{
		if (this.m_LableItemCount == null)
		{
			this.m_LableItemCount = base.GetComponentInChildren<UILabel>();
		}
		if (this.m_LableItemCount != null)
		{
			this.m_LableItemCount.text = count.ToString();
			if (this.wk == null)
			{
				this.m_LableItemCount.color = CItemProto.QualityColor[2];
			}
			else
			{
				this.m_LableItemCount.color = this.wk.GetQuatityColor();
			}
		}
	}

	public void SetItemCountAdColor_ab(int count)
	{
		if (this.m_LableItemCount == null)
		{
			this.m_LableItemCount = base.GetComponentInChildren<UILabel>();
		}
		if (this.m_LableItemCount != null)
		{
			// Integer division truncates: 25000 becomes "2w" and 19999 becomes "1w". Exactly 10000
			// is not over the limit, so it prints in full.
			if (count > 10000)
			{
				this.m_LableItemCount.text = string.Format("{0:d}w", count / 10000);
			}
			else
			{
				this.m_LableItemCount.text = count.ToString();
			}
			if (this.wk == null)
			{
				this.m_LableItemCount.color = CItemProto.QualityColor[2];
			}
			else
			{
				this.m_LableItemCount.color = this.wk.GetQuatityColor();
			}
		}
	}

	/// <summary>
	/// Needs at least two child sprites and tints only the last one found, using the same
	/// quality-color rule as the count setters.
	/// </summary>
	public void SetItemBackSpriteColor()
	{
		UISprite[] sprites = base.gameObject.GetComponentsInChildren<UISprite>();
		if (sprites != null && sprites.Length > 1)
		{
			if (this.wk == null)
			{
				sprites[sprites.Length - 1].color = CItemProto.QualityColor[2];
			}
			else
			{
				sprites[sprites.Length - 1].color = this.wk.GetQuatityColor();
			}
		}
	}

	/// <summary>
	/// Turning off the BoxCollider stops the cell from receiving clicks.
	/// </summary>
	public void DisPlayCell(bool bEnable)
	{
		BoxCollider boxCollider = base.gameObject.GetComponent<BoxCollider>();
		if (boxCollider != null)
		{
			boxCollider.enabled = bEnable;
		}
	}

	/// <summary>
	/// Locks the image and frees the item slot. Empty below blanks the image but leaves m_bLock as
	/// it is.
	/// </summary>
	public virtual void Clear()
	{
		this.GetImage().Lock();
		this.wk = null;
		this.m_bLock = true;
	}

	public void Empty()
	{
		this.GetImage().Empty();
		this.wk = null;
	}

	private void OnClick()
	{
		this.ToolTips();
	}

	/// <summary>
	/// Returns false only when no item is set. Shop cells skip the function handlers and anchor the
	/// shop tooltip at the cell position, using half the cell's x scale.
	/// </summary>
	protected bool ToolTips()
	{
		if (this.wk != null)
		{
			if (this.IsUseForShopItem)
			{
				Vector3 position = base.transform.position;
				float halfScaleX = base.transform.localScale.x / 2f;
				Client.DoShopItemTooltips(this.wk, position, halfScaleX);
			}
			else
			{
				// Handlers run in this order and the first one that returns true wins. A handler
				// returns false for a non-matching function code, for a non-CItem, or for an item
				// whose slot is not in bag 0, so the check moves on.
				if (this.IsTransferItem())
				{
					return true;
				}
				if (this.DoEquipBagToolTip())
				{
					return true;
				}
				if (this.DoDiamondDistillToolTip())
				{
					return true;
				}
				if (this.DoEquipRefactorToolTips())
				{
					return true;
				}
				// The generic tooltip reads m_Image directly, so GetImage must already have run,
				// for example through SetItemProto. It anchors on the image's UISprite, or else on
				// a UITexture below it.
				UISprite sprite = this.m_Image.gameObject.GetComponent<UISprite>();
				UITexture tex = null;
				if (sprite != null)
				{
					Client.DoItemTooltips(this.wk, sprite.gameObject);
				}
				else
				{
					tex = this.m_Image.gameObject.GetComponentInChildren<UITexture>();
					Client.DoItemTooltips(this.wk, tex.gameObject);
				}
			}
			return true;
		}
		return false;
	}

	private List<ToolTipButton> DoAddEquipToolTipsBtn()
	{
		List<ToolTipButton> list = new List<ToolTipButton>();
		// Items that hide tip buttons get an empty list, so the tooltip opens without actions.
		if (!(this.wk as CItem).IsShowTipsButton)
		{
			return list;
		}
		this.AddTipsCustomBtn(ref list, 201, new ToolTipButtonCallback(this.EquipItem), string.Empty);
		// The resolve button is added only when the guide has opened the "EquipBtn" button.
		if (Client.GuideMgr.ButtonOpened("EquipBtn"))
		{
			this.AddTipsCustomBtn(ref list, 235, new ToolTipButtonCallback(this.ResolveEquip), string.Empty);
		}
		return list;
	}

	private void RefactorEquip(CItemProto item)
	{
		if (item == null)
		{
			return;
		}
		Client.DoOpenUI(new EquipOperator(EquipOperatorType.Refactor, item as CItem), "EquipUI");
	}

	private List<ToolTipButton> DoAddEquipRefactorTipsBtn()
	{
		List<ToolTipButton> list = new List<ToolTipButton>();
		if (Client.GuideMgr.ButtonOpened("EquipBtn"))
		{
			this.AddTipsCustomBtn(ref list, 46120, new ToolTipButtonCallback(this.RefactorEquip), string.Empty);
		}
		return list;
	}

	private bool DoDiamondDistillToolTip()
	{
		// The base DoAddDiamondDistillToolTipsBtn returns null, so this handler only fires in a
		// subclass that overrides it.
		if (this.wk.GetFunction() != 507 || !(this.wk is CItem))
		{
			return false;
		}
		if (this.DoAddDiamondDistillToolTipsBtn() == null)
		{
			return false;
		}
		// This handler and the ones below anchor on the first child sprite, not on the image
		// component.
		UISprite sprite = base.gameObject.GetComponentsInChildren<UISprite>()[0];
		Client.DoCustomItemToolTips(this.wk, sprite.gameObject, this.DoAddDiamondDistillToolTipsBtn());
		return true;
	}

	private bool DoEquipRefactorToolTips()
	{
		if (this.wk.GetFunction() != 3200 || !(this.wk is CItem))
		{
			return false;
		}
		CItem cItem = this.wk as CItem;
		if (InventoryFormula.GetBag(cItem.m_nSlot) != 0)
		{
			return false;
		}
		UISprite sprite = base.gameObject.GetComponentsInChildren<UISprite>()[0];
		Client.DoCustomItemToolTips(cItem, sprite.gameObject, this.DoAddEquipRefactorTipsBtn());
		return true;
	}

	private bool DoEquipBagToolTip()
	{
		if (this.wk.GetFunction() != 20 || !(this.wk is CItem))
		{
			return false;
		}
		// While the resolve UI is open, clicking an equipment item sends it there instead of
		// showing a tooltip.
		if (EquipResolveFunctionUIController.IsResolveUIOpen)
		{
			Client.DoPutResolveEquip(this.wk as CItem);
			return true;
		}
		CItem cItem = this.wk as CItem;
		if (InventoryFormula.GetBag(cItem.m_nSlot) != 0)
		{
			return false;
		}
		UISprite sprite = base.gameObject.GetComponentsInChildren<UISprite>()[0];
		Client.DoCustomItemToolTips(cItem, sprite.gameObject, this.DoAddEquipToolTipsBtn());
		return true;
	}

	private List<ToolTipButton> DoAddTransferToolTips()
	{
		List<ToolTipButton> list = new List<ToolTipButton>();
		// The "ChangeJobBtn" guide check decides whether the transfer button shows; otherwise the
		// tooltip has no buttons.
		if (!(this.wk is CItem) || !(this.wk as CItem).IsShowTipsButton)
		{
			return list;
		}
		if (Client.GuideMgr.ButtonOpened("ChangeJobBtn"))
		{
			this.AddTipsCustomBtn(ref list, 204, new ToolTipButtonCallback(this.DoTransferProfession), string.Empty);
		}
		return list;
	}

	private bool IsTransferItem()
	{
		// Unlike the other handlers, this one does not require a CItem before it shows the
		// tooltip.
		if (this.wk.GetFunction() == 523)
		{
			UISprite sprite = base.gameObject.GetComponentsInChildren<UISprite>()[0];
			Client.DoCustomItemToolTips(this.wk, sprite.gameObject, this.DoAddTransferToolTips());
			return true;
		}
		return false;
	}

	private void EquipItem(CItemProto item)
	{
		if (item == null)
		{
			return;
		}
		// Bound items equip at once. Others go through CheckIfItemIsBind, which receives
		// DoEquipItem as its callback.
		if ((item as CItem).m_bBind)
		{
			this.DoEquipItem(item);
			return;
		}
		ClientOperator.CheckIfItemIsBind(item as CItem, new ToolTipButtonCallback(this.DoEquipItem), 15032, null);
	}

	private void DoEquipItem(CItemProto item)
	{
		// Opens the Role UI using the item's function value, then uses the item.
		Client.DoOpenUI(item.GetFunction(), "Role");
		ItemOperator.UseItem(item as CItem, true, true);
	}

	private void ResolveEquip(CItemProto item)
	{
		if (item == null)
		{
			return;
		}
		Client.DoPutResolveEquip(item as CItem);
	}

	private void DoTransferProfession(CItemProto item)
	{
		if (item == null)
		{
			return;
		}
		Client.DoUINodeShow("ChangeJobUI", true);
	}

	/// <summary>
	/// Adds a button with the given id and callback; defaultStr is passed through to the button.
	/// </summary>
	protected void AddTipsCustomBtn(ref List<ToolTipButton> tipsBtnList, int id, ToolTipButtonCallback clickCallback, string defaultStr = "")
	{
		tipsBtnList.Add(new ToolTipButton(id, clickCallback, defaultStr));
	}

	protected void AddTipsCustomBtn(ref List<ToolTipButton> tipsBtnList, int id, ToolTipButtonCallback clickCallback, ToolTipButton.BackStyle backStyle)
	{
		tipsBtnList.Add(new ToolTipButton(id, clickCallback, backStyle));
	}

	protected void AddTipsCancleBtn(ref List<ToolTipButton> tipsBtnList)
	{
		tipsBtnList.Add(new ToolTipButton(219, ItemOperateAbstract.E_ITEM_CANCLE));
	}

	protected void AddTipsUseBtn(ref List<ToolTipButton> tipsBtnList)
	{
		tipsBtnList.Add(new ToolTipButton(204, ItemOperateAbstract.E_ITEM_USE));
	}

	protected virtual void AddTipsSellBtn(ref List<ToolTipButton> tipsBtnList)
	{
		tipsBtnList.Add(new ToolTipButton(202, ItemOperateAbstract.E_ITEM_SELL));
	}

	protected void AddTipsBuyBtn(ref List<ToolTipButton> tipsBtnList)
	{
		tipsBtnList.Add(new ToolTipButton(202, ItemOperateAbstract.E_ITEM_BUY));
	}

	protected void AddTipsDistillBtn(ref List<ToolTipButton> tipsBtnList, int id, ToolTipButtonCallback clickCallback, string defaultStr = "")
	{
		tipsBtnList.Add(new ToolTipButton(id, clickCallback, defaultStr));
	}

	/// <summary>
	/// The base version offers only a cancel button; subclasses override it to add their own
	/// actions.
	/// </summary>
	protected virtual List<ToolTipButton> DoAddCustomToolTipsBtn()
	{
		List<ToolTipButton> list = new List<ToolTipButton>();
		this.AddTipsCancleBtn(ref list);
		return list;
	}

	protected virtual List<ToolTipButton> DoAddDiamondDistillToolTipsBtn()
	{
		return null;
	}

	/// <summary>
	/// Uses the same anchor choice as the generic tooltip in ToolTips but with caller-supplied
	/// buttons. It returns false when no item is set.
	/// </summary>
	protected bool CustomToolTips(List<ToolTipButton> tipsBtns)
	{
		if (this.wk != null)
		{
			UISprite sprite = this.m_Image.gameObject.GetComponent<UISprite>();
			UITexture tex = null;
			if (sprite != null)
			{
				Client.DoCustomItemToolTips(this.wk, sprite.gameObject, tipsBtns);
			}
			else
			{
				tex = this.m_Image.gameObject.GetComponentInChildren<UITexture>();
				Client.DoCustomItemToolTips(this.wk, tex.gameObject, tipsBtns);
			}
			return true;
		}
		return false;
	}
}

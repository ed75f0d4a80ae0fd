/*
 * Runs a sell panel for an exchange. The right side holds one item being priced and the left side
 * lists the player's current listings. Client events place items: ExchangePutSellItem fills the
 * right side for a single unit, while ExchangeEnterSellCount stores the item and opens a count
 * panel, and OnGetCountBtn then fills the same fields for the chosen count. OnSellBtn checks gold,
 * the typed price and the minimum price before a confirmation box sends the listing. OnEnable
 * requests the selling list, and the InitMySellingItemsEve handler redraws the left cells and
 * clears the right side.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class ExchangeSelllUIController : MonoBehaviour {
	public UILabel SellHintLbl;
	public UILineFlowLayout MySellingCellParent;
	public GameObject MySellingCellPrefab;
	public ExchangeAddSellItemCell SellCell;
	public UILabel DiamondInputLbl;
	public UILabel GoldCostLbl;
	public UILabel NameLbl;
	public UILineFlowLayout GoldCostLayout;

	public GameObject ItemCountPanel;
	public UILabel EnterCountLbl;
	public UILabel ItemCountLbl;

	/// <summary>
	/// Pooled listing cells, built once on the first refresh and then only shown or hidden.
	/// </summary>
	List<ExchangeItemCell> mExchangeCells = new List<ExchangeItemCell> ();
	CItem mSelectItem;
	/// <summary>
	/// Count sent with the next listing; reset to 1 after each send and each single-item placement.
	/// </summary>
	int mSelectCount = 1;
	static readonly int MaxCountPerPage = 15;
	void OnSellBtn()
	{
		CItem item = SellCell.GetItem();
		if (item == null) {
			// With no item placed, the click is forwarded to the sell cell's own OnClick handler
			// instead of selling.
			SellCell.SendMessage("OnClick",SendMessageOptions.RequireReceiver);
			return;
		}

		int goldNeed = GetExchangeGoldCost(item);
		if (Client.ClientRole.money < goldNeed) {
			Client.DoTishiCentreSimple (-21007, 1);
			Client.DoOpenUI(null,"Dymond2Money");
			return;
		}

		int inputDiamond = -1;
		if (!int.TryParse(DiamondInputLbl.text,out inputDiamond)) {
			Client.DoTishiCentreSimple (40319, 1);
			return;
		}
		// The minimum scales with the count, for example a table price of 5 with a count of 3
		// requires at least 15.
		if (inputDiamond < mSelectCount * GetMinSellDiamond (item)) {
			Client.DoTishiCentreSimple (-202004, 1);
			return;
		}

		// The second figure subtracts config 85 as parts per ten thousand, rounded down: 100
		// diamonds with a config of 500 gives floor(5) = 5, so 95 is shown.
		string finalText = string.Format(CDataMgr.GetText (40340),inputDiamond,inputDiamond - (int)System.Math.Floor(inputDiamond * (CDataMgr.GetGameConfigByIndex(85)/10000f)));
		MessageBox.JustShow (finalText, () => {
			// Runs only on confirm. It uses the item and price captured at click time, and a stack
			// of one always sends a count of 1.
			if(item.GetStackSum() <= 1)
			{
				mSelectCount = 1;
			}
			CClientSendMessage.SendExchangeSellItem(item.m_lItemID,inputDiamond,mSelectCount);
			mSelectCount = 1;
			mSelectItem = null;
		},UIWidget.Pivot.Left);
	}

	void OnGetCountBtn()
	{
		if (mSelectItem != null) {
			// The upper bound is the summed quantity of unbound stacks with the same id in the
			// main bag.
			int realCount = GetItemRealCount(mSelectItem);
			// The entry is parsed apart, so a rejected count leaves the listed item's count as it was.
			int count;
			if(!int.TryParse(EnterCountLbl.text,out count))
			{
				Client.DoTishiCentreSimple (-203004,1);
				return;
			}
			// Only counts from 1 to realCount are accepted; anything else shows a tip and keeps
			// the panel open.
			if(count <= realCount && count > 0)
			{
				mSelectCount = count;
				GameObjectOperator.PlayGemCombineEffect(SellCell.gameObject, Vector2.one);
				SellCell.SetItem(mSelectItem);
				NameLbl.text = mSelectItem.GetColorName();
				GoldCostLbl.text = GetExchangeGoldCost(mSelectItem).ToString();
				DiamondInputLbl.text = (GetMinSellDiamond(mSelectItem) * mSelectCount).ToString();
				ItemCountLbl.text = mSelectCount.ToString();
				GoldCostLayout.mRefreshCount++;
				ItemCountPanel.SetActive(false);
			}
			else
			{
				Client.DoTishiCentreSimple (-203004,1);
				return;
			}
		}
	}

	/// <summary>
	/// Returns 0 when the main bag is missing or empty, and skips entries that are not CItem.
	/// </summary>
	int GetItemRealCount(CItem item)
	{
		CContainer bag = Client.Inventory.GetMainBag ();
		int count = 0;
		if (bag == null || bag.Items.Count == 0)
			return 0;
		for (int i = 0; i < bag.Items.Count; ++i) {
			CItem tempItem = bag.Items[i] as CItem;
			if (tempItem == null)
				continue;
			if (tempItem.GetID() == item.GetID() && !tempItem.m_bBind) {
				count += tempItem.m_nQuantity;
			}
		}
		return count;
	}

	/// <summary>
	/// Looks up the row whose quality matches and whose MinLv to MaxLv range holds the item's use
	/// level; returns 0 for a null item or when no row matches.
	/// </summary>
	int GetExchangeGoldCost(CItem item)
	{
		int goldNeed = 0;
		if (item != null) 
		{
			WDBSheetLine line = CDataMgr.FirstMatchThenGetMinMaxBetweenMatchLine(CDataMgr.ExchangeGoldCost, WDB_ExchangeGoldCost.Quality, item.GetQuality(), WDB_ExchangeGoldCost.MinLv, WDB_ExchangeGoldCost.MaxLv,item.GetUseLevel());
			if(line == null){return goldNeed;}
			return line.GetData<int>(WDB_ExchangeGoldCost.MoneyNum);
		} 
		else 
		{
			return goldNeed;
		}
	}

	/// <summary>
	/// A null item yields 5, which ClearRightState shows as the default price.
	/// </summary>
	int GetMinSellDiamond(CItem item)
	{
		int GoldNow = 5;
		if (item != null) 
		{
			return CDataMgr.Item.GetData<int>(item.GetID(),CItemTableField.Sell);
		}
		return GoldNow;
	}

	void OnCancleBtn()
	{
		ClearRightState();
	}

	void Awake()
	{
		// These subscriptions last until OnDestroy, so the handlers also run while the panel is
		// disabled.
		Client.ExchangeMgr.InitMySellingItemsEve += RefreshLeftSellingCell;
		Client.Instance.ExchangePutSellItem += ExchangePutSellItem;
		Client.Instance.ExchangeEnterSellCount += ExchangeEnterSellCount;
		ClearRightState ();
	}

	void OnEnable()
	{
		CClientSendMessage.SendExchangeGetMySellingList ();
	}

	void OnDestroy()
	{
		Client.ExchangeMgr.InitMySellingItemsEve -= RefreshLeftSellingCell;
		Client.Instance.ExchangePutSellItem -= ExchangePutSellItem;
		Client.Instance.ExchangeEnterSellCount -= ExchangeEnterSellCount;
	}

	void ExchangePutSellItem(CItem item)
	{
		// A single placement resets the count, so the suggested price is one unit's minimum.
		mSelectCount = 1;
		GameObjectOperator.PlayGemCombineEffect (SellCell.gameObject, Vector2.one);
		SellCell.SetItem (item);
		NameLbl.text = item.GetColorName ();
		GoldCostLbl.text = GetExchangeGoldCost(item).ToString();
		DiamondInputLbl.text = GetMinSellDiamond(item).ToString();
		GoldCostLayout.mRefreshCount++;

		if (SellCell.UpStarUIBag != null)	//去除美工特效特别加的脚本
		{
			Destroy(SellCell.UpStarUIBag);
		}
	}

	void ExchangeEnterSellCount(CItem item)
	{
		// The item is only held here; the sell cell and its labels change once OnGetCountBtn
		// accepts a count.
		mSelectItem = item;
		EnterCountLbl.text = "1";
		ItemCountPanel.SetActive(true);
		if (SellCell.UpStarUIBag != null)	//去除美工特效特别加的脚本
		{
			Destroy(SellCell.UpStarUIBag);
		}
	}

	void ClearRightState()
	{
		// Clears the labels and cell only; mSelectCount and mSelectItem keep their values.
		SellCell.SetItem (null);
		DiamondInputLbl.text = GetMinSellDiamond(null).ToString();
		GoldCostLbl.text = "0";
		NameLbl.text = CDataMgr.GetText (40322);
		GoldCostLayout.mRefreshCount++;
	}

	void RefreshLeftSellingCell()
	{
		if (mExchangeCells.Count == 0) {
			InitLeftExchangeCells ();
		}

		List<PBExchangeGoods> goodList = Client.ExchangeMgr.MySellingItems;
			
		for(int i = 0;i < mExchangeCells.Count;++i)
		{
			// Listings beyond MaxCountPerPage are not displayed; surplus cells are hidden.
			if(i<goodList.Count)
			{
				GameObjectOperator.SetGameObjectActive(mExchangeCells[i]);
				mExchangeCells[i].SetExchangeItemCellData(goodList[i], true);
			}
			else
			{
				GameObjectOperator.SetGameObjectUnActive(mExchangeCells[i]);
			}
		}
		MySellingCellParent.mRefreshCount++;
		if (mExchangeCells[0] != null)
		{
			// A press followed by a release is sent to the first cell's OnPress handler;
			// RequireReceiver logs an error if it has none.
			mExchangeCells[0].SendMessage("OnPress", true, SendMessageOptions.RequireReceiver);
			mExchangeCells[0].SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
		}
		ClearRightState ();
	}

	void InitLeftExchangeCells()
	{
		// Existing children are removed first, so the parent holds only the MaxCountPerPage new
		// cells.
		NGUITools.RemoveChild (MySellingCellParent.transform);
		MySellingCellParent.childrens.Clear ();
		for (int i = 0; i < MaxCountPerPage; ++i) 
		{
			GameObject cellObj = NGUITools.AddChildNotLoseScale (MySellingCellParent.gameObject, MySellingCellPrefab);
			mExchangeCells.Add(cellObj.GetComponent<ExchangeItemCell>());
			GameObjectOperator.DragObjectConnectToTarget(MySellingCellParent.gameObject, cellObj);
			MySellingCellParent.AddChild (cellObj,false);
		}
		MySellingCellParent.mRefreshCount++;
	}
}

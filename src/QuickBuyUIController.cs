/*
 * Shows a quick-buy popup with five purchase cells for one quick-buy entry, chosen by entry ID or
 * by item ID. Awake builds the cells once. SetSaleIndex fills them and sends a discount request.
 * The discount event then updates each cell and the tip label. The popup destroys itself after a
 * successful purchase or on close.
 */
using UnityEngine;

public class QuickBuyUIController : MonoBehaviour
{
	const string npcHeadIcon = "Textures/UI/Other/QuickBuy/girl";
	
	QuickBuyCellController[] mCells;

	/// <summary>
	/// Goes up in Awake and down in OnDestroy, so it counts the popups that currently exist.
	/// </summary>
	public static int count = 0;

	public UIEasyLineFlowLayout mCellParent;
	public GameObject mCellPrefab;
	public UITexture mNpcTex;
	public UILabel mDesc;
	public UILabel mDiscountTipLbl;

	int mBuyTypeId;

	void Awake()
	{
		mCellParent.Children.Clear();

		count++;
		mCells = new QuickBuyCellController[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject cell = NGUITools.AddChild(mCellParent.gameObject, mCellPrefab);
			GameObjectOperator.SetGameObjectActive(cell);
			mCellParent.Children.Add(cell);
			mCells[i] = cell.GetComponent<QuickBuyCellController>();
		}
		mCellParent.RepositionNow();
		
	}

	void OnDestroy()
	{
		count--;
	}

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable means an inactive popup receives no
		// purchase or discount events.
		Singleton<Client>.Instance.QuickBuySuccessEve += QuickBuySuccessEve;
		Client.AchieveMgr.OnDiscountEve += OnDiscountEve;
	}

	void OnDisable()
	{
		Singleton<Client>.Instance.QuickBuySuccessEve -= QuickBuySuccessEve;
		Client.AchieveMgr.OnDiscountEve -= OnDiscountEve;
	}

	void OnDiscountEve(int discountRate)
	{
		for(int i = 0; i < mCells.Length; i++)
		{
			mCells[i].SetDiscount(discountRate);
		}
		
		// The row matching both buy type and discount rate is tried first, then a row matched on
		// buy type alone. If neither exists, the label keeps its old text.
		WDBSheetLine line = CDataMgr.GetMatchTwoConditionLine(CDataMgr.AchieveDiscount, WDB_AchieveDiscount.BuyType, mBuyTypeId
		                                                            , WDB_AchieveDiscount.Cost, discountRate);
		if (line != null)
		{
			mDiscountTipLbl.text = line.GetData<string>(WDB_AchieveDiscount.Desc);
		}
		else
		{
			line = CDataMgr.GetRightMatchLine(CDataMgr.AchieveDiscount, WDB_AchieveDiscount.BuyType, mBuyTypeId);
			if (line != null)
			{
				mDiscountTipLbl.text = line.GetData<string>(WDB_AchieveDiscount.Desc);
			}
		}
	}

	void QuickBuySuccessEve()
	{
		Destroy(gameObject);
	}
	
	public void SetSaleIndex(int id)
	{		
		// This is stored before the request goes out, because OnDiscountEve reads it to pick the
		// tip row.
		mBuyTypeId = id;
		CClientSendMessage.SendAchieveItemButDiscount(id);
		mDesc.text = CDataMgr.QuickBuy.GetData<string>(id, WDB_QuickBuy.Desc);
		mNpcTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(npcHeadIcon, mNpcTex);
		for(int i = 0; i < mCells.Length; i++)
		{
			mCells[i].SetData(id, i);
		}
		
		string itemName = CDataMgr.QuickBuy.GetData<string>(id, WDB_QuickBuy.ItemName);
		Client.DoTishiCentre(0, itemName + CDataMgr.GetText(40310), 1);
	}
	
	void OnClose()
	{
		Destroy(gameObject);
	}

	public static bool CheckItemOnSale(int itemId)
	{		
		// Returns true when the QuickBuy table has a row for this item ID.
		WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.QuickBuy, WDB_QuickBuy.ItemId, itemId);
		if (line == null)
		{
			return false;
		}
		return true;
	}

	public bool SetSaleItemId(int itemId)
	{		
		WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.QuickBuy, WDB_QuickBuy.ItemId, itemId);
		if (line == null)
		{
			return false;
		}
		// Converts the item ID to the row's own ID, which SetSaleIndex expects.
		SetSaleIndex(line.GetData<int>(WDB_QuickBuy.ID));
		return true;
	}
}

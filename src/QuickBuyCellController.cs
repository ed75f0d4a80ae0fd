/*
 * Shows one sale option from a QuickBuy table entry in a shop cell: the item or a custom icon, the
 * quantity, the diamond price, an optional discounted price and bonus text. SetData stores the
 * entry id and sale index that GetDiamondCost and ShowBuyBox read later, so it must run before
 * SetDiscount or any click. The first click selects this cell, clears the selection on sibling
 * cells under the same parent and opens the purchase confirmation. Clicking a cell that is already
 * selected opens the confirmation again. The confirmation runs a diamond check chosen by the
 * entry's cost type and then sends the purchase request.
 */
using UnityEngine;


public class QuickBuyCellController : MonoBehaviour
{
    public EquipBaseItemCell mItemCell;
    public UILabel mSaleInfoLbl;
    public UILabel mCountLbl;
    public UILabel mDiamondCountLbl;
    public UISprite mSelectBack;
    public UITexture mSmallIcon;
    public UISprite m_Sprite;

	public GameObject mDiscountSprite;
	public UILabel mDicountLbl;

    bool mSelected = false;
    int mId = -1;
    int mSaleIndex = -1;
	/// <summary>
	/// Rate in ten-thousandths, where 10000 means full price; GetDiamondCost multiplies by it.
	/// </summary>
	int discount = 10000;

    enum SaleItemType
    {
        Item = 0,
        Other = 1,
    }

    /// <summary>
    /// Resets the cell's visuals and selection each time it is enabled, before SetData fills it.
    /// </summary>
    void OnEnable()
    {
		mItemCell.SetItem (null);

        GameObjectOperator.SetGameObjectUnActive(mSelectBack);
        mSelected = false;

        mItemCell.GetComponentInChildren<ItemCellImageData>().transform.localPosition = Vector3.zero;
        mItemCell.collider.enabled = false;
        // The small icon is looked up again under the sale label's parent, so the serialized
        // reference is replaced here.
        mSmallIcon = mSaleInfoLbl.transform.parent.GetComponentInChildren<UITexture>();
        mSmallIcon.transform.localScale = new Vector3(34, 34, 1);
        mSaleInfoLbl.transform.parent.GetComponentInChildren<UILineFlowLayout>().space = 0f;
        mSaleInfoLbl.pivot = UIWidget.Pivot.Right;
        Vector3 pos = mSaleInfoLbl.transform.localPosition;
        pos.x = 42f;
        mSaleInfoLbl.transform.localPosition = pos;

    }
	//增加优惠率//
	public void SetDiscount(int countRate)
	{
		// Rates at or above Client.TENTHOUSAND are ignored, which leaves the discount badge
		// hidden. A rate of 8000 on a cost of 300 shows 240. mDiamondCountLbl keeps the value
		// SetData wrote.
		if (countRate >= Client.TENTHOUSAND )
		{
			return;
		}
		discount = countRate;
		GameObjectOperator.SetGameObjectActive(mDiscountSprite);
		GameObjectOperator.SetGameObjectActive(mDicountLbl);
		int cost = GetDiamondCost ();
		mDicountLbl.text = cost.ToString ();
	}

    public void SetData(int id, int saleIndex)
    {
        mId = id;
        mSaleIndex = saleIndex;

        int costType = CDataMgr.QuickBuy.GetData<int>(id, WDB_QuickBuy.CostType);
        // Cost type 1 also makes ShowBuyBox use the red-diamond check.
        if (costType == 1)
        {
            m_Sprite.spriteName = "diamond_red";
        }
        int buyType = CDataMgr.QuickBuy.GetData<int>(id, WDB_QuickBuy.BuyType);
        // Buy type 0 shows a table item; any other type loads an icon by path.
        if (buyType == 0)
        {
            int itemId = CDataMgr.QuickBuy.GetData<int>(id, WDB_QuickBuy.ItemId);
            mItemCell.SetItem(new CItem(itemId, 0));
        }
        else
        {
            string iconPath = CDataMgr.QuickBuy.GetData<string>(id, WDB_QuickBuy.Icon);
            mItemCell.SetItem(null);
            ItemCellImageData i = mItemCell.GetComponentInChildren<ItemCellImageData>();
            i.SetImageData(iconPath);

        }
        // The small icon borrows the material of whichever icon the item cell now shows.
        mSmallIcon.material = mItemCell.GetComponentInChildren<ItemCellImageData>().IconTex.material;
        // Each sale index is a row of SaleInfos columns: 0 is the count, 2 the info text, 3 the
        // cost and 4 the bonus.
        mSaleInfoLbl.text = CDataMgr.QuickBuy.GetData<string>(id, WDB_QuickBuy.SaleInfos[saleIndex, 2]);
        int count = CDataMgr.QuickBuy.GetData<int>(id, WDB_QuickBuy.SaleInfos[saleIndex, 0]);
        mCountLbl.text = "x " + count;
        int diam = GetDiamondCost();
        mDiamondCountLbl.text = diam.ToString();

        //若无优惠选项，则直接不显示优惠信息
        int saleBonus = CDataMgr.QuickBuy.GetData<int>(id, WDB_QuickBuy.SaleInfos[saleIndex, 4]);
        // This hides the parent of the sale label, and the small icon under that parent goes with
        // it.
        if (saleBonus == 0)
        {
            // 不显示优惠信息
            GameObjectOperator.SetGameObjectUnActive(mSaleInfoLbl.transform.parent);
        }
    }
	int GetDiamondCost()
	{
		int cost = CDataMgr.QuickBuy.GetData<int>(mId, WDB_QuickBuy.SaleInfos[mSaleIndex, 3]);
		// Integer division already rounds down. For example, 199 * 8500 / 10000 gives 169.
		cost = (int)Mathf.Floor (cost * discount / 10000);
		return cost;
	}
    void OnClick()
    {
        if (!mSelected)
        {
            Set(true);
        }
        else
        {
            ShowBuyBox();
        }
    }

    /// <summary>
    /// Set(false) on siblings only hides their highlight; it does not open a box or spread further.
    /// </summary>
    void Set(bool state)
    {
        mSelected = state;
        if (mSelected)
        {
            GameObjectOperator.SetGameObjectActive(mSelectBack);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(mSelectBack);
        }
        if (mSelected)
        {
            QuickBuyCellController[] controllers = this.transform.parent.GetComponentsInChildren<QuickBuyCellController>();
            for (int i = 0; i < controllers.Length; i++)
            {
                if (controllers[i] != this)
                {
                    controllers[i].Set(false);
                }
            }
            ShowBuyBox();
        }
    }

    private void ShowBuyBox()
    {
        string itemName = CDataMgr.QuickBuy.GetData<string>(mId, WDB_QuickBuy.ItemName);
        int itemCount = CDataMgr.QuickBuy.GetData<int>(mId, WDB_QuickBuy.SaleInfos[mSaleIndex, 0]);

        // The confirmation text adds a bonus line only when column 4 is non-zero.
        string infoString = CDataMgr.GetText(40350) + ColorOperation.MakeGoldColor(itemName + "x" + itemCount);

        int itemSaleBonus = CDataMgr.QuickBuy.GetData<int>(mId, WDB_QuickBuy.SaleInfos[mSaleIndex, 4]);
        if (itemSaleBonus != 0)
        {
            infoString += "\n";
            infoString += string.Format(CDataMgr.GetText(44019), itemName, itemSaleBonus);
        }

        int costType = CDataMgr.QuickBuy.GetData<int>(mId, WDB_QuickBuy.CostType);
        if (costType == 1)
        {
            // The purchase request is sent from the callback handed to the diamond check, not
            // called directly. The price passed in already includes any discount.
            ClientOperator.CheckRedDiamond(this.GetDiamondCost(), infoString, delegate
            {
                CClientSendMessage.SendQuickBuy(mId, mSaleIndex);
            }, true);
        }
        else
        {
            ClientOperator.CheckBlueAndRedDiamond(this.GetDiamondCost(), infoString, delegate
            {
                CClientSendMessage.SendQuickBuy(mId, mSaleIndex);
            }, true);
        }
    }
}

/*
 * Shows one slot of the honor shop. SetData fills in the item icon, quality frame, count, name and
 * price. A click opens a confirm box, which sends a purchase for this slot's position.
 * m_ChargeTime is shared by the display and the click handler: above zero means the slot is
 * already bought. The cell listens for the client's honor-shop-charge event between Awake and
 * OnDestroy.
 */
using UnityEngine;
using net_protocol;

public class HonorShopCell : MonoBehaviour {
    
    public ItemCell itemcell;
    public UILabel descLbl;
    public UILabel costLbl;
    public UITexture costIcon;
    private int m_Pos;
    public UILabel countLabel;
    private int m_Num = 0;
    private int m_Price = 0;
    private int m_ChargeTime = 0;
    private int m_itemID = 0;
    private string IconName = "Icon_Item_10063";

    void Awake()
    {
        // OnDestroy can remove this with a fresh delegate because C# delegates compare equal by
        // target and method.
        Singleton<Client>.Instance.HonorShopCharge += new Client.OnHonorShopCharge(HonorShopCharge); 
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.HonorShopCharge -= new Client.OnHonorShopCharge(HonorShopCharge); 
    }

    void HonorShopCharge(int pos)
    {
        // Every cell receives the event, and only the cell whose slot position matches marks
        // itself as bought.
        if (pos == m_Pos)
        {
            m_ChargeTime = 1;
            SetChargeFlag();
        }
    }

    void SetChargeFlag()
    {
        // Above zero hides the price icon and shows grey localized text in place of the price.
        if (m_ChargeTime > 0)
        {
            costIcon.gameObject.SetActive(false);
            costLbl.text = string.Format("[909090]{0}[-]", CDataMgr.GetText(3039));
        }
        else
        {
            costIcon.gameObject.SetActive(true);
            costIcon.material = TextureMgr.Instance.GetMaterial(IconName, costIcon);
            costLbl.text = string.Format("{0}", m_Price);
        }
    }
	public void SetData(int itemId, int num, int pos, int price, int type, int chargeTime)
	{
		m_Num = num;
        m_Pos = pos;
        m_Price = price;
        m_ChargeTime = chargeTime;
        m_itemID = itemId;
        CItem tmpItem = new CItem(itemId);
        // Equipment goes through CEquipItem, and items with any other function use the plain
        // CItem.
        if (tmpItem.GetFunction() == (int)ItemFunctionType.IFT_EQUIP)
        {
            itemcell.SetItem(new CEquipItem(itemId));
        }
        else
        {
            itemcell.SetItem(tmpItem);
        }
		// 装备品质刷
		CItemData itemdata = new CItemData ();
		itemdata.Init (itemId);
		itemcell.SetShopItemQuality (itemdata);
        // A single item or a zero count shows an empty count label.
        if (num > 1)
        {
            countLabel.text = Helper.GetBagItemNum(num);
        }
        else
        {
            countLabel.text = string.Empty;
        }
		descLbl.text = string.Format("{0}", CDataMgr.Item.GetData(itemId, CItemTableField.ItemName));
        SetChargeFlag();
}

    void OnClick()
    {
        MessageBox mb = new MessageBox();
        // An already bought slot gets a single-button information box and sends no purchase.
        if (m_ChargeTime > 0)
        {
            mb.ShowSingleBtn(string.Format(CDataMgr.GetText(30082), CDataMgr.Item.GetData(m_itemID, CItemTableField.ItemName)),
            base.transform.parent.gameObject,
            delegate()
            {
                
            });

        }
        else
        {
            mb.Show(string.Format(CDataMgr.GetText(30078), m_Price, m_Num, CDataMgr.Item.GetData(m_itemID, CItemTableField.ItemName)),
                base.transform.parent.gameObject,
                delegate
                {
                    // Honor is checked when the player confirms, not when the box opens. A short
                    // balance opens the quick-buy path instead of sending the purchase.
                    if (Client.ClientRole.honor >= m_Price)
                    {
                        CClientSendMessage.SendHonorShopCharge(m_Pos); 
                    }
                    else
                    {
                        ClientOperator.DoCheckQuickBuyOpenByIndex(10);
                    }
                },
                delegate
                {
                });
        }
    }
}

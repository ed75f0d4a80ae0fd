/*
 * Fills one gang shop row from an item id. setGangShopData builds the item through setShopData,
 * then either turns the row to a sold-out state or shows the amount and up to two costs through
 * GangExpend. The built item is kept in a field so OnClick can later open a tooltip for it, so
 * setShopData must run before any click.
 */
using UnityEngine;

public class GangShopItemCell : MonoBehaviour {
	public UILabel m_ItemName;
	public UILabel m_ItemExpend;
	public UILabel m_ItemExpend1;
	public UILabel m_ItemAmount;
	public UISprite m_ExpendLogo;
	public UISprite m_ExpendLogo1;
    public int scaleX;
    public int scaleY;
	private CItem item;

    public GameObject expendItem;

    void OnDestroy()
    {
    }

	
	public void setShopData(int id)
	{
		item = new CItem();
        item.Init(id,0,0, "", null);
        item.m_shopType = (int)Client.em_Shop_Type.em_gang_shop;

        m_ItemName.text = item.GetColorName();

        ItemCellImageData icid = expendItem.GetComponentInChildren<ItemCellImageData>();
        icid.SetImageData(item.GetIcon());
        
    }

	public void setGangShopData(int id,int amount,int chargeTime)
	{
		setShopData(id);

		// Any positive chargeTime returns early, so the amount label and the cost fields keep
		// whatever they held before.
		if(chargeTime>0)
		{
			SellOutItem();
			return ;
		}

		m_ItemAmount.text = amount.ToString();
		GangExpend();
	}

	public void SellOutItem()
	{
		// With the collider off the row gets no more clicks, so OnClick cannot open a tooltip for
		// a sold-out item.
		this.collider.enabled = false;
		m_ExpendLogo.gameObject.SetActive(false);
		m_ExpendLogo1.gameObject.SetActive(false);
		m_ItemExpend1.gameObject.SetActive(false);
        m_ItemExpend.text = CDataMgr.GetText(EClientText.E_CT_3039);
        
	}

	private void GangExpend()
	{
		m_ExpendLogo1.gameObject.SetActive(false);
		m_ItemExpend1.gameObject.SetActive(false);

		if(item.GetExpend_1() > 0)
		{
			m_ExpendLogo.spriteName = "qishituan_rongyu_icon";
			m_ItemExpend.text = item.GetExpend_1().ToString();
		}
		else 
		{
			m_ExpendLogo.gameObject.SetActive(false);
		}

		// The second and third costs share one secondary slot; when both are positive, the third
		// runs last and its sprite and value replace the second's.
		if(item.GetExpend_2() > 0)
		{
			if(!m_ExpendLogo1.gameObject.activeSelf)
				m_ExpendLogo1.gameObject.SetActive(true);

			m_ExpendLogo1.spriteName = "dymond_blue";

			if(!m_ItemExpend1.gameObject.activeSelf)
				m_ItemExpend1.gameObject.SetActive(true);

			m_ItemExpend1.text = item.GetExpend_2().ToString();
		}

		if(item.GetExpend_3() > 0)
		{
			if(!m_ExpendLogo1.gameObject.activeSelf)
				m_ExpendLogo1.gameObject.SetActive(true);

			m_ExpendLogo1.spriteName = "dymond_red";

			if(!m_ItemExpend1.gameObject.activeSelf)
				m_ItemExpend1.gameObject.SetActive(true);

			m_ItemExpend1.text = item.GetExpend_3().ToString();
		}
	}
	
	public void OnClick () 
	{
        UITexture tx = expendItem.GetComponentInChildren<UITexture>();
        // Half of the first child texture's x scale is passed to the tooltip; a scale of 80 gives
        // 40.
        float scale = tx.gameObject.transform.localScale.x;
        Client.DoShopItemTooltips(this.item, this.expendItem.transform.position,scale/2);        
    }
}

/*
 * Fills a shop item tooltip from an item and a price, and sends a buy request for one of that
 * item. The icon material fetched in setItemData is released again in OnDestroy.
 */
using UnityEngine;

public class ShopItemToolTips : MonoBehaviour {
	public GameObject m_BuyBtn;
	public UILabel m_ItemTitle;
	public UITexture m_Texture;
	public UILabel m_ItemLevel;
	public UILabel m_ItemDesc;
	public UILabel m_ItemPrice;
	public GameObject m_Background;
	/// <summary>
	/// Lets OnBuyItem know which item to buy and OnDestroy know which icon to release; it stays
	/// null until setItemData gets a non-null item.
	/// </summary>
	CItemProto newitem;

	public void setItemData(CItemProto item,int price)
	{
		// A null item leaves every label and the texture unchanged.
		if (item != null) {
			newitem = item;
			m_ItemTitle.text = item.GetColorName();
			m_ItemLevel.text = string.Format ("{0:d} lv", item.GetUseLevel());
			m_ItemDesc.text = item.GetDesc();
			m_ItemPrice.text = string.Format ("{0:d}",price);
			m_Texture.material = TextureMgr.Instance.GetMaterial(item.GetIcon(), m_Texture);
			m_Texture.MakePixelPerfect();
		}
	}

	void OnDestroy()
	{
		if (newitem != null) {
			TextureMgr.Instance.ReleaseMaterial (newitem.GetIcon ());
		}
		m_Texture = null;
	}

	void OnBuyItem()
	{
		// The button stays disabled until OnBuyBtnEnable runs, so one tap sends one request.
		m_BuyBtn.GetComponent<UIImageButton> ().enable = false;
		CClientSendMessage.SendShopBuyItem (newitem.GetID (), 1);
	}

	void OnCancelBuy()
	{
		Destroy (gameObject);
	}

	void OnBuyBtnEnable()
	{
		m_BuyBtn.GetComponent<UIImageButton> ().enable = true;
	}
}

/*
 * Fills one market cell from its arguments: it builds a CItem from the item id, then writes the
 * name, cost, stock and purchase-limit labels, and picks the cost icon from the cost type. OnClick
 * shows a tooltip for that stored item, so SetCellData must run first.
 */
using System;
using UnityEngine;

public class MarketItemCell : MonoBehaviour
{
    public UISprite ExpendItemLogo;
    public UILabel Lbl_ItemName;
    public UILabel Lbl_Expend;
    public UILabel Lbl_RemainNum;
    public UILabel Lbl_LimitNum;

    public int scaleX;
    public int scaleY;

    /// <summary>
    /// Created by SetCellData and read by OnClick; it stays null until SetCellData has run.
    /// </summary>
    CItem mItem;
    public ItemCell m_ItemCell;

    public void SetCellData(int itemId, int costType, int cost, int store, int hasBuy = 0, int limitBuy = 0)
    {
        mItem = new CItem();
        mItem.Init(itemId, 0, 0, string.Empty);
        mItem.m_shopType = 13;

        Lbl_ItemName.text = mItem.GetColorName();
        Lbl_Expend.text = cost.ToString();
        // A store of zero shows the E_CT_3039 text wrapped in red color markup instead of the
        // number.
        Lbl_RemainNum.text = store == 0 ? string.Format("[{0:s}]{1:s}{2:s}", "ff0000", CDataMgr.GetText(EClientText.E_CT_3039), "[-]") : store.ToString();
        // Function 20 gets a CEquipItem plus a quality from CItemData; every other item reuses
        // mItem and clears the quality by passing null.
        if (mItem.GetFunction() == 20)//装备
        {
            m_ItemCell.SetItem(new CEquipItem(itemId));
            CItemData itemData = new CItemData();
            itemData.Init(itemId);
            m_ItemCell.SetShopItemQuality(itemData);
        }
        else
        {
            m_ItemCell.SetItem(mItem);
            m_ItemCell.SetShopItemQuality(null);
        }
        // The remaining count is limitBuy - hasBuy, e.g. limit 5 with 5 bought shows 0 in red, and
        // with 2 bought shows 3 in yellow. A limit of 0 or less empties the label.
        if (limitBuy > 0)
        {
            string str = string.Format(CDataMgr.GetText(47446), limitBuy - hasBuy, limitBuy);
            if (limitBuy - hasBuy == 0)
                str = ColorOperation.MakeRedColor(str);
            else
                str = ColorOperation.MakeYellowColor(str);

            Lbl_LimitNum.text = str;
        }
        else
        {
            Lbl_LimitNum.text = String.Empty;
        }

        string iconName = GetIconNameByCostType(costType);
        ExpendItemLogo.spriteName = iconName;
    }

    string GetIconNameByCostType(int costType)
    {
        // Cost types 1 and any unknown value both give "diamond"; only 5 gives "diamond_red".
        string iconName = "diamond";

        switch (costType)
        {
            case 1:
                iconName = "diamond";
                break;
            case 5:
                iconName = "diamond_red";
                break;
            default:
                break;
        }

        return iconName;
    }

    public void OnClick()
    {
        if (m_ItemCell == null)
            return;

        float _scale = m_ItemCell.gameObject.transform.localScale.x;
        Client.DoShopItemTooltips(mItem, m_ItemCell.transform.position, _scale / 2);
    }
}

/*
 * Fills one shop grid cell from an item id and shop type: the name, the icon texture at the fixed
 * scaleX/scaleY, the cost and cost icon, and an optional purchase-condition label. For an owning
 * ShopUI of type 100, cost and icon come from that ShopUI's newShopData entry at BalanceIndex,
 * otherwise from the Shop table row of the item. shopUI and BalanceIndex must be assigned before
 * setShopData, because setBtnState reads them. OnClick shows the item tooltip.
 */
using System;
using UnityEngine;

public class ShopItemCell : MonoBehaviour
{
    public GameObject m_NameParent;
    public UILabel m_Condition;
    public UILabel m_ItemName;
    public UILabel m_ItemExpend;
    public UITexture m_ItemLogo;
    public UISprite m_ExpendLogo;

    public int scaleX;
    public int scaleY;
    CItem item;
    public ShopUI shopUI;
    /// <summary>
    /// Index into shopUI.newShopData.serverData; it is read only when shopUI.Type is 100.
    /// </summary>
    public int BalanceIndex;

    void OnDestroy()
    {
        m_ItemLogo = null;
    }
    public void setShopData(int id, int type)
    {
        item = new CItem();
        item.Init(id, 0, 0, string.Empty);
        item.m_shopType = type;

        m_ItemName.text = item.GetColorName();
        m_ItemLogo.material = Singleton<TextureMgr>.Instance.GetMaterial(item.GetIcon(), m_ItemLogo);
        m_ItemLogo.MakePixelPerfect();
        // MakePixelPerfect runs first, and this fixed scale then replaces the size it set.
        m_ItemLogo.gameObject.transform.localScale = new Vector3(scaleX, scaleY, 1);
        setBtnState();
        SetCondition();
    }

    void SetCondition()
    {
        // BuyType 1 compares Client.LadderManager.CurLadder with the row's BuyTypeNum, so the
        // BuyTypeName text turns green once that floor is reached and red before; any other
        // BuyType leaves m_Condition as it is.
        int bt = CDataMgr.Shop.GetData<int>(item.GetID(), WDB_ShopField.BuyType);

        bool isShow = false;
        
        switch (bt)
        {
            //商店购买条件:1、屠魔塔层数
            case 1:
                int ladderFloor = CDataMgr.Shop.GetData<int>(item.GetID(), WDB_ShopField.BuyTypeNum);
                if (Client.LadderManager.CurLadder >= ladderFloor)
                    m_Condition.text = ColorOperation.MakeGreenColor(CDataMgr.Shop.GetData<string>(item.GetID(), WDB_ShopField.BuyTypeName));
                else
                    m_Condition.text = ColorOperation.MakeRedColor(CDataMgr.Shop.GetData<string>(item.GetID(), WDB_ShopField.BuyTypeName));
                isShow = true;

                break;
            default:
                break;
        }

        if (isShow)
        {
            GameObjectOperator.SetGameObjectActive(m_Condition);
            // When the condition shows, the name block is moved up 13 units so the two labels do
            // not overlap.
            m_NameParent.transform.localPosition += new Vector3(0, 13, 0);
        }        
    }

    // 设置兑换按钮
    void setBtnState() 
    {
        // Without an owning ShopUI, the cost label and cost icon keep their prefab values.
        if (shopUI == null)
        {
            return;
        }
        int expend = 0;
        string iconName = string.Empty;
        if (shopUI.Type == 100)
        {
            if (shopUI.newShopData != null)
            {
                // BalanceIndex must lie inside serverData here.
                expend = shopUI.newShopData.serverData[BalanceIndex].cost;
                iconName = shopUI.newShopData.Icon;
            }
        }
        else
        {
            WDBSheetLine line;
            line = CDataMgr.Shop.GetData(item.GetID());
            expend = line.GetData<int>(WDB_ShopField.Expend);
            iconName = line.GetData<string>(WDB_ShopField.Icon);
        }
        // Shop type 17 hides the cost icon; every other type gets the sprite name read above.
        if (item.m_shopType == 17)
        {
            m_ExpendLogo.gameObject.SetActive(false);
        }
        else
        {
            m_ExpendLogo.spriteName = iconName;
        }

        // The cost icon is 20x20 by default, 35x17 for shop type 11 and 30x30 for shop type 100.
        Vector3 vScale = new Vector3(20, 20, 0);
        if (item.m_shopType == 11)
        {
            vScale = new Vector3(35, 17, 0);
        }
        else if (item.m_shopType == 100)
        {
            vScale = new Vector3(30, 30, 0);
        }
        m_ExpendLogo.transform.localScale = vScale;

        m_ItemExpend.text = expend.ToString();
    }
    protected virtual void OnClick()
    {
        if (m_ItemLogo == null)
            return;

        // After setShopData the icon's x scale is scaleX, so the tooltip gets scaleX / 2.
        float _scale = m_ItemLogo.gameObject.transform.localScale.x;
        Client.DoShopItemTooltips(item, m_ItemLogo.transform.position, _scale / 2);
    }
}

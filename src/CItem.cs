/*
 * Models one inventory item on top of CItemData, and builds the operation-button XML for its
 * tooltip. It holds an instance id, a container slot, and bind, lock and shop-context flags.
 * NewItem picks CEquipItem for equipment ids, Init fills an item from a net_protocol.ItemData
 * message, and UpdateData later refreshes only the bind flag. MakeXMLButton asks GetBtnRealStr for
 * a comma-separated list of operation ids and turns the allowed ones into <Btn> elements. That
 * list is chosen first by where the item sits (its slot's bag, or its gem, rune or god-gold
 * tooltip state) and then overridden by m_shopType.
 */
using System;

public class CItem : CItemData
{
    /// <summary>
    /// Instance id set by Init, zeroed by UnInit and copied by Clone; it is kept apart from the id
    /// that GetID returns, which Clone passes to Init separately.
    /// </summary>
    public long m_lItemID;

    /// <summary>
    /// Starts at CContainer.INVAILD_SLOT and returns there in UnInit; GetBtnRealStr maps it to a
    /// bag through InventoryFormula.GetBag to choose the button set.
    /// </summary>
    public int m_nSlot = CContainer.INVAILD_SLOT;

    /// <summary>
    /// Only Init and UpdateData change it: a binding value of 1 clears it, any other value sets it,
    /// and null data leaves it unchanged.
    /// </summary>
    public bool m_bBind = true;

    public bool m_bLock = false;

    /// <summary>
    /// Defaults to 0; when it equals one of the ContainerDef.ContainerType values tested in
    /// GetBtnRealStr, that shop's button list replaces the location-based one.
    /// </summary>
    public int m_shopType = 0;

	public bool m_IsSellingItem = false;

    public static class EquipQuality
    {
        public const int Blue = 4;
    }

    public enum EnmQuality
    {
        ItemColor_Red = 7,
    }

    public CItem(int itemId, int quantity = 0)
    {
        Init(itemId, quantity, 0, string.Empty, null);
    }

    /// <summary>
    /// Leaves the item uninitialised; Clone uses this and then calls Init itself.
    /// </summary>
    public CItem()
    {
    }

    public int GetSlot()
    {
        return m_nSlot;
    }

    /// <summary>
    /// A plain CItem is always built first and is replaced by a CEquipItem when CDataMgr.IsEquip
    /// reports equipment, so callers get the subtype through the CItem return type.
    /// </summary>
    public static CItem NewItem(int itemId)
    {
        CItem item = new CItem(itemId);

        if (CDataMgr.IsEquip(itemId))
        {
           item =  new CEquipItem(itemId);
        }

        return item;
    }

    public void Init(net_protocol.ItemData data, long itemID)
    {
        // ParseMessage is called with data whether or not it is null; only the bind-flag update
        // below is guarded against null.
        ParseMessage(data);
        m_lItemID = itemID;
        if( null != data )
        {
            if( data.binding == 1 )
            {
                m_bBind = false;
            }
            else
            {
                m_bBind = true;
            }
        }
    }

    /// <summary>
    /// Touches only the bind flag; the instance id, the slot and whatever ParseMessage set stay as
    /// they were.
    /// </summary>
    public void UpdateData(net_protocol.ItemData data)
    {
        if (null != data)
        {
            if (data.binding == 1)
            {
                m_bBind = false;
            }
            else
            {
                m_bBind = true;
            }
        }
    }

    public override void UnInit()
    {
        // Base state is cleared first; m_bBind, m_shopType and m_IsSellingItem are not reset here,
        // so a reused item keeps their old values.
        base.UnInit();
        m_nSlot = CContainer.INVAILD_SLOT;
        m_lItemID = 0;
        m_bLock = false;
    }

    protected override string MakeXMLButton()
    {
        if (!IsShowTipsButton)
        {
            return string.Empty;
        }

        string returnValue = string.Empty;

        //操作按钮
        string strBtns = GetBtnRealStr();

        // Splitting an empty string still yields one empty entry, so the IsNullOrEmpty test is
        // what keeps Convert.ToInt32 from receiving it; any non-numeric entry makes
        // Convert.ToInt32 throw.
        string[] btns = strBtns.Split(',');
        if (!string.IsNullOrEmpty(strBtns) && btns.Length > 0)
        {
            string strBtnXml = string.Empty;
            for (int j = 0; j < btns.Length; j++)
            {
                int funcIndex = Convert.ToInt32(btns[j]);
                // Ids rejected by ItemOperator.FitItemOperCodeSp are dropped; if every id is
                // dropped, the result is still the Btns wrapper with no Btn lines.
                if (ItemOperator.FitItemOperCodeSp(this, funcIndex))
                {
                    strBtnXml += string.Format("<Btn str=\"{0}\" id=\"{1:d}\" />\n", CDataMgr.GetText(funcIndex), funcIndex);
                }
            }
            // Example: for the list "3,5" with only 5 allowed, the result is the opening <Btns>
            // line, one <Btn> line carrying GetText(5) and id="5", then </Btns>.
            returnValue = "<Btns>\n" + strBtnXml + "</Btns>\n";
        }

        return returnValue;
    }

    private string GetBtnRealStr()
    {
        string returnStr = string.Empty;
        // Location branches are tested in order and the first match decides. A suit-bag item gets
        // buttons only when its LayInType is EquipEnumPos_Equip. A gem tooltip of type None and
        // the rune-bag case end the chain with an empty string, so later branches such as the
        // material bag are not reached.
        int bag = InventoryFormula.GetBag(m_nSlot);
        if(bag == ContainerDef.imnormal)
        {
            //背包
            returnStr = GetBtnStr(WDB_ItemFunction.Bag);
        }
        else if(bag == ContainerDef.imsuit)
        {
            //装备
            if(  Mutable.LayInType == EquipEnumPos.EquipEnumPos_Equip )
            {
                returnStr = GetBtnStr(WDB_ItemFunction.Equip);
            }
        }
        else if(GodGold_Mutable != null && GodGold_Mutable.InBag)
        {
            //金神背包
            returnStr = GetBtnStr(WDB_ItemFunction.GodBag);
        }
        else if(GodGold_Mutable != null && GodGold_Mutable.IsEqip)
        {
            //金神装备
            returnStr = GetBtnStr(WDB_ItemFunction.GodEquip);
        }
        else if(GemMutable != null && GemMutable.ToolTipType == EnmGem_ToolTip.EnmGem_ToolTip_Common)
        {
            //宝石背包
            returnStr = GetBtnStr(WDB_ItemFunction.Gem);
        }
        else if(GemMutable != null && GemMutable.ToolTipType == EnmGem_ToolTip.EnmGem_ToolTip_ComposeMaterial)
        {
            //合成界面中的
            returnStr = GetBtnStr(WDB_ItemFunction.GemLayin);
        }
        else if(GemMutable != null && GemMutable.ToolTipType == EnmGem_ToolTip.EnmGem_ToolTip_None)
        {
            returnStr = string.Empty;
        }
        else if( (ConstRune != null && MutableRune.TooltipType == EnumRune_ToolTip.EnmRune_ToolTip_Bag) )
        {
            //符文背包
        }
        else if(ConstRune != null && MutableRune.TooltipType == EnumRune_ToolTip.EnmRune_ToolTip_Equip )
        {
            //符文镶嵌
            returnStr = GetBtnStr(WDB_ItemFunction.RuneEquip);
        }
        else if(bag == ContainerDef.immaterial)
        {
            //强化背包
            returnStr = GetBtnStr(WDB_ItemFunction.EnchantBag);
        }

        //商店
        if(m_shopType == (int)ContainerDef.ContainerType.imGemShop)
        {
            // Shop checks run after the location chain and overwrite its result whenever
            // m_shopType matches one of the listed ContainerType values.
            returnStr = GetBtnStr(WDB_ItemFunction.GemShop);
        }
        if(m_shopType == (int)ContainerDef.ContainerType.imEquipShop)
        {
            returnStr = GetBtnStr(WDB_ItemFunction.EquipShop);
        }
        if(m_shopType == (int)ContainerDef.ContainerType.imMapShop)
        {
            returnStr = GetBtnStr(WDB_ItemFunction.MapShop);
        }
        if(m_shopType == (int)ContainerDef.ContainerType.imMystery)
        {
            returnStr = GetBtnStr(WDB_ItemFunction.Mystery);
        }
        if( m_shopType == (int)ContainerDef.ContainerType.imoffshop )
        {
            returnStr = GetBtnStr( WDB_ItemFunction.offshop );
        }
        if(m_shopType == (int)ContainerDef.ContainerType.imBookShop)
        {
            returnStr = GetBtnStr( WDB_ItemFunction.BookShop );
        }
        if(m_shopType == (int)ContainerDef.ContainerType.imGodWeapon)
        {
            returnStr = GetBtnStr(WDB_ItemFunction.GodWeapon);
        }
        if (m_shopType == (int)ContainerDef.ContainerType.imGodWeaponUnload)
        {
            returnStr = GetBtnStr(WDB_ItemFunction.GodweaponUnload);
        }
        if(m_shopType == (int)ContainerDef.ContainerType.imMagicBoxLayin)
        {
            returnStr = GetBtnStr(WDB_ItemFunction.MagicboxLayin);
        }
        if (m_shopType == (int)ContainerDef.ContainerType.imMagicBoxUnload)
        {
            returnStr = GetBtnStr(WDB_ItemFunction.MagicboxUnload);
        }
        if(m_shopType == (int)ContainerDef.ContainerType.imRuneShop)
        {
            returnStr = GetBtnStr(WDB_ItemFunction.RuneShop);
        }
        if(m_shopType == (int)ContainerDef.ContainerType.imPVSShop)
        {
            returnStr = GetBtnStr(WDB_ItemFunction.PVSShop);
        }
        if(m_shopType == (int)ContainerDef.ContainerType.imSoul)
        {
            returnStr = GetBtnStr(WDB_ItemFunction.SoulShop);
        }
        if(m_shopType == (int)ContainerDef.ContainerType.imGangGvG)
        {
            returnStr = GetBtnStr(WDB_ItemFunction.GangGvG);
        }

		if(m_shopType == (int)ContainerDef.ContainerType.imLibraComposeEquip)
		{
			returnStr = GetBtnStr(WDB_ItemFunction.Libra);
		}

        return returnStr;
    }

    private string GetBtnStr(int index)
    {
        // Reads the string in the ItemFunction table at the row given by this item's GetFunction()
        // and the WDB_ItemFunction index passed in; MakeXMLButton parses it as a comma-separated
        // id list.
        return CDataMgr.ItemFunction.GetData<string>(GetFunction(), index);
    }

    protected override string ImplTooltipsBase()
    {
        return base.ImplTooltipsBase();
    }

    public virtual CItem Clone()
    {
        // Always builds a plain CItem, so a subclass that does not override Clone gets a base-type
        // copy; m_bLock, m_shopType and m_IsSellingItem are not copied.
        CItem new_item = new CItem();
        // Init runs before the per-instance fields are assigned, so those fields end up holding
        // the source item's values.
        new_item.Init(GetID(), m_nQuantity, m_nDieTime, m_sData);
        new_item.m_lItemID = m_lItemID;
        new_item.m_nSlot = m_nSlot;
        new_item.Rune_slots = this.Rune_slots;
        new_item.m_bBind = m_bBind;
        return new_item;
    }

};

/*
 * Wraps one row of the item table, bound by Init, and turns its columns into typed values,
 * usability checks, color-tagged names and tooltip XML. Getters cast whatever GetData returns for
 * a column, so Init must succeed before any of them is called. The quality value indexes two
 * static color tables that are kept parallel. Tooltips are built by joining label strings from
 * MakeXMLLable and wrapping them with MakeXMLLast, and subclasses can override the base and button
 * parts while reusing the wrapper.
 */
using UnityEngine;

public class CItemProto : DBProtoBase
{
    /// <summary>
    /// Indexed by GetQuality, so a quality outside 0 to 10 makes GetQuatityColor throw
    /// IndexOutOfRangeException.
    /// </summary>
    public static readonly Color[] QualityColor = new Color[11];
    /// <summary>
    /// Hex strings for the bracketed color markup used by GetColorName and GetChatShowName; entry i
    /// belongs to the same quality as QualityColor[i].
    /// </summary>
    public static readonly string[] QuanlityColorString = new string[11];
    public CItemProto()
    {
    }

    /// <summary>
    /// Runs once before the class is first used, so both tables are filled before any name or
    /// tooltip is colored.
    /// </summary>
    static CItemProto()
    {
        QualityColor[0] = Color.clear;
        QualityColor[1] = new Color(0.67f, 0.67f, 0.67f);
        QualityColor[2] = Color.white;
        QualityColor[3] = Color.green;
        QualityColor[4] = new Color(0.0f, 0.44f, 0.87f);
        QualityColor[5] = new Color(0.64f, 0.207f, 0.933f);
        QualityColor[6] = new Color(1.0f, 0.608f, 0.0f);
        QualityColor[7] = Color.red;
        QualityColor[8] = Color.yellow;
        QualityColor[9] = new Color(1.0f, 0.0f, 0.847f);
        QualityColor[10] = Color.red;

        #region 品质的
        QuanlityColorString[0] = "000000";
        QuanlityColorString[1] = "a9a9a9";
        QuanlityColorString[2] = "ffffff";
        QuanlityColorString[3] = "6fff21";
        QuanlityColorString[4] = "0070dd";
        QuanlityColorString[5] = "a335ee";
        QuanlityColorString[6] = "ff9b00";
        QuanlityColorString[7] = "ff0000";//ff0000 装备顶级
        QuanlityColorString[8] = "ffff00";
        QuanlityColorString[9] = "ff00d8";
        QuanlityColorString[10] = "ff0000";
        #endregion
    }
    public bool Init(int id)
    {
        // Binds this prototype to the row with this id in CDataMgr.Item, and the returned flag
        // tells whether binding worked.
        return InitDB(id, CDataMgr.Item);
    }

    public virtual void UnInit()
    {
        UnInitDB();
    }

    public int GetID()
    {
        return (int)GetData(CItemTableField.ItemID);
    }

    //获取被吃装备 8幸运符的ID
    public int GetIDByEquipCombineEat()
    {
        return (int)GetData(EquipCombineLuckEatTableField.ItemId);
    }

    //打包数据发送服务器
    public virtual string PackString()
    {
        // Only the ID is packed, so ID 1005 becomes "1005"; overrides can send more.
        return string.Format("{0:d}", GetID());
    }

    public bool FitRole()
    {
        return CheckRoleType() && CheckRoleLevel();
    }

    public bool CheckRoleType()
    {
        int Occupation = Client.ClientRole.occupation;
        int UseProfession = GetUseProfession();

        // Passes when the bit for the role's occupation is set in the item's profession mask.
        return GemFormula.CheckBitFlag(GemFormula.Bit(Occupation), UseProfession) != 0;
    }

    public bool CheckRoleLevel()
    {
        int roleLevel = Client.ClientRole.level;
        // The required level comes from the UseLv column of the equip table, keyed by this item
        // ID, not from the item's own UseLevel column.
        int useLevel = CDataMgr.Equip.GetData<int>(GetID(), CEquipTableField.UseLv);
        return roleLevel >= useLevel;
    }

    public bool CheckMercenaryLevel()
    {
        Mercenary mercenary = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
        int mercenaryLv = mercenary.Level;
        // Uses the mercenary in the slot being viewed, with the same equip-table UseLv that
        // CheckRoleLevel reads.
        return mercenaryLv >= GetMercenaryUseLevel();
    }

    public bool FunctionIsUsable()
    {
        // Looks up the usable flag by function ID in the item function table, and any positive
        // value counts as usable.
        int valid = CDataMgr.ItemFunction.GetData<int>(GetFunction(), WDB_ItemFunction.Usable);

        return valid > 0;
    }

    private bool FindUseableFuction(int function)
    {
        return function == (int)GetData(CItemTableField.Function);
    }

    public bool IsFieldEnable()
    {
        int useField = 2;
        int field = (int)GetData(CItemTableField.UsableField);

        // Only bit 2 of the UsableField mask decides the result.
        return GemFormula.CheckBitFlag(GemFormula.Bit(useField), field) != 0;
    }

    public bool CanUseItem()
    {
        return FitRole() && FunctionIsUsable() && IsFieldEnable();
    }

    public string GetName()
    {
        return (string)GetData(CItemTableField.ItemName);
    }

    public string GetColorName()
    {
        // Wraps the name in the quality color tag and the closing [-]; quality 2 gives
        // "[ffffff]Name[-]".
        return string.Format("[{0}]{1}[-]", QuanlityColorString[GetQuality()], GetName());
    }

	public string GetChatShowName()
	{
        // Text 40330 serves as a format pattern with the name as its argument, and the result is
        // then colored like GetColorName.
        string chatName = string.Format(CDataMgr.GetText(40330),
            GetName()
            );
		return string.Format("[{0}]{1}[-]", QuanlityColorString[GetQuality()], chatName);
	}
	
    public string GetDesc()
    {
        return (string)GetData(CItemTableField.ItemDesc);
    }

    public int GetFunction()
    {
        object function = GetData(CItemTableField.Function);
        // A missing function column logs a warning and yields 0 instead of throwing, so IsEquip
        // and IsPokerRelic return false for such rows.
        if (null == function)
        {
            UnityEngine.Debug.LogWarning("Null Function : " + GetID());
            return 0;
        }
        return (int)function;
    }

    public string GetGainStr()
    {
        return (string)GetData(CItemTableField.Gain);
    }

    public bool IsEquip()
    {
        int function = GetFunction();
        // Functions 20 and 21 both count as equipment here, but only 20 takes the equipment branch
        // in ImplTooltipsBase.
        return function == 20 || function == 21;
    }
    
    public bool IsPokerRelic()
    {
    	return GetFunction() == 2500;
    }
    public string GetIcon()
    {
        return (string)GetData(CItemTableField.Icon);
    }

    //物品品质
    public int GetQuality()
    {
        return (int)GetData(CItemTableField.Quality);
    }

    public Color GetQuatityColor()
    {
        return QualityColor[GetQuality()];
    }

    public int GetStackSum()
    {
        return (int)GetData(CItemTableField.StackSum);
    }

    //物品等级
    public int GetUseLevel()
    {
        return (int)GetData(CItemTableField.UseLevel);
    }

    //物品雇佣兵等级
    public int GetMercenaryUseLevel()
    {
        int useLevel = CDataMgr.Equip.GetData<int>(GetID(), CEquipTableField.UseLv);
        return useLevel;
    }

    //物品职业
    public int GetUseProfession()
    {
        return (int)GetData(CItemTableField.UseProfession);
    }

    public string GetUseProfessionStr()
    {
        string str = string.Empty;
        int uProfession = GetUseProfession();
        // A mask equal to GemFormula.Bit(4) - 1, or -1, shows as the single text E_CT_1106; any
        // other mask lists one text per set bit.
        if (uProfession != GemFormula.Bit(4) - 1 && uProfession != -1)
        {
            // Bits 0 to 3 map to texts 1030 to 1033, so a mask with bits 0 and 2 set yields texts
            // 1030 and 1032, each after a space.
            for (int i = 0; i < 4; ++i)
            {
                if (GemFormula.CheckBitFlag(GemFormula.Bit(i), uProfession) != 0)
                {
                    str += " " + CDataMgr.GetText(1030 + i);
                }
            }
        }
        else
        {
            str += " " + CDataMgr.GetText(EClientText.E_CT_1106);
        }

        return str;
    }

    public bool CanDelete()
    {
        return (int)GetData(CItemTableField.IsDesert) == 0;
    }

    public int GetPrice()
    {
        return (int)GetData(CItemTableField.Price);
    }

    public int GetPrice_1()
    {
        return (int)GetData(CItemTableField.Price_1);
    }

    public int GetCostType()
    {
        return (int)GetData(CItemTableField.CostType);
    }

    public int GetExpend()
    {
        return (int)GetData(CItemTableField.Expend);
    }

    public int GetExpend_1()
    {
        return (int)GetData(CItemTableField.Expend_1);
    }

    public int GetExpend_2()
    {
        return (int)GetData(CItemTableField.Expend_2);
    }

    public int GetBlueDiamondGainCost()
    {
        return GetExpend_2();
    }

    public int GetRedDiamondGainCost()
    {
        return GetExpend_3();
    }

    public int GetExpend_3()
    {
        return (int)GetData(CItemTableField.Expend_3);
    }

    public bool IsSold()
    {
        // True when the IsSold column is 0, the same pattern as IsResolved and CanDelete.
        return (int)GetData(CItemTableField.IsSold) == 0;
    }

    public bool IsResolved()
    {
        return (int)GetData(CItemTableField.IsResolved) == 0;
    }

    public int GetPara1()
    {
        return (int)GetData(CItemTableField.Para1);
    }

    public int GetPara3()
    {
        return (int)GetData(CItemTableField.Para3);
    }
    protected string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
    {
        // Font size and the Separator and Compose flags print as integers and the color channels
        // with three decimals. Content is inserted as given, and each label ends with a newline so
        // labels can be joined.
        return string.Format("<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f3}\" g=\"{3:f3}\" b=\"{4:f3}\" a=\"{5:f3}\" Separator=\"{6:d}\"  Compose=\"{7:d}\" />\n",
            fontSize,
            content,
            color.r,
            color.g,
            color.b,
            color.a,
            Separator,
            Compose
            );
    }

    protected string MakeXMLSeparator()
    {
        // A blank white label with Separator set to 1 acts as the divider.
        return MakeXMLLable(Color.white, CItemData.CommonLabelSize, string.Empty, 1, 0);
    }

    protected string MakeXMLStar(int count, int emptyCount)
    {
        return string.Format(
            "<Star count=\"{0:d}\" emptyCount=\"{1:d}\"/>\n",
            count,
            emptyCount
            );
    }

    //! 构造完整的XML文本
    protected string MakeXMLLast(string nodes)
    {
        // Each public tooltip method passes its joined nodes through here to get a single root
        // element.
        return string.Format(
            "<root>\n" +
            "{0}" +
            "</root>\n",
            nodes
            );
    }

    protected virtual string MakeXMLButton()
    {
        return string.Empty;
    }

    protected virtual string ImplTooltipsBase()
    {
        string nodes = string.Empty;
        // Function 20 gets only the name label, without the description that other items show.
        if (GetFunction() == 20)
        {
            return MakeEquipBaseXML();
        }
        else
        {
            nodes = MakeXMLLable(GetQuatityColor(), CItemData.CommonLabelSize, GetName());
            nodes += MakeXMLLable(CItemData.DarkPurpleColor, CItemData.CommonLabelSize, GetDesc());
            return nodes;
        }
    }

    private string MakeEquipBaseXML()
    {
        string nodes = string.Empty;
        if (this is CEquipItem)
        {
            CEquipItem itemClone = this as CEquipItem;
            // The name gets a yellow suffix from text 40303 when GetBag of the slot is 24 plus the
            // viewed mercenary slot while the mercenary UI is open, or is 8. Both branches build
            // the same label.
            if (EquipResonateController.IsInMercenaryUI && InventoryFormula.GetBag((this as CItem).m_nSlot) == 24 + Client.MercenaryMgr.ViewMercenarySlotId)
            {
                nodes = MakeXMLLable(GetQuatityColor(), CItemData.CommonLabelSize, itemClone.GetExtraEffectName(true) + GetName() + ColorOperation.MakeYellowColor(" (" + CDataMgr.GetText(40303) + ")"), 0, 0);
            }
            else
                if (InventoryFormula.GetBag((this as CItem).m_nSlot) == 8)
                {
                    nodes = MakeXMLLable(GetQuatityColor(), CItemData.CommonLabelSize, itemClone.GetExtraEffectName(true) + GetName() + ColorOperation.MakeYellowColor(" (" + CDataMgr.GetText(40303) + ")"), 0, 0);
                }
                else
                {
                    nodes = MakeXMLLable(GetQuatityColor(), CItemData.CommonLabelSize, itemClone.GetExtraEffectName(true) + GetName());
                }
        }
        else
        {
            nodes = MakeXMLLable(GetQuatityColor(), CItemData.CommonLabelSize, GetName());
        }
        
        
        return nodes;
    }

    protected virtual string ImplShopTooltipsBase()
    {
        // Unlike the non-equipment tooltip, the name uses font size 24, and there is no equipment
        // branch.
        string nodes = MakeXMLLable(GetQuatityColor(), 24, GetName());
        nodes += MakeXMLLable(CItemData.DarkPurpleColor, CItemData.CommonLabelSize, GetDesc());
        return nodes;
    }


    //--------------------------------------------------------
    // 外部调用的XML接口
    //--------------------------------------------------------

    //! 物品点击的完整XML文本
    public virtual string TooltipsXML()
    {
        return MakeXMLLast(ImplTooltipsBase() + MakeXMLButton());
    }

    public virtual string CustomTooltipsXML()//只有详细属性的描述
    {
        // Leaves out the MakeXMLButton part that TooltipsXML appends.
        return MakeXMLLast(ImplTooltipsBase());
    }

    //! 物品点击的完整XML文本
    public virtual string ShopTooltipsXML()
    {
        return MakeXMLLast(ImplShopTooltipsBase() + MakeXMLButton());
    }
}

/*
 * Holds the state of one item instance on top of CItemProto: quantity, expiry time, a raw data
 * string, and attribute objects for gems, runes, god-gold, ghost and god-ghost items. It also
 * builds the XML tooltip text for the item. Init clears old state with UnInit, runs the base
 * Init(index), and then InitData. InitData uses the item's function code to choose which attribute
 * objects to create, and ends with UpdateData, which parses the data string into whichever mutable
 * objects exist. ParseMessage sends a network ItemData through Init and then stores its rune
 * slots. TooltipsBase adds its sections one after another, and each section checks that its own
 * attribute object is not null first, so only the sections the function code set up are shown.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public enum EBINDED_TYPE
{
	EBINDEDTYPE_NONE = 0,
	EBINDEDTYPE_CAN = 1,
	EBINDEDTYPE_BINDED =2,
}

/// <summary>
/// Item instance data. The tooltip code tests for the subclasses CItem, CEquipItem and RuneCItem
/// with is and as, so some sections only appear for those types.
/// </summary>
public class CItemData : CItemProto
{
	public static readonly Color AttributeColor = new Color(1.0f, 0.392f, 0.0f);
    public static readonly Color DisableColor = new Color(0.4f, 0.4f, 0.4f);
    public static readonly Color ActiveColor = new Color(0.0f, 1.0f, 0.0f);
    public static readonly Color WhiteColor = new Color(254.0f / 255.0f, 247.0f / 255.0f, 0.92f);
    public static readonly Color GoldColor = new Color(1.0f, 0.5f, 0.25f);
    public static readonly Color PurpleColor = new Color(133.0f / 255.0f, 49.0f / 255.0f, 186.0f / 255.0f);
	public static readonly Color DarkPurpleColor = new Color(185.0f  / 255.0f, 176.0f/ 255.0f, 218.0f / 255.0f);
	public static readonly Color BlueColor = new Color(0.0f, 96.0f / 255.0f, 1.0f);
	public static readonly Color GoldColorX = new Color(1.0f, 210.0f / 255.0f, 0.0f);
	public static readonly Color RedColor = new Color(1.0f, 0.0f, 0.0f);
	public static readonly Color OrangeColor = new Color(250.0f / 255.0f, 128.0f / 255.0f, 10.0f / 255.0f);
	public static readonly Color GreenColor = new Color(111.0f / 255.0f, 1.0f, 33.0f / 255.0f);
	public static readonly Color PinkColor = new Color(1.0f, 0.0f, 0.847f);

    /// <summary>
    /// Indexed by quality. Indices 0 to 2 all give white, then green, blue, purple, orange, red,
    /// gold and pink up to index 9, so callers must keep quality within 0..9.
    /// </summary>
    public static readonly Color[] QualityColors = new Color[]{WhiteColor, WhiteColor, WhiteColor, GreenColor, BlueColor, PurpleColor, OrangeColor, RedColor, GoldColorX, PinkColor};
    /// <summary>
    /// Font size passed to every MakeXMLLable call in this class.
    /// </summary>
    public static int CommonLabelSize = 22;
	
	/// <summary>
	/// Mutable, Const and EquipRandom start null in this class. The equipment star, effect and
	/// combat-power sections of the tooltip run only when these are set.
	/// </summary>
	public virtual MutableEquipAttrib Mutable
	{
		get;
		set;
	}
	
	public virtual ConstantEquipAttrib Const
	{
		get;
		set;
	}
	
	public virtual RandomEquipAttr EquipRandom
	{
		get;
		set;
	}

	/// <summary>
	/// Quantity, expiry time and the data string are written in this order by PackString.
	/// </summary>
	public int m_nQuantity = 0;
	public int m_nDieTime = 0;
	/// <summary>
	/// Raw data string. UpdateData replaces it and parses it again into the mutable attribute
	/// objects.
	/// </summary>
	public string m_sData = string.Empty;

    public bool IsShowTipsButton = true;
	
	/// <summary>
	/// Created together with m_GemMutable only for function code 507 in InitData, and cleared by
	/// UnInit.
	/// </summary>
	private ConstantGemAttrib m_GemConst = null;
	public ConstantGemAttrib GemConst
	{
		get { return m_GemConst; }
	}
	
	private MutableGemAttrib m_GemMutable = null;
	public MutableGemAttrib GemMutable
	{
		get { return m_GemMutable; }
	}

    /// <summary>
    /// Created together with m_MutableGodGold for function code 100. UpdateData calls
    /// m_GodPower.Update whenever m_MutableGodGold is non-null, so anyone using the GodGold_Mutable
    /// setter must make sure m_GodPower also exists before UpdateData runs.
    /// </summary>
    private GodPower m_GodPower = null;
    public GodPower GodPowerData
    {
        get { return m_GodPower; }
    }

	private MutableGodGold m_MutableGodGold = null;
    public MutableGodGold GodGold_Mutable
    {
        get { return m_MutableGodGold; }
		set { m_MutableGodGold = value; }
    }

    /// <summary>
    /// Set only by ParseMessage, after Init. Init alone leaves this null, and the rune attribute
    /// and suit lines in the tooltip are then skipped.
    /// </summary>
    public System.Collections.Generic.List<net_protocol.PBRuneSlot> Rune_slots = null;
    private ConstRuneAttribute m_ConstRune = null;
    public ConstRuneAttribute ConstRune
    {
        get { return m_ConstRune; }
    }

    private MutableRuneAttrib m_MutableRune = null;
    public MutableRuneAttrib MutableRune
    {
        get { return m_MutableRune; }
        set { m_MutableRune = value; }
    }

    private ConstGhostAttribute m_ConstGhost = null;
    public ConstGhostAttribute ConstGhost
    {
        get { return m_ConstGhost; }
    }

    private MutableGhostAttrib m_MutableGhost = null;
    public MutableGhostAttrib MutableGhost
    {
        get { return m_MutableGhost; }
        set { m_MutableGhost = value; }
    }

    private ConstGodGhostAttribute m_ConstGodGhost = null;
    public ConstGodGhostAttribute ConstGodGhost
    {
        get { return m_ConstGodGhost; }
    }

    private MutableGodGhostAttrib m_MutableGodGhost = null;
    public MutableGodGhostAttrib MutableGodGhost
    {
        get { return m_MutableGodGhost; }
        set { m_MutableGodGhost = value; }
    }

	
	public CItemData()
	{
	}

    /// <summary>
    /// Resets the fields this class owns after the base reset, so a reused instance keeps no
    /// attribute objects from an earlier item. Init depends on this because InitData only creates
    /// objects and never clears them. Mutable, Const and EquipRandom are not changed here.
    /// </summary>
    public override void UnInit()
    {
        base.UnInit();
        m_nQuantity = 0;
        m_nDieTime = 0;
        m_sData = string.Empty;
        
        m_GodPower = null;
        m_MutableGodGold = null;

        m_GemConst = null;
        m_GemMutable = null;
        m_ConstRune = null;
        m_MutableRune = null;

        m_ConstGhost = null;
        m_MutableGhost = null;
        m_ConstGodGhost = null;
        m_MutableGodGhost = null;

        Rune_slots = null;
    }
	
	/// <summary>
	/// Returns false and leaves the reset values in place when the base Init(index) fails. On
	/// success it stores quantity and expiry time, then runs InitData. InitData reads GetFunction
	/// and GetID, so it runs only after the base Init has succeeded.
	/// </summary>
	public bool Init(int index, int quantity, int dietime = 0, string data = "", net_protocol.ItemData itemData = null)
	{
		UnInit();

		if(Init(index))
		{
			m_nQuantity = quantity;
			m_nDieTime = dietime;
			InitData(data, itemData);
			return true;
		}
		return false;
	}

    /// <summary>
    /// Rune slots are assigned after Init because the UnInit call inside Init would set them back
    /// to null.
    /// </summary>
    public void ParseMessage(net_protocol.ItemData data)
    {
        Init(data.item_index, data.quantity, data.dietime, data.data, data);
        Rune_slots = data.rune_slots;
    }
	
	/// <summary>
	/// Stores the new data string and parses it again into each mutable object that exists. Gem and
	/// rune constants get Update(1) no matter what the string holds. Example: for a function-100
	/// item, MutableGodGold parses the string and its Level is then passed to GodPower.Update, so
	/// the god-power attributes follow the recast level.
	/// </summary>
	public virtual void UpdateData(string data)
    {
        m_sData = data;
        
        if(m_MutableGodGold != null)
        {
            //如果有重铸
            m_MutableGodGold.Init(m_sData, this);
            m_GodPower.Update(m_MutableGodGold.Level);
        }

        if(m_GemConst != null)
        {
            m_GemConst.Update(1);
        }

        if(m_ConstRune != null)
        {
            m_ConstRune.Update(1);
        }

        if(m_MutableGhost != null)
        {
            m_MutableGhost.Init(m_sData);
        }

        if(m_MutableGodGhost != null)
        {
            m_MutableGodGhost.Init(m_sData);
        }
	}

    //服务器相应使用道具的消息函数
    public void UpdateData(int constID, string data)
    {
        // For function codes 800 and 900, replaces the constant attribute object with one built
        // from the server's constID, then parses data again so the tooltip shows the new constant.
        // Other codes only parse the data again. Code 900 also passes data to the constructor.
        int func = (int)GetData(CItemTableField.Function);
        switch (func)
        {
            case 800:
                m_ConstGhost = new ConstGhostAttribute(constID);
                break;
            case 900:
                m_ConstGodGhost = new ConstGodGhostAttribute(constID, data);
                break;       
        }
        UpdateData(data);
    }

    /// <summary>
    /// Rebuilds the ghost constant only for function code 800. Unlike UpdateData(int, string), it
    /// neither stores nor parses a data string, so the mutable ghost state stays as it was.
    /// </summary>
    public void UpdateGhostData(int constID)
    {
        int func = (int)GetData(CItemTableField.Function);
        switch (func)
        {
            case 800:
                m_ConstGhost = new ConstGhostAttribute(constID);
                break;
        }
    }
	
	/// <summary>
	/// Creates one pair of attribute objects per listed function code. Codes that are not listed
	/// create none, but the final UpdateData still stores the data string. For code 900 the data
	/// string is also given to the ConstGodGhostAttribute constructor, before UpdateData parses it
	/// into the mutable part.
	/// </summary>
	protected virtual void InitData(string data, net_protocol.ItemData itemData)
	{
		
		int func = GetFunction();
		
		switch(func)
		{
			
		case 100:
        {
            //包括金神武器，同时也包括金神武器的晶片的显示，因为这两个如果绑定会导致无法揭晶
            m_GodPower = new GodPower();
            m_GodPower.Init(GetID());

            m_MutableGodGold = new MutableGodGold();
        }
		break;
		
		case 507:
		{
			m_GemConst = new ConstantGemAttrib(GetID());
			m_GemMutable = new MutableGemAttrib();
		}
		break;
		
		case 200:
		{
            m_ConstRune = new ConstRuneAttribute(GetID());
            m_MutableRune = new MutableRuneAttrib();
		}
		break;

        case 800:
        {
            m_ConstGhost = new ConstGhostAttribute(GetID());
            m_MutableGhost = new MutableGhostAttrib();
        }
        break;

        case 900:
        {
            m_ConstGodGhost = new ConstGodGhostAttribute(GetID(), data);
            m_MutableGodGhost = new MutableGodGhostAttrib();
        }
        break;

		default:
		break;
		}

		UpdateData(data);
	}
	
	/// <summary>
	/// Adds quantity, expiry time and the data string after the base text, each led by a carriage
	/// return. For example, quantity 5, expiry 0 and data x add "\r5\r0\rx". m_sData must contain
	/// no carriage return if the packed text is to be split back into the same fields.
	/// </summary>
	public override string PackString()
	{
		string str = string.Format("{0:d}\r{1:d}\r{2}", m_nQuantity, m_nDieTime, m_sData);
		return base.PackString() + "\r" + str;
	}
	
	/// <summary>
	/// Builds a temporary CItem for the given id with quantity 0 and empty data, then reads its gem
	/// constants. If that id's function code is not the gem code, GemConst stays null and the
	/// result is empty. When the level is positive, the level prefix goes before every attribute
	/// line, not just once.
	/// </summary>
	public string GetGemAttr(int itemid)
    {
		string str = string.Empty;
		CItem item = new CItem();
		item.Init(itemid, 0, 0, string.Empty, null);
		if(item.GemConst != null)
		{
			int level = item.GemConst.GetGemLevel(itemid);
            foreach (ConstantEquipAttribOne attri in item.GemConst.Attribute)
            {
				if(level > 0) {
					str += string.Format(CDataMgr.GetText(EClientText.E_CT_1005), level);
				}
				str += attri.PackDisplayString();
            }
        }
		
		return str;
	}

    /// <summary>
    /// Both tooltip entry points share TooltipsBase. The shop flag only hides the sell price line.
    /// </summary>
    protected override string ImplTooltipsBase()
    {
        return TooltipsBase(false);
    }

    protected override string ImplShopTooltipsBase()
    {
        return TooltipsBase(true);
    }

    /// <summary>
    /// Builds the text in a fixed order: base text, bind state, equipment stars and strengthen
    /// level, ghost data, equipment and gem effects, god-power and god-gold lines, runes, combat
    /// power, then either a nested gift tooltip or use-level and profession lines, and finally the
    /// sell price.
    /// </summary>
    private string TooltipsBase(bool isInShop)
    {
        string returnValue = string.Empty;

        returnValue = base.ImplTooltipsBase();

		if(this is CItem)
		{
			CItem item = this as CItem;
			// The bind-state label is added only for items with a positive m_lItemID, so an item
			// with id 0 shows no bind line.
			if(item.m_lItemID > 0)
			{
				if(item.m_bBind){
				    returnValue += MakeXMLLable(GoldColorX, CommonLabelSize, CDataMgr.GetText(15030),0,0);
				}else{
					returnValue += MakeXMLLable(GoldColorX, CommonLabelSize, CDataMgr.GetText(15031),0,0);
				}
			}

		}

		 
		
		//装备 星级
        if (Mutable != null && Const != null)
        {
			// Building a tooltip changes client-wide state here: the shared EquipPartStarMgr is
			// set to mercenary or role according to this item.
			CEquipItem equipItem = this as CEquipItem;
			if(equipItem.IsMerEquip){
				Client.Instance.EquipPartStarMgr.equipStarType = GemEquipType.Mercenary;
			}else{
				Client.Instance.EquipPartStarMgr.equipStarType = GemEquipType.Role;
			}
			
			// Stars are shown for another player's equipment (OtherUserEquipLevel not -1) or for
			// equipment worn by the role or a mercenary, and only while the star system is open.
			if(equipItem.OtherUserEquipLevel != -1 || equipItem.IsRoleEquip || equipItem.IsMerEquip){
				if(EquipPartStarManager.IsSystemOpen()){
					returnValue += MakeXMLStar(equipItem.GetEquipPartStar(), equipItem.GetEquipPartStep());
				}
			}

			// Strengthen level is shown as "+current/max" in green after the label text.
			returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize,  CDataMgr.GetText(40204) + ColorOperation.MakeGreenColor(" +" + Mutable.StrLevel + "/" + Const.GetMaxStrLevel()),0,0);
        }

        if(m_ConstGhost != null)
        {
            returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, GetDesc());
        }

        if(m_MutableGodGhost != null)
        {
            string element = m_MutableGodGhost.GetElementString() + CDataMgr.GetText(10429);
            returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, element);

            //品阶
            var ghost = CDataMgr.MagicBox.GetData<int>(GetID(), WDB_Gods_EBox.ErareLevel);
            // Stays "-" when the current rare level is not below the table's record count.
            // Otherwise field 1 of the next record is shown; for example, level 3 with 5 records
            // shows record 4.
            string ghostNextErare = "-";
            if (ghost < CDataMgr.GodErare.GetRecordCount())
            {
                var nextErare = CDataMgr.GodErare.GetData<int>(ghost + 1, 1);
                ghostNextErare = nextErare.ToString();
            }
            returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, string.Format(CDataMgr.GetText(EClientText.E_CT_3146), m_MutableGodGhost.Erare, ghostNextErare));

            //等级段
            returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, string.Format(CDataMgr.GetText(EClientText.E_CT_3141), ghost));

            //等级段加成
            returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, CDataMgr.GetText(EClientText.E_CT_3150), 1);
            returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, m_MutableGodGhost.GetGhostPowerString());

            //等级
            returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, CDataMgr.GetText(EClientText.E_CT_3142));
            returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, m_MutableGodGhost.GetStarLevelString());

            //等级加成
            returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, CDataMgr.GetText(EClientText.E_CT_3143), 1);
            // God-ghost attribute lines are scaled by AttrPlus. If the constant object is missing,
            // the lines are skipped but the separator is still added.
            if(m_ConstGodGhost != null)
            {
                foreach (ConstantEquipAttribOne attri in m_ConstGodGhost.Attribute)
                {
                    returnValue += MakeXMLLable(AttributeColor, CommonLabelSize, attri.PackDisplayString(m_MutableGodGhost.AttrPlus));
                }
            }
            returnValue += MakeXMLSeparator();
        }

		//装备效果
		if(Const != null)
		{
			returnValue += GetEquipEffectXML();
		}

		//宝石效果
		if(m_GemConst != null)
		{
			foreach(ConstantEquipAttribOne attri in m_GemConst.Attribute)
			{
				returnValue += MakeXMLLable(AttributeColor, CommonLabelSize,  attri.PackDisplayStringPercent());
			}

            // 符文石 和 水晶石  不需要战斗力
            int nType = CDataMgr.Gem.GetData<int>(GetID(), CGemTableField.Type);
            // Every gem type except these two gets a green combat-power line from GetCombat.
            if (nType != (int)Def.GEM_TYPE.E_EquipGemB && nType != (int)Def.GEM_TYPE.E_EquipGemC)
            {
                returnValue += MakeXMLLable(GreenColor, CommonLabelSize,  CDataMgr.GetText(4028) + " +" + m_GemConst.GetCombat());
            }
		}

        if (m_GodPower != null)
        {
            foreach (ConstantEquipAttribOne attri in m_GodPower.Attribute)
            {
                string attristr = attri.PackDisplayStringPercent();
                // Empty attribute strings are skipped so that no blank labels appear.
                if (!string.IsNullOrEmpty(attristr))
                {
                    returnValue += MakeXMLLable(AttributeColor, CommonLabelSize, attristr);
                }
            }
        }

        if (m_MutableGodGold != null)
        {
            returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, m_MutableGodGold.GetStrLevelString());
            returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, m_MutableGodGold.GetStrExpString());
        }

        #region 符文Tooltips

        // RuneItem is set inside the loop only when a locked attribute is found. If it is still
        // null, the suit section falls back to CurSelectCons, even for a RuneCItem with no locked
        // attributes.
        RuneCItem RuneItem = null;
        if (m_ConstRune != null && null != Rune_slots)
        {
            for (int j = 0; j < Rune_slots.Count; ++j)
            {
                for (int i = 0; i < Rune_slots[j].rune_attrs.Count; i++)
                {
                    // Only attributes whose locked flag is nonzero are listed.
                    if (Rune_slots[j].rune_attrs[i].locked != 0)
                    {
                        int type = Rune_slots[j].rune_attrs[i].effect;
                        int value = Rune_slots[j].rune_attrs[i].value;

                        int resValue = 0;
                        if (this is RuneCItem)
                        {
                            RuneItem = this as RuneCItem;
                            resValue = Client.RuneMgr.GetResonacelValue(value, RuneItem.ConstellationId);
                        }
                        else
                        { 
                            resValue =Client.RuneMgr.GetResonacelValue(value);
                        }

                        string str = string.Empty;
                        str = string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(type), value);
                        Color pColor = Client.RuneMgr.GetColor(GetQuality(), type, value);
                        if (Client.RuneMgr.isGold(GetQuality(), type, value))
                        {
                            string sGold = CDataMgr.GetText(EClientText.E_CT_8007);
                            str += sGold;
                        }
                        // Example: effect value 30 with resonance 5 in equip mode gives "Name
                        // +30", then the gold text if that applies, then " (+5)". A resonance of 0
                        // adds nothing.
                        if (MutableRune.TooltipType == EnumRune_ToolTip.EnmRune_ToolTip_Equip && resValue > 0)
                        {
                            str += string.Format(" (+{0:d})", resValue);
                        }
                        returnValue += MakeXMLLable(pColor, CommonLabelSize, str, 0, 1);
                    }
                }
            }
            // The suit section appears only when GetSuitID does not return -1.
            if (Client.RuneMgr.GetSuitID(GetID()) != -1)
            {
                returnValue += MakeXMLLable(DisableColor, CommonLabelSize, string.Empty, 1);
                returnValue += MakeXMLLable(ActiveColor, CommonLabelSize, m_ConstRune.GetSuitName());
                string sFormatOne = CDataMgr.GetText(EClientText.E_CT_8012);
                // One format text is filled with 2, 4 and 6 to make the prefixes for the three
                // suit tiers.
                string sAttriOne = string.Format(sFormatOne, 2);
                string sAttriTwo = string.Format(sFormatOne, 4);
                string sAttriThr = string.Format(sFormatOne, 6);

                int SuitNum;
                if (RuneItem == null)
                {
                    SuitNum = Client.RuneMgr.GetEquipEffect(GetID(), Client.RuneMgr.CurSelectCons);
                }
                else
                {
                    SuitNum = Client.RuneMgr.GetEquipEffect(GetID(), RuneItem.ConstellationId);
                }
                
                Color attri2Color = DisableColor;
                Color attri4Color = DisableColor;
                Color attri6Color = DisableColor;

                if (MutableRune != null && MutableRune.TooltipType == EnumRune_ToolTip.EnmRune_ToolTip_Equip)
                {
                    ArrayList suitStr;
                    if (RuneItem == null)
                    {
                        suitStr = Client.RuneMgr.GetSuitString(Client.RuneMgr.CurSelectCons, GetID(), true);
                    }
                    else
                    {
                        suitStr = Client.RuneMgr.GetSuitString(RuneItem.ConstellationId, GetID(), true);
                    }
                    for (int i = 0; i < suitStr.Count; ++i)
                    {
                        string sStr = " ";
                        sStr += suitStr[i] as string;
                        returnValue += MakeXMLLable(ActiveColor, CommonLabelSize, sStr);
                    }
                    // Tiers 2 and 4 light up when SuitNum is at or above their count, tier 6 only
                    // when it is exactly 6. Outside equip mode all three tiers stay disabled.
                    attri2Color = (SuitNum >= 2)? ActiveColor : DisableColor;
                    attri4Color = (SuitNum >= 4)? ActiveColor : DisableColor;
                    attri6Color = (SuitNum == 6)? ActiveColor : DisableColor;
                }
                else
                {
                    ArrayList suitStr;
                    if (RuneItem == null)
                    {
                        suitStr = Client.RuneMgr.GetSuitString(Client.RuneMgr.CurSelectCons, GetID(), false);
                    }
                    else
                    {
                        suitStr = Client.RuneMgr.GetSuitString(RuneItem.ConstellationId, GetID(), false);
                    }
                    for (int i = 0; i < suitStr.Count; ++i)
                    {
                        string sStr = " ";
                        sStr += suitStr[i] as string;
                        returnValue += MakeXMLLable(DisableColor, CommonLabelSize, sStr);

                    }
                }
                foreach (ConstantEquipAttribOne attri in m_ConstRune.Attribute2)
                {
                    returnValue += MakeXMLLable(attri2Color, CommonLabelSize, sAttriOne + attri.PackDisplayString(), 0, 1);
                }

                foreach (ConstantEquipAttribOne attri in m_ConstRune.Attribute4)
                {
                    returnValue += MakeXMLLable(attri4Color, CommonLabelSize, sAttriTwo + attri.PackDisplayString(), 0, 1);
                }

                foreach (ConstantEquipAttribOne attri in m_ConstRune.Attribute6)
                {
                    returnValue += MakeXMLLable(attri6Color, CommonLabelSize, sAttriThr + attri.PackDisplayString(), 0, 1);
                }
                returnValue += MakeXMLLable(DisableColor, CommonLabelSize, string.Empty, 1);
            }
        }

        #endregion

        #region 战斗力

        if (Const != null)
        {
            //装备属性加成
            string sCombatPower = CDataMgr.GetText(323);
            // When EquipRandom is null the value is shown as two question marks. If the
            // combat-power text is empty, formatting it gives an empty label.
            if (!string.IsNullOrEmpty(sCombatPower) && EquipRandom != null)
            {
                returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize,
                    string.Format(sCombatPower, ColorOperation.MakeGreenColor(((CEquipItem)this).CombatPower)));
            }
            else
            {
                returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize,
                    string.Format(sCombatPower, ColorOperation.MakeGreenColor(GetQuestionMarkStr(2))));
            }
        }

        #endregion

        // Gift items use Para1 as the id of a new CEquipItem and add that item's full non-shop
        // tooltip. This branch skips the use-level and profession lines.
        if (GetFunction() == (int)ItemFunctionType.IFT_GIFT)
        {
            int chest_id = GetPara1();
            returnValue += MakeXMLSeparator();
            CEquipItem item = new CEquipItem(chest_id);
            returnValue += item.TooltipsBase(false);
        }
        else if (FunctionIsUsable())
        {
			//玩家等级
			returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, string.Format(CDataMgr.GetText(47547), ColorOperation.MakeWhiteColor(GetUseLevel())));
			int nLvl = CDataMgr.Equip.GetData<int>(GetID(), CEquipTableField.UseLv);
			returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, string.Format(CDataMgr.GetText(47546), ColorOperation.MakeWhiteColor(nLvl)));

            //职业
            string professionStr = string.Empty;
            int profession = GetUseProfession();
            // Profession is a bit mask. A mask equal to Bit(PROFESSION_MAX) - 1, or -1, counts as
            // no restriction. Otherwise, each i below PROFESSION_MAX whose flag is set adds text
            // id i + 1030; for example, i = 2 adds text 1032.
            if (profession != (GemFormula.Bit(Def.PROFESSION_MAX) - 1) && profession != -1)
            {
                for (int i = 0; i < Def.PROFESSION_MAX; i++)
                {
                    if (GemFormula.CheckBitFlag(GemFormula.Bit(i), profession) != 0)
                    {
                        professionStr = professionStr + " " + CDataMgr.GetText(i + 1030);
                    }
                }
            }
            else if(IsEquip())
            {
                professionStr += GetEquipAllProfessionStr();
            }
            else
            {
                professionStr = professionStr + " " + CDataMgr.GetText(EClientText.E_CT_1106);
            }
            
            if (!string.IsNullOrEmpty(professionStr))
            {
                returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, string.Format(CDataMgr.GetText(EClientText.E_CT_108), ColorOperation.MakeWhiteColor(professionStr)));
	 	    }
		}
        // The sell price is hidden in shop tooltips and for function code 20. Rune items show
        // GetPrice_1 with their own text; other items show GetPrice.
        if (IsSold() && !isInShop && GetFunction() != 20)
        {
            if(m_ConstRune != null)
            {
                int nSell = GetPrice_1();
                returnValue += MakeXMLLable(Color.white, CommonLabelSize, string.Format(CDataMgr.GetText(EClientText.E_CT_111), nSell));
            }
            else
            {
                int sell = GetPrice();
                returnValue += MakeXMLLable(Color.white, CommonLabelSize, string.Format(CDataMgr.GetText(EClientText.E_CT_109), sell));
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Returns the general all-professions text for owned equipment (positive id) and for rune,
    /// ring and necklace slots. Other unowned equipment gets " ??", and items that are not
    /// CEquipItem get an empty string.
    /// </summary>
    private string GetEquipAllProfessionStr()
    {
        string returnStr = string.Empty;
        if (this is CEquipItem)
        {
            CEquipItem equipItem = this as CEquipItem;
            int subType = equipItem.GetPartId();

            if (equipItem.m_lItemID > 0 ||
                subType == EquipSlot.RUNE ||
                subType == EquipSlot.RING ||
                subType == EquipSlot.NECKLACE)
            {
                returnStr = returnStr + " " + CDataMgr.GetText(EClientText.E_CT_1106);
            }
			else
			{
				returnStr += " ??";
			}
        }
        return returnStr;
    }
	
	/// <summary>
	/// First adds the base attributes with their upgrade bonus, then extra effects, then random
	/// attributes. Owned items (positive id) list their actual random attributes and then special
	/// effects. Unowned items show one line of three question marks per random slot in Const, and
	/// return early, before special effects, when that count is zero or less.
	/// </summary>
	private string GetEquipEffectXML()
	{
		string returnValue = string.Empty;
		foreach(ConstantEquipAttribOne attri in Const.Attribute)
		{
			returnValue += MakeXMLLable(WhiteColor, CommonLabelSize, attri.PackDisplayString(((CEquipItem)this).GetUpgradeEffectAdd(attri.Effect)));
		}
		
		returnValue += MakeXMLSeparator();

        if (false == this is CEquipItem)
        {
            return returnValue;
        }

		if(((CItem)this).m_lItemID > 0)
        {
            //broadcast装备显示专属特效
            if (((CItem)this).m_lItemID == 1)
            {
                returnValue += ((CEquipItem)this).MakeExtraEffectXMLString(true);
            }
            else
            {
                returnValue += ((CEquipItem)this).MakeExtraEffectXMLString(false);
            }
        }
        else
        {
            // Unowned items (id 0 or less) pass true here, the same as id 1.
            returnValue += ((CEquipItem)this).MakeExtraEffectXMLString(true);
        }
		
		if(EquipRandom != null && ((CItem)this).m_lItemID > 0)
        {
            if(EquipRandom.RandomAttrs != null && EquipRandom.RandomAttrs.Count > 0)
            {
        		returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, CDataMgr.GetText(20001));
				for(int i = 0; i < EquipRandom.RandomAttrs.Count; ++i)
                {
                    RandomEquipAttrOne attri = EquipRandom.RandomAttrs[i];
                    returnValue += MakeXMLLable(GoldColorX, CommonLabelSize, attri.PackDisplayString());
                }
        		returnValue += MakeXMLSeparator();
            }

			returnValue += ((CEquipItem)this).MakeSpecialEffectsXMLString(false);
        }
        else
        {
			// If an owned item has a null EquipRandom, it also comes to this branch and shows
			// question marks.
			int count = Const.GetRandomAttrCount();
			if(count <= 0)
			{
				return returnValue;
			}
        	returnValue += MakeXMLLable(DarkPurpleColor, CommonLabelSize, CDataMgr.GetText(20001));
			for(int i = 0; i < count; i++)
			{
				returnValue += MakeXMLLable(GoldColorX, CommonLabelSize, GetQuestionMarkStr(3));
			}
			returnValue += MakeXMLSeparator();

			returnValue += ((CEquipItem)this).MakeSpecialEffectsXMLString(true);
        }
		
		return returnValue;
	}

    /// <summary>
    /// A count of zero or less gives an empty string; a count of 3 gives "???".
    /// </summary>
    public string GetQuestionMarkStr(int count)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < count; i++)
        {
            builder.Append('?');
        }
        return builder.ToString();
    }
	
	/// <summary>
	/// Lists each open slot holding a gem (ItemID above 0). The first such slot adds a blank line
	/// and a heading, each slot adds its GetGemAttr text, and a closing blank line follows only if
	/// at least one gem was found. haveGem and bInsert are always set together.
	/// </summary>
	private string GetGemDescXML()
    {
        string returnValue = string.Empty;
        if (null != Mutable && Mutable.Slots.Length >= 1)
        {
            bool haveGem = false;
			bool bInsert = false;
            for (int index = 0; index < Mutable.Slots.Length; ++index)
            {
                STR_SLOT_INFO slotInfo = Mutable.Slots[index];
                if (slotInfo.Open && slotInfo.ItemID > 0)
                {
					if (!haveGem)
                    {
                        returnValue += MakeXMLLable(DisableColor, CommonLabelSize, string.Empty);
						string bText = CDataMgr.GetText(EClientText.E_CT_10005);
                        returnValue += MakeXMLLable(GoldColorX, CommonLabelSize, bText);
                        haveGem = true;
						bInsert = true;
                    }
                    returnValue += MakeXMLLable(GoldColorX, CommonLabelSize, GetGemAttr(slotInfo.ItemID));
                }
            }

			if (bInsert)
            {
                returnValue += MakeXMLLable(DisableColor, CommonLabelSize, string.Empty, 1);
            }
        }
        return returnValue;
    }
}

/*
 * Extends CItem with equipment data: constant table attributes, mutable strengthening state parsed
 * from the item's data string, server-supplied random attributes, an optional extra-effect id and
 * special-effect ids. InitData builds Const and Mutable, copies fields from network ItemData when
 * given, then calls UpdateData, which parses m_sData into Mutable and refreshes Const with the
 * strengthening level. Stat queries merge base attributes with upgrade bonuses from the up-star
 * table, random attributes and cached extra effects. GetCombatValue weights these through the
 * effect-rate table, scales them by the part-star bonus, then adds flat special-effect values.
 * Part-star values apply only to the item worn by the role or the viewed mercenary, or when
 * OtherUserEquipLevel is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEquipItem : CItem
{
    private MutableEquipAttrib m_EquipMutable;

    private ConstantEquipAttrib m_EquipConst;

    private RandomEquipAttr m_EquipRandom;

    /// <summary>
    /// Filled from itemData.failNum in InitData.
    /// </summary>
    public int UpgradeFailCount;

    /// <summary>
    /// Values of zero or below mean no extra effect; every check here uses &gt; 0 or &lt;= 0.
    /// InitData overwrites it from the server only when the table row has an extra-attribute bank.
    /// </summary>
    public int mExtraEffectId = -1;

    /// <summary>
    /// Written by GetPrefixLevel with the looked-up prefix level; stays -1 until that runs.
    /// </summary>
    private int ExtraEffectPrefixLevel = -1;

    /// <summary>
    /// Backing cache for ExtraEffects, built with the use level at first access. InitData resets it
    /// to null; nothing else here does, so later level changes keep the old list until InitData
    /// runs again.
    /// </summary>
    public List<EffectAndNum> mCacheExtraEffects;

    /// <summary>
    /// When not -1, part star and step are read from this level instead of the local part-star
    /// manager, and the worn-item check is skipped.
    /// </summary>
    public int OtherUserEquipLevel = -1;

    public CEquipItem()
    {
    }

    /// <summary>
    /// Builds an item from its table id alone: quantity 1, empty data and no ItemData, so random
    /// attributes, extra effect and special effects stay unset.
    /// </summary>
    public CEquipItem(int itemId)
    {
        Init(itemId, 1, 0, string.Empty);
        InitData(string.Empty, (net_protocol.ItemData)null);
    }

    public List<EffectAndNum> ExtraEffects {
        // Computed lazily on first read; see mCacheExtraEffects for when it is recomputed.
        get {
            if (mCacheExtraEffects == null)
                mCacheExtraEffects = GetExtraEffects(mExtraEffectId, GetUseLevel());
            return mCacheExtraEffects;
        }
    }

    public override MutableEquipAttrib Mutable {
        get { return m_EquipMutable; }
        set { m_EquipMutable = value; }
    }

    public override ConstantEquipAttrib Const {
        get { return m_EquipConst; }
        set { m_EquipConst = value; }
    }

    public override RandomEquipAttr EquipRandom {
        get { return m_EquipRandom; }
        set { m_EquipRandom = value; }
    }

    // 特殊属性效果
    public List<int> SpecialEffects { get; set; }

    public bool IsRoleEquip {
        // Looks up the role equip bag slot for this item's part and compares unique item ids, so
        // another instance of the same equipment template in the backpack returns false.
        get {
            int id = GetPartId();
            CItem equipItem = Client.Inventory.GetEquipBag().LookItem(id);
            if (equipItem == null)
            {
                return false;
            }
            if (m_lItemID == equipItem.m_lItemID)
            {
                return true;
            }
            return false;
        }
    }

    public bool IsMerEquip
    {
        get
        {
            int id = GetPartId();
            // Uses the mercenary slot currently being viewed, so the answer depends on which
            // mercenary the UI shows.
            CItem equipItem = Client.Inventory.GetCurrentMercenaryBag(Client.MercenaryMgr.ViewMercenarySlotId).LookItem(id);
            if (equipItem == null)
            {
                return false;
            }
            if (m_lItemID == equipItem.m_lItemID)
            {
                return true;
            }
            return false;
        }
    }

    public float GetPartStarAddRate() {
        if (!IsRoleEquip && !IsMerEquip)
            return 0;
        // Current star level of this item's part slot; the star bonus belongs to the slot, not to
        // the item.
        int nCurLevel = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipPartStarLevel(GetPartId());
        return GetPartStarAddRate(nCurLevel);
    }

    /// <summary>
    /// Returns a fraction. Both table values are in units of 1/10000. Example: the level's Property
    /// is 5000 and the quality's part Property is 2000, giving 0.5 * 0.2 = 0.1. The level value is
    /// capped at the value for the quality's StarMax level. With no config row for the quality,
    /// nPartAddRate stays 0 and the result is 0.
    /// </summary>
    public float GetPartStarAddRate(int level) {
        if (!IsRoleEquip && !IsMerEquip)
            return 0;

        int nNextAddRate = CDataMgr.EquipPartStar.GetData<int>(level, WDB_EquipPartStar.Property);
        int nPartAddRate = 0;//装备的基础部件加成损失
        // Row of EquipPartConfig matched on this item's quality; it supplies both the star cap and
        // the part multiplier.
        WDBSheetLine equipPartConfigLine = CDataMgr.GetRightMatchLine(CDataMgr.EquipPartConfig, WDB_EquipConfig.Quality, GetQuality());
        if (equipPartConfigLine != null) {
            int nMaxStarLevel = equipPartConfigLine.GetData<int>(WDB_EquipConfig.StarMax);
            int nMaxPropertyAdd = CDataMgr.EquipPartStar.GetData<int>(nMaxStarLevel, WDB_EquipPartStar.Property);

            if (nNextAddRate > nMaxPropertyAdd)
                nNextAddRate = nMaxPropertyAdd;

            nPartAddRate = equipPartConfigLine.GetData<int>(WDB_EquipConfig.Property);
        }

        return (float)nNextAddRate / 10000 * (nPartAddRate / 10000f);
    }

    //获得部位强化素质
    public int GetEquipPartStar() {
        // Returns 0 unless the item is worn by the role or the viewed mercenary, or
        // OtherUserEquipLevel is set; the other-user level takes precedence over the local
        // manager.
        if (!IsRoleEquip && !IsMerEquip && OtherUserEquipLevel == -1)
            return 0;

        if (OtherUserEquipLevel != -1)
            return CDataMgr.EquipPartStar.GetData<int>(OtherUserEquipLevel, WDB_EquipPartStar.StarNum);

        int curLevel = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipPartStarLevel(GetPartId());
        int nStar = CDataMgr.EquipPartStar.GetData<int>(curLevel, WDB_EquipPartStar.StarNum);
        return nStar;
    }

    //获得部位强化阶数
    public int GetEquipPartStep() {
        // Same gating and precedence as GetEquipPartStar, but reads the Step column.
        if (!IsRoleEquip && !IsMerEquip && OtherUserEquipLevel == -1)
            return 0;

        if (OtherUserEquipLevel != -1)
            return CDataMgr.EquipPartStar.GetData<int>(OtherUserEquipLevel, WDB_EquipPartStar.Step);

        int curLevel = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipPartStarLevel(GetPartId());
        int nStep = CDataMgr.EquipPartStar.GetData<int>(curLevel, WDB_EquipPartStar.Step);
        return nStep;
    }

    /// <summary>
    /// Clears the three references, so UpdateData, GetPartId and the other methods that dereference
    /// Mutable or Const must not run on this item afterwards.
    /// </summary>
    public override void UnInit() {
        base.UnInit();
        Mutable = null;
        Const = null;
        EquipRandom = null;
    }

    /// <summary>
    /// Mutable is re-parsed from m_sData after the base call, then Const is refreshed with the new
    /// strengthening level. Both objects must already exist, which InitData guarantees only for
    /// equip and pet-equip items.
    /// </summary>
    public override void UpdateData(string data) {
        base.UpdateData(data);
        Mutable.Init(m_sData);
        Const.Update(Mutable.StrLevel);
    }

    public int GetPartId() {
        return Const.GetData<int>(CEquipTableField.PartID);
    }

    // 得到升星强化类型
    public int GetUpStarId() {
        return Const.GetData<int>(CEquipTableField.UpStarId);
    }

    // 获取某个属性的强化值
    public int GetUpgradeEffectAdd(int effectId) {
        // Sums the bonus from each up-star band the level has reached. Example: bands 1..5 add 10
        // and 6..10 add 20; at level 7 both rows match, giving 5*10 + 2*20 = 90. Level 0 returns 0
        // at once.
        int upgrade = Mutable.StrLevel;
        if (upgrade == 0)
            return 0;
        var matchLines = GetUpStarRightLine();
        // Column index of the matching base attribute; if no attribute has effectId, it stays 0
        // and the first attribute's column is used.
        int tempAttrId = 0;
        for (int i = 0; i < CEquipTableField.MAX_EFFECT; i++) {
            if ((Const.Attribute[i] as ConstantEquipAttribOne).Effect == effectId) {
                tempAttrId = i;
                break;
            }
        }
        int result = 0;
        for (int i = 0; i < matchLines.Count; i++) {
            var maxUpStar = matchLines[i].GetData<int>(WDB_EquipUpStarId.MaxUpStar);
            var minUpStar = matchLines[i].GetData<int>(WDB_EquipUpStarId.MinUpStar);
            var effectAdd = matchLines[i].GetData<int>(WDB_EquipUpStarId.Effect[tempAttrId]);
            // Bands wholly below the level count in full; the band holding the level counts from
            // its minimum up to the level.
            if (upgrade > maxUpStar) {
                result += (maxUpStar - minUpStar + 1) * effectAdd;
            }
            else {
                result += (upgrade - minUpStar + 1) * effectAdd;
            }
        }
        return result;
    }

    /// <summary>
    /// Creates a temporary item only to reach its constant table row.
    /// </summary>
    static public string GetEquipModel(int equipId) {
        CEquipItem equip = new CEquipItem(equipId);
        string model = equip.Const.GetEquipModel();
        return model;
    }

    /// <summary>
    /// Scans the whole up-star table in order and keeps each row with this item's up-star id whose
    /// range contains the current level or lies wholly below it. Rows above the level are excluded,
    /// which GetUpgradeEffectAdd relies on.
    /// </summary>
    List<WDBSheetLine> GetUpStarRightLine() {
        List<WDBSheetLine> lines = new List<WDBSheetLine>();
        var upStarId = GetUpStarId();
        var db = CDataMgr.EquipUpStarId;
        var count = db.GetRecordCount();
        var strLevel = Mutable.StrLevel;
        for (int i = 0; i < count; i++) {
            var rowUpStarId = db.GetDataByNumber<int>(i, WDB_EquipUpStarId.UpStarId);
            if (rowUpStarId != upStarId) {
                continue;
            }
            var Max = db.GetDataByNumber<int>(i, WDB_EquipUpStarId.MaxUpStar);
            var Min = db.GetDataByNumber<int>(i, WDB_EquipUpStarId.MinUpStar);
            if ((strLevel <= Max && strLevel >= Min) || strLevel > Max) {
                lines.Add(db.GetDataByNumber(i));
            }
        }
        return lines;
    }

    // 得到特殊属性ID
    public List<int> GetSpecialEffectId() {
        // Reads the table's special-effect slots and keeps positive ids. These slots set how many
        // server-side SpecialEffects entries are shown or counted, but their ids are not what gets
        // displayed.
        List<int> result = new List<int>();
        for (int i = 0; i < CEquipTableField.MAX_EFFECT; i++) {
            int id = Const.GetData<int>(CEquipTableField.SpecialEffect[i]);
            if (id > 0) {
                result.Add(id);
            }
        }
        return result;
    }

    public int GetSpecialEffectCount() {
        return GetSpecialEffectId().Count;
    }

    public string GetColorNameWithPrefix() {
        // When an extra effect exists, its name plus a connector text precedes the item name.
        string name = GetExtraEffectName(true) + GetName();

        // Wraps the name in a "[color]…[-]" tag chosen by indexing the colour strings with
        // quality.
        name = string.Format("[{0}]{1}[-]", CItemProto.QuanlityColorString[GetQuality()], name);
        return name;
    }

    //得到属性名字
    public string GetExtraEffectName(bool addZHI) {
        if (mExtraEffectId <= 0)
        {
            return string.Empty;
        }
        string name = CDataMgr.EquipExtraEffectsPro.GetData(mExtraEffectId, WDB_EquipExtraEffectsPro.Desc).ToString();
        if (addZHI)
        {
            name += CDataMgr.GetText(40309);
        }
        return name;
    }

    /// <summary>
    /// Items whose table has no extra-attribute bank return empty. With questMask a header and two
    /// rows of three question marks are shown whatever the real effects are, and the mExtraEffectId
    /// check is skipped. Otherwise it writes a header with the prefix level name and one green line
    /// per extra effect. The separator is added only when lines were emitted.
    /// </summary>
    public string MakeExtraEffectXMLString(bool questMask)
    {
        string result = string.Empty;
        if (Const.GetExtraAttrBank() <= 0)
        {
            return result;
        }

        if (questMask)
        {
            result += MakeXMLLable(CItemData.DarkPurpleColor, CItemData.CommonLabelSize, CDataMgr.GetText(40307), 0, 0);
            result += MakeXMLLable(CItemData.GreenColor, CItemData.CommonLabelSize, GetQuestionMarkStr(3), 0, 0);
            result += MakeXMLLable(CItemData.GreenColor, CItemData.CommonLabelSize, GetQuestionMarkStr(3), 0, 0);
        }
        else
        {
            if (mExtraEffectId <= 0)
            {
                return string.Empty;
            }
            result += MakeXMLLable(CItemData.DarkPurpleColor, CItemData.CommonLabelSize, CDataMgr.GetText(40307) + CDataMgr.EquipExtraEffectsPro.GetData(mExtraEffectId, WDB_EquipExtraEffectsPro.PrefixLevelName), 0, 0);
            for (int i = 0; i < ExtraEffects.Count; i++)
            {
                result += MakeXMLLable(CItemData.GreenColor, CItemData.CommonLabelSize, ExtraEffects[i].PackEffectString(), 0, 0);
            }
        }
        result += MakeXMLSeparator();
        return result;
    }

    /// <summary>
    /// Resolves an extra-effect id into concrete effects. The id gives a prefix level and an effect
    /// class. The class row lists effect ids, and ids of zero or below are skipped. Each effect's
    /// value row is found by effect id and equipLevel against the LevelMin and LevelMax columns.
    /// The value column is then picked by prefix level. Effects without a value row are left out,
    /// and an unknown class yields an empty list.
    /// </summary>
    public static List<EffectAndNum> GetExtraEffects(int extraId, int equipLevel)
    {
        List<EffectAndNum> effects = new List<EffectAndNum>();
        if (extraId <= 0)
        {
            return effects;
        }
        int prefixLevel = CDataMgr.EquipExtraEffectsPro.GetData<int>(extraId, WDB_EquipExtraEffectsPro.PrefixLevel);
        int effectClass = CDataMgr.EquipExtraEffectsPro.GetData<int>(extraId, WDB_EquipExtraEffectsPro.EffectClass);
        WDBSheetLine effectClassConfigLine = CDataMgr.GetRightMatchLine(CDataMgr.EquipExtraEffectsClass, WDB_EquipExtraEffectsClass.EffectClass, effectClass);
        if (effectClassConfigLine == null)
        {
            return effects;
        }
        List<int> effectIds = new List<int>();
        // Table slots are numbered from 1, so the array index is i - 1.
        for (int i = 1; i <= WDB_EquipExtraEffectsClass.MaxEffectCount; i++)
        {
            int effectId = effectClassConfigLine.GetData<int>(WDB_EquipExtraEffectsClass.EffectIDs[i - 1]);
            if (effectId > 0)
            {
                effectIds.Add(effectId);
            }
        }

        for (int i = 0; i < effectIds.Count; i++)
        {
            var effectConfigLine = CDataMgr.FirstMatchThenGetMinMaxBetweenMatchLine(CDataMgr.EquipExtraEffectsVal, WDB_EquipExtraEffectsVal.EffectID1, effectIds[i], 
                WDB_EquipExtraEffectsVal.LevelMin, WDB_EquipExtraEffectsVal.LevelMax, equipLevel);
            if (effectConfigLine == null)
            {
                continue;
            }
            // prefixLevel is used directly as the index into the EffectNum columns.
            int effectNum = effectConfigLine.GetData<int>(WDB_EquipExtraEffectsVal.EffectNum[prefixLevel]);
            effects.Add(new EffectAndNum(effectIds[i], effectNum));
        }

        return effects;
    }

    //返回int.Max,表示没有前缀
    public int GetPrefixLevel()
    {
        // int.MaxValue is the no-prefix marker, so callers comparing levels see a missing prefix
        // as the largest value.
        if (mExtraEffectId <= 0)
        {
            return int.MaxValue;
        }
        // Also stores the looked-up level in ExtraEffectPrefixLevel.
        return ExtraEffectPrefixLevel = CDataMgr.EquipExtraEffectsPro.GetData<int>(mExtraEffectId, WDB_EquipExtraEffectsPro.PrefixLevel);
    }

    public string MakeSpecialEffectsXMLString(bool questMask)
    {
        string result = string.Empty;
        List<int> ids = GetSpecialEffectId();
        // Emits nothing at all when the table defines no special-effect slots.
        if (ids == null || ids.Count == 0)
        {
            return string.Empty;
        }
        for (int i = 0; i < ids.Count; i++)
        {
            // Masked output shows one pink placeholder per table slot, even when no server ids are
            // present.
            if (questMask)
            {
                result += MakeXMLLable(CItemData.PinkColor, CItemData.CommonLabelSize, GetQuestionMarkStr(3), 0, 0);
            }
            else
            {
                // Unmasked output stops at the shorter of the slot list and the server list. The
                // separator is still appended when the loop stops before writing anything.
                if (SpecialEffects == null || i >= SpecialEffects.Count)
                {
                    break;
                }
                string desc = CDataMgr.EquipSpecialEffect.GetData(SpecialEffects[i], WDB_EquipSpecialEffect.Desc).ToString();
                result += MakeXMLLable(CItemData.PinkColor, CItemData.CommonLabelSize, desc, 0, 0);
            }
        }
        result += MakeXMLSeparator();
        return result;
    }

    /// <summary>
    /// Returns null when the attribute list is missing or too short, or when the entry is not a
    /// ConstantEquipAttribOne.
    /// </summary>
    public ConstantEquipAttribOne GetConstEffect0(){
        if (Const.Attribute != null && Const.Attribute.Count > 0) {
            return Const.Attribute[0] as ConstantEquipAttribOne;
        }
        return null;
    }
    public ConstantEquipAttribOne GetConstEffect1(){
        if (Const.Attribute != null && Const.Attribute.Count > 1) {
            return Const.Attribute[1] as ConstantEquipAttribOne;
        }
        return null;
    }

    protected override void InitData(string data, net_protocol.ItemData itemData)
    {
        // Items that are neither equipment nor pet equipment return here, leaving Mutable and
        // Const null.
        int iFunc = GetFunction();
        if (iFunc != (int)ItemFunctionType.IFT_EQUIP && iFunc != (int)ItemFunctionType.IFT_PETEQUIP)
        {
            return;
        }
        // Fresh attribute objects and a cleared cache on every call, so reinitialisation never
        // mixes old and new state.
        mCacheExtraEffects = null;
        Mutable = new MutableEquipAttrib();
        Const = new ConstantEquipAttrib(GetID());

        if (itemData != null)
        {
            EquipRandom = new RandomEquipAttr(itemData.equip_random_attrs, Const.GetEquipLevel());
            UpgradeFailCount = itemData.failNum;
            // The extra-effect id is taken only when the table allows an extra bank; otherwise the
            // previous value, -1 by default, is kept.
            if (Const.GetExtraAttrBank() > 0)
            {
                mExtraEffectId = itemData.addAddEffectProId;
            }
            if (itemData.specialIdArray != null)
            {
                SpecialEffects = itemData.specialIdArray;
            }
        }
        // Must run last, because it parses m_sData into the Mutable just created and updates Const
        // from it.
        UpdateData(data);
    }

    public bool CanStrEquip()
    {
        int iFunc = GetFunction();
        if (iFunc == (int)ItemFunctionType.IFT_EQUIP || iFunc == (int)ItemFunctionType.IFT_PETEQUIP)
        {
            // Non-equip items and items without Mutable cannot be strengthened.
            return (Mutable != null ? Mutable.CanStrEquip() : false);
        }
        return false;
    }

    //装备强化界面显示强化等级和属性加成
    public string GetStrEquipUIAttrbute()
    {
        string result = string.Empty;
        if (Mutable != null && Const != null)
        {
            result += Mutable.GetStrLevelString();
            foreach(ConstantEquipAttribOne line in Const.Attribute)
            {
                result += string.Format("\n[ff6000]{0}[-]", line.PackDisplayString());
            }

            result += "\n";
            int iNextStrMoney = Mutable.GetNextStrMoney(Const.GetPartID());
            string strMoney = string.Format(CDataMgr.GetText(EClientText.E_CT_302), iNextStrMoney);
            // The next strengthening cost is shown red when it exceeds the role's money, and
            // orange otherwise.
            if (iNextStrMoney > Client.ClientRole.money)
            {
                result += string.Format("[ff0000]{0}[-]", strMoney);
            }
            else
            {
                result += string.Format("[ff6000]{0}[-]", strMoney);
            }
        }
		return result;
    }

    public string GetEquipCraftDataDesc()
    {
        // Adds the strengthening-level line only when it is non-empty, followed by one orange line
        // per constant attribute.
        string result = GetColorName();
        
        if (Mutable != null)
        {
            string strString = Mutable.GetStrLevelString();
            if (!string.IsNullOrEmpty(strString))
            {
                result = result + "\n" + strString;
            }
        }

        if (Const != null)
        {
            foreach (ConstantEquipAttribOne line in Const.Attribute)
            {
                result += string.Format("\n[ff6000]{0}[-]", line.PackDisplayString());
            }
        }
        return result;
    }

    public string GetEquipCraftDataLevelString()
    {
        if (Mutable != null)
        {
            string strString = Mutable.GetStrLevelString();
            if (!string.IsNullOrEmpty(strString))
            {
                return strString;
            }
        }

        return string.Empty;
    }

    public void UpdateRandomArrt(List<net_protocol.PBEquipAttr> randomAttrList)
    {
        // A null or empty list keeps the current random attributes instead of clearing them.
        if (randomAttrList != null && randomAttrList.Count > 0)
        {
            EquipRandom = new RandomEquipAttr(randomAttrList, Const.GetEquipLevel());
        }
    }

    // Ensure flat copy
    public override CItem Clone()
    {
        CEquipItem cloned = new CEquipItem();
        cloned.Init(GetID(), m_nQuantity, m_nDieTime, m_sData);
        cloned.m_lItemID = m_lItemID;
        cloned.m_nSlot = m_nSlot;
        cloned.Rune_slots = Rune_slots;
        cloned.Mutable = Mutable;
        cloned.Const = Const;
        cloned.EquipRandom = EquipRandom;
        cloned.mExtraEffectId = mExtraEffectId;
        cloned.SpecialEffects = SpecialEffects;
        cloned.m_bBind = m_bBind;
        return cloned;
    }

    public int CombatPower {
        // Recomputed on every read; nothing is cached.
        get { return GetCombatValue(); }
    }

    /// <summary>
    /// 判断效果是否使用
    /// 检查主战卡与装备的主属性的匹配情况
    /// 检查玩家装备与主属性的匹配情况
    /// </summary>
    /// <returns></returns>
    public static bool IsAddRate(int effect)
    {
        int ocp = Client.ClientRole.occupation;
        //damageBase 1力智技
        if (effect == 70 && ocp != 2)
            return false;
        if (effect == 50 && ocp == 2)
            return false;
        return true;
    }

    /// <summary>
    /// Column index of "Treasure" in the EffectRate table, looked up on the first GetEffectRate
    /// call; -1 means not yet looked up.
    /// </summary>
    private static int field = -1;
    /// <summary>
    /// An effect with its own rate row returns rate * effectNum, or 0 when the rate is not positive
    /// or checkPro filters it out. Otherwise each GameBaseAttr row's code/modifier pairs are
    /// searched, and every pair matching effectId adds the rate of that row's AttrId at effectNum *
    /// modifier. Example: effect 9 has no rate row, a row with AttrId 3 holds pair (9, 2), and
    /// attribute 3 rates 0.5; with effectNum 10 this gives 0.5 * 20 = 10.
    /// </summary>
    public static float GetEffectRate(int effectId, int effectNum, bool checkPro = false)
    {
        if (field == -1) {
            CDataMgr.EffectRate.GetFieldByName("Treasure", out field);
        }
        if (CDataMgr.EffectRate.HasIndex(effectId))
        {
            //属性检查
            if (checkPro && !IsAddRate(effectId))
                return 0;

            {
                float value = CDataMgr.EffectRate.GetData<float>(effectId, field);
                if (value > 0)
                    return CDataMgr.EffectRate.GetData<float>(effectId, field) * effectNum;
            }
            return 0;
        }
        WDBData data = CDataMgr.GameBaseAttr;
        int lineCount = data.GetRecordCount();
        float effectValue = 0;
        for (int j = 0; j < lineCount; j++)
        {
            for (int k = 0; k < WDB_GameBaseAttr.MaxCodeNum; k++)
            {
                if (data.GetDataByNumber<int>(j, WDB_GameBaseAttr.AttrCodes[k, 0]) == effectId)
                {
                    int attrId = data.GetDataByNumber<int>(j, WDB_GameBaseAttr.AttrId);
                    int modify = data.GetDataByNumber<int>(j, WDB_GameBaseAttr.AttrCodes[k, 1]);
                    effectValue += GetEffectRate(attrId, effectNum * modify, checkPro);
                }
            }
        }
        return effectValue;
    }

    public int GetCombatValue()
    {
        int CommonEffectTreasure;
        CDataMgr.EffectRate.GetFieldByName("Treasure", out CommonEffectTreasure);
        float basicRate = 0;


        // Base attributes use their table value only; the strengthening bonus from
        // GetUpgradeEffectAdd is not included here.
        if (Const != null) {
            for (int i = 0; i < Const.Attribute.Count; i++)
            {
                var attr = Const.Attribute[i] as ConstantEquipAttribOne;
                basicRate += GetEffectRate(attr.Effect, attr.Value);
            }
        }
        if (EquipRandom != null && EquipRandom.RandomAttrs != null) {
            for (int i = 0; i < EquipRandom.RandomAttrs.Count; i++)
            {
                var attr = EquipRandom.RandomAttrs[i];
                basicRate += GetEffectRate(attr.EffectId, attr.EffectValue);
            }
        }
        if (mExtraEffectId > 0) { //extra effect
            for (int i = 0; i < ExtraEffects.Count; ++i)
            {
                basicRate += GetEffectRate(ExtraEffects[i].EffectId, ExtraEffects[i].EffectNum);
            }
        }
        //强化部件增加的战斗力
        float partRate = GetPartStarAddRate();
        // Only the rated sum is scaled. Example: a rated sum of 100 with a part rate of 0.1
        // becomes 110, before special effects are added.
        basicRate *= 1 + partRate;

        List<int> specials = GetSpecialEffectId();
        // Special effects add their table battle value flat after scaling, limited like the
        // tooltip to the shorter of the slot list and the server list. A missing row logs a
        // warning and adds nothing.
        if (specials != null && specials.Count > 0) {//special effect
            for (int i = 0; i < specials.Count; ++i)
            {
                if (SpecialEffects == null || i >= SpecialEffects.Count) {
                    break;
                }
                var effect = CDataMgr.EquipSpecialEffect.GetData(SpecialEffects[i], WDB_EquipSpecialEffect.BattleNum);
                if (effect != null) {
                    basicRate += (int)(effect);
                }
                else {
                    Debug.LogWarning("SpecialEffects equip " + SpecialEffects[i] + " is not exist");
                }
            }
        }

        // Rounded up, so any fractional power counts as one more point.
        return (int)Math.Ceiling(basicRate);
    }

    /// <summary>
    /// Each base attribute's value plus its strengthening bonus, in attribute order.
    /// </summary>
    public List<EffectAndNum> GetBaseAttr() {
        List<EffectAndNum> result = new List<EffectAndNum>();
        if (Const != null) {
            for (int i = 0; i < Const.Attribute.Count; i++)
            {
                var attr = Const.Attribute[i] as ConstantEquipAttribOne;
                var upgrade = GetUpgradeEffectAdd(attr.Effect);
                result.Add(new EffectAndNum(attr.Effect, attr.Value + upgrade));
            }
        }
        return result;
    }

    public List<EffectAndNum> GetRandomAttrs() {
        List<EffectAndNum> result = new List<EffectAndNum>();
        if (EquipRandom != null && EquipRandom.RandomAttrs != null) {
            for (int i = 0; i < EquipRandom.RandomAttrs.Count; i++)
            {
                var attr = EquipRandom.RandomAttrs[i];
                result.Add(new EffectAndNum(attr.EffectId, attr.EffectValue));
            }
        }
        return result;
    }
    // 为跟服务器保持一致，根据装备基础效果、强化效果等生成最终的effect
    public List<EffectAndNum> GetAllEffects() {
        List<EffectAndNum> baseEffects = new List<EffectAndNum>();
        if (Const != null) {
            for (int i = 0; i < Const.Attribute.Count; i++)
            {
                var attr = Const.Attribute[i] as ConstantEquipAttribOne;
                var upgrade = GetUpgradeEffectAdd(attr.Effect);
                baseEffects.Add(new EffectAndNum(attr.Effect, attr.Value + upgrade));
            }
        }
        // random effect
        List<EffectAndNum> randomEffect = new List<EffectAndNum>();
        if (EquipRandom != null && EquipRandom.RandomAttrs != null) {
            for (int i = 0; i < EquipRandom.RandomAttrs.Count; i++)
            {
                var attr = EquipRandom.RandomAttrs[i];
                randomEffect.Add(new EffectAndNum(attr.EffectId, attr.EffectValue));
            }
        }
        EffectAndNum.CombineEffects(ref baseEffects, randomEffect);
        //extra effect
        if (mExtraEffectId > 0) {
            EffectAndNum.CombineEffects(ref baseEffects, ExtraEffects);
        }

        return baseEffects;
    }
}

/*
 * Holds the client's gem inlay state for each character slot in two maps, one for ordinary gems
 * and one for red-equipment gems, where key -1 is the main role and other keys are mercenary
 * slots. InitGemMap rebuilds both maps from a full server message and sorts their parts and slots;
 * until it has run, UpdateGemMap, GetRightGem and GetRedGem find nothing. UpdateGemMap then
 * changes single slots in place. Other methods read the data tables to total gem combat power,
 * look up resonance entries on the current player's battle attributes and build the resonance cost
 * prompt. The rest inspect the inlay slots of equipment items found through the item collector.
 */
using net_protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宝石管理类
/// </summary>
public class GemStoneManager
{
    #region 字段

    public CItem GemToCombie;
    /// <summary>
    /// InitGemMap sets this to Role, and CurSelectMerSlot reads it to choose between key -1 and the
    /// current mercenary slot.
    /// </summary>
    public GemEquipType CurGemEquipType;
    /// <summary>
    /// InitGemMap sets this to the role's first part, which is the one with the lowest part id once
    /// the parts are sorted.
    /// </summary>
    public PBGemPart CurGemSelect;
    public bool IsRedGemEmbed;
    public bool IsFromBag;
    /// <summary>
    /// 原始宝石
    /// </summary>
    private CItem mComposeItem = null;
    private CItem mComposeItem1 = null;
    private CItem mComposeItem2 = null;
    /// <summary>
    /// Keyed by the server's mercenary_slot, with -1 as the role. When a message has two entries
    /// with the same key, the later one replaces the earlier.
    /// </summary>
    private Dictionary<int, PBGem> mGemMap = new Dictionary<int, PBGem>();
    /// <summary>
    /// 红装区域的宝石镶嵌
    /// </summary>
    private Dictionary<int, PBGem> mRedEquipGemMap = new Dictionary<int, PBGem>();
    /// <summary>
    /// 宝石界面表格索引
    /// </summary>
    private int mLayinIndex = -1;
    #endregion

    #region 属性

    /// <summary>
    /// Returns a key for the gem maps: -1 for the role, otherwise the current mercenary slot id.
    /// </summary>
    public int CurSelectMerSlot
    {
        get
        {
            return CurGemEquipType == GemEquipType.Role ? -1 : Client.MercenaryMgr.CurMercenarySlotId;
        }
    }
    public int LayinIndex
    {
        get { return mLayinIndex; }
        set { mLayinIndex = value; }
    }
    public CItem ComposeItem
    {
        get { return mComposeItem; }
        set { mComposeItem = value; }
    }
    public CItem ComposeItem1
    {
        get { return mComposeItem1; }
        set { mComposeItem1 = value; }
    }
    public CItem ComposeItem2
    {
        get { return mComposeItem2; }
        set { mComposeItem2 = value; }
    }
    //合成的宝石ID
    public int ComposeGemID { get; set; }
    #endregion
    #region 方法

    /// <summary>
    /// 获取红装区域已经宝石共鸣的宝石
    /// </summary>
    /// <param name="partId"></param>
    /// <returns></returns>
    public List<PBGemSlot> GetRedGem(int partId)
    {
        // An empty list is returned when there is no data for the slot or no part matches. When a
        // part does match, its own gem_slot list is returned, so any change a caller makes to it
        // changes the stored data.
        List<PBGemSlot> result = new List<PBGemSlot>();
        PBGem pb = null;
        // The key is chosen from GemRoleUI.GemType, not from CurGemEquipType. A value of 1 reads
        // the role entry (-1), and any other value reads the current mercenary slot.
        if (GemRoleUI.GemType == 1)
        {           
            if (mRedEquipGemMap.ContainsKey(-1))
                pb = mRedEquipGemMap[-1];
        }
        else
        {
            if (mRedEquipGemMap.ContainsKey(Client.MercenaryMgr.CurMercenarySlotId))
                pb = mRedEquipGemMap[Client.MercenaryMgr.CurMercenarySlotId];
        }
        if (pb == null)
        {
            return result;
        }
        foreach (PBGemPart partBo in pb.gem_part)
        {
            if (partBo.part == partId)
            {
                return partBo.gem_slot;
            }
        }
        return result;
    }

    /// <summary>
    /// 初始化界面信息
    /// </summary>
    /// <param name="msg"></param>
    public void InitGemMap(S2CGem msg)
    {
        // The map is cleared first, so slots missing from the new message do not survive from an
        // earlier one.
        mGemMap.Clear();
        GemPartCompare partYCompare = new GemPartCompare();
        GemSlotCompare slotCompare = new GemSlotCompare();
        for (int i = 0; i < msg.gem.Count; i++)
        {
            if (!mGemMap.ContainsKey(msg.gem[i].mercenary_slot))
            {
                mGemMap.Add(msg.gem[i].mercenary_slot, msg.gem[i]);
            }
            else
            {
                mGemMap[msg.gem[i].mercenary_slot] = msg.gem[i];
            }
            // The message objects are sorted in place, and they are the same objects stored in the
            // map. Each entry therefore holds its parts in ascending part order, and each part
            // holds its slots in ascending slot_gem order.
            msg.gem[i].gem_part.Sort(partYCompare.Compare);
            for (int j = 0; j < msg.gem[i].gem_part.Count; j++)
            {
                msg.gem[i].gem_part[j].gem_slot.Sort(slotCompare.Compare);
            }
        }
        CurGemEquipType = GemEquipType.Role;
        // The message must contain a role entry (key -1) with at least one part. Otherwise the
        // dictionary indexer or the list indexer throws.
        CurGemSelect = mGemMap[-1].gem_part[0];
        // The red-equipment map is filled with the same clear, replace-duplicates and sort steps
        // as the ordinary map.
        mRedEquipGemMap.Clear();
        partYCompare = new GemPartCompare();
        slotCompare = new GemSlotCompare();
        for (int i = 0; i < msg.red_equip_gem.Count; i++)
        {
            if (!mRedEquipGemMap.ContainsKey(msg.red_equip_gem[i].mercenary_slot))
            {
                mRedEquipGemMap.Add(msg.red_equip_gem[i].mercenary_slot, msg.red_equip_gem[i]);
            }
            else
            {
                mRedEquipGemMap[msg.red_equip_gem[i].mercenary_slot] = msg.red_equip_gem[i];
            }
            msg.red_equip_gem[i].gem_part.Sort(partYCompare.Compare);
            for (int j = 0; j < msg.red_equip_gem[i].gem_part.Count; j++)
            {
                msg.red_equip_gem[i].gem_part[j].gem_slot.Sort(slotCompare.Compare);
            }
        }

    }

    /// <summary>
    /// 更新界面信息CurMercenarySlotId
    /// </summary>
    /// <param name="updateSlot"></param>
    public void UpdateGemMap(S2CGemSlot updateSlot)
    {
        Dictionary<int, PBGem> gemDict = mGemMap;
        // is_red_equip_gem picks which of the two maps the update applies to.
        if (updateSlot.is_red_equip_gem)
        {
            gemDict = mRedEquipGemMap;
        }
        // An unknown mercenary slot, part id or slot number makes the update do nothing, with no
        // error.
        if (!gemDict.ContainsKey(updateSlot.mercenary_slot))
        {
            return;
        }
        PBGem gemSlotInfo = gemDict[updateSlot.mercenary_slot];
        PBGemPart gemPartSlotInfo = GetRightGemPart(gemSlotInfo, updateSlot.part_id);
		if (gemPartSlotInfo == null)
        {
            return;
        }
        PBGemSlot gemSlot = GetRightGemSlot(gemPartSlotInfo, updateSlot.gem_slot);
        if (gemSlot == null)
        {
            return;
        }
        // The slot is changed in place inside the map, so lists already returned by GetRedGem or
        // GetRightGem show the new gem. The slot is also marked open whatever it was before.
        gemSlot.gem_id = updateSlot.gem_id;
        gemSlot.open = 1;
    }

    /// <summary>
    /// 查找当前部位，对应的插槽数据
    /// </summary>
    /// <param name="gemPart"></param>
    /// <param name="slot"></param>
    /// <returns></returns>
    private PBGemSlot GetRightGemSlot(PBGemPart gemPart, int slot)
    {
        // A linear search that returns the first slot whose slot_gem matches, or null if none
        // does.
        for (int i = 0; i < gemPart.gem_slot.Count; i++)
        {
            if (gemPart.gem_slot[i].slot_gem == slot)
            {
                return gemPart.gem_slot[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 查找所属武将/角色信息
    /// </summary>
    /// <param name="gemInfo"></param>
    /// <param name="partId"></param>
    /// <returns></returns>
    private PBGemPart GetRightGemPart(PBGem gemInfo, int partId)
    {
        // A linear search that returns the first part whose part id matches, or null if none does.
        for (int i = 0; i < gemInfo.gem_part.Count; i++)
        {
            if (gemInfo.gem_part[i].part == partId)
            {
                return gemInfo.gem_part[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 当前使用角色/伙伴镶嵌信息
    /// </summary>
    /// <returns></returns>
    public PBGem GetRightGem(GemEquipType type)
    {
        // For Role, the result is the entry at key -1. For any other type, there must be a current
        // mercenary slot id other than -1 that has an entry. Null is returned in every other case.
        if (type == GemEquipType.Role)
        {
            if (!mGemMap.ContainsKey(-1))
            {
                return null;
            }
            return mGemMap[-1];
        }
        if (Client.MercenaryMgr.CurMercenarySlotId == -1 ||
            !mGemMap.ContainsKey(Client.MercenaryMgr.CurMercenarySlotId))
        {
            return null;
        }
        return mGemMap[Client.MercenaryMgr.CurMercenarySlotId];
    }

    #region 获取职业宝石

    /// <summary>
    /// 获取某等级的职业宝石
    /// </summary>
    /// <param name="profession">职业</param>
    /// <param name="leve">等级</param>
    /// <returns></returns>
    public List<int> GetProfessionGemIdAtThisLevel(int profession, int leve)
    {
        // Works in two passes. First it collects the EffectID of every GemOrder row whose Class
        // equals the profession. Then, for each effect, it looks up the Gem row whose first Effect
        // column equals that id and whose Level equals leve, and adds that row's ID. Effects with
        // no row at that level are skipped, and repeated effect ids give repeated gem ids.
        List<int> gemList = new List<int>();
        List<int> effectIdList = new List<int>();
        for (int i = 0; i < CDataMgr.GemOrder.GetRecordCount(); i++)
        {
            if (CDataMgr.GemOrder.GetDataByNumber<int>(i, WDB_GemOrder.Class) == profession)
            {
                effectIdList.Add(CDataMgr.GemOrder.GetDataByNumber<int>(i, WDB_GemOrder.EffectID));
            }
        }
        for (int i = 0; i < effectIdList.Count; i++)
        {
            WDBSheetLine gemLine = CDataMgr.GetMatchTwoConditionLine(CDataMgr.Gem, CGemTableField.Effect[0], effectIdList[i], CGemTableField.Level, leve);
            if (gemLine == null)
            {
                continue;
            }
            gemList.Add(gemLine.GetData<int>(CGemTableField.ID));
        }
        return gemList;
    }

    /// <summary>
    /// 获取某等级的职业增加的战力
    /// </summary>
    /// <param name="profession"></param>
    /// <param name="leve"></param>
    /// <returns></returns>
    public int GetProfessionCombatAddAtThisLevel(int profession, int leve)
    {
        int combat = 0;
        List<int> gemList = GetProfessionGemIdAtThisLevel(profession, leve);
        for (int i = 0; i < gemList.Count; i++)
        {
            CItem gemItem = new CItem(gemList[i], 0);
            if (gemItem.GemConst == null)
            {
                continue;
            }
            // Each gem's combat value is multiplied by EquipSlot.MAX. For example, a gem worth 50
            // adds 500 if MAX were 10.
            combat += gemItem.GemConst.GetCombat() * EquipSlot.MAX;
        }
        return combat;
    }

    /// <summary>
    /// 获取当前宝石提供的战力
    /// </summary>
    /// <returns></returns>
    public int GetCombatNowAdd(int slot)
    {
        int combat = 0;
        PBGem pb;
        // An unknown slot yields 0. Otherwise the combat of every filled slot (gem_id > 0) in
        // every part is summed, and null parts, null slots and gem ids with no GemConst are
        // skipped.
        if (!mGemMap.TryGetValue(slot, out pb))
        {
            return combat;
        }
        for (int j = 0; j < pb.gem_part.Count; j++)
        {
            PBGemPart gemPart = pb.gem_part[j];
            if (gemPart == null)
            {
                continue;
            }
            for (int k = 0; k < gemPart.gem_slot.Count; k++)
            {
                PBGemSlot gemSlot = gemPart.gem_slot[k];
                if (gemSlot == null || gemSlot.gem_id <= 0)
                {
                    continue;
                }
                CItem gemItem = new CItem(gemSlot.gem_id, 0);
                if (gemItem.GemConst == null)
                {
                    continue;
                }
                combat += gemItem.GemConst.GetCombat();
            }
        }
        return combat;
    }

    #endregion
    
    public PBGemResonance GetGemResponance(int flag)
    {
        // Returns the first non-null resonance entry whose group equals flag, or null if none
        // does.
        for (int i = 0; i < Client.CurPlayerBattleAttr.gem_resonance.Count; i++)
        {
            PBGemResonance gemResponance = Client.CurPlayerBattleAttr.gem_resonance[i];
            if (gemResponance == null)
            {
                continue;
            }
            if (gemResponance.group == flag)
            {
                return gemResponance;
            }
        }
        return null;
    }

    public void GemLayIn(CItem item)
    {
        Debug.LogWarning("GemLayIn");
    }

    public void GemLayInWeapon(CItem item)
    {
        Debug.LogWarning("GemLayInWeapon");
    }

    /// <summary>
    /// The item is cast to CEquipItem, and the ItemID of the first slot with the matching slot
    /// number is returned. The result is 0 when the item is not found or no slot matches, and 0 is
    /// also what an empty slot holds.
    /// </summary>
    public int GetEquipItem(long EqipItemID, int slot)
    {
        int item = 0;
        CItem eItem = null;
        Client.ItemCollector.FindItem(EqipItemID, out eItem);
        if (eItem != null)
        {
            for (int i = 0; i < (eItem as CEquipItem).Mutable.Slots.Length; i++)
            {
                if ((eItem as CEquipItem).Mutable.Slots[i].slot == slot)
                {
                    item = (eItem as CEquipItem).Mutable.Slots[i].ItemID;
                    break;
                }
            }
        }
        return item;
    }

    /// <summary>
    /// Counts the open slots on the equipment item, giving 0 when the item is not found.
    /// </summary>
    public int GetOpenSlotNum(long eqipItemID)
    {
        int openSlotNum = 0;
        CItem eItem = null;
        Client.ItemCollector.FindItem(eqipItemID, out eItem);
        if (eItem != null)
        {
            for (int i = 0; i < eItem.Mutable.Slots.Length; i++)
            {
                if (eItem.Mutable.Slots[i].Open)
                {
                    openSlotNum++;
                }
            }
        }
        return openSlotNum;
    }

    /// <summary>
    /// Returns the open flag of the first slot with the matching number, and false when the item or
    /// the slot is not found.
    /// </summary>
    public bool IsOpen(long eqipItemID, int slot)
    {
        bool state = false;
        CItem eItem = null;
        Client.ItemCollector.FindItem(eqipItemID, out eItem);
        if (eItem != null)
        {
            for (int i = 0; i < eItem.Mutable.Slots.Length; i++)
            {
                if (eItem.Mutable.Slots[i].slot == slot)
                {
                    state = eItem.Mutable.Slots[i].Open;
                    break;
                }
            }
        }
        return state;
    }
    #region 宝石共鸣花费提示

    public void DoGemResonanceCost(S2CGemResonanceCost cost)
    {
        /// 共鸣花费提示
        string content = Client.GemStoneMgr.GetDesc(cost);
        // An empty text means no resonance entry exists for cost.type, so no prompt is shown and
        // no request is sent.
        if (string.IsNullOrEmpty(content))
        {
            return;
        }
        // The request is sent only when the player confirms the prompt, and it uses the same
        // cost.type that the text describes.
        Client.DoOpenQuestionTextTips(10358, content, 8269, new QuestionTips.OkCallBack(() =>
        {
            CClientSendMessage.SendGemResponse(cost.type);
        }
        ));

    }

    /// <summary>
    /// 获取宝石共鸣文字信息
    /// </summary>
    /// <returns></returns>
    public string GetDesc(S2CGemResonanceCost rc)
    {
        string content = string.Empty;
        PBGemResonance gemResonanceInfo = Client.GemStoneMgr.GetGemResponance(rc.type);
        if (gemResonanceInfo != null)
        {
            // The min and max resonance levels come from game config. The target level is normally
            // the current level plus one. A level below min is raised to min, and a level equal to
            // max stays at max. For example, with min 1 and max 10, level 0 targets 1, level 4
            // targets 5 and level 10 targets 10.
            int min = CDataMgr.GetGameConfigByIndex(193);
            int max = CDataMgr.GetGameConfigByIndex(194);
            int curLevle = gemResonanceInfo.level + 1;
            if (gemResonanceInfo.level < min)
            {
                curLevle = min;
            }
            else if (gemResonanceInfo.level == max)
            {
                curLevle = max;
            }
            // curLine is read only in the else branch below, where the current level is at least
            // min.
            WDBSheetLine curLine = CDataMgr.GetRightMatchLine(CDataMgr.GemPhysics, CEquipGem_Physics.Lv, gemResonanceInfo.level);
            WDBSheetLine nextLine = CDataMgr.GetRightMatchLine(CDataMgr.GemPhysics, CEquipGem_Physics.Lv, curLevle);
            string desc = nextLine.GetData<string>(CEquipGem_Physics.Desc);
            int force = nextLine.GetData<int>(CEquipGem_Physics.Force);
            // Reaching min as the target means a first activation, so text 46404 shows only the
            // target row. Every other case uses text 46405 and shows both the current row and the
            // target row. The order of the format arguments must match the placeholders in each
            // text.
            if (curLevle == min)
            {
                content = CDataMgr.GetText(46404);
                content = string.Format(content, curLevle, rc.cost, rc.add_power, curLevle, curLevle, desc, force);
            }

            else
            {
                content = CDataMgr.GetText(46405);
                string descCur = curLine.GetData<string>(CEquipGem_Physics.Desc);
                int forceCur = curLine.GetData<int>(CEquipGem_Physics.Force);
                content = string.Format(content, gemResonanceInfo.level, curLevle, curLevle, rc.cost, rc.add_power, descCur, forceCur, desc, force);
            }
        }
        return content;
    }
    #endregion
    /// <summary>
    /// Returns the slot number of the first slot that is both open and empty (ItemID 0), or -1 when
    /// no such slot exists.
    /// </summary>
    public int GetEqipOpenSlot(CItem item)
    {
        int gemSlot = -1;
        for (int i = 0; i < item.Mutable.Slots.Length; i++)
        {
            if (item.Mutable.Slots[i].Open && item.Mutable.Slots[i].ItemID == 0)
            {
                gemSlot = item.Mutable.Slots[i].slot;
                break;
            }
        }
        return gemSlot;
    }
    #endregion

    /// <summary>
    /// InitGemMap passes Compare as the comparison delegate to List.Sort, which orders parts by
    /// ascending part id. Both arguments must be PBGemPart objects, since the as-casts are not
    /// checked for null.
    /// </summary>
    public class GemPartCompare : IComparer
    {
        public GemPartCompare()
        {
        }
        public int Compare(object lleft, object rright)
        {
            PBGemPart lItem = lleft as PBGemPart;
            PBGemPart rItem = rright as PBGemPart;
            if (lItem.part < rItem.part)
                return -1;
            else if (lItem.part > rItem.part)
                return 1;
            return 0;
        }
    }

    /// <summary>
    /// Orders gem slots by ascending slot_gem when InitGemMap passes Compare to List.Sort. Both
    /// arguments must be PBGemSlot objects.
    /// </summary>
    public class GemSlotCompare : IComparer
    {
        public GemSlotCompare()
        {
        }
        public int Compare(object lleft, object rright)
        {
            PBGemSlot lItem = lleft as PBGemSlot;
            PBGemSlot rItem = rright as PBGemSlot;
            if (lItem.slot_gem < rItem.slot_gem)
                return -1;
            else if (lItem.slot_gem > rItem.slot_gem)
                return 1;
            return 0;
        }
    }
}

// A plain stand-in for the game's servers: the equipment upgrades (strengthen and up-star with their cooldown, combine, resolve, wash, refactor, craft, part stars, mastery), by the shipped equipment tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        //--- the cooldowns of the client's SystemCD2 (equip_str 0, skill_lv_up 1, equip_master 2)
        public DateTime[] CDEnd = new DateTime[3];
        public bool[] CDForbid = new bool[3];
        public Dictionary<int, int> Masters = new Dictionary<int, int>();
        public Dictionary<long, int> Refactors = new Dictionary<long, int>();
        public Dictionary<int, int> PartStars = new Dictionary<int, int>();
        public Dictionary<long, List<PBEquipAttr>> Washes = new Dictionary<long, List<PBEquipAttr>>();
    }

    /// <summary>
    /// An equipment's level is the "sl=" of its item data, as the client's MutableEquipAttrib
    /// reads it.
    /// </summary>
    public class EquipArea : RequestArea
    {
        public const int ErrorMaxLevel = -106001;
        public const int ErrorNoMaterial = -106002;
        public const int ErrorCooling = -106003;
        public const int ErrorNoDirectCraft = -106016;

        //--- the client's SystemCD2.equip_str and equip_master
        public const int CDEquipStr = 0;
        public const int CDEquipMaster = 2;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_UPSTAR] = (s, b) => UpStar(s, Serializer.Deserialize<C2SEquipUpStar>(b));
            routes[NetOpcodes_C2SEnum.C2S_UNFREEZE_SYSCD] = (s, b) => Unfreeze(s, Serializer.Deserialize<C2SUnfreezeSysCD>(b));
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_UPSTAR_STONE] = (s, b) => Compose(s, Serializer.Deserialize<C2SEquipUpStarStone>(b));
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_RESOLVE] = (s, b) => Resolve(s, Serializer.Deserialize<C2SEquipResolve>(b));
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_WASH] = (s, b) => Wash(s, Serializer.Deserialize<C2SEquipWash>(b));
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_WASH_OPERATION] = (s, b) => WashOperation(s, Serializer.Deserialize<C2SEquipWashOperation>(b));
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_STAR_LIST] = (s, b) => PartStarList(s);
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_STAR_UP] = (s, b) => PartStarUp(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_MASTER_SHOW] = (s, b) => MasterShow(s);
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_MASTER_LEVELUP] = (s, b) => MasterLevelUp(s, Serializer.Deserialize<C2SEquipMaster>(b));
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_WASH_ADDEFFECT] = (s, b) => Refactor(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_WASH_ADDEFFECT_SAVE] = (s, b) => RefactorSave(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_ITEM_MERGE_ALL] = (s, b) => ComposeAll(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_CRAFT_DIRECT] = (s, b) => CraftDirect(s, Serializer.Deserialize<C2SEquipCraftDirect>(b));
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.systemcd.str_value = CDString(role);
        }

        public static int StrLevel(S2CInventoryAddItem item)
        {
            foreach (string part in item.item_data.data.Split('#'))
            {
                if (part.StartsWith("sl="))
                {
                    return int.Parse(part.Substring(3));
                }
            }
            return 0;
        }

        public static void SetStrLevel(GameSession session, S2CInventoryAddItem item, int level)
        {
            List<string> parts = new List<string>(item.item_data.data.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries));
            parts.RemoveAll(p => p.StartsWith("sl="));
            parts.Insert(0, "sl=" + level);
            BagArea.SetItemData(session, item, string.Join("#", parts) + "#");
        }

        /// <summary>
        /// The three cooldowns the client's SystemCD2 reads: "left,forbid,0,full" each, in seconds.
        /// </summary>
        private static string CDString(Role role)
        {
            string[] cups = new string[3];
            for (int i = 0; i < 3; i++)
            {
                int left = (int)Math.Ceiling(Math.Max((role.CDEnd[i] - DateTime.UtcNow).TotalSeconds, 0));
                role.CDForbid[i] = role.CDForbid[i] && left > 0;
                cups[i] = string.Format("{0},{1},0,{2}", left, role.CDForbid[i] ? 1 : 0, Tables.GameConfig.IntBy("Name", "EquipStrCDMax", "Param"));
            }
            return string.Join(";", cups);
        }

        /// <summary>
        /// False, with the cooling-down code, while the cooldown forbids; else each try adds
        /// EquipStrCD seconds, and past EquipStrCDMax it forbids until it runs out or is bought off.
        /// </summary>
        private static bool CoolDown(GameSession session, int type, bool add)
        {
            Role role = session.Role;
            CDString(role);
            if (role.CDForbid[type])
            {
                Error(session, ErrorCooling);
                return false;
            }
            if (add)
            {
                DateTime now = DateTime.UtcNow;
                role.CDEnd[type] = (role.CDEnd[type] > now ? role.CDEnd[type] : now).AddSeconds(Tables.GameConfig.IntBy("Name", "EquipStrCD", "Param"));
                role.CDForbid[type] = (role.CDEnd[type] - now).TotalSeconds > Tables.GameConfig.IntBy("Name", "EquipStrCDMax", "Param");
            }
            return true;
        }

        /// <summary>
        /// The next level costs Money0 of its Equip_Upstar row, times the part's and the quality's
        /// rates (ten-thousandths), and CostItemNum of CostItem; it succeeds by UpStarPro plus the
        /// fails so far times GameConfig 67, and a fail gives back GameConfig 66 of the gold; each
        /// try runs the strengthen cooldown.
        /// </summary>
        private void UpStar(GameSession session, C2SEquipUpStar req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = BagArea.FindItem(role, req.itemId.long_value);
                if (item == null)
                {
                    return;
                }
                int index = item.item_data.item_index;
                int level = StrLevel(item);
                Tables star = Tables.Get("Equip_Upstar");
                if (level >= Tables.Equip.Int(index, "Strengthen") || !star.Has(level + 1))
                {
                    Error(session, ErrorMaxLevel);
                    return;
                }
                if (!CoolDown(session, CDEquipStr, false))
                {
                    return;
                }
                int quality = QualityRate(index);
                int part = PartRate(index);
                long gold = (long)Math.Floor(star.Int(level + 1, "Money0") * (part / 10000f) * (quality / 10000f));
                int costItem = star.Int(level + 1, "CostItem");
                int costCount = (int)Math.Round(star.Int(level + 1, "CostItemNum") * quality / 10000f);
                if (role.Money >= gold && costItem > 0 && BagArea.CountItems(role, costItem) < costCount)
                {
                    Error(session, ErrorNoMaterial);
                    return;
                }
                if (!BagArea.PayMoney(session, gold))
                {
                    return;
                }
                if (costItem > 0)
                {
                    BagArea.TakeItems(session, costItem, costCount);
                }
                int chance = star.Int(level + 1, "UpStarPro") + item.item_data.failNum * Tables.GameConfig.Int(67, "Param");
                S2CEquipUpStar result = new S2CEquipUpStar();
                if (new Random().Next(10000) < chance)
                {
                    item.item_data.failNum = 0;
                    result.result = 1;
                    result.upNum = 1;
                    SetStrLevel(session, item, level + 1);
                }
                else
                {
                    result.failNum = ++item.item_data.failNum;
                    BagArea.SetMoney(session, role.Money + (long)Math.Ceiling(gold * Tables.GameConfig.Int(66, "Param") / 10000f));
                }
                CoolDown(session, CDEquipStr, true);
                session.Send(NetOpcodes_S2CEnum.S2C_EQUIP_UP_STAR_RESULT, result);
                SendCD(session);
            }
        }

        private static void SendCD(GameSession session)
        {
            PBString cd = new PBString();
            cd.str_value = CDString(session.Role);
            session.Send(NetOpcodes_S2CEnum.S2C_SET_SYSTEM_CD, cd);
        }

        /// <summary>
        /// The cooldown's whole minutes left plus one, in diamonds, as the client asks them.
        /// </summary>
        private void Unfreeze(GameSession session, C2SUnfreezeSysCD req)
        {
            Role role = session.Role;
            if (role == null || (req.type != CDEquipStr && req.type != CDEquipMaster))
            {
                return;
            }
            lock (role)
            {
                double left = Math.Ceiling((role.CDEnd[req.type] - DateTime.UtcNow).TotalSeconds);
                if (left <= 0 || !BagArea.PayDiamond(session, (int)(left / 60) + 1))
                {
                    return;
                }
                role.CDEnd[req.type] = DateTime.UtcNow;
                role.CDForbid[req.type] = false;
                SendCD(session);
            }
        }

        /// <summary>
        /// Makes count of an item that an ItemCombine row names as its DownItemId, each from the
        /// Num (on the made item's own row) of that row's item.
        /// </summary>
        private void Compose(GameSession session, C2SEquipUpStarStone req)
        {
            Role role = session.Role;
            if (role == null || req.itemNum <= 0)
            {
                return;
            }
            lock (role)
            {
                if (Combine(session, req.itemIndex, req.itemNum))
                {
                    session.SendEmpty(NetOpcodes_S2CEnum.S2C_ITEM_COMPOSE_RESULT);
                }
            }
        }

        private static bool Combine(GameSession session, int made, int count)
        {
            Tables combine = Tables.Get("ItemCombine");
            int from = combine.Find("DownItemId", made);
            int need = combine.Int(made, "Num") * count;
            if (from < 0 || need <= 0)
            {
                return false;
            }
            if (BagArea.CountItems(session.Role, from) < need)
            {
                Error(session, ErrorNoMaterial);
                return false;
            }
            BagArea.TakeItems(session, from, need);
            return BagArea.GiveItem(session, made, count);
        }

        /// <summary>
        /// Every recipe of the combine type, in the table's order, as many times as the bag holds
        /// its cost.
        /// </summary>
        private void ComposeAll(GameSession session, int type)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                Tables combine = Tables.Get("ItemCombine");
                bool made = false;
                foreach (int id in combine.Ids)
                {
                    int next = combine.Int(id, "DownItemId");
                    int need = combine.Int(next, "Num");
                    if (combine.Int(id, "Type") == type && next > 0 && need > 0 && BagArea.CountItems(role, id) >= need)
                    {
                        made = Combine(session, next, BagArea.CountItems(role, id) / need) || made;
                    }
                }
                if (made)
                {
                    session.SendEmpty(NetOpcodes_S2CEnum.S2C_ITEM_COMBINE_ALL);
                }
                else
                {
                    Error(session, ErrorNoMaterial);
                }
            }
        }

        public static int QualityRate(int index)
        {
            return Tables.Get("Equip_Quality").Int(Tables.Item.Int(index, "Quality"), "QualityNum");
        }

        public static int PartRate(int index)
        {
            return Tables.Get("Equip_Part").Int(Tables.Equip.Int(index, "PartID"), "PartNum");
        }

        /// <summary>
        /// Each piece in the bag gives its Price plus Money1 of its level's Equip_Upstar row
        /// times its rates in gold, and the items of its Equip_Resolve row (by quality and use
        /// level, else the last row); an item of function 518 comes ResolveNum0 times the quality
        /// rate more.
        /// </summary>
        private void Resolve(GameSession session, C2SEquipResolve req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                Tables resolve = Tables.Get("Equip_Resolve");
                Tables star = Tables.Get("Equip_Upstar");
                S2CEquipResolve answer = new S2CEquipResolve();
                long gold = 0;
                foreach (PBLong id in req.itemIds)
                {
                    S2CInventoryAddItem item = BagArea.FindItem(role, id.long_value);
                    if (item == null || BagArea.BagOf(item.item_slot) != BagArea.MainBag || !Tables.Equip.Has(item.item_data.item_index))
                    {
                        continue;
                    }
                    int index = item.item_data.item_index;
                    int level = StrLevel(item);
                    int row = RowFor(resolve, index);
                    BagArea.TakeItem(session, item, 1, true);
                    gold += (long)Math.Floor(star.Int(level, "Money1") * (QualityRate(index) / 10000f) * (PartRate(index) / 10000f)) + Tables.Item.Int(index, "Price");
                    for (int i = 0; i < 5; i++)
                    {
                        int got = resolve.Int(row, "ResolveItem" + i);
                        int count = resolve.Int(row, "BaseNum" + i);
                        if (got == -1 || count == -1)
                        {
                            continue;
                        }
                        if (Tables.Item.Int(got, "Function") == 518)
                        {
                            count += (int)Math.Floor(star.Int(level, "ResolveNum0") * (QualityRate(index) / 10000f));
                        }
                        BagArea.GiveItem(session, got, count);
                        PBAward award = new PBAward();
                        award.type = AwardArea.AwardItem;
                        award.param1 = got;
                        award.param2 = count;
                        answer.awards.Add(award);
                    }
                }
                if (answer.awards.Count == 0 && gold == 0)
                {
                    return;
                }
                BagArea.SetMoney(session, role.Money + gold);
                PBAward money = new PBAward();
                money.type = AwardArea.AwardMoney;
                money.param1 = gold;
                answer.awards.Insert(0, money);
                session.Send(NetOpcodes_S2CEnum.S2C_EQUIP_RESOLVE_RESULT, answer);
            }
        }

        /// <summary>
        /// The id of the first row of the table whose Quality is the item's and whose EquiLvMin
        /// and EquiLvMax hold its use level, else of the last row.
        /// </summary>
        public static int RowFor(Tables table, int index)
        {
            foreach (int r in table.Ids)
            {
                if (table.Int(r, "Quality") == Tables.Item.Int(index, "Quality") && table.Int(r, "EquiLvMin") <= Tables.Item.Int(index, "UseLevel") && Tables.Item.Int(index, "UseLevel") <= table.Int(r, "EquiLvMax"))
                {
                    return r;
                }
            }
            return table.Ids[table.Ids.Count - 1];
        }

        /// <summary>
        /// The prefix a new piece comes with: one of the Equip_AddEffectPro rows of prefix level 0,
        /// for AddEffectRan pieces in 10000; 0 for none.
        /// </summary>
        public static int NewPrefix(int index)
        {
            Random random = new Random();
            Tables pro = Tables.Get("Equip_AddEffectPro");
            List<int> common = pro.Ids.FindAll(id => pro.Int(id, "PrefixLevel") == 0);
            if (common.Count == 0 || random.Next(10000) >= Tables.Equip.Int(index, "AddEffectRan"))
            {
                return 0;
            }
            return common[random.Next(common.Count)];
        }

        /// <summary>
        /// RandomEffectNum different effects of Equip_RandomValue whose levels hold the equipment's EquiLv,
        /// each at a rise 0-6 (a wash's roll, and what a new role's piece comes with).
        /// </summary>
        public static List<PBEquipAttr> RandomAttrs(int index)
        {
            Tables values = Tables.Get("Equip_RandomValue");
            int level = Tables.Equip.Int(index, "EquiLv");
            List<int> effects = new List<int>();
            foreach (int v in values.Ids)
            {
                int effect = values.Int(v, "Effect");
                if (values.Int(v, "EquiLvMin") <= level && level <= values.Int(v, "EquiLvMax") && !effects.Contains(effect))
                {
                    effects.Add(effect);
                }
            }
            Random random = new Random();
            List<PBEquipAttr> attrs = new List<PBEquipAttr>();
            for (int i = 0; i < Tables.Equip.Int(index, "RandomEffectNum") && effects.Count > 0; i++)
            {
                PBEquipAttr attr = new PBEquipAttr();
                int pick = random.Next(effects.Count);
                attr.id = effects[pick];
                attr.pos = i;
                attr.rise = random.Next(7);
                effects.RemoveAt(pick);
                attrs.Add(attr);
            }
            return attrs;
        }

        /// <summary>
        /// A wash costs MoneyCord0 ten-thousandths of the Price in gold and UseItems of UseItem
        /// (its Equip_Wash row), each times its Equip_WashCost multiplier for the mode (1 plain, 2
        /// advanced) and quality; it rolls RandomEffectNum different effects of Equip_RandomValue
        /// whose levels hold the equipment's EquiLv, each at a rise 0-6, kept until saved. The advanced
        /// mode is for a role whose Vip row has EquipWash.
        /// </summary>
        private void Wash(GameSession session, C2SEquipWash req)
        {
            Role role = session.Role;
            if (role == null || (req.advanced != 0 && Tables.Get("Vip").Int(role.VipLevel, "EquipWash") == 0))
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = BagArea.FindItem(role, req.itemId.long_value);
                if (item == null || !Tables.Equip.Has(item.item_data.item_index))
                {
                    return;
                }
                int index = item.item_data.item_index;
                Tables wash = Tables.Get("Equip_Wash");
                Tables cost = Tables.Get("Equip_WashCost");
                int row = RowFor(wash, index);
                float goldMul = 0, itemMul = 0;
                foreach (int c in cost.Ids)
                {
                    if (cost.Int(c, "Type") == req.advanced + 1 && cost.Int(c, "Quality") == Tables.Item.Int(index, "Quality"))
                    {
                        goldMul = cost.Int(c, "Goldmul") / 10000f;
                        itemMul = cost.Int(c, "Itemmul") / 10000f;
                        break;
                    }
                }
                long gold = (long)Math.Floor(wash.Int(row, "MoneyCord0") / 10000f * Tables.Item.Int(index, "Price") * goldMul);
                int useItem = wash.Int(row, "UseItem");
                int useCount = (int)(wash.Int(row, "UseItems") * itemMul);
                if (useItem > 0 && BagArea.CountItems(role, useItem) < useCount)
                {
                    Error(session, ErrorNoMaterial);
                    return;
                }
                if (!BagArea.PayMoney(session, gold))
                {
                    return;
                }
                if (useItem > 0)
                {
                    BagArea.TakeItems(session, useItem, useCount);
                }
                S2CEquipWash answer = new S2CEquipWash();
                answer.itemId = req.itemId;
                answer.equipRandomAttr.AddRange(RandomAttrs(index));
                role.Washes[item.item_id] = answer.equipRandomAttr;
                session.Send(NetOpcodes_S2CEnum.S2C_EQUIP_WASH_RESULT, answer);
            }
        }

        /// <summary>
        /// Type 1 keeps the last wash of the item; any other drops it.
        /// </summary>
        private void WashOperation(GameSession session, C2SEquipWashOperation req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = BagArea.FindItem(role, req.itemId.long_value);
                List<PBEquipAttr> attrs;
                if (item == null || !role.Washes.TryGetValue(item.item_id, out attrs))
                {
                    return;
                }
                role.Washes.Remove(item.item_id);
                if (req.type != 1)
                {
                    return;
                }
                item.item_data.equip_random_attrs.Clear();
                item.item_data.equip_random_attrs.AddRange(attrs);
                S2CEquipWash update = new S2CEquipWash();
                update.itemId = req.itemId;
                update.equipRandomAttr.AddRange(attrs);
                session.Send(NetOpcodes_S2CEnum.S2C_UPDATE_ITEM_RANDOM_ATTR, update);
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_EQUIP_WASH_OPEARTION_RESULT);
            }
        }

        /// <summary>
        /// A plan's EquipCraft row turns its EquipItem (the target) and Count1-4 of Material1-4
        /// into the Success equipment, one strengthen level lower (the client's
        /// CPlayerConfig.EquipCraftStrDown); the plan is used up. A direct craft, for a role whose
        /// Vip row has EquipCompose, pays the plan item's Para1 diamonds in place of the materials.
        /// </summary>
        public static void Craft(GameSession session, S2CInventoryAddItem plan, S2CInventoryAddItem equip, bool direct = false)
        {
            Tables craft = Tables.Get("EquipCraft");
            int id = plan.item_data.item_index;
            if (equip == null || equip.item_data.item_index != craft.Int(id, "EquipItem"))
            {
                Error(session, BagArea.ErrorNotUsable);
                return;
            }
            if (direct && Tables.Get("Vip").Int(session.Role.VipLevel, "EquipCompose") == 0)
            {
                Error(session, ErrorNoDirectCraft);
                return;
            }
            for (int i = 1; i <= 4 && !direct; i++)
            {
                if (craft.Int(id, "Material" + i) > 0 && BagArea.CountItems(session.Role, craft.Int(id, "Material" + i)) < craft.Int(id, "Count" + i))
                {
                    Error(session, ErrorNoMaterial);
                    return;
                }
            }
            if (direct && !BagArea.PayDiamond(session, Tables.Item.Int(id, "Para1")))
            {
                return;
            }
            for (int i = 1; i <= 4 && !direct; i++)
            {
                if (craft.Int(id, "Material" + i) > 0)
                {
                    BagArea.TakeItems(session, craft.Int(id, "Material" + i), craft.Int(id, "Count" + i));
                }
            }
            int level = Math.Max(StrLevel(equip) - 1, 0);
            BagArea.TakeItem(session, equip, 1, true);
            BagArea.TakeItem(session, plan, 1, true);
            BagArea.GiveItem(session, craft.Int(id, "Success"), 1, "sl=" + level + "#");
        }

        private void CraftDirect(GameSession session, C2SEquipCraftDirect req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem plan = BagArea.FindItem(role, req.craft_id);
                if (plan != null && Tables.Get("EquipCraft").Has(plan.item_data.item_index))
                {
                    Craft(session, plan, BagArea.FindItem(role, req.equip_id), true);
                }
            }
        }

        //--- the client's EquipPartStarManager: Need 1 costs this item, else dragon stones
        public const int DragonSoul = 170000;

        public static PBEquipStar PartStar(Dictionary<int, int> stars, int part)
        {
            PBEquipStar star = new PBEquipStar();
            star.part_id = part;
            int level;
            stars.TryGetValue(part, out level);
            star.part_star = level;
            return star;
        }

        /// <summary>
        /// The stars of every part (the role's own, or its mercenaries').
        /// </summary>
        public static void SendPartStars(GameSession session, Dictionary<int, int> stars, int opcode)
        {
            S2CEquipStarList list = new S2CEquipStarList();
            for (int part = 0; part < BagArea.EquipSlotCount; part++)
            {
                list.equip_star_list.Add(PartStar(stars, part));
            }
            session.Send(opcode, list);
        }

        private void PartStarList(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                SendPartStars(session, role.PartStars, NetOpcodes_S2CEnum.S2C_EQUIP_PART_STAR_LIST);
            }
        }

        private void PartStarUp(GameSession session, int part)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                RaisePartStar(session, role.PartStars, part, BagArea.Slot(BagArea.EquipBag, part), NetOpcodes_S2CEnum.S2C_EQUIP_STAR_UP);
            }
        }

        /// <summary>
        /// A worn part's next star costs Money gold and Num Dragon Souls of its current level's
        /// Equipstar row, up to the StarMax of the quality of the piece worn at the slot (Starconfig).
        /// </summary>
        public static void RaisePartStar(GameSession session, Dictionary<int, int> partStars, int part, int wornSlot, int opcode)
        {
            Role role = session.Role;
            S2CInventoryAddItem worn = BagArea.ItemAt(role, wornSlot);
            if (worn == null)
            {
                return;
            }
            Tables stars = Tables.Get("Equipstar");
            Tables config = Tables.Get("Starconfig");
            int level = PartStar(partStars, part).part_star;
            int max = config.Int(config.Find("Quality", Tables.Item.Int(worn.item_data.item_index, "Quality")), "StarMax");
            if (level >= max || !stars.Has(level + 1))
            {
                Error(session, ErrorMaxLevel);
                return;
            }
            if (BagArea.CountItems(role, DragonSoul) < stars.Int(level, "Num"))
            {
                Error(session, ErrorNoMaterial);
                return;
            }
            if (!BagArea.PayMoney(session, stars.Int(level, "Money")))
            {
                return;
            }
            BagArea.TakeItems(session, DragonSoul, stars.Int(level, "Num"));
            partStars[part] = level + 1;
            S2CEquipStarUp up = new S2CEquipStarUp();
            up.equip_star = PartStar(partStars, part);
            session.Send(opcode, up);
        }

        private static S2CEquipMasterItem Master(Role role, int pos)
        {
            S2CEquipMasterItem item = new S2CEquipMasterItem();
            item.pos = pos;
            int level;
            role.Masters.TryGetValue(pos, out level);
            item.level = level;
            return item;
        }

        private void MasterShow(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CEquipMasterList list = new S2CEquipMasterList();
                for (int pos = 0; pos < BagArea.EquipSlotCount; pos++)
                {
                    list.items.Add(Master(role, pos));
                }
                list.resonanceLevel = MasterResonance(role);
                session.Send(NetOpcodes_S2CEnum.S2C_EQUIP_MASTER_SHOW, list);
            }
        }

        /// <summary>
        /// A slot's mastery rises one level up to the role's level, for the Num gold of the
        /// Equip_MasterCost row of the new level, under the mastery cooldown.
        /// </summary>
        private void MasterLevelUp(GameSession session, C2SEquipMaster req)
        {
            Role role = session.Role;
            if (role == null || req.pos < 0 || req.pos >= BagArea.EquipSlotCount)
            {
                return;
            }
            lock (role)
            {
                Tables cost = Tables.Get("Equip_MasterCost");
                int level = Master(role, req.pos).level;
                if (level >= role.Level || !cost.Has(level + 1))
                {
                    Error(session, ErrorMaxLevel);
                    return;
                }
                if (!CoolDown(session, CDEquipMaster, false) || !BagArea.PayMoney(session, cost.Int(level + 1, "Num")))
                {
                    return;
                }
                CoolDown(session, CDEquipMaster, true);
                int resonance = MasterResonance(role);
                role.Masters[req.pos] = level + 1;
                session.Send(NetOpcodes_S2CEnum.S2C_EQUIP_MASTER_LEVEL_UP, Master(role, req.pos));
                int raised = MasterResonance(role);
                if (raised != resonance)
                {
                    session.Send(NetOpcodes_S2CEnum.S2C_EQUIP_MASTER_RESONANCE_LEVEL, new PBInt() { int_value = raised });
                }
                SendCD(session);
            }
        }

        /// <summary>
        /// The mastery resonance: the highest AllMaterLv of the Equip_MasterExtra rows that every
        /// part's mastery reaches (as the strengthening resonance takes the least part), else 0.
        /// </summary>
        private static int MasterResonance(Role role)
        {
            int least = int.MaxValue;
            for (int pos = 0; pos < BagArea.EquipSlotCount; pos++)
            {
                least = Math.Min(least, Master(role, pos).level);
            }
            Tables extra = Tables.Get("Equip_MasterExtra");
            int resonance = 0;
            foreach (int id in extra.Ids)
            {
                if (extra.Int(id, "AllMaterLv") <= least)
                {
                    resonance = Math.Max(resonance, extra.Int(id, "AllMaterLv"));
                }
            }
            return resonance;
        }

        /// <summary>
        /// A refactor costs MoneyCord0 gold and UseItems of UseItem (the Equip_AddEffectWash row of
        /// the piece's quality, prefix level and use level, else the last row) and rolls another
        /// Equip_AddEffectPro prefix of the same prefix level, kept until saved.
        /// </summary>
        private void Refactor(GameSession session, long itemId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = BagArea.FindItem(role, itemId);
                if (item == null || !Tables.Equip.Has(item.item_data.item_index))
                {
                    return;
                }
                int index = item.item_data.item_index;
                Tables wash = Tables.Get("Equip_AddEffectWash");
                Tables pro = Tables.Get("Equip_AddEffectPro");
                int prefix = pro.Int(item.item_data.addAddEffectProId, "PrefixLevel");
                int row = wash.Ids[wash.Ids.Count - 1];
                foreach (int r in wash.Ids)
                {
                    if (wash.Int(r, "Quality") == Tables.Item.Int(index, "Quality") && wash.Int(r, "PrefixLevel") == prefix && wash.Int(r, "EquiLvMin") <= Tables.Item.Int(index, "UseLevel") && Tables.Item.Int(index, "UseLevel") <= wash.Int(r, "EquiLvMax"))
                    {
                        row = r;
                        break;
                    }
                }
                int useItem = wash.Int(row, "UseItem");
                if (useItem > 0 && BagArea.CountItems(role, useItem) < wash.Int(row, "UseItems"))
                {
                    Error(session, ErrorNoMaterial);
                    return;
                }
                if (!BagArea.PayMoney(session, wash.Int(row, "MoneyCord0")))
                {
                    return;
                }
                if (useItem > 0)
                {
                    BagArea.TakeItems(session, useItem, wash.Int(row, "UseItems"));
                }
                List<int> same = pro.Ids.FindAll(id => pro.Int(id, "PrefixLevel") == prefix && id != item.item_data.addAddEffectProId);
                S2CEquipWashAddEffect answer = new S2CEquipWashAddEffect();
                answer.item_id = itemId;
                answer.pro_id = same[new Random().Next(same.Count)];
                role.Refactors[itemId] = answer.pro_id;
                session.Send(NetOpcodes_S2CEnum.S2C_EQUIP_REFACTOR_RESULT, answer);
            }
        }

        private void RefactorSave(GameSession session, long itemId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = BagArea.FindItem(role, itemId);
                int proId;
                if (item == null || !role.Refactors.TryGetValue(itemId, out proId))
                {
                    return;
                }
                role.Refactors.Remove(itemId);
                item.item_data.addAddEffectProId = proId;
                S2CEquipWashAddEffect answer = new S2CEquipWashAddEffect();
                answer.item_id = itemId;
                answer.pro_id = proId;
                session.Send(NetOpcodes_S2CEnum.S2C_EQUIP_REFACTOR_SAVE, answer);
            }
        }
    }
}

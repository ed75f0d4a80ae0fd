// A plain stand-in for the game's servers: orange equipment compose and its luck, by the shipped combine tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        //--- the compose luck of each orange combine type
        public Dictionary<int, int> OrangeLuck = new Dictionary<int, int>();
        public int EnchantPower;
        public int EnchantProcess;
        public int StoneBagOpens;
    }

    /// <summary>
    /// Composing turns the recipe's base piece (the EquipCombine row whose ComebineEquipId is the
    /// target) into the target, for FormulaNum of its formula and Num0..2 of its materials.
    /// Swallowing an item adds the AddLuckNum of its EquipCombineLuckEat row to the type's luck,
    /// up to 100. A red gem's exchange takes Need0..2 of its Gem_Buy row from the bag.
    /// A set (Equip_Group row) turns on when at least Num worn pieces have its Level as use level
    /// and its EquipQuality, for a role of its UseProfession; -1 turns the set off.
    /// Each crystal bag opening adds the asked slots to the bag's size (the main bag's at first)
    /// for (openings so far + 1) x BagCost diamonds.
    /// Breaking down a crystal (crystal bag) gives the Exp of its Enchant_Exp row as enchant power.
    /// Embedding a crystal (crystal bag) puts its Enchant_Power row (stone=ID,Lv,0) into the piece worn
    /// at the row's PartID (the asked piece, or with none asked the one worn there), in place of its
    /// crystal before.
    /// A refining pays the Expend gold of the Enchant_Progress row of the progress reached, moves
    /// the progress one step on (after the fifth back to the first) and gives the Money of the new
    /// step's row as enchant power; a batch's refining (ten times) the same, its end when gold runs
    /// short. A call-up pays the Expend_2 diamonds of row 6 and puts the
    /// progress at the fifth step.
    /// </summary>
    public class EquipMoreArea : RequestArea
    {
        public const int ErrorNoMaterial = -106010;
        public const int ErrorGemShort = -106011;
        public const int ErrorNoBreakDown = -106012;
        public const int ErrorSetShort = -106013;
        public const int ErrorNoEmbed = -106014;
        public const int ErrorNoPartWorn = -106015;
        public const int CrystalBag = 6;
        //--- the client's CItem.EnmQuality.ItemColor_Red, a red piece
        public const int RedQuality = 7;
        //--- the client's ItemFunctionType.IFT_STONE, a crystal (a new role's goes into the crystal bag)
        public const int CrystalFunction = 600;
        //--- the client's DataCountEnum.OPEN_STONE_BAG
        public const int CountOpenStoneBag = 8;
        public const int EnchantTopProcess = 5;
        public const int EnchantCallUpRow = 6;
        //--- the client's HardeningUIControl.CallUp type: straight to the top step
        public const int EnchantCallUpToTop = 2;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_MERGE] = (s, b) => Merge(s, Serializer.Deserialize<C2SMergeEquip>(b));
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_MERGE_LUCK] = (s, b) => SendLuck(s, NetOpcodes_S2CEnum.S2C_ORANGE_COMPOSE_LUCK);
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_SWALLOW] = (s, b) => Swallow(s, Serializer.Deserialize<C2SEquipSwallow>(b));
            routes[NetOpcodes_C2SEnum.C2S_ENCHANT_EMBED] = (s, b) => Embed(s, Serializer.Deserialize<C2SEnchantEmbed>(b));
            routes[NetOpcodes_C2SEnum.C2S_ENCHANT_STONE_BREAKDOWN] = (s, b) => BreakDown(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_GROUP_UPDATE] = (s, b) => ChooseSet(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_INCREASE_STONE_BAG] = (s, b) => IncreaseStoneBag(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_ENCHANT_REFINE] = (s, b) => Refine(s, NetOpcodes_S2CEnum.S2C_ENCHANT_REFINE);
            routes[NetOpcodes_C2SEnum.C2S_ENCHANT_REFINE_BATCH] = (s, b) => Refine(s, NetOpcodes_S2CEnum.S2C_ENCHANT_REFINE_BATCH);
            routes[NetOpcodes_C2SEnum.C2S_ENCHANT_PROGRESS_ACTIVE] = (s, b) => CallUp(s);
            routes[NetOpcodes_C2SEnum.C2S_RED_EQUIP_EXCHANGE_GEM] = (s, b) => ExchangeRedGem(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        /// <summary>
        /// A role entering again finds its refining progress and enchant power, and its crystal bag's
        /// openings and size.
        /// </summary>
        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                data.enchantAttr.process = role.EnchantProcess;
                data.enchantAttr.enchantPower = role.EnchantPower;
                data.role_attr.stone_bag_size += role.StoneBagOpens;
                data.data_count.data_count.Add(new PBCount() { id = CountOpenStoneBag, count = role.StoneBagOpens });
            }
        }

        private static void SendLuck(GameSession session, int opcode)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CEquipMergeLuck msg = new S2CEquipMergeLuck();
            foreach (KeyValuePair<int, int> luck in session.Role.OrangeLuck)
            {
                PBEquipMergeLuck one = new PBEquipMergeLuck();
                one.type = luck.Key;
                one.luck_num = luck.Value;
                msg.equip_merge_lucks.Add(one);
            }
            session.Send(opcode, msg);
        }

        private void Merge(GameSession session, C2SMergeEquip req)
        {
            Role role = session.Role;
            Tables combine = Tables.Get("EquipCombine");
            int row = combine.Find("ComebineEquipId", req.target_id);
            if (role == null || row < 0)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = BagArea.FindItem(role, req.equip_item_id);
                if (item == null || item.item_data.item_index != combine.Int(row, "NeedEquipId"))
                {
                    return;
                }
                List<int[]> costs = new List<int[]> { new[] { combine.Int(row, "FormulaId"), combine.Int(row, "FormulaNum") } };
                for (int i = 0; i < 3; i++)
                {
                    costs.Add(new[] { combine.Int(row, "NeedItemID" + i), combine.Int(row, "Num" + i) });
                }
                costs.RemoveAll(c => c[0] <= 0 || c[1] <= 0);
                if (costs.Exists(c => BagArea.CountItems(role, c[0]) < c[1]))
                {
                    Error(session, ErrorNoMaterial);
                    return;
                }
                costs.ForEach(c => BagArea.TakeItems(session, c[0], c[1]));
                item.item_data.item_index = req.target_id;
                session.Send(NetOpcodes_S2CEnum.S2C_ORANGE_COMPOSE, item);
            }
        }

        private void Swallow(GameSession session, C2SEquipSwallow req)
        {
            Role role = session.Role;
            Tables eat = Tables.Get("EquipCombineLuckEat");
            int row = eat.Ids.Find(id => eat.Int(id, "Type") == req.equip_type && eat.Int(id, "ItemId") == req.item_index);
            if (role == null || req.type != 1 || row == 0)
            {
                return;
            }
            lock (role)
            {
                if (!BagArea.TakeItems(session, req.item_index, 1))
                {
                    Error(session, ErrorNoMaterial);
                    return;
                }
                int luck;
                role.OrangeLuck.TryGetValue(req.equip_type, out luck);
                role.OrangeLuck[req.equip_type] = Math.Min(100, luck + eat.Int(row, "AddLuckNum"));
                SendLuck(session, NetOpcodes_S2CEnum.S2C_ORANGE_EAT_FOR_LUCK);
            }
        }

        private void ExchangeRedGem(GameSession session, int gem)
        {
            Role role = session.Role;
            Tables buy = Tables.Get("Gem_Buy");
            if (role == null || !buy.Has(gem))
            {
                return;
            }
            lock (role)
            {
                List<int[]> costs = new List<int[]>();
                for (int i = 0; i < 3; i++)
                {
                    costs.Add(new[] { buy.Int(gem, "Need" + i), buy.Int(gem, "Num" + i) });
                }
                costs.RemoveAll(c => c[0] <= 0 || c[1] <= 0);
                if (costs.Exists(c => BagArea.CountItems(role, c[0]) < c[1]))
                {
                    Error(session, ErrorGemShort);
                    return;
                }
                costs.ForEach(c => BagArea.TakeItems(session, c[0], c[1]));
                GemArea.GiveGem(session, gem, 1);
            }
        }

        private void BreakDown(GameSession session, long itemId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = BagArea.FindItem(role, itemId);
                Tables exp = Tables.Get("Enchant_Exp");
                if (item == null || BagArea.BagOf(item.item_slot) != CrystalBag)
                {
                    return;
                }
                if (!exp.Has(item.item_data.item_index))
                {
                    Error(session, ErrorNoBreakDown);
                    return;
                }
                BagArea.TakeItem(session, item, 1, true);
                role.EnchantPower += exp.Int(item.item_data.item_index, "Exp");
                PBInt power = new PBInt();
                power.int_value = role.EnchantPower;
                session.Send(NetOpcodes_S2CEnum.S2C_ENCHANT_STONE_BREAK_DOWN, power);
            }
        }

        private void Embed(GameSession session, C2SEnchantEmbed req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem stone = BagArea.FindItem(role, req.stone_item_id);
                Tables power = Tables.Get("Enchant_Power");
                if (stone == null || BagArea.BagOf(stone.item_slot) != CrystalBag)
                {
                    return;
                }
                int id = stone.item_data.item_index;
                if (!power.Has(id))
                {
                    Error(session, ErrorNoEmbed);
                    return;
                }
                int slot = BagArea.Slot(BagArea.EquipBag, power.Int(id, "PartID"));
                S2CInventoryAddItem equip = req.equip_item_id != 0 ? BagArea.FindItem(role, req.equip_item_id) : role.Items.Find(i => i.item_slot == slot);
                if (equip == null || equip.item_slot != slot)
                {
                    Error(session, ErrorNoPartWorn);
                    return;
                }
                List<string> parts = new List<string>(equip.item_data.data.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries));
                parts.RemoveAll(p => p.StartsWith("stone="));
                parts.Add("stone=" + id + "," + power.Int(id, "Lv") + ",0");
                BagArea.TakeItem(session, stone, 1, true);
                BagArea.SetItemData(session, equip, string.Join("#", parts) + "#");
            }
        }

        private void Refine(GameSession session, int answerOpcode)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                Tables progress = Tables.Get("Enchant_Progress");
                if (!BagArea.PayMoney(session, progress.Int(role.EnchantProcess, "Expend")))
                {
                    if (answerOpcode == NetOpcodes_S2CEnum.S2C_ENCHANT_REFINE_BATCH)
                    {
                        session.SendEmpty(NetOpcodes_S2CEnum.S2C_ENCHANT_REFINE_BATCH_END);
                    }
                    return;
                }
                role.EnchantProcess = role.EnchantProcess >= EnchantTopProcess ? 1 : role.EnchantProcess + 1;
                int power = progress.Int(role.EnchantProcess, "Money");
                role.EnchantPower += power;
                S2CEnchantRefine answer = new S2CEnchantRefine();
                answer.process = role.EnchantProcess;
                answer.isSuc = 1;
                answer.awards.Add(new PBAward() { type = AwardArea.AwardMoney, param1 = power });
                session.Send(answerOpcode, answer);
            }
        }

        private void CallUp(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                if (!BagArea.PayDiamond(session, Tables.Get("Enchant_Progress").Int(EnchantCallUpRow, "Expend_2")))
                {
                    return;
                }
                role.EnchantProcess = EnchantTopProcess;
                session.Send(NetOpcodes_S2CEnum.S2C_ENCHANT_PROGRESS_ACTIVE, new PBInt() { int_value = EnchantCallUpToTop });
            }
        }

        private void ChooseSet(GameSession session, int set)
        {
            Role role = session.Role;
            Tables group = Tables.Get("Equip_Group");
            if (role == null || (set != -1 && !group.Has(set)))
            {
                return;
            }
            lock (role)
            {
                int level = group.Int(set, "Level");
                int fit = role.Items.FindAll(i => BagArea.BagOf(i.item_slot) == BagArea.EquipBag && Tables.Item.Int(i.item_data.item_index, "UseLevel") == level
                    && Tables.Item.Int(i.item_data.item_index, "Quality") == group.Int(set, "EquipQuality")).Count;
                if (set != -1 && (group.Int(set, "UseProfession") != role.Occupation || fit < group.Int(set, "Num")))
                {
                    Error(session, ErrorSetShort);
                    return;
                }
                S2CGroupUpdate answer = new S2CGroupUpdate();
                answer.role_id = role.RoleId;
                answer.group_id = set;
                session.Send(NetOpcodes_S2CEnum.S2C_EQUIP_GROUP_ID_UPDATE, answer);
            }
        }

        private void IncreaseStoneBag(GameSession session, int slots)
        {
            Role role = session.Role;
            if (role == null || slots <= 0)
            {
                return;
            }
            lock (role)
            {
                if (!BagArea.PayDiamond(session, (role.StoneBagOpens + 1) * Tables.GameConfig.IntBy("Name", "BagCost", "Param")))
                {
                    return;
                }
                role.StoneBagOpens++;
                PBCount opens = new PBCount();
                opens.id = CountOpenStoneBag;
                opens.count = role.StoneBagOpens;
                session.Send(NetOpcodes_S2CEnum.S2C_DATA_COUNT, opens);
                PBInt size = new PBInt();
                size.int_value = role.BagSize + role.StoneBagOpens * slots;
                session.Send(NetOpcodes_S2CEnum.S2C_INCREASE_STONE_BAG, size);
            }
        }
    }
}

// A plain stand-in for the game's servers: gems in the equipment's slots (open a slot, embed, unload, one by one or all at once), gem merging and exchange, gem resonance, by the shipped gem tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        //--- the gem slots of the role (-1) and of each mercenary slot
        public Dictionary<int, PBGem> Gems = new Dictionary<int, PBGem>();
        //--- the red gem slots of the role (-1) and of each mercenary slot
        public Dictionary<int, PBGem> RedGems = new Dictionary<int, PBGem>();
        public int GemBagOpens;
        //--- the gem resonance level of the role (-1) and of each mercenary slot
        public Dictionary<int, int> GemResonance = new Dictionary<int, int>();
    }

    /// <summary>
    /// Each equipment part has SlotsAPart gem slots, all closed at first. Opening slot n takes
    /// Gem_Open row n + 1's Num of its CostItem from the bag; an open slot takes a gem from the gem
    /// bag (bag 2), and unloading gives it back. Merging makes count of an ItemCombine DownItemId
    /// from Num (on the result's row) each of the row's own gem. Exchanging gives, for each gem and
    /// its gem row's Money0 gold, Num0 of the gem of the same level whose Type is Change0 on the
    /// Gem_Change row of the gem's Type. All at once: every open empty slot takes the gem bag's
    /// first gem, or every gem goes back. A red piece worn has RedSlotsAPart red slots more, open,
    /// that take and give back gems the same way. Resonance: the role (-1) and each mercenary rise a
    /// Gem_Physics level at a time, from GameConfig 193's to 194's, for ResonanceGold gold a level.
    /// </summary>
    public class GemArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorSlotClosed = -107001;
        public const int ErrorOpenShort = -107002;
        public const int ErrorMergeShort = -107003;
        //--- the client's own: the resonance at its top (the last Gem_Physics row's text)
        public const int ErrorResonanceTop = -25510;
        //--- the stand-in's number: a resonance level costs its level times this gold
        public const int ResonanceGold = 100;

        public const int GemBag = 2;
        public const int SlotsAPart = 4;
        //--- the client's GemRoleUI draws two red slots
        public const int RedSlotsAPart = 2;
        public const int FunctionGem = 507;
        public const int CountOpenGemBag = 5;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_GEM_GET] = (s, b) => Get(s);
            routes[NetOpcodes_C2SEnum.C2S_GEM_MAKE_SLOT] = (s, b) => MakeSlot(s, Serializer.Deserialize<C2SGemMakeSlot>(b));
            routes[NetOpcodes_C2SEnum.C2S_GEM_EMBED] = (s, b) => Embed(s, Serializer.Deserialize<C2SGemEmbed>(b));
            routes[NetOpcodes_C2SEnum.C2S_GEM_UNLOAD] = (s, b) => Unload(s, Serializer.Deserialize<C2SGemUnload>(b));
            routes[NetOpcodes_C2SEnum.C2S_GEM_EMBED_BATCH] = (s, b) => Batch(s, Serializer.Deserialize<PBInt>(b).int_value, true);
            routes[NetOpcodes_C2SEnum.C2S_GEM_UNLOAD_BATCH] = (s, b) => Batch(s, Serializer.Deserialize<PBInt>(b).int_value, false);
            routes[NetOpcodes_C2SEnum.C2S_GEM_MERGE] = (s, b) => Merge(s, Serializer.Deserialize<C2SGemMerge>(b));
            routes[NetOpcodes_C2SEnum.C2S_GEM_EXCHANGE] = (s, b) => Exchange(s, Serializer.Deserialize<C2SGemExchange>(b));
            routes[NetOpcodes_C2SEnum.C2S_INCREASE_GEM_BAG] = (s, b) => IncreaseBag(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_GEM_RESONANCE_COST] = (s, b) => ResonanceCost(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_GEM_RESONANCE] = (s, b) => Resonance(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.battle_attr.gem_resonance.AddRange(Resonances(role).gem_resonance);
            data.data_count.data_count.Add(new PBCount() { id = CountOpenGemBag, count = role.GemBagOpens });
        }

        public static PBGem GemsOf(Role role, int mercenarySlot, bool red = false)
        {
            PBGem gem;
            if (!(red ? role.RedGems : role.Gems).TryGetValue(mercenarySlot, out gem))
            {
                gem = new PBGem();
                gem.mercenary_slot = mercenarySlot;
                for (int part = 0; part < BagArea.EquipSlotCount; part++)
                {
                    PBGemPart gemPart = new PBGemPart();
                    gemPart.part = part;
                    for (int i = 0; i < (red ? RedSlotsAPart : SlotsAPart); i++)
                    {
                        PBGemSlot slot = new PBGemSlot();
                        slot.slot_gem = i;
                        slot.open = red ? 1 : 0;
                        gemPart.gem_slot.Add(slot);
                    }
                    gem.gem_part.Add(gemPart);
                }
                (red ? role.RedGems : role.Gems)[mercenarySlot] = gem;
            }
            return gem;
        }

        private static PBGemSlot SlotOf(Role role, int mercenarySlot, int part, int slot, bool red = false)
        {
            PBGemPart gemPart = GemsOf(role, mercenarySlot, red).gem_part.Find(p => p.part == part);
            return gemPart == null ? null : gemPart.gem_slot.Find(s => s.slot_gem == slot);
        }

        private static void SendSlot(GameSession session, int opcode, int mercenarySlot, int part, PBGemSlot slot, bool red = false)
        {
            S2CGemSlot msg = new S2CGemSlot();
            msg.is_red_equip_gem = red;
            msg.mercenary_slot = mercenarySlot;
            msg.part_id = part;
            msg.gem_slot = slot.slot_gem;
            msg.gem_id = slot.gem_id;
            session.Send(opcode, msg);
        }

        //--- the gem bag

        /// <summary>
        /// Onto a stack of the gem below StackSum, else into the gem bag's first free slot; false
        /// with the bag's full code when there is none.
        /// </summary>
        public static bool GiveGem(GameSession session, int index, int count)
        {
            Role role = session.Role;
            S2CInventoryAddItem stack = role.Items.Find(i => i.item_data.item_index == index && BagArea.BagOf(i.item_slot) == GemBag
                && i.item_data.quantity + count <= BagArea.FixStack(Tables.Item.Int(index, "StackSum")));
            if (stack != null)
            {
                BagArea.SetQuantity(session, stack, stack.item_data.quantity + count);
                return true;
            }
            for (int i = 0; i < role.BagSize + role.GemBagOpens; i++)
            {
                if (BagArea.ItemAt(role, BagArea.Slot(GemBag, i)) == null)
                {
                    S2CInventoryAddItem item = BagArea.NewItem(role, index, count, BagArea.Slot(GemBag, i), string.Empty);
                    role.Items.Add(item);
                    session.Send(NetOpcodes_S2CEnum.S2C_INVENTORY_CREATE_ITEM, item);
                    return true;
                }
            }
            Error(session, BagArea.ErrorBagFull);
            return false;
        }

        //--- the requests

        private void Get(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                GemsOf(role, -1);
                GemsOf(role, -1, true);
                S2CGem msg = new S2CGem();
                msg.gem.AddRange(role.Gems.Values);
                msg.red_equip_gem.AddRange(role.RedGems.Values);
                session.Send(NetOpcodes_S2CEnum.S2C_GEM_ENTER, msg);
            }
        }

        private void MakeSlot(GameSession session, C2SGemMakeSlot req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                PBGemSlot slot = SlotOf(role, req.mercenary_slot, req.part_id, req.gem_slot);
                if (slot == null || slot.open != 0)
                {
                    return;
                }
                Tables open = Tables.Get("Gem_Open");
                if (!BagArea.TakeItems(session, open.Int(req.gem_slot + 1, "CostItem"), open.Int(req.gem_slot + 1, "Num")))
                {
                    Error(session, ErrorOpenShort);
                    return;
                }
                slot.open = 1;
                SendSlot(session, NetOpcodes_S2CEnum.S2C_GEM_MAKE_SLOT, req.mercenary_slot, req.part_id, slot);
            }
        }

        /// <summary>
        /// A red slot only on a red piece worn; a gem already there goes back to the gem bag.
        /// </summary>
        private void Embed(GameSession session, C2SGemEmbed req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                PBGemSlot slot = SlotOf(role, req.mercenary_slot, req.part_id, req.gem_slot, req.is_red_equip_gem);
                S2CInventoryAddItem gem = BagArea.FindItem(role, req.gem_item_id);
                S2CInventoryAddItem worn = BagArea.ItemAt(role, BagArea.Slot(req.mercenary_slot < 0 ? BagArea.EquipBag : MercenaryArea.MercenaryBagBase + req.mercenary_slot, req.part_id));
                if (slot == null || gem == null || req.is_red_equip_gem && (worn == null || Tables.Item.Int(worn.item_data.item_index, "Quality") != EquipMoreArea.RedQuality) || BagArea.BagOf(gem.item_slot) != GemBag || Tables.Item.Int(gem.item_data.item_index, "Function") != FunctionGem)
                {
                    return;
                }
                if (slot.open == 0)
                {
                    Error(session, ErrorSlotClosed);
                    return;
                }
                if (slot.gem_id > 0 && !GiveGem(session, slot.gem_id, 1))
                {
                    return;
                }
                slot.gem_id = gem.item_data.item_index;
                BagArea.TakeItem(session, gem, 1, false);
                SendSlot(session, NetOpcodes_S2CEnum.S2C_GEM_EMBED, req.mercenary_slot, req.part_id, slot, req.is_red_equip_gem);
            }
        }

        private void Unload(GameSession session, C2SGemUnload req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                PBGemSlot slot = SlotOf(role, req.mercenary_slot, req.part_id, req.gem_slot, req.is_red_equip_gem);
                if (slot == null || slot.gem_id <= 0 || !GiveGem(session, slot.gem_id, 1))
                {
                    return;
                }
                slot.gem_id = 0;
                SendSlot(session, NetOpcodes_S2CEnum.S2C_GEM_UN_LOAD, req.mercenary_slot, req.part_id, slot, req.is_red_equip_gem);
            }
        }

        private void Batch(GameSession session, int mercenarySlot, bool embed)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                foreach (PBGemPart part in GemsOf(role, mercenarySlot).gem_part)
                {
                    foreach (PBGemSlot slot in part.gem_slot)
                    {
                        S2CInventoryAddItem gem = null;
                        foreach (S2CInventoryAddItem item in role.Items)
                        {
                            if (BagArea.BagOf(item.item_slot) == GemBag && Tables.Item.Int(item.item_data.item_index, "Function") == FunctionGem
                                && (gem == null || item.item_slot < gem.item_slot))
                            {
                                gem = item;
                            }
                        }
                        if (embed && slot.open != 0 && slot.gem_id <= 0 && gem != null)
                        {
                            slot.gem_id = gem.item_data.item_index;
                            BagArea.TakeItem(session, gem, 1, false);
                            SendSlot(session, NetOpcodes_S2CEnum.S2C_GEM_EMBED, mercenarySlot, part.part, slot);
                        }
                        else if (!embed && slot.gem_id > 0 && GiveGem(session, slot.gem_id, 1))
                        {
                            slot.gem_id = 0;
                            SendSlot(session, NetOpcodes_S2CEnum.S2C_GEM_UN_LOAD, mercenarySlot, part.part, slot);
                        }
                    }
                }
            }
        }

        private void Merge(GameSession session, C2SGemMerge req)
        {
            Role role = session.Role;
            Tables combine = Tables.Get("ItemCombine");
            int from = combine.Find("DownItemId", req.item_id);
            if (role == null || from < 0 || req.item_count <= 0)
            {
                return;
            }
            lock (role)
            {
                int need = combine.Int(req.item_id, "Num") * req.item_count;
                if (BagArea.CountItems(role, from, GemBag) < need)
                {
                    Error(session, ErrorMergeShort);
                    return;
                }
                BagArea.TakeItems(session, from, need, GemBag, false);
                GiveGem(session, req.item_id, req.item_count);
                S2CGemMerge msg = new S2CGemMerge();
                msg.item_id = req.item_id;
                msg.item_count = req.item_count;
                session.Send(NetOpcodes_S2CEnum.S2C_GEM_MERGE, msg);
            }
        }

        private void Exchange(GameSession session, C2SGemExchange req)
        {
            Role role = session.Role;
            Tables gem = Tables.Get("gem");
            int type = gem.Int(req.item_index, "Type");
            int to = gem.Ids.Find(id => gem.Int(id, "Type") == Tables.Get("Gem_Change").Int(type, "Change0") && gem.Int(id, "LV") == gem.Int(req.item_index, "LV"));
            if (role == null || to == 0 || req.exchange_num <= 0)
            {
                return;
            }
            lock (role)
            {
                if (BagArea.CountItems(role, req.item_index, GemBag) < req.exchange_num || !BagArea.PayMoney(session, (long)gem.Int(req.item_index, "Money0") * req.exchange_num))
                {
                    return;
                }
                BagArea.TakeItems(session, req.item_index, req.exchange_num, GemBag, false);
                GiveGem(session, to, req.exchange_num * Tables.Get("Gem_Change").Int(type, "Num0"));
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_GEM_CHANGE);
            }
        }

        /// <summary>
        /// The gem bag's next slots, for (opens so far + 1) times the BagCost diamonds.
        /// </summary>
        private void IncreaseBag(GameSession session, int slots)
        {
            Role role = session.Role;
            if (role == null || slots <= 0)
            {
                return;
            }
            lock (role)
            {
                if (!BagArea.PayDiamond(session, (role.GemBagOpens + 1) * Tables.GameConfig.IntBy("Name", "BagCost", "Param")))
                {
                    return;
                }
                role.GemBagOpens++;
                PBCount opens = new PBCount();
                opens.id = CountOpenGemBag;
                opens.count = role.GemBagOpens;
                session.Send(NetOpcodes_S2CEnum.S2C_DATA_COUNT, opens);
                PBInt size = new PBInt();
                size.int_value = role.BagSize + role.GemBagOpens * slots;
                session.Send(NetOpcodes_S2CEnum.S2C_GEM_INCREASE_BAG, size);
            }
        }
    
        /// <summary>
        /// The resonance of the role and of each mercenary slot (one a tavern row), level 0 until raised.
        /// </summary>
        public static S2CGemResonance Resonances(Role role)
        {
            S2CGemResonance all = new S2CGemResonance();
            for (int group = -1; group < Tables.Get("Mercenary_Tavern").Ids.Count; group++)
            {
                PBGemResonance one = new PBGemResonance();
                one.group = group;
                role.GemResonance.TryGetValue(group, out int level);
                one.level = level;
                all.gem_resonance.Add(one);
            }
            return all;
        }

        /// <summary>
        /// The level a resonance rises to next, as the client counts it; 0 at the top.
        /// </summary>
        private static int NextResonance(Role role, int group)
        {
            role.GemResonance.TryGetValue(group, out int level);
            int min = Tables.GameConfig.Int(193, "Param");
            return level >= Tables.GameConfig.Int(194, "Param") ? 0 : level < min ? min : level + 1;
        }

        private static int ResonanceForce(int level)
        {
            Tables physics = Tables.Get("Gem_Physics");
            return physics.Int(physics.Find("Lv", level), "Force");
        }

        private void ResonanceCost(GameSession session, int group)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                int next = NextResonance(role, group);
                if (next == 0)
                {
                    Error(session, ErrorResonanceTop);
                    return;
                }
                role.GemResonance.TryGetValue(group, out int level);
                S2CGemResonanceCost cost = new S2CGemResonanceCost();
                cost.type = group;
                cost.cost = next * ResonanceGold;
                cost.add_power = ResonanceForce(next) - ResonanceForce(level);
                session.Send(NetOpcodes_S2CEnum.S2C_GEM_RESONANCE_COST, cost);
            }
        }

        private void Resonance(GameSession session, int group)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                int next = NextResonance(role, group);
                if (next == 0)
                {
                    Error(session, ErrorResonanceTop);
                    return;
                }
                if (!BagArea.PayMoney(session, next * ResonanceGold))
                {
                    return;
                }
                role.GemResonance[group] = next;
                session.Send(NetOpcodes_S2CEnum.S2C_GEM_RESONANCE, Resonances(role));
            }
        }
    }
}

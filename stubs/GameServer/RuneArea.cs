// A plain stand-in for the game's servers: runes laid into the holes of the constellations and taken out again, by the shipped Constellation table.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        //--- the runes in each constellation's holes
        public Dictionary<int, List<PBRuneSlot>> Runes = new Dictionary<int, List<PBRuneSlot>>();
        public int RuneRefreshes;
        //--- the rune bag's slots opened past its first ones
        public int RuneBagOpens;
    }

    /// <summary>
    /// Every Constellation row whose Open is not 0 is the role's, with HoleNum holes. A rune of
    /// the rune bag (bag 3) goes into the asked hole, or with -1 into the first empty one, and
    /// leaves the bag; taken out, it goes back into the rune bag. A rune of the bag is locked and
    /// unlocked; the quick sell sells every unlocked rune of the bag for its Price. A rune's open
    /// attribute lines (locked 1; 2 is locked) are washed anew within their RuneEffect row: free
    /// the first FreeRefreshes times a day, then for the Diamond and Money of the runecord row of
    /// its quality, the locked count and the advanced flag. The advanced wash (a role whose Vip row
    /// has Signbaptize) is never free nor counted. An inherit passes a laid rune's lines to a rune
    /// of the bag of no lower quality and as many open lines, and the bag rune's lines to the laid
    /// one, for GameConfig 163's diamonds. The rune bag opens a slot more for (opens so far + 1) times
    /// the BagCost diamonds. A rune's first shut line opens for GameConfig 164's diamonds with a RuneEffect
    /// row of its quality drawn at random.
    /// </summary>
    public class RuneArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoHole = -107501;

        public const int RuneBag = 3;
        //--- the client's CPlayerConfig.RuneRefreshFreeCount
        public const int FreeRefreshes = 3;
        public const int XiLianBag = 1;
        public const int XiLianLaid = 2;
        public const int FunctionRune = 200;
        //--- the rune bag's slots at first (the stand-in's number: the rune page's twelve rows of three
        //--- hold 36 cells, so its last two rows show locked)
        public const int FirstBagSize = 30;
        //--- the wash panel's lines (XiLianUI.Attribs)
        public const int Lines = 3;
        //--- GameConfig: the diamonds a rune's shut line opens for
        public const int ConfigOpenAttrCost = 164;
        //--- the client's DataCountEnum.OPEN_RUNE_BAG
        public const int CountOpenRuneBag = 7;

        public override void FillEnter(Role role, S2CEnterData data)
        {
            AddDayCount(data, DayCountEnum.RUNE_REFRESH_COUNT, role.RuneRefreshes);
            data.role_attr.rune_bag_size = BagSize(role);
            data.data_count.data_count.Add(new PBCount() { id = CountOpenRuneBag, count = role.RuneBagOpens });
        }

        private static int BagSize(Role role)
        {
            return FirstBagSize + role.RuneBagOpens;
        }

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_CONSTELLATION_GO_INTO] = (s, b) => GoInto(s);
            routes[NetOpcodes_C2SEnum.C2S_RUNE_EMBED] = (s, b) => Embed(s, Serializer.Deserialize<C2SRuneEmbed>(b));
            routes[NetOpcodes_C2SEnum.C2S_RUNE_UNLOAD] = (s, b) => Unload(s, Serializer.Deserialize<C2SRuneUnload>(b));
            routes[NetOpcodes_C2SEnum.C2S_RUNE_LOCK] = (s, b) => Lock(s, Serializer.Deserialize<PBLong>(b).long_value, true);
            routes[NetOpcodes_C2SEnum.C2S_RUNE_UNLOCK] = (s, b) => Lock(s, Serializer.Deserialize<PBLong>(b).long_value, false);
            routes[NetOpcodes_C2SEnum.C2S_RUNE_SELL_QUICKLY] = (s, b) => SellQuickly(s);
            routes[NetOpcodes_C2SEnum.C2S_RUNE_FRESH_ATTR] = (s, b) => Refresh(s, Serializer.Deserialize<C2SRuneRefreshAttr>(b));
            routes[NetOpcodes_C2SEnum.C2S_RUNE_LOCK_ATTR] = (s, b) => LockAttr(s, Serializer.Deserialize<C2SRuneLockAttr>(b));
            routes[NetOpcodes_C2SEnum.C2S_RUNE_INHERIT] = (s, b) => Inherit(s, Serializer.Deserialize<C2SRuneInherit>(b));
            routes[NetOpcodes_C2SEnum.C2S_RUNE_OPEN_ATTR] = (s, b) => OpenAttr(s, Serializer.Deserialize<C2SRuneOpenAttr>(b));
            routes[NetOpcodes_C2SEnum.C2S_INCREASE_RUNE_BAG] = (s, b) => IncreaseBag(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        /// <summary>
        /// Null when the role does not hold the constellation.
        /// </summary>
        private static List<PBRuneSlot> RunesOf(Role role, int constellation)
        {
            Tables table = Tables.Get("Constellation");
            if (!table.Has(constellation) || table.Int(constellation, "Open") == 0)
            {
                return null;
            }
            if (!role.Runes.ContainsKey(constellation))
            {
                role.Runes[constellation] = new List<PBRuneSlot>();
            }
            return role.Runes[constellation];
        }

        private void GoInto(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CConstellationGoInto msg = new S2CConstellationGoInto();
                foreach (int id in Tables.Get("Constellation").Ids)
                {
                    List<PBRuneSlot> runes = RunesOf(role, id);
                    if (runes != null)
                    {
                        PBConstellationRune constellation = new PBConstellationRune();
                        constellation.id = id;
                        constellation.rune_slots.AddRange(runes);
                        PBRedRuneSlot red;
                        role.RedRunes.TryGetValue(id, out red);
                        constellation.red_rune_slot = red;
                        msg.constellation_runes.Add(constellation);
                    }
                }
                msg.constellation_scene = DungeonArea.ZodiacScene(role);
                session.Send(NetOpcodes_S2CEnum.S2C_CONSTELLATION_IN, msg);
            }
        }

        private void Embed(GameSession session, C2SRuneEmbed req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                List<PBRuneSlot> runes = RunesOf(role, req.constellation_id);
                S2CInventoryAddItem rune = BagArea.FindItem(role, req.rune_item_id);
                if (runes == null || rune == null || BagArea.BagOf(rune.item_slot) != RuneBag || Tables.Item.Int(rune.item_data.item_index, "Function") != FunctionRune)
                {
                    return;
                }
                int hole = req.rune_slot;
                for (int i = 0; hole < 0 && i < Tables.Get("Constellation").Int(req.constellation_id, "HoleNum"); i++)
                {
                    hole = runes.Exists(r => r.slot == i) ? -1 : i;
                }
                if (hole < 0 || runes.Exists(r => r.slot == hole))
                {
                    Error(session, ErrorNoHole);
                    return;
                }
                PBRuneSlot slot = new PBRuneSlot();
                slot.slot = hole;
                slot.rune_id = rune.item_data.item_index;
                if (rune.item_data.rune_slots.Count > 0)
                {
                    slot.rune_attrs.AddRange(rune.item_data.rune_slots[0].rune_attrs);
                }
                runes.Add(slot);
                BagArea.TakeItem(session, rune, 1, false);
                S2CRuneSlot msg = new S2CRuneSlot();
                msg.equip_item_id = req.constellation_id;
                msg.rune_slot = slot;
                session.Send(NetOpcodes_S2CEnum.S2C_RUNE_EMMED, msg);
            }
        }

        private void Unload(GameSession session, C2SRuneUnload req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                List<PBRuneSlot> runes = RunesOf(role, req.constellation_id);
                PBRuneSlot slot = runes == null ? null : runes.Find(r => r.slot == req.rune_slot);
                if (slot == null)
                {
                    return;
                }
                int free = BagArea.InvalidSlot;
                for (int i = BagSize(role) - 1; i >= 0; i--)
                {
                    free = BagArea.ItemAt(role, BagArea.Slot(RuneBag, i)) == null ? BagArea.Slot(RuneBag, i) : free;
                }
                if (free == BagArea.InvalidSlot)
                {
                    Error(session, BagArea.ErrorBagFull);
                    return;
                }
                runes.Remove(slot);
                S2CInventoryAddItem rune = BagArea.NewItem(role, slot.rune_id, 1, free, string.Empty);
                rune.item_data.rune_slots.Add(slot);
                role.Items.Add(rune);
                session.Send(NetOpcodes_S2CEnum.S2C_INVENTORY_CREATE_ITEM, rune);
                S2CRuneUnload msg = new S2CRuneUnload();
                msg.equip_item_id = req.constellation_id;
                msg.rune_slot = req.rune_slot;
                session.Send(NetOpcodes_S2CEnum.S2C_RUNE_UN_LOAD, msg);
            }
        }

        private void IncreaseBag(GameSession session, int slots)
        {
            Role role = session.Role;
            if (role == null || slots <= 0)
            {
                return;
            }
            lock (role)
            {
                if (!BagArea.PayDiamond(session, (role.RuneBagOpens + 1) * Tables.GameConfig.IntBy("Name", "BagCost", "Param")))
                {
                    return;
                }
                role.RuneBagOpens += slots;
                session.Send(NetOpcodes_S2CEnum.S2C_DATA_COUNT, new PBCount() { id = CountOpenRuneBag, count = role.RuneBagOpens });
                PBInt size = new PBInt();
                size.int_value = BagSize(role);
                session.Send(NetOpcodes_S2CEnum.S2C_RUNE_IN_CREASE_BAG, size);
            }
        }

        /// <summary>
        /// The rune a wash names: a rune of the bag by its id, or one in a hole of the constellation.
        /// </summary>
        private static PBRuneSlot WashedRune(Role role, long id, int slot, int type)
        {
            if (type == XiLianBag)
            {
                S2CInventoryAddItem rune = BagArea.FindItem(role, id);
                return rune == null || BagArea.BagOf(rune.item_slot) != RuneBag || rune.item_data.rune_slots.Count == 0 ? null : rune.item_data.rune_slots[0];
            }
            List<PBRuneSlot> runes = RunesOf(role, (int)id);
            return runes == null ? null : runes.Find(r => r.slot == slot);
        }

        private static void SendSlot(GameSession session, long id, PBRuneSlot slot)
        {
            S2CRuneSlot msg = new S2CRuneSlot();
            msg.equip_item_id = id;
            msg.rune_slot = slot;
            session.Send(NetOpcodes_S2CEnum.S2C_RUNE_SLOT_UPDATE, msg);
        }

        private void Refresh(GameSession session, C2SRuneRefreshAttr req)
        {
            Role role = session.Role;
            PBRuneSlot slot = role == null || (req.advanced != 0 && Tables.Get("Vip").Int(role.VipLevel, "Signbaptize") == 0) ? null : WashedRune(role, req.item_id, req.rune_slot, req.type);
            if (slot == null)
            {
                return;
            }
            lock (role)
            {
                int quality = Tables.Item.Int(slot.rune_id, "Quality");
                if (req.advanced != 0 || role.RuneRefreshes >= FreeRefreshes)
                {
                    Tables cost = Tables.Get("runecord");
                    int locked = slot.rune_attrs.FindAll(a => a.locked == 2).Count;
                    int row = cost.Ids.Find(id => cost.Int(id, "RuneCord1") == req.advanced && cost.Int(id, "Quality") == quality && cost.Int(id, "LockNum") == locked);
                    if (role.Money < cost.Int(row, "Money") || !BagArea.PayDiamond(session, cost.Int(row, "Diamond")) || !BagArea.PayMoney(session, cost.Int(row, "Money")))
                    {
                        return;
                    }
                }
                if (req.advanced == 0)
                {
                    role.RuneRefreshes++;
                    DayCount(session, DayCountEnum.RUNE_REFRESH_COUNT, role.RuneRefreshes);
                }
                foreach (PBRuneAttr attr in slot.rune_attrs.FindAll(a => a.locked == 1))
                {
                    PBRuneAttr washed = RedRuneArea.NewAttrs(slot.rune_id).rune_attrs.Find(a => a.effect == attr.effect);
                    attr.value = washed == null ? attr.value : washed.value;
                }
                SendSlot(session, req.item_id, slot);
            }
        }

        private void OpenAttr(GameSession session, C2SRuneOpenAttr req)
        {
            Role role = session.Role;
            PBRuneSlot slot = role == null ? null : WashedRune(role, req.item_id, req.rune_slot, req.type);
            PBRuneAttr attr = slot == null ? null : slot.rune_attrs.Find(a => a.locked == 0);
            List<PBRuneAttr> rows = attr == null ? null : RedRuneArea.NewAttrs(slot.rune_id).rune_attrs.FindAll(a => a.locked != 0);
            if (rows == null || rows.Count == 0)
            {
                return;
            }
            lock (role)
            {
                if (!BagArea.PayDiamond(session, Tables.GameConfig.Int(ConfigOpenAttrCost, "Param")))
                {
                    return;
                }
                PBRuneAttr drawn = rows[new Random().Next(rows.Count)];
                attr.locked = 1;
                attr.effect = drawn.effect;
                attr.value = drawn.value;
                SendSlot(session, req.item_id, slot);
            }
        }

        /// <summary>
        /// Flag 2 locks an open line, 1 opens (unlocks) a locked one.
        /// </summary>
        private void LockAttr(GameSession session, C2SRuneLockAttr req)
        {
            Role role = session.Role;
            PBRuneSlot slot = role == null ? null : WashedRune(role, req.item_id, req.rune_slot, req.type);
            PBRuneAttr attr = slot == null ? null : slot.rune_attrs.Find(a => a.attrId == req.attr_id);
            if (attr == null || attr.locked == 0 || (req.lock_flag != 1 && req.lock_flag != 2))
            {
                return;
            }
            lock (role)
            {
                attr.locked = req.lock_flag;
                SendSlot(session, req.item_id, slot);
            }
        }

        private void Inherit(GameSession session, C2SRuneInherit req)
        {
            Role role = session.Role;
            PBRuneSlot laid = role == null ? null : WashedRune(role, req.constellation_id, req.rune_slot, XiLianLaid);
            PBRuneSlot bag = role == null ? null : WashedRune(role, req.item_id, 0, XiLianBag);
            if (laid == null || bag == null || Tables.Item.Int(laid.rune_id, "Quality") > Tables.Item.Int(bag.rune_id, "Quality")
                || laid.rune_attrs.FindAll(a => a.locked != 0).Count != bag.rune_attrs.FindAll(a => a.locked != 0).Count)
            {
                return;
            }
            lock (role)
            {
                if (!BagArea.PayDiamond(session, Tables.GameConfig.Int(163, "Param")))
                {
                    return;
                }
                List<PBRuneAttr> lines = new List<PBRuneAttr>(laid.rune_attrs);
                laid.rune_attrs.Clear();
                laid.rune_attrs.AddRange(bag.rune_attrs);
                bag.rune_attrs.Clear();
                bag.rune_attrs.AddRange(lines);
                S2CRuneInherit msg = new S2CRuneInherit();
                msg.equip_item_id = req.constellation_id;
                msg.equip_rune_data = laid;
                msg.item_id = req.item_id;
                msg.rune_data = bag;
                session.Send(NetOpcodes_S2CEnum.S2C_RUNE_HERITAGE, msg);
            }
        }

        private static bool Locked(S2CInventoryAddItem rune)
        {
            return rune.item_data.rune_slots.Count > 0 && rune.item_data.rune_slots[0].isLocked;
        }

        private void Lock(GameSession session, long itemId, bool locked)
        {
            Role role = session.Role;
            S2CInventoryAddItem rune = role == null ? null : BagArea.FindItem(role, itemId);
            if (rune == null || BagArea.BagOf(rune.item_slot) != RuneBag)
            {
                return;
            }
            lock (role)
            {
                if (rune.item_data.rune_slots.Count == 0)
                {
                    rune.item_data.rune_slots.Add(RedRuneArea.NewAttrs(rune.item_data.item_index));
                }
                rune.item_data.rune_slots[0].isLocked = locked;
                S2CRuneSlot msg = new S2CRuneSlot();
                msg.equip_item_id = itemId;
                msg.rune_slot = rune.item_data.rune_slots[0];
                session.Send(locked ? NetOpcodes_S2CEnum.S2C_RUNE_LOCK : NetOpcodes_S2CEnum.S2C_RUNE_UNLOCK, msg);
            }
        }

        private void SellQuickly(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                int price = 0;
                foreach (S2CInventoryAddItem rune in role.Items.FindAll(i => BagArea.BagOf(i.item_slot) == RuneBag && !Locked(i)))
                {
                    price += Tables.Item.Int(rune.item_data.item_index, "Price") * rune.item_data.quantity;
                    BagArea.TakeItem(session, rune, rune.item_data.quantity, true);
                }
                BagArea.SetMoney(session, role.Money + price);
                PBInt msg = new PBInt();
                msg.int_value = price;
                session.Send(NetOpcodes_S2CEnum.S2C_RUNE_ONE_KEY_SELL, msg);
            }
        }
    }
}

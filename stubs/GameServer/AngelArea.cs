// A plain stand-in for the game's servers: summoning god powers at the angel NPCs and collecting them, by the shipped Angel and GodPower tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        public int NewRoleGodPowerPieces;
    }

    public partial class Role
    {
        public S2CPowers Powers;
        public int GodPowerPieces = -1;
        //--- the day's free call-ups used
        public int FreeCallups;
        //--- the day's paid call-ups (as many as the role's Vip row's Vocation)
        public int PaidCallups;
        //--- the powers equipped in each group (HeroGrid: the role 0, its mercenaries)
        public Dictionary<int, PBGodPowerEquip> PowerEquips = new Dictionary<int, PBGodPowerEquip>();
        //--- the angel bag's slots opened past the bag size
        public int GodPowerBagOpens;
    }

    /// <summary>
    /// One NPC flag for each Angel row; the first is always lit. A summon at a lit NPC pays its
    /// row's Money and draws a power from the GodPower rows; it puts out that NPC (but the first)
    /// and lights the next one on a coin toss. A power collected goes into the angel bag (bag 4)
    /// while it has room (the client sells quality 1 and turns quality 2 into chips instead).
    /// A power of the bag is equipped in a group's first free place; a group has a place for each
    /// GodPowerCell row whose Lv the role has reached. A GogExchange row trades its cost in god
    /// power pieces for the power of its id, into the angel bag. A power of the bag whose GodPower
    /// row names a BreakID breaks through into that power for its TopExpNum pieces. A power of the
    /// bag is locked and unlocked in its data (lck=), and sold for its item row's Price. The day's
    /// free call-up lights the third angel; a paid one (as many a day as the Vip row's Vocation) the
    /// fourth for the client's 200 diamonds. A summoned power of quality 1 is sold where it lies (every one for -1,
    /// the sell and pick-up buttons) for its item row's Price. The angel bag opens a slot more for GameConfig 317's
    /// diamonds.
    /// </summary>
    public class AngelArea : RequestArea
    {
        private static readonly Random s_Draw = new Random();

        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoPlace = -107821;
        public const int ErrorNoPieces = -107822;
        public const int ErrorRowFull = -107823;
        public const int SummonRow = 10;
        //--- the free call-ups a day (no table holds the number)
        public const int FreeCallupsPerDay = 1;
        //--- the paid call-up's price (AngelMainCallupBtn's)
        public const int CallupCost = 200;

        public const int AngelBag = 4;
        //--- GameConfig: the diamonds an angel bag slot opens for (BagCost)
        public const int ConfigBagCost = 317;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_POWER_GENERATE] = (s, b) => Generate(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_POWER_GENERATE_BATCH] = (s, b) => Batch(s);
            routes[NetOpcodes_C2SEnum.C2S_POWER_ENABLE_NPC_FREE] = (s, b) => Callup(s);
            routes[NetOpcodes_C2SEnum.C2S_POWER_ENABLE_NPC] = (s, b) => PaidCallup(s);
            routes[NetOpcodes_C2SEnum.C2S_POWER_SELL_IN_BAG] = (s, b) => SellInBag(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_INCREASE_GODPOWER_BAG] = (s, b) => OpenBag(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_POWER_SELL] = (s, b) => Sell(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_POWER_COLLECT] = (s, b) => Collect(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_POWER_EQUIP] = (s, b) => Equip(s, Serializer.Deserialize<C2SGodPowerEquip>(b));
            routes[NetOpcodes_C2SEnum.C2S_POWER_EXCHANGE] = (s, b) => Exchange(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_GODPOWER_BREAK] = (s, b) => Break(s, Serializer.Deserialize<C2SGodPowerBreak>(b));
            routes[NetOpcodes_C2SEnum.C2S_POWER_LOCK] = (s, b) => Lock(s, Serializer.Deserialize<PBInt>(b).int_value, 1);
            routes[NetOpcodes_C2SEnum.C2S_POWER_UNLOCK] = (s, b) => Lock(s, Serializer.Deserialize<PBInt>(b).int_value, 0);
            routes[NetOpcodes_C2SEnum.C2S_POWER_MERGE] = (s, b) => MergeAll(s, Serializer.Deserialize<C2SMerge>(b));
            routes[NetOpcodes_C2SEnum.C2S_POWER_MOVE] = (s, b) => Move(s, Serializer.Deserialize<PBGodPowerMove>(b));
        }

        private static S2CPowers PowersOf(Role role)
        {
            if (role.Powers == null)
            {
                role.Powers = new S2CPowers();
                Tables.Get("Angel").Ids.ForEach(id => role.Powers.npc.Add(role.Powers.npc.Count == 0 ? 1 : 0));
            }
            return role.Powers;
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.powers = PowersOf(role);
            if (role.GodPowerPieces < 0)
            {
                role.GodPowerPieces = State.NewRoleGodPowerPieces;
            }
            data.role_attr.godpower_piece = role.GodPowerPieces;
            data.role_attr.godpower_bag_size = BagSize(role);
            AddDayCount(data, DayCountEnum.GODPOWER_ANGEL_CALLUP_NPC, FreeCallupsPerDay - role.FreeCallups);
            AddDayCount(data, DayCountEnum.GODPOWER_ENABLE_NPC, role.PaidCallups);
        }

        private static int BagSize(Role role)
        {
            return role.BagSize + role.GodPowerBagOpens;
        }

        private void OpenBag(GameSession session, int slots)
        {
            Role role = session.Role;
            if (role == null || slots <= 0 || !BagArea.PayDiamond(session, slots * Tables.GameConfig.Int(ConfigBagCost, "Param")))
            {
                return;
            }
            role.GodPowerBagOpens += slots;
            PBInt size = new PBInt();
            size.int_value = BagSize(role);
            session.Send(NetOpcodes_S2CEnum.S2C_INCREASE_ANGEL_BAG, size);
        }

        private void SellInBag(GameSession session, int slot)
        {
            Role role = session.Role;
            S2CInventoryAddItem item = role == null ? null : BagArea.ItemAt(role, slot);
            if (item == null || BagArea.BagOf(item.item_slot) != AngelBag)
            {
                return;
            }
            lock (role)
            {
                BagArea.TakeItem(session, item, 1, false);
                BagArea.SetMoney(session, role.Money + Tables.Item.Int(item.item_data.item_index, "Price"));
            }
        }

        private void PaidCallup(GameSession session)
        {
            Role role = session.Role;
            S2CPowers powers = role == null ? null : PowersOf(role);
            if (powers == null || powers.npc.Count < 4 || role.PaidCallups >= Tables.Get("Vip").Int(role.VipLevel, "Vocation")
                || !BagArea.PayDiamond(session, CallupCost))
            {
                return;
            }
            DayCount(session, DayCountEnum.GODPOWER_ENABLE_NPC, ++role.PaidCallups);
            powers.npc[3] = 1;
            session.Send(NetOpcodes_S2CEnum.S2C_GOD_POWER_RESP, powers);
        }

        private void Callup(GameSession session)
        {
            Role role = session.Role;
            S2CPowers powers = role == null ? null : PowersOf(role);
            if (powers == null || powers.npc.Count < 3 || role.FreeCallups >= FreeCallupsPerDay)
            {
                return;
            }
            DayCount(session, DayCountEnum.GODPOWER_ANGEL_CALLUP_NPC, FreeCallupsPerDay - ++role.FreeCallups);
            powers.npc[2] = 1;
            session.Send(NetOpcodes_S2CEnum.S2C_GOD_POWER_RESP, powers);
        }

        private void Generate(GameSession session, int npc)
        {
            S2CPowers powers = session.Role == null ? null : PowersOf(session.Role);
            if (powers == null || npc < 0 || npc >= powers.npc.Count || powers.npc[npc] != 1
                || !BagArea.PayMoney(session, Tables.Get("Angel").Int(Tables.Get("Angel").Ids[npc], "Money")))
            {
                return;
            }
            Draw(powers, npc);
            session.Send(NetOpcodes_S2CEnum.S2C_GOD_POWER_RESP, powers);
        }

        /// <summary>
        /// A batch summon is one summon at the last lit NPC the role can pay, answered with result 1
        /// (the client asks for the next) until no lit NPC can be paid or the summon row's ten places
        /// (AngelMainUI's ShenLiBtn) are full, whose code ends it.
        /// </summary>
        private void Batch(GameSession session)
        {
            Role role = session.Role;
            S2CPowers powers = role == null ? null : PowersOf(role);
            if (powers == null)
            {
                return;
            }
            Tables angels = Tables.Get("Angel");
            int npc = powers.npc.Count - 1;
            while (npc >= 0 && (powers.npc[npc] != 1 || role.Money < angels.Int(angels.Ids[npc], "Money")))
            {
                npc--;
            }
            S2CPowerGenerateBatchResp resp = new S2CPowerGenerateBatchResp();
            resp.result = powers.power.Count >= SummonRow ? ErrorRowFull : npc < 0 ? BagArea.ErrorNoMoney : 1;
            if (resp.result == 1 && BagArea.PayMoney(session, angels.Int(angels.Ids[npc], "Money")))
            {
                Draw(powers, npc);
            }
            resp.powers = powers;
            session.Send(NetOpcodes_S2CEnum.S2C_POWER_GENERATE_PATCH, resp);
        }

        private static void Draw(S2CPowers powers, int npc)
        {
            List<int> drawn = Tables.Get("GodPower").Ids;
            powers.power.Add(drawn[s_Draw.Next(drawn.Count)]);
            if (npc > 0)
            {
                powers.npc[npc] = 0;
            }
            if (npc + 1 < powers.npc.Count && s_Draw.Next(2) == 1)
            {
                powers.npc[npc + 1] = 1;
            }
        }

        /// <summary>
        /// The power at the index (every one of quality above 2 for -1) into the first free slot of
        /// the angel bag, which has the role's bag size (the enter data's godpower_bag_size).
        /// </summary>
        private void Collect(GameSession session, int index)
        {
            Role role = session.Role;
            S2CPowers powers = role == null ? null : PowersOf(role);
            if (powers == null || index < -1 || index >= powers.power.Count)
            {
                return;
            }
            S2CGodPowerResp resp = new S2CGodPowerResp();
            for (int i = powers.power.Count - 1; i >= 0; i--)
            {
                int slot = BagArea.InvalidSlot;
                for (int n = BagSize(role) - 1; n >= 0; n--)
                {
                    slot = BagArea.ItemAt(role, BagArea.Slot(AngelBag, n)) == null ? BagArea.Slot(AngelBag, n) : slot;
                }
                if ((index == i || index == -1 && Tables.Item.Int(powers.power[i], "Quality") > 2) && slot != BagArea.InvalidSlot)
                {
                    S2CInventoryAddItem item = BagArea.NewItem(role, powers.power[i], 1, slot, PowerData(powers.power[i]));
                    role.Items.Add(item);
                    session.Send(NetOpcodes_S2CEnum.S2C_INVENTORY_CREATE_ITEM, item);
                    powers.power.RemoveAt(i);
                    resp.change.Add(i);
                }
            }
            resp.godPower = powers;
            session.Send(NetOpcodes_S2CEnum.S2C_POW_PICK_UP, resp);
        }

        private void Sell(GameSession session, int index)
        {
            Role role = session.Role;
            S2CPowers powers = role == null ? null : PowersOf(role);
            if (powers == null || index < -1 || index >= powers.power.Count)
            {
                return;
            }
            S2CGodPowerResp resp = new S2CGodPowerResp();
            long money = role.Money;
            for (int i = powers.power.Count - 1; i >= 0; i--)
            {
                if ((index == i || index == -1) && Tables.Item.Int(powers.power[i], "Quality") == 1)
                {
                    money += Tables.Item.Int(powers.power[i], "Price");
                    powers.power.RemoveAt(i);
                    resp.change.Add(i);
                }
            }
            BagArea.SetMoney(session, money);
            resp.godPower = powers;
            session.Send(NetOpcodes_S2CEnum.S2C_POW_SELL_RESP, resp);
        }

        private void Equip(GameSession session, C2SGodPowerEquip req)
        {
            Role role = session.Role;
            S2CInventoryAddItem item = role == null ? null : BagArea.ItemAt(role, req.slot);
            if (item == null || BagArea.BagOf(item.item_slot) != AngelBag || req.group < 0)
            {
                return;
            }
            lock (role)
            {
                Tables cells = Tables.Get("GodPowerCell");
                if (!role.PowerEquips.ContainsKey(req.group))
                {
                    role.PowerEquips[req.group] = new PBGodPowerEquip();
                    role.PowerEquips[req.group].group = req.group;
                }
                PBGodPowerEquip equip = role.PowerEquips[req.group];
                equip.open_size = cells.Ids.FindAll(id => cells.Int(id, "Lv") <= role.Level).Count;
                int pos = 0;
                while (pos < equip.open_size && equip.godPowerAttr.Exists(p => p.pos == pos))
                {
                    pos++;
                }
                if (pos >= equip.open_size)
                {
                    Error(session, ErrorNoPlace);
                    return;
                }
                PBGodPowerAttribute power = new PBGodPowerAttribute();
                power.powerId = item.item_data.item_index;
                power.group = req.group;
                power.pos = pos;
                equip.godPowerAttr.Add(power);
                BagArea.TakeItem(session, item, 1, false);
                S2CGodPowerEquip msg = new S2CGodPowerEquip();
                msg.godPowerEquips.AddRange(role.PowerEquips.Values);
                session.Send(NetOpcodes_S2CEnum.S2C_POWER_EQUIP, msg);
            }
        }

        private void Exchange(GameSession session, int id)
        {
            Role role = session.Role;
            Tables exchange = Tables.Get("GogExchange");
            if (role == null || !exchange.Has(id))
            {
                return;
            }
            lock (role)
            {
                int slot = BagArea.InvalidSlot;
                for (int n = BagSize(role) - 1; n >= 0; n--)
                {
                    slot = BagArea.ItemAt(role, BagArea.Slot(AngelBag, n)) == null ? BagArea.Slot(AngelBag, n) : slot;
                }
                if (slot == BagArea.InvalidSlot)
                {
                    Error(session, BagArea.ErrorBagFull);
                    return;
                }
                if (role.GodPowerPieces < exchange.Int(id, "Cost"))
                {
                    Error(session, ErrorNoPieces);
                    return;
                }
                role.GodPowerPieces -= exchange.Int(id, "Cost");
                SendPieces(session);
                S2CInventoryAddItem item = BagArea.NewItem(role, id, 1, slot, PowerData(id));
                role.Items.Add(item);
                session.Send(NetOpcodes_S2CEnum.S2C_INVENTORY_CREATE_ITEM, item);
                PBInt msg = new PBInt();
                msg.int_value = id;
                session.Send(NetOpcodes_S2CEnum.S2C_GOD_EX_CHANGE, msg);
            }
        }

        /// <summary>
        /// A power item's data as the client reads it (MutableGodGold): its GodPower row.
        /// </summary>
        private static string PowerData(int power)
        {
            return "pid=" + power + "#";
        }

        private static void SendPieces(GameSession session)
        {
            PBLong pieces = new PBLong();
            pieces.long_value = session.Role.GodPowerPieces;
            session.Send(NetOpcodes_S2CEnum.S2C_GOD_POWER_PIECE, pieces);
        }

        private void Break(GameSession session, C2SGodPowerBreak req)
        {
            Role role = session.Role;
            S2CInventoryAddItem item = role == null || req.equip ? null : BagArea.ItemAt(role, req.pos);
            if (item == null || BagArea.BagOf(item.item_slot) != AngelBag)
            {
                return;
            }
            lock (role)
            {
                Tables powers = Tables.Get("GodPower");
                int next = powers.Int(item.item_data.item_index, "BreakID");
                if (!powers.Has(next))
                {
                    return;
                }
                if (role.GodPowerPieces < powers.Int(item.item_data.item_index, "TopExpNum"))
                {
                    Error(session, ErrorNoPieces);
                    return;
                }
                role.GodPowerPieces -= powers.Int(item.item_data.item_index, "TopExpNum");
                SendPieces(session);
                BagArea.TakeItem(session, item, 1, false);
                S2CInventoryAddItem broken = BagArea.NewItem(role, next, 1, item.item_slot, PowerData(next));
                role.Items.Add(broken);
                session.Send(NetOpcodes_S2CEnum.S2C_INVENTORY_CREATE_ITEM, broken);
                session.Send(NetOpcodes_S2CEnum.S2C_GOD_POWER_BREAK, new PBInt());
            }
        }

        /// <summary>
        /// The bless screen's merge of all (every field -1, its only sender): the unlocked powers of
        /// the angel bag go into the first of the highest quality, which gains each one's GodPower Exp
        /// and its own exp (exp=) and rises a level (lvl=) while its exp reaches its God_LvExp row's
        /// Exp for its quality and level (none, or -1: its top level).
        /// </summary>
        private void MergeAll(GameSession session, C2SMerge req)
        {
            Role role = session.Role;
            if (role == null || req.from != -1)
            {
                return;
            }
            lock (role)
            {
                List<S2CInventoryAddItem> bag = role.Items.FindAll(i => BagArea.BagOf(i.item_slot) == AngelBag && GhostArea.DataOf(i, "lck", 0) == 0);
                bag.Sort((a, b) => a.item_slot.CompareTo(b.item_slot));
                S2CInventoryAddItem target = bag.Find(i => !bag.Exists(o => Tables.Item.Int(o.item_data.item_index, "Quality") > Tables.Item.Int(i.item_data.item_index, "Quality")));
                if (target == null || bag.Count < 2)
                {
                    return;
                }
                Feed(session, target, bag.FindAll(i => i != target));
            }
        }

        /// <summary>
        /// A power of the angel bag dragged onto another of it (from and to 0, the bag) is fed to
        /// that one as by the merge of all; a locked one is not.
        /// </summary>
        private void Move(GameSession session, PBGodPowerMove req)
        {
            Role role = session.Role;
            if (role == null || req.from != 0 || req.to != 0)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem power = BagArea.ItemAt(role, req.src_id);
                S2CInventoryAddItem target = BagArea.ItemAt(role, req.dest_id);
                if (power == null || target == null || power == target || BagArea.BagOf(power.item_slot) != AngelBag
                    || BagArea.BagOf(target.item_slot) != AngelBag || GhostArea.DataOf(power, "lck", 0) != 0)
                {
                    return;
                }
                Feed(session, target, new List<S2CInventoryAddItem>() { power });
            }
        }

        private void Feed(GameSession session, S2CInventoryAddItem target, List<S2CInventoryAddItem> powers)
        {
            Tables levels = Tables.Get("God_LvExp");
            int quality = Tables.Item.Int(target.item_data.item_index, "Quality");
            int level = GhostArea.DataOf(target, "lvl", 0);
            int exp = GhostArea.DataOf(target, "exp", 0);
            foreach (S2CInventoryAddItem power in powers)
            {
                exp += Tables.Get("GodPower").Int(power.item_data.item_index, "Exp") + GhostArea.DataOf(power, "exp", 0);
                BagArea.TakeItem(session, power, 1, true);
            }
            for (int up = UpExp(levels, quality, level); up > 0 && exp >= up; up = UpExp(levels, quality, level))
            {
                level++;
            }
            BagArea.SetItemData(session, target, GhostArea.WithData(GhostArea.WithData(target.item_data.data, "lvl", level), "exp", exp));
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_POWER_GOD_POWER_MERGE);
        }

        private static int UpExp(Tables levels, int quality, int level)
        {
            int id = levels.Ids.Find(i => levels.Int(i, "Type") == quality && levels.Int(i, "Level") == level);
            return id == 0 ? 0 : levels.Int(id, "Exp");
        }

        private void Lock(GameSession session, int slot, int locked)
        {
            Role role = session.Role;
            S2CInventoryAddItem item = role == null ? null : BagArea.ItemAt(role, slot);
            if (item == null || BagArea.BagOf(item.item_slot) != AngelBag)
            {
                return;
            }
            lock (role)
            {
                BagArea.SetItemData(session, item, GhostArea.WithData(item.item_data.data, "lck", locked));
            }
        }
    }
}

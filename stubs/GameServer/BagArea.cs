// A plain stand-in for the game's servers: the bag and its items (use, sell, discard, sort, more slots, open a chest), by the shipped item tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        //--- what a new role carries when it first enters: { item index, quantity }, or with a
        //--- third value the combined slot it lies in (worn equipment: bag 8, slot = its part),
        //--- and with a fourth an equipment's strengthen level
        public List<int[]> NewRoleItems = new List<int[]>();
        public long NewRoleMoney;
        public int NewRoleDiamond;
        public int NewRoleLevel = 1;
    }

    public partial class Role
    {
        public List<S2CInventoryAddItem> Items = new List<S2CInventoryAddItem>();
        public long NextItemId = 1;
        public bool StartItemsGiven;
        public long Money;
        public int Diamond;
        public int BagOpens;
    }

    /// <summary>
    /// Items live in combined slots (bag << 12 | slot, as the client's InventoryFormula packs
    /// them): bag 0 the main bag, bag 8 the worn equipment. Each change is told to the client with
    /// the inventory messages its handlers read.
    /// </summary>
    public class BagArea : RequestArea
    {
        public const int MainBag = 0;
        public const int EquipBag = 8;
        public const int InvalidSlot = -1;

        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoMoney = -21007;
        public const int ErrorBagFull = -100201;
        public const int ErrorNoDiamond = -100202;
        public const int ErrorNotSold = -100203;
        public const int ErrorNotDeleted = -100204;
        public const int ErrorNotUsable = -100205;

        //--- the item functions the use request knows
        public const int FunctionEquip = 20;
        public const int FunctionChest = 500;
        public const int FunctionCraft = 40;

        //--- the client's DataCountEnum.OPEN_INVENTORY_BAG
        public const int CountOpenBag = 6;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_USE_ITEM] = (s, b) => UseItem(s, Serializer.Deserialize<C2SUseItem>(b));
            routes[NetOpcodes_C2SEnum.C2S_EQUIP_OFF_ITEM] = (s, b) => EquipOff(s, Serializer.Deserialize<C2SItemMove>(b));
            routes[NetOpcodes_C2SEnum.C2S_SOLD_ITEM] = (s, b) => Sell(s, Serializer.Deserialize<C2SItemSell>(b));
            routes[NetOpcodes_C2SEnum.C2S_DELETE_ITEM] = (s, b) => Delete(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_INVENTORY_REARRANGE] = (s, b) => Rearrange(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_INCREASE_BAG] = (s, b) => IncreaseBag(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        /// <summary>
        /// A role entering the first time gets the server's starting items and money.
        /// </summary>
        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                if (!role.StartItemsGiven)
                {
                    role.StartItemsGiven = true;
                    role.Money = State.NewRoleMoney;
                    role.Diamond = State.NewRoleDiamond;
                    role.Level = Math.Max(role.Level, State.NewRoleLevel);
                    foreach (int[] seed in State.NewRoleItems)
                    {
                        int slot = seed.Length > 2 ? seed[2] : SeedSlot(role, seed[0]);
                        S2CInventoryAddItem item = NewItem(role, seed[0], seed[1], slot, seed.Length > 3 ? "sl=" + seed[3] + "#" : string.Empty);
                        if (Tables.Equip.Has(seed[0]))
                        {
                            item.item_data.equip_random_attrs.AddRange(EquipArea.RandomAttrs(seed[0]));
                            item.item_data.addAddEffectProId = EquipArea.NewPrefix(seed[0]);
                        }
                        if (Tables.Item.Int(seed[0], "Function") == RuneArea.FunctionRune)
                        {
                            item.item_data.rune_slots.Add(RedRuneArea.NewAttrs(seed[0]));
                        }
                        role.Items.Add(item);
                    }
                }
                data.role_attr.money = role.Money;
                data.role_attr.coin = role.Diamond;
                data.role_attr.level = role.Level;
                data.role_attr.inventory_bag_size = role.BagSize;
                data.item_attrs.items.AddRange(role.Items);
                data.red_equip_enable_change_parts.AddRange(RedParts(role));
                PBCount opens = new PBCount();
                opens.id = CountOpenBag;
                opens.count = role.BagOpens;
                data.data_count.data_count.Add(opens);
            }
        }

        //--- the role's items

        public static S2CInventoryAddItem NewItem(Role role, int index, int quantity, int slot, string data)
        {
            S2CInventoryAddItem item = new S2CInventoryAddItem();
            item.item_id = role.RoleId * 100000 + role.NextItemId++;
            item.item_slot = slot;
            item.item_data = new ItemData();
            item.item_data.item_index = index;
            item.item_data.quantity = quantity;
            item.item_data.data = data;
            return item;
        }

        public static S2CInventoryAddItem FindItem(Role role, long itemId)
        {
            return role.Items.Find(i => i.item_id == itemId);
        }

        public static S2CInventoryAddItem ItemAt(Role role, int slot)
        {
            return role.Items.Find(i => i.item_slot == slot);
        }

        public static int BagSize(Role role, int bag)
        {
            return bag == MainBag || bag == EquipMoreArea.CrystalBag ? role.BagSize : bag == EquipBag ? EquipSlotCount : 0;
        }

        //--- the client's EquipSlot.MAX
        public static int EquipSlotCount
        {
            get { return EquipSlot.MAX; }
        }

        /// <summary>
        /// InvalidSlot when the bag is full.
        /// </summary>
        public static int FirstFreeSlot(Role role, int bag)
        {
            for (int i = 0; i < BagSize(role, bag); i++)
            {
                if (ItemAt(role, Slot(bag, i)) == null)
                {
                    return Slot(bag, i);
                }
            }
            return InvalidSlot;
        }

        /// <summary>
        /// A new role's item goes where the game keeps its kind: gems, runes and souls into their
        /// own bags, the rest into the main bag.
        /// </summary>
        private static int SeedSlot(Role role, int index)
        {
            int function = Tables.Item.Int(index, "Function");
            int bag = function == GemArea.FunctionGem ? GemArea.GemBag : function == RuneArea.FunctionRune ? RuneArea.RuneBag
                : function == GhostArea.FunctionGhost ? GhostArea.GhostBag
                : function == EquipMoreArea.CrystalFunction ? EquipMoreArea.CrystalBag : MainBag;
            for (int i = 0; bag != MainBag && i < role.BagSize; i++)
            {
                if (ItemAt(role, Slot(bag, i)) == null)
                {
                    return Slot(bag, i);
                }
            }
            return FirstFreeSlot(role, MainBag);
        }

        public static int Slot(int bag, int bagSlot)
        {
            return (bag << 12) | bagSlot;
        }

        public static int BagOf(int slot)
        {
            return slot >> 12;
        }

        /// <summary>
        /// Puts quantity of the item into the main bag: onto its stacks up to StackSum first, then
        /// into free slots. False, and nothing given, when the bag has no room for it all. Binding 1 is
        /// unbound (what the client lets be listed on the exchange), kept apart from bound stacks.
        /// </summary>
        public static bool GiveItem(GameSession session, int index, int quantity, string data = "", int binding = 0)
        {
            Role role = session.Role;
            int stack = FixStack(Tables.Item.Int(index, "StackSum"));
            int room = 0;
            foreach (S2CInventoryAddItem item in role.Items)
            {
                if (item.item_data.item_index == index && BagOf(item.item_slot) == MainBag && item.item_data.binding == binding)
                {
                    room += stack - item.item_data.quantity;
                }
            }
            int free = 0;
            for (int i = 0; i < role.BagSize; i++)
            {
                if (ItemAt(role, Slot(MainBag, i)) == null)
                {
                    free++;
                }
            }
            if (room + (long)free * stack < quantity)
            {
                Error(session, ErrorBagFull);
                return false;
            }
            foreach (S2CInventoryAddItem item in role.Items)
            {
                if (quantity > 0 && item.item_data.item_index == index && BagOf(item.item_slot) == MainBag && item.item_data.quantity < stack && item.item_data.binding == binding)
                {
                    int add = Math.Min(quantity, stack - item.item_data.quantity);
                    quantity -= add;
                    SetQuantity(session, item, item.item_data.quantity + add);
                }
            }
            while (quantity > 0)
            {
                int add = Math.Min(quantity, stack);
                quantity -= add;
                S2CInventoryAddItem item = NewItem(role, index, add, FirstFreeSlot(role, MainBag), data);
                item.item_data.binding = binding;
                role.Items.Add(item);
                session.Send(NetOpcodes_S2CEnum.S2C_INVENTORY_CREATE_ITEM, item);
            }
            return true;
        }

        /// <summary>
        /// Takes count of the item away; the last of a stack takes the item itself.
        /// </summary>
        public static void TakeItem(GameSession session, S2CInventoryAddItem item, int count, bool destroy)
        {
            if (item.item_data.quantity > count)
            {
                SetQuantity(session, item, item.item_data.quantity - count);
                return;
            }
            session.Role.Items.Remove(item);
            S2CInventoryDelItem del = new S2CInventoryDelItem();
            del.item_id = item.item_id;
            del.destroy = destroy;
            session.Send(NetOpcodes_S2CEnum.S2C_INVENTORY_DELETE_ITEM, del);
        }

        /// <summary>
        /// Takes count of an item index out of a bag (the main one unless named), over as many
        /// stacks as it takes. False, and nothing taken, when the bag holds fewer.
        /// </summary>
        public static bool TakeItems(GameSession session, int index, int count, int bag = MainBag, bool destroy = true)
        {
            List<S2CInventoryAddItem> stacks = session.Role.Items.FindAll(i => i.item_data.item_index == index && BagOf(i.item_slot) == bag);
            int have = 0;
            stacks.ForEach(i => have += i.item_data.quantity);
            if (have < count)
            {
                return false;
            }
            foreach (S2CInventoryAddItem item in stacks)
            {
                int take = Math.Min(count, item.item_data.quantity);
                count -= take;
                if (take > 0)
                {
                    TakeItem(session, item, take, destroy);
                }
            }
            return true;
        }

        public static int CountItems(Role role, int index, int bag = MainBag)
        {
            int have = 0;
            role.Items.FindAll(i => i.item_data.item_index == index && BagOf(i.item_slot) == bag).ForEach(i => have += i.item_data.quantity);
            return have;
        }

        public static void SetQuantity(GameSession session, S2CInventoryAddItem item, int quantity)
        {
            item.item_data.quantity = quantity;
            S2CInventoryUpdateItemQuantity msg = new S2CInventoryUpdateItemQuantity();
            msg.item_id = item.item_id;
            msg.quantity = quantity;
            session.Send(NetOpcodes_S2CEnum.S2C_UPDATE_ITEM_QUANTITY, msg);
        }

        public static void MoveItem(GameSession session, S2CInventoryAddItem item, int slot)
        {
            item.item_slot = slot;
            S2CInventorySetItem msg = new S2CInventorySetItem();
            msg.item_id = item.item_id;
            msg.item_slot = slot;
            session.Send(NetOpcodes_S2CEnum.S2C_INVENTORY_SET_ITEM, msg);
        }

        public static void SetItemData(GameSession session, S2CInventoryAddItem item, string data)
        {
            item.item_data.data = data;
            S2CUpdateItemData msg = new S2CUpdateItemData();
            msg.item_id = item.item_id;
            msg.item_data = data;
            session.Send(NetOpcodes_S2CEnum.S2C_UPDATE_ITEM_DATA, msg);
        }

        public static void SetMoney(GameSession session, long money)
        {
            session.Role.Money = money;
            PBLong msg = new PBLong();
            msg.long_value = money;
            session.Send(NetOpcodes_S2CEnum.S2C_ROLE_MONEY, msg);
        }

        /// <summary>
        /// False, with the client's own not-enough-gold code, when the role has less.
        /// </summary>
        public static bool PayMoney(GameSession session, long cost)
        {
            if (session.Role.Money < cost)
            {
                Error(session, ErrorNoMoney);
                return false;
            }
            if (cost > 0)
            {
                SetMoney(session, session.Role.Money - cost);
            }
            return true;
        }

        public static bool PayDiamond(GameSession session, int cost)
        {
            if (session.Role.Diamond < cost)
            {
                Error(session, ErrorNoDiamond);
                return false;
            }
            session.Role.Diamond -= cost;
            SendBalance(session);
            return true;
        }

        /// <summary>
        /// The role's diamonds, all counted as red ones.
        /// </summary>
        public static void SendBalance(GameSession session)
        {
            S2CBalance balance = new S2CBalance();
            PBBalance red = new PBBalance();
            red.subject = (int)EDiamondTypes.E_DIAMOND_RED;
            red.amount = session.Role.Diamond;
            balance.balance.Add(red);
            session.Send(NetOpcodes_S2CEnum.S2C_DIAMOND_BALANCE, balance);
        }

        /// <summary>
        /// As the client's InventoryFormula.FixStack: -1 unlimited, 0 still one.
        /// </summary>
        public static int FixStack(int stack)
        {
            return stack == -1 ? int.MaxValue : stack == 0 ? 1 : stack;
        }

        //--- the requests

        /// <summary>
        /// Equipment is worn in the equip-bag slot of its part (the one worn there goes to the
        /// bag slot the new one leaves); a chest gives the equipment its Para1 names.
        /// </summary>
        private void UseItem(GameSession session, C2SUseItem req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = FindItem(role, req.item_id);
                if (item == null)
                {
                    return;
                }
                int index = item.item_data.item_index;
                int function = Tables.Item.Int(index, "Function");
                if (Tables.ItemFunction.Int(function, "Usable") <= 0 || !Fits(role, index))
                {
                    Error(session, ErrorNotUsable);
                    return;
                }
                if (function == FunctionEquip)
                {
                    Wear(session, item);
                }
                else if (function == FunctionChest)
                {
                    OpenChest(session, item);
                }
                else if (function == FunctionCraft)
                {
                    EquipArea.Craft(session, item, FindItem(role, req.target_id));
                }
                else
                {
                    Error(session, ErrorNotUsable);
                }
            }
        }

        /// <summary>
        /// The client's CanUseItem: the role's level reaches the equipment's UseLv, its
        /// profession's bit is in UseProfession, and the item is usable in field 2.
        /// </summary>
        private static bool Fits(Role role, int index)
        {
            int profession = Tables.Item.Int(index, "UseProfession");
            int field = Tables.Item.Int(index, "UsableField");
            return role.Level >= Tables.Equip.Int(index, "UseLv") && (profession & (1 << role.Occupation)) != 0 && (field & (1 << 2)) != 0;
        }

        private static void Wear(GameSession session, S2CInventoryAddItem item)
        {
            int target = Slot(EquipBag, Tables.Equip.Int(item.item_data.item_index, "PartID"));
            if (item.item_slot == target)
            {
                return;
            }
            S2CInventoryAddItem worn = ItemAt(session.Role, target);
            int from = item.item_slot;
            MoveItem(session, item, target);
            if (worn != null)
            {
                MoveItem(session, worn, from);
            }
            if (IsRed(item) || worn != null && IsRed(worn))
            {
                SendRedParts(session);
            }
        }

        private static bool IsRed(S2CInventoryAddItem item)
        {
            return Tables.Item.Int(item.item_data.item_index, "Quality") == EquipMoreArea.RedQuality;
        }

        /// <summary>
        /// The parts of the red pieces worn, whose look the role may change.
        /// </summary>
        private static List<int> RedParts(Role role)
        {
            return role.Items.FindAll(i => BagOf(i.item_slot) == EquipBag && IsRed(i)).ConvertAll(i => Tables.Equip.Int(i.item_data.item_index, "PartID"));
        }

        /// <summary>
        /// A red piece put on or taken off changes the parts open to the red change.
        /// </summary>
        private static void SendRedParts(GameSession session)
        {
            PBIntList parts = new PBIntList();
            parts.item.AddRange(RedParts(session.Role));
            session.Send(NetOpcodes_S2CEnum.S2C_RED_EQUIP_UPDATE, parts);
        }

        private static void OpenChest(GameSession session, S2CInventoryAddItem chest)
        {
            int award = Tables.Item.Int(chest.item_data.item_index, "Para1");
            int count = Math.Max(Tables.Item.Int(chest.item_data.item_index, "Para2"), 1);
            if (chest.item_data.quantity == 1)
            {
                // the chest's own slot is free for what it holds
                TakeItem(session, chest, 1, true);
                GiveItem(session, award, count);
            }
            else if (GiveItem(session, award, count))
            {
                TakeItem(session, chest, 1, true);
            }
            else
            {
                return;
            }
            PBAwardList awards = new PBAwardList();
            PBAward one = new PBAward();
            one.param1 = award;
            one.param2 = count;
            awards.awards.Add(one);
            session.Send(NetOpcodes_S2CEnum.S2C_OPEN_GIFT, awards);
        }

        /// <summary>
        /// A worn piece goes back to the bag: to the slot asked for when it is a free main-bag
        /// slot, else to the first free one.
        /// </summary>
        private void EquipOff(GameSession session, C2SItemMove req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = FindItem(role, req.item_id);
                if (item == null || BagOf(item.item_slot) != EquipBag)
                {
                    return;
                }
                int target = req.target_slot;
                if (target == InvalidSlot || BagOf(target) != MainBag || target >= Slot(MainBag, role.BagSize) || ItemAt(role, target) != null)
                {
                    target = FirstFreeSlot(role, MainBag);
                }
                if (target == InvalidSlot)
                {
                    Error(session, ErrorBagFull);
                    return;
                }
                MoveItem(session, item, target);
                if (IsRed(item))
                {
                    SendRedParts(session);
                }
            }
        }

        /// <summary>
        /// The whole stack sells for Price each, when the table's IsSold is 0.
        /// </summary>
        private void Sell(GameSession session, C2SItemSell req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = FindItem(role, req.item_id);
                if (item == null || BagOf(item.item_slot) != MainBag)
                {
                    return;
                }
                int index = item.item_data.item_index;
                if (Tables.Item.Int(index, "IsSold") != 0)
                {
                    Error(session, ErrorNotSold);
                    return;
                }
                long price = (long)Tables.Item.Int(index, "Price") * item.item_data.quantity;
                TakeItem(session, item, item.item_data.quantity, false);
                SetMoney(session, role.Money + price);
            }
        }

        private void Delete(GameSession session, long itemId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = FindItem(role, itemId);
                if (item == null || BagOf(item.item_slot) == EquipBag)
                {
                    return;
                }
                if (Tables.Item.Int(item.item_data.item_index, "IsDesert") != 0)
                {
                    Error(session, ErrorNotDeleted);
                    return;
                }
                TakeItem(session, item, item.item_data.quantity, true);
            }
        }

        /// <summary>
        /// The bag's stacks of one index are merged up to StackSum, then every item is laid in
        /// index order from the first slot on, as the client's NeedRearrange expects.
        /// </summary>
        private void Rearrange(GameSession session, int bag)
        {
            Role role = session.Role;
            if (role == null || bag == EquipBag)
            {
                return;
            }
            lock (role)
            {
                List<S2CInventoryAddItem> items = role.Items.FindAll(i => BagOf(i.item_slot) == bag);
                items.Sort((a, b) => a.item_data.item_index != b.item_data.item_index ? a.item_data.item_index.CompareTo(b.item_data.item_index) : a.item_slot.CompareTo(b.item_slot));
                for (int i = 0; i < items.Count; i++)
                {
                    S2CInventoryAddItem into = items[i];
                    int stack = FixStack(Tables.Item.Int(into.item_data.item_index, "StackSum"));
                    while (i + 1 < items.Count && items[i + 1].item_data.item_index == into.item_data.item_index && into.item_data.quantity < stack)
                    {
                        S2CInventoryAddItem from = items[i + 1];
                        int move = Math.Min(from.item_data.quantity, stack - into.item_data.quantity);
                        SetQuantity(session, into, into.item_data.quantity + move);
                        if (move == from.item_data.quantity)
                        {
                            TakeItem(session, from, move, true);
                            items.RemoveAt(i + 1);
                        }
                        else
                        {
                            SetQuantity(session, from, from.item_data.quantity - move);
                        }
                    }
                }
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].item_slot != Slot(bag, i))
                    {
                        MoveItem(session, items[i], Slot(bag, i));
                    }
                }
            }
        }

        /// <summary>
        /// Each opening adds the asked slots and costs (openings so far + 1) x BagCost diamonds,
        /// as the client's ItemCell.CostNumber shows it.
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
                int cost = (role.BagOpens + 1) * Tables.GameConfig.IntBy("Name", "BagCost", "Param");
                if (!PayDiamond(session, cost))
                {
                    return;
                }
                role.BagOpens++;
                role.BagSize += slots;
                PBCount opens = new PBCount();
                opens.id = CountOpenBag;
                opens.count = role.BagOpens;
                session.Send(NetOpcodes_S2CEnum.S2C_DATA_COUNT, opens);
                PBInt size = new PBInt();
                size.int_value = role.BagSize;
                session.Send(NetOpcodes_S2CEnum.S2C_INCREASE_BAG, size);
            }
        }
    }
}

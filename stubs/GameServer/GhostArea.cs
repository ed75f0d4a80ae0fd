// A plain stand-in for the game's servers: the souls (ghosts) of the soul bag sent to fight, called back, released, tamed, merged and broken.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        //--- the soul on show beside the role (its item id, 0 none)
        public long ShownSoul;
    }

    /// <summary>
    /// A soul of the soul bag (bag 5) fights while its item data holds e=1. The role has one
    /// soul slot for each GameConfig row 200 to 203 whose Param its level reaches, as the soul
    /// screen's tips read them. A tame pays the ItemNum stones (ItemID) of the Soul_Star row of the
    /// soul's quality value (q=, 10 unless set) and turns the soul into its Soul row's StarID soul,
    /// a star up, below its MaxStar. A merge feeds souls that neither fight nor are the target into
    /// it: the GodCord gold of the target's Soul_Level row for each, their rows' Expfusion into its
    /// exp, which raises its level by the Explvlup of each row passed. A soul of the bag is put on
    /// show (0: none). A Shop_SoulShow row's ItemId is the fragment of its CardID's soul: a soul whose Soul row asks
    /// ActivateNum fragments wakes from them into the soul bag.
    /// </summary>
    public class GhostArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoSoulSlot = -107301;
        public const int ErrorTameShort = -107302;
        public const int ErrorBreakShort = -107303;
        public const int ErrorFragmentsShort = -107304;

        public const int GhostBag = 5;
        public const int FunctionGhost = 800;

        private Random m_Random = new Random();

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_SOUL_DISPLAY] = (s, b) => Display(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_EQUIP] = (s, b) => Equip(s, Serializer.Deserialize<PBLong>(b).long_value, true);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_EQUIP_OFF] = (s, b) => Equip(s, Serializer.Deserialize<PBLong>(b).long_value, false);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_DELETE] = (s, b) => Delete(s, Serializer.Deserialize<C2SSoulDelete>(b).itemId);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_TAME] = (s, b) => Tame(s, Serializer.Deserialize<C2SSoulTame>(b).item_id);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_MERGE] = (s, b) => Merge(s, Serializer.Deserialize<C2SSoulMerge>(b));
            routes[NetOpcodes_C2SEnum.C2S_SOUL_BREAK] = (s, b) => Break(s, Serializer.Deserialize<C2SSoulBreak>(b));
            routes[NetOpcodes_C2SEnum.C2S_SOUL_INHERIT] = (s, b) => Inherit(s, Serializer.Deserialize<C2SSoulInherit>(b));
            routes[NetOpcodes_C2SEnum.C2S_SOUL_FRAGMENT_INFO] = (s, b) => FragmentInfo(s);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_FRAGMENT_ACTIVATE] = (s, b) => Activate(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_QUERY_POWER] = (s, b) => QueryPower(s, Serializer.Deserialize<C2SSoulQueryPower>(b).item_ids);
        }

        /// <summary>
        /// The power of each soul asked for that the role holds: the stand-in keeps no combat power, so 0.
        /// </summary>
        private void QueryPower(GameSession session, List<long> itemIds)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CSoulQueryPower msg = new S2CSoulQueryPower();
            itemIds.FindAll(id => BagArea.FindItem(session.Role, id) != null).ForEach(id => msg.itemCombatPowers.Add(new PBItemCombatPower() { item_id = id }));
            session.Send(NetOpcodes_S2CEnum.S2C_SOUL_QUERY_POWER, msg);
        }

        internal static bool Equipped(S2CInventoryAddItem item)
        {
            return Array.IndexOf(item.item_data.data.Split('#'), "e=1") >= 0;
        }

        private static int SoulSlots(Role role)
        {
            int slots = 0;
            for (int id = 200; id <= 203; id++)
            {
                if (Tables.GameConfig.Has(id) && role.Level >= Tables.GameConfig.Int(id, "Param"))
                {
                    slots++;
                }
            }
            return slots;
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.equip_soul = role.ShownSoul;
        }

        private static PBSoulFagment Fragments(Role role, int item)
        {
            PBSoulFagment fragment = new PBSoulFagment();
            fragment.item_id = item;
            fragment.item_count = BagArea.CountItems(role, item);
            return fragment;
        }

        private void FragmentInfo(GameSession session)
        {
            Tables show = Tables.Get("Shop_SoulShow");
            S2CSoulFagmentInfo info = new S2CSoulFagmentInfo();
            show.Ids.ForEach(id => info.item.Add(Fragments(session.Role, show.Int(id, "ItemId"))));
            session.Send(NetOpcodes_S2CEnum.S2C_SOUL_FRAGMENT_INFO, info);
        }

        private void Activate(GameSession session, int soul)
        {
            Role role = session.Role;
            Tables souls = Tables.Get("Soul");
            Tables show = Tables.Get("Shop_SoulShow");
            int row = souls.Has(soul) ? show.Find("CardID", souls.Int(soul, "CardID")) : -1;
            if (role == null || row < 0 || souls.Int(soul, "ActivateNum") <= 0)
            {
                return;
            }
            lock (role)
            {
                int slot = BagArea.InvalidSlot;
                for (int n = role.BagSize - 1; n >= 0; n--)
                {
                    slot = BagArea.ItemAt(role, BagArea.Slot(GhostBag, n)) == null ? BagArea.Slot(GhostBag, n) : slot;
                }
                if (slot == BagArea.InvalidSlot)
                {
                    Error(session, BagArea.ErrorBagFull);
                    return;
                }
                if (!BagArea.TakeItems(session, show.Int(row, "ItemId"), souls.Int(soul, "ActivateNum")))
                {
                    Error(session, ErrorFragmentsShort);
                    return;
                }
                S2CInventoryAddItem item = BagArea.NewItem(role, soul, 1, slot, string.Empty);
                role.Items.Add(item);
                session.Send(NetOpcodes_S2CEnum.S2C_INVENTORY_CREATE_ITEM, item);
                session.Send(NetOpcodes_S2CEnum.S2C_SOUL_FRAGMENT_UPDATE, Fragments(role, show.Int(row, "ItemId")));
            }
        }

        private void Display(GameSession session, long itemId)
        {
            S2CInventoryAddItem item = session.Role == null || itemId == 0 ? null : BagArea.FindItem(session.Role, itemId);
            if (session.Role == null || itemId != 0 && (item == null || BagArea.BagOf(item.item_slot) != GhostBag))
            {
                return;
            }
            session.Role.ShownSoul = itemId;
            PBLong msg = new PBLong();
            msg.long_value = itemId;
            session.Send(NetOpcodes_S2CEnum.S2C_SOUL_DISPLAY, msg);
        }

        private void Equip(GameSession session, long itemId, bool on)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = BagArea.FindItem(role, itemId);
                if (item == null || BagArea.BagOf(item.item_slot) != GhostBag || Tables.Item.Int(item.item_data.item_index, "Function") != FunctionGhost || Equipped(item) == on)
                {
                    return;
                }
                if (on && role.Items.FindAll(i => BagArea.BagOf(i.item_slot) == GhostBag && Equipped(i)).Count >= SoulSlots(role))
                {
                    Error(session, ErrorNoSoulSlot);
                    return;
                }
                List<string> data = new List<string>(item.item_data.data.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries));
                data.RemoveAll(d => d.StartsWith("e="));
                data.Add(on ? "e=1" : "e=0");
                BagArea.SetItemData(session, item, string.Join("#", data));
                PBLong msg = new PBLong();
                msg.long_value = itemId;
                session.Send(on ? NetOpcodes_S2CEnum.S2C_GHOST_EQUIP_ON : NetOpcodes_S2CEnum.S2C_GHOST_EQUIP_OFF, msg);
            }
        }

        /// <summary>
        /// A soul that does not fight leaves the soul bag (the detail asks the player first) for
        /// the GetMoney gold of its level's Soul_Level row and QaMin to QaMax of the ItemID of its
        /// quality's Soul_Star row, as the detail's question tells.
        /// </summary>
        private void Delete(GameSession session, long itemId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = BagArea.FindItem(role, itemId);
                if (item == null || BagArea.BagOf(item.item_slot) != GhostBag || Equipped(item))
                {
                    return;
                }
                int level = 1, quality = 10;
                foreach (string d in item.item_data.data.Split('#'))
                {
                    if (d.StartsWith("lvl="))
                    {
                        level = int.Parse(d.Substring(4));
                    }
                    else if (d.StartsWith("q="))
                    {
                        quality = int.Parse(d.Substring(2));
                    }
                }
                BagArea.TakeItem(session, item, item.item_data.quantity, true);
                BagArea.SetMoney(session, role.Money + Tables.Get("Soul_Level").IntBy("Level", level.ToString(), "GetMoney"));
                Tables stars = Tables.Get("Soul_Star");
                int star = stars.Find("StarID", quality);
                if (star >= 0 && stars.Int(star, "QaMax") > 0)
                {
                    BagArea.GiveItem(session, stars.Int(star, "ItemID"), m_Random.Next(stars.Int(star, "QaMin"), stars.Int(star, "QaMax") + 1));
                }
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_GHOST_OPERATE_SUCCESS);
            }
        }

        private void Tame(GameSession session, long itemId)
        {
            Role role = session.Role;
            S2CInventoryAddItem item = role == null ? null : BagArea.FindItem(role, itemId);
            Tables souls = Tables.Get("Soul");
            if (item == null || BagArea.BagOf(item.item_slot) != GhostBag || souls.Int(item.item_data.item_index, "Star") >= souls.Int(item.item_data.item_index, "MaxStar")
                || !souls.Has(souls.Int(item.item_data.item_index, "StarID")))
            {
                return;
            }
            lock (role)
            {
                int quality = 10;
                foreach (string d in item.item_data.data.Split('#'))
                {
                    if (d.StartsWith("q="))
                    {
                        quality = int.Parse(d.Substring(2));
                    }
                }
                Tables stars = Tables.Get("Soul_Star");
                int star = stars.Find("StarID", quality);
                if (star < 0 || !BagArea.TakeItems(session, stars.Int(star, "ItemID"), stars.Int(star, "ItemNum")))
                {
                    Error(session, ErrorTameShort);
                    return;
                }
                item.item_data.item_index = souls.Int(item.item_data.item_index, "StarID");
                S2CSoulTame msg = new S2CSoulTame();
                msg.item_id = itemId;
                msg.soul_id = item.item_data.item_index;
                msg.data = item.item_data.data;
                session.Send(NetOpcodes_S2CEnum.S2C_SOUL_TAME, msg);
            }
        }

        /// <summary>
        /// The value of a key=value field of a soul's (or a god power's) data, or the default.
        /// </summary>
        internal static int DataOf(S2CInventoryAddItem item, string key, int value)
        {
            foreach (string d in item.item_data.data.Split('#'))
            {
                if (d.StartsWith(key + "="))
                {
                    value = int.Parse(d.Substring(key.Length + 1));
                }
            }
            return value;
        }

        /// <summary>
        /// The data with the key's field (key=value) set to the value, put last.
        /// </summary>
        internal static string WithData(string data, string key, object value)
        {
            List<string> fields = new List<string>(data.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries));
            fields.RemoveAll(d => d.StartsWith(key + "="));
            fields.Add(key + "=" + value);
            return string.Join("#", fields) + "#";
        }

        private void Merge(GameSession session, C2SSoulMerge req)
        {
            Role role = session.Role;
            S2CInventoryAddItem target = role == null ? null : BagArea.FindItem(role, req.item_id);
            if (target == null || BagArea.BagOf(target.item_slot) != GhostBag || req.merge_souls.Count == 0)
            {
                return;
            }
            lock (role)
            {
                List<S2CInventoryAddItem> fed = new List<S2CInventoryAddItem>();
                foreach (long id in req.merge_souls)
                {
                    S2CInventoryAddItem soul = BagArea.FindItem(role, id);
                    if (soul == null || soul == target || fed.Contains(soul) || BagArea.BagOf(soul.item_slot) != GhostBag || Equipped(soul))
                    {
                        return;
                    }
                    fed.Add(soul);
                }
                Tables levels = Tables.Get("Soul_Level");
                int level = DataOf(target, "lvl", 1);
                if (!BagArea.PayMoney(session, levels.IntBy("Level", level.ToString(), "GodCord") * fed.Count))
                {
                    return;
                }
                int exp = DataOf(target, "exp", 0);
                foreach (S2CInventoryAddItem soul in fed)
                {
                    exp += levels.IntBy("Level", DataOf(soul, "lvl", 1).ToString(), "Expfusion");
                    BagArea.TakeItem(session, soul, soul.item_data.quantity, true);
                }
                for (int up = levels.IntBy("Level", level.ToString(), "Explvlup"); up > 0 && exp >= up; up = levels.IntBy("Level", level.ToString(), "Explvlup"))
                {
                    exp -= up;
                    level++;
                }
                BagArea.SetItemData(session, target, WithData(WithData(target.item_data.data, "lvl", level), "exp", exp));
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_SOUL_MERGE);
            }
        }

        /// <summary>
        /// An inherit (the detail's inherit panel, which asks first) swaps the souls, and so the
        /// stars, of the soul on show and a picked one whose Soul row may change, for Soul_Config's
        /// ChangeCord diamonds; each keeps its level, exp and breaks.
        /// </summary>
        private void Inherit(GameSession session, C2SSoulInherit req)
        {
            Role role = session.Role;
            S2CInventoryAddItem src = role == null ? null : BagArea.FindItem(role, req.src_item_id);
            S2CInventoryAddItem dest = role == null ? null : BagArea.FindItem(role, req.dest_item_id);
            Tables souls = Tables.Get("Soul");
            if (src == null || dest == null || src == dest || BagArea.BagOf(src.item_slot) != GhostBag || BagArea.BagOf(dest.item_slot) != GhostBag
                || souls.Int(dest.item_data.item_index, "ChangeOK") != 1)
            {
                return;
            }
            lock (role)
            {
                if (!BagArea.PayDiamond(session, Tables.Get("Soul_Config").Int(1, "ChangeCord")))
                {
                    return;
                }
                int soul = src.item_data.item_index;
                src.item_data.item_index = dest.item_data.item_index;
                dest.item_data.item_index = soul;
                S2CSoulInherit msg = new S2CSoulInherit();
                msg.src_item_id = src.item_id;
                msg.dest_item_id = dest.item_id;
                msg.src_soul_id = src.item_data.item_index;
                msg.dest_soul_id = dest.item_data.item_index;
                session.Send(NetOpcodes_S2CEnum.S2C_GHOST_HERITAGE, msg);
            }
        }

        /// <summary>
        /// A break raises the soul's break level (b=) by one for the Soul_Break row of its Soul
        /// Quality and the next level: paid in souls (type 0: NeedSoulNum of the same soul that
        /// neither fight nor are broken) or in stones (type 1: NeedItemNum of NeedItem and
        /// NeedItemNum_1 of NeedItem_1 from the main bag).
        /// </summary>
        private void Break(GameSession session, C2SSoulBreak req)
        {
            Role role = session.Role;
            S2CInventoryAddItem item = role == null ? null : BagArea.FindItem(role, req.item_id);
            if (item == null || BagArea.BagOf(item.item_slot) != GhostBag)
            {
                return;
            }
            lock (role)
            {
                Tables breaks = Tables.Get("Soul_Break");
                int level = DataOf(item, "b", 0) + 1;
                int quality = Tables.Get("Soul").Int(item.item_data.item_index, "Quality");
                int row = breaks.Ids.Find(id => breaks.Int(id, "Quality") == quality && breaks.Int(id, "Level") == level);
                if (row == 0)
                {
                    return;
                }
                List<S2CInventoryAddItem> souls = role.Items.FindAll(i => i != item && i.item_data.item_index == item.item_data.item_index
                    && BagArea.BagOf(i.item_slot) == GhostBag && !Equipped(i) && DataOf(i, "b", 0) == 0);
                int need = breaks.Int(row, "NeedSoulNum");
                if (req.break_type == 0 ? souls.Count < need
                    : BagArea.CountItems(role, breaks.Int(row, "NeedItem")) < breaks.Int(row, "NeedItemNum") || BagArea.CountItems(role, breaks.Int(row, "NeedItem_1")) < breaks.Int(row, "NeedItemNum_1"))
                {
                    Error(session, ErrorBreakShort);
                    return;
                }
                if (req.break_type == 0)
                {
                    souls.GetRange(0, need).ForEach(soul => BagArea.TakeItem(session, soul, soul.item_data.quantity, true));
                }
                else
                {
                    BagArea.TakeItems(session, breaks.Int(row, "NeedItem"), breaks.Int(row, "NeedItemNum"));
                    BagArea.TakeItems(session, breaks.Int(row, "NeedItem_1"), breaks.Int(row, "NeedItemNum_1"));
                }
                BagArea.SetItemData(session, item, WithData(item.item_data.data, "b", level));
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_GHOST_BREAK);
            }
        }
    }
}

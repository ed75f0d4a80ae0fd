// A plain stand-in for the game's servers: the magic rings (element upgrades) and breaking gems into ring essence, by the shipped ring tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        public List<PBRing> Rings;
    }

    /// <summary>
    /// Each Ring row is a ring of slot 0 with one element per Compositor of its Ring_Element rows,
    /// all at level 1. An upgrade pays the element's row's Use of the essence (Ring_config row 1's
    /// ItemID), or its Xcost diamonds, and adds Use exp; at the row's Exp the element goes up a
    /// level while a row of that level exists. Breaking a gem takes the whole stack for Anima
    /// (its Ring_Gem row) essence each; a gem the role lacks or without a row is refused.
    /// </summary>
    public class RingArea : RequestArea
    {
        public const int ErrorUpgradeShort = -107901;
        public const int ErrorNotBreakable = -107902;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_RING_INFO] = (s, b) => Info(s);
            routes[NetOpcodes_C2SEnum.C2S_RING_ELEMENT_UPGRADE] = (s, b) => Upgrade(s, Serializer.Deserialize<C2SRingElemUpgrade>(b));
            routes[NetOpcodes_C2SEnum.C2S_RING_BREAK_GEM] = (s, b) => BreakGem(s, Serializer.Deserialize<PBLong>(b));
        }

        private static int ElementRow(int ring, int compositor, int level)
        {
            Tables elements = Tables.Get("Ring_Element");
            return elements.Ids.Find(id => elements.Int(id, "Type") == ring && elements.Int(id, "Compositor") == compositor && elements.Int(id, "Level") == level);
        }

        private static List<PBRing> RingsOf(Role role)
        {
            if (role.Rings == null)
            {
                role.Rings = new List<PBRing>();
                foreach (int id in Tables.Get("Ring").Ids)
                {
                    PBRing ring = new PBRing();
                    ring.id = id;
                    ring.level = 1;
                    for (int pos = 1; ElementRow(id, pos, 1) != 0; pos++)
                    {
                        PBRingElem elem = new PBRingElem();
                        elem.id = pos;
                        elem.pos = pos;
                        elem.level = 1;
                        ring.elem_list.Add(elem);
                    }
                    role.Rings.Add(ring);
                }
            }
            return role.Rings;
        }

        private void Info(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CRingInfo msg = new S2CRingInfo();
            msg.ring_list.AddRange(RingsOf(session.Role));
            session.Send(NetOpcodes_S2CEnum.S2C_ENTER_MAGIC_RING_PANEL, msg);
        }

        private void Upgrade(GameSession session, C2SRingElemUpgrade req)
        {
            if (session.Role == null)
            {
                return;
            }
            PBRing ring = RingsOf(session.Role).Find(r => r.id == req.ring_id && r.slot == req.slot);
            PBRingElem elem = ring == null ? null : ring.elem_list.Find(e => e.id == req.ring_element_id);
            int row = elem == null ? 0 : ElementRow(ring.id, elem.pos, elem.level);
            if (row == 0 || ElementRow(ring.id, elem.pos, elem.level + 1) == 0)
            {
                return;
            }
            Tables elements = Tables.Get("Ring_Element");
            int use = elements.Int(row, "Use");
            if (req.use_diamond)
            {
                if (!BagArea.PayDiamond(session, elements.Int(row, "Xcost")))
                {
                    return;
                }
            }
            else if (!BagArea.TakeItems(session, Tables.Get("Ring_config").Int(1, "ItemID"), use))
            {
                Error(session, ErrorUpgradeShort);
                return;
            }
            elem.cur_exp += use;
            while (row != 0 && elem.cur_exp >= elements.Int(row, "Exp") && ElementRow(ring.id, elem.pos, elem.level + 1) != 0)
            {
                elem.cur_exp -= elements.Int(row, "Exp");
                elem.level++;
                row = ElementRow(ring.id, elem.pos, elem.level);
            }
            ring.level = ring.elem_list.ConvertAll(e => e.level).Min();
            S2CRingUpdate msg = new S2CRingUpdate();
            msg.add_exp = use;
            msg.ring = ring;
            session.Send(NetOpcodes_S2CEnum.S2C_MAGIC_RING_UP, msg);
        }

        private void BreakGem(GameSession session, PBLong req)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CInventoryAddItem gem = BagArea.FindItem(session.Role, req.long_value);
            Tables gems = Tables.Get("Ring_Gem");
            if (gem == null || !gems.Has(gem.item_data.item_index))
            {
                Error(session, ErrorNotBreakable);
                return;
            }
            int essence = gems.Int(gem.item_data.item_index, "Anima") * gem.item_data.quantity;
            if (!BagArea.GiveItem(session, Tables.Get("Ring_config").Int(1, "ItemID"), essence))
            {
                return;
            }
            BagArea.TakeItem(session, gem, gem.item_data.quantity, true);
            PBInt msg = new PBInt();
            msg.int_value = essence;
            session.Send(NetOpcodes_S2CEnum.S2C_BREAK_DIAMOND, msg);
        }
    }
}

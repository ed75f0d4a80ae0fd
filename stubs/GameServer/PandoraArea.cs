// A plain stand-in for the game's servers: the Pandora box (put bag stacks in, take them out, add diamonds, smelt), by the shipped Gods_Ebox table.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        public PBPandoraBoxSmelt Pandora;
    }

    /// <summary>
    /// The box has input slots 0..2 and the result slot 3. A stack put in leaves the bag whole;
    /// taken out (item -1; pos -1 for all) it goes back. Smelting makes one of the Output of the
    /// first input's Gods_Ebox row when the inputs' Evalue times count add up to the Output's own
    /// Evalue (the standard value); the inputs are spent. With a Kind 2 input in, diamonds may be
    /// added: the n-th add costs the Cost of the row of Times n (none or 0: the highest Cost), and
    /// each diamond added counts one to the value; a smelt spends them too.
    /// </summary>
    public class PandoraArea : RequestArea
    {
        public const int ErrorSmeltShort = -107911;
        public const int ResultPos = 3;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_PANDORABOX_OPEN] = (s, b) => Send(s, NetOpcodes_S2CEnum.S2C_MAGIC_BOX_OPEN);
            routes[NetOpcodes_C2SEnum.C2S_PANDORABOX_CHANGE] = (s, b) => Change(s, Serializer.Deserialize<C2SPandoraBoxAddItem>(b));
            routes[NetOpcodes_C2SEnum.C2S_PANDORABOX_SMELT] = (s, b) => Smelt(s);
            routes[NetOpcodes_C2SEnum.C2S_PANDORABOX_ADD_DIAMOND] = (s, b) => AddDiamond(s);
        }

        private static PBPandoraBoxSmelt BoxOf(Role role)
        {
            if (role.Pandora == null)
            {
                role.Pandora = new PBPandoraBoxSmelt();
                for (int pos = 0; pos <= ResultPos; pos++)
                {
                    PBPandoraBoxItem item = new PBPandoraBoxItem();
                    item.pos = pos;
                    role.Pandora.items.Add(item);
                }
            }
            Tables box = Tables.Get("Gods_Ebox");
            PBPandoraBoxItem first = role.Pandora.items[0];
            role.Pandora.standardValue = box.Int(box.Int(first.item_id, "Output"), "Evalue");
            role.Pandora.totalValue = role.Pandora.diamond;
            for (int pos = 0; pos < ResultPos; pos++)
            {
                PBPandoraBoxItem item = role.Pandora.items[pos];
                role.Pandora.totalValue += box.Int(item.item_id, "Evalue") * item.item_num;
            }
            return role.Pandora;
        }

        private static void Send(GameSession session, int opcode)
        {
            if (session.Role != null)
            {
                session.Send(opcode, BoxOf(session.Role));
            }
        }

        private static void TakeOut(GameSession session, PBPandoraBoxItem item)
        {
            if (item.item_id > 0 && BagArea.GiveItem(session, item.item_id, item.item_num, item.item_data ?? ""))
            {
                item.item_id = 0;
                item.item_num = 0;
                item.item_data = null;
            }
        }

        private void Change(GameSession session, C2SPandoraBoxAddItem req)
        {
            if (session.Role == null)
            {
                return;
            }
            List<PBPandoraBoxItem> items = BoxOf(session.Role).items;
            if (req.item_id == -1)
            {
                items.FindAll(i => req.pos == -1 || i.pos == req.pos).ForEach(i => TakeOut(session, i));
            }
            else
            {
                S2CInventoryAddItem stack = BagArea.FindItem(session.Role, req.item_id);
                PBPandoraBoxItem slot = items.Find(i => i.pos == req.pos && i.pos != ResultPos && i.item_id <= 0);
                if (stack == null || slot == null || !Tables.Get("Gods_Ebox").Has(stack.item_data.item_index))
                {
                    return;
                }
                slot.item_id = stack.item_data.item_index;
                slot.item_num = stack.item_data.quantity;
                slot.item_data = stack.item_data.data;
                BagArea.TakeItem(session, stack, stack.item_data.quantity, false);
            }
            Send(session, NetOpcodes_S2CEnum.S2C_MAGIC_BOX_DRAG);
        }

        private void Smelt(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            PBPandoraBoxSmelt box = BoxOf(session.Role);
            PBPandoraBoxItem result = box.items[ResultPos];
            if (box.standardValue <= 0 || box.totalValue < box.standardValue || result.item_id > 0)
            {
            Error(session, ErrorSmeltShort);
                return;
            }
            result.item_id = Tables.Get("Gods_Ebox").Int(box.items[0].item_id, "Output");
            result.item_num = 1;
            for (int pos = 0; pos < ResultPos; pos++)
            {
                box.items[pos].item_id = 0;
                box.items[pos].item_num = 0;
                box.items[pos].item_data = null;
            }
            box.diamond = 0;
            box.add_diamond_count = 0;
            Send(session, NetOpcodes_S2CEnum.S2C_MAGIC_BOX_COMPOSE);
        }

        private void AddDiamond(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            Tables table = Tables.Get("Gods_Ebox");
            PBPandoraBoxSmelt box = BoxOf(session.Role);
            if (!box.items.Exists(i => i.pos != ResultPos && table.Has(i.item_id) && table.Int(i.item_id, "Kind") == 2))
            {
                return;
            }
            int cost = 0;
            int max = 0;
            foreach (int id in table.Ids)
            {
                max = Math.Max(max, table.Int(id, "Cost"));
                if (table.Int(id, "Times") == box.add_diamond_count + 1)
                {
                    cost = table.Int(id, "Cost");
                }
            }
            cost = cost > 0 ? cost : max;
            if (!BagArea.PayDiamond(session, cost))
            {
                return;
            }
            box.diamond += cost;
            box.add_diamond_count++;
            S2CPandoraBoxAddDiamond msg = new S2CPandoraBoxAddDiamond();
            msg.diamond = box.diamond;
            msg.times = box.add_diamond_count;
            session.Send(NetOpcodes_S2CEnum.S2C_MAGIC_BOX_ADD, msg);
        }
    }
}

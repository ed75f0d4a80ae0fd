// A plain stand-in for the game's servers: the fairies (unlock, star-up, equipment craft and level-up) and the heaven tree, by the shipped Fairy, Fairy_Steps, Fairy_Level, Fairy_Equip and Tree tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        //--- the first role to wake each fairy, and the day, for the fairy temple
        public Dictionary<int, PBFairyRank> FairyFirsts = new Dictionary<int, PBFairyRank>();
    }

    public partial class Role
    {
        public List<PBFairy> Fairies = new List<PBFairy>();
        //--- the fairy following the role (0: none) and the fairy called at each of the three places (0: none)
        public int FairyDisplay;
        public int[] FairyCalls = new int[3];
        //--- the heaven tree's Tree_Level row and its exp
        public int TreeLevel;
        public int TreeExp;
    }

    /// <summary>
    /// A fairy unlocks at star 1 for its Fairy row's ItemNum of ItemId from the bag; it rises a
    /// star for the ItemNum of ItemId on its Fairy_Steps row of the star it has, while a row for
    /// the next star exists. An own fairy follows the role (one at a time) until called off, and
    /// is called at one of three places (leaving the one it had). The equipment its next level needs
    /// (Fairy_Level's Equip_POS of level + 1) goes on at its place from the fairy bag; with all of
    /// them on, the fairy rises that level (its equipment spent). A Fairy_Equip piece of Scene_Id
    /// below 0 is crafted in the fairy bag from its Equip_N pieces, EquipNum_N each. The temple
    /// names the first role to wake each fairy and the day.
    /// </summary>
    public class FairyArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorFairyCost = -107201;
        public const int FairyBag = 9;

        private Random m_Random = new Random();

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_FAIRY] = (s, b) => Get(s);
            routes[NetOpcodes_C2SEnum.C2S_FAIRY_ADD] = (s, b) => Add(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_FAIRY_STAR_UP] = (s, b) => StarUp(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_FAIRY_DISPLAY] = (s, b) => Display(s, Serializer.Deserialize<PBInt>(b).int_value, true);
            routes[NetOpcodes_C2SEnum.C2S_FAIRY_DISPLAY_OFF] = (s, b) => Display(s, Serializer.Deserialize<PBInt>(b).int_value, false);
            routes[NetOpcodes_C2SEnum.C2S_FAIRY_EQUIP_PUTON] = (s, b) => PutOn(s, Serializer.Deserialize<PBFairyEquipPutOn>(b));
            routes[NetOpcodes_C2SEnum.C2S_FAIRY_SKILL_EQUIP] = (s, b) => Call(s, Serializer.Deserialize<PBFairyCall>(b));
            routes[NetOpcodes_C2SEnum.C2S_FAIRY_TREE_ADD_EXP] = (s, b) => TreeAddExp(s);
            routes[NetOpcodes_C2SEnum.C2S_FAIRY_EQUIP_LEVELUP] = (s, b) => LevelUp(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_FAIRY_EQUIP_CRAFT] = (s, b) => Craft(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_FAIRY_RANK] = (s, b) => Rank(s);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                data.role_attr.fairy_display_id = role.FairyDisplay;
            }
        }

        private static PBIntList Calls(Role role)
        {
            PBIntList calls = new PBIntList();
            calls.item.AddRange(role.FairyCalls);
            return calls;
        }

        private static int StepRow(int fairyId, int star)
        {
            Tables steps = Tables.Get("Fairy_Steps");
            return steps.Ids.Find(id => steps.Int(id, "FairyId") == fairyId && steps.Int(id, "Steps") == star);
        }

        private void Get(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CFairy msg = new S2CFairy();
                msg.fairys.AddRange(role.Fairies);
                msg.tree_index_id = role.TreeLevel;
                msg.exp = role.TreeExp;
                session.Send(NetOpcodes_S2CEnum.S2C_FAIRY_INFO, msg);
                session.Send(NetOpcodes_S2CEnum.S2C_FAIRY_SKILL_LIST, Calls(role));
            }
        }

        private void Add(GameSession session, int fairyId)
        {
            Role role = session.Role;
            Tables fairy = Tables.Get("Fairy");
            if (role == null || !fairy.Has(fairyId))
            {
                return;
            }
            lock (role)
            {
                if (role.Fairies.Exists(f => f.fairy_id == fairyId))
                {
                    return;
                }
                if (!BagArea.TakeItems(session, fairy.Int(fairyId, "ItemId"), fairy.Int(fairyId, "ItemNum")))
                {
                    Error(session, ErrorFairyCost);
                    return;
                }
                PBFairy added = new PBFairy();
                added.fairy_id = fairyId;
                added.star = 1;
                role.Fairies.Add(added);
                lock (State.FairyFirsts)
                {
                    if (!State.FairyFirsts.ContainsKey(fairyId))
                    {
                        PBFairyRank first = new PBFairyRank();
                        first.fairy_id = fairyId;
                        first.role_name = role.Name;
                        first.date = DateTime.Now.ToString("yyyy-MM-dd");
                        State.FairyFirsts[fairyId] = first;
                    }
                }
                session.Send(NetOpcodes_S2CEnum.S2C_FAIRY_ADD, added);
            }
        }

        private void StarUp(GameSession session, int fairyId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                PBFairy fairy = role.Fairies.Find(f => f.fairy_id == fairyId);
                if (fairy == null || StepRow(fairyId, fairy.star + 1) == 0)
                {
                    return;
                }
                Tables steps = Tables.Get("Fairy_Steps");
                int row = StepRow(fairyId, fairy.star);
                if (!BagArea.TakeItems(session, steps.Int(row, "ItemId"), steps.Int(row, "ItemNum")))
                {
                    Error(session, ErrorFairyCost);
                    return;
                }
                fairy.star++;
                session.Send(NetOpcodes_S2CEnum.S2C_FAIRY_STAR_UP, fairy);
            }
        }

        private void Display(GameSession session, int fairyId, bool on)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                if (on ? !role.Fairies.Exists(f => f.fairy_id == fairyId) : role.FairyDisplay != fairyId)
                {
                    return;
                }
                role.FairyDisplay = on ? fairyId : 0;
                PlayerAttr player = new PlayerAttr();
                player.role_id = role.RoleId;
                player.fairy_display_id = role.FairyDisplay;
                session.Send(NetOpcodes_S2CEnum.S2C_FAIRY_DISPLAY, player);
            }
        }

        private void Call(GameSession session, PBFairyCall call)
        {
            Role role = session.Role;
            if (role == null || call.pos < 0 || call.pos >= 3)
            {
                return;
            }
            lock (role)
            {
                if (!role.Fairies.Exists(f => f.fairy_id == call.fairy_id))
                {
                    return;
                }
                for (int i = 0; i < role.FairyCalls.Length; i++)
                {
                    if (role.FairyCalls[i] == call.fairy_id)
                    {
                        role.FairyCalls[i] = 0;
                    }
                }
                role.FairyCalls[call.pos] = call.fairy_id;
                session.Send(NetOpcodes_S2CEnum.S2C_FAIRY_SKILL_LIST, Calls(role));
            }
        }

        private void PutOn(GameSession session, PBFairyEquipPutOn putOn)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                PBFairy fairy = role.Fairies.Find(f => f.fairy_id == putOn.fairy_id);
                Tables level = Tables.Get("Fairy_Level");
                if (fairy == null || !level.Has(fairy.level + 1) || level.Int(fairy.level + 1, "Equip_" + putOn.pos) != putOn.equip_id
                    || fairy.equipItems.Exists(e => e.pos == putOn.pos))
                {
                    return;
                }
                if (!BagArea.TakeItems(session, putOn.equip_id, 1, FairyBag))
                {
                    Error(session, ErrorFairyCost);
                    return;
                }
                PBFairyEquipItem equip = new PBFairyEquipItem();
                equip.equip_id = putOn.equip_id;
                equip.pos = putOn.pos;
                fairy.equipItems.Add(equip);
                session.Send(NetOpcodes_S2CEnum.S2C_FAIRY_EQUIP_PUT_ON, putOn);
            }
        }

        private void Rank(GameSession session)
        {
            S2CFairyRank msg = new S2CFairyRank();
            lock (State.FairyFirsts)
            {
                msg.fairyRank.AddRange(State.FairyFirsts.Values);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FAIRY_RANK, msg);
        }

        private void LevelUp(GameSession session, int fairyId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                PBFairy fairy = role.Fairies.Find(f => f.fairy_id == fairyId);
                Tables level = Tables.Get("Fairy_Level");
                if (fairy == null || !level.Has(fairy.level + 1))
                {
                    return;
                }
                for (int pos = 0; level.Fields.Contains("Equip_" + pos); pos++)
                {
                    if (!fairy.equipItems.Exists(e => e.pos == pos))
                    {
                        Error(session, ErrorFairyCost);
                        return;
                    }
                }
                fairy.level++;
                fairy.equipItems.Clear();
                session.Send(NetOpcodes_S2CEnum.S2C_FAIRY_EQUIP_LEVEL_UP, fairy);
            }
        }

        private void Craft(GameSession session, int equipId)
        {
            Role role = session.Role;
            Tables equips = Tables.Get("Fairy_Equip");
            if (role == null || !equips.Has(equipId) || equips.Int(equipId, "Scene_Id") >= 0)
            {
                return;
            }
            lock (role)
            {
                int slot = BagArea.Slot(FairyBag, 0);
                while (BagArea.ItemAt(role, slot) != null && slot < BagArea.Slot(FairyBag, role.BagSize))
                {
                    slot++;
                }
                for (int i = 0; equips.Fields.Contains("Equip_" + i); i++)
                {
                    int part = equips.Int(equipId, "Equip_" + i);
                    if (part > 0 && BagArea.CountItems(role, part, FairyBag) < equips.Int(equipId, "EquipNum_" + i))
                    {
                        Error(session, ErrorFairyCost);
                        return;
                    }
                }
                if (slot == BagArea.Slot(FairyBag, role.BagSize))
                {
                    Error(session, BagArea.ErrorBagFull);
                    return;
                }
                for (int i = 0; equips.Fields.Contains("Equip_" + i); i++)
                {
                    if (equips.Int(equipId, "Equip_" + i) > 0)
                    {
                        BagArea.TakeItems(session, equips.Int(equipId, "Equip_" + i), equips.Int(equipId, "EquipNum_" + i), FairyBag);
                    }
                }
                S2CInventoryAddItem item = BagArea.NewItem(role, equipId, 1, slot, "");
                role.Items.Add(item);
                session.Send(NetOpcodes_S2CEnum.S2C_INVENTORY_CREATE_ITEM, item);
                PBInt crafted = new PBInt();
                crafted.int_value = equipId;
                session.Send(NetOpcodes_S2CEnum.S2C_FAIRY_EQUIP_CRAFT, crafted);
            }
        }

        /// <summary>
        /// A watering of the heaven tree costs its Tree_Level row's Money gold and Renown fame and
        /// adds its Exp times the Zoom of a Tree_Pro row drawn by Weigh; at Exp_Level the tree goes
        /// to its NextId row (the fairy info sent again), and the last row takes no more.
        /// </summary>
        private void TreeAddExp(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                Tables levels = Tables.Get("Tree_Level");
                int next = levels.Int(role.TreeLevel, "NextId");
                if (next <= 0 && role.TreeExp >= levels.Int(role.TreeLevel, "Exp_Level") || !BagArea.PayMoney(session, levels.Int(role.TreeLevel, "Money")))
                {
                    return;
                }
                Tables pros = Tables.Get("Tree_Pro");
                int weight = 0;
                pros.Ids.ForEach(id => weight += pros.Int(id, "Weigh"));
                int draw = m_Random.Next(weight);
                int pro = pros.Ids.Find(id => (draw -= pros.Int(id, "Weigh")) < 0);
                float zoom;
                float.TryParse(pros.Str(pro, "Zoom"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out zoom);
                role.TreeExp += (int)Math.Floor(levels.Int(role.TreeLevel, "Exp") * zoom + 0.5f);
                S2CTreeExp msg = new S2CTreeExp();
                msg.exp = role.TreeExp;
                msg.pro_id = pro;
                session.Send(NetOpcodes_S2CEnum.S2C_FAIRY_TREE_ADD_EXP, msg);
                if (next > 0 && role.TreeExp >= levels.Int(role.TreeLevel, "Exp_Level"))
                {
                    role.TreeExp -= levels.Int(role.TreeLevel, "Exp_Level");
                    role.TreeLevel = next;
                    Get(session);
                }
            }
        }
    }
}

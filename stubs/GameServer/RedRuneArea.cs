// A plain stand-in for the game's servers: the red rune of a constellation, by the shipped Constellation, RuneEffect, runecord and Redrune tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        //--- the awoken red rune of each constellation
        public Dictionary<int, PBRedRuneSlot> RedRunes = new Dictionary<int, PBRedRuneSlot>();
    }

    /// <summary>
    /// A constellation whose Redrune is 1 wakes its red rune once every hole holds a rune of
    /// quality 6 or more with three attributes graded 5 or more (RuneEffect). The red rune then
    /// takes three pairs, each a Redrune group at the rune's level: the query offers every group
    /// of that level, a pick adds one not held. With three, a wash rolls the unlocked pairs anew
    /// for the diamonds of the runecord row of quality 7 and the locked count (two at most stay
    /// locked), and a level-up raises all pairs to the next level's rows for its UpConsume
    /// rune star power.
    /// </summary>
    public class RedRuneArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNotFit = -107511;
        public const int ErrorLockedTwo = -107512;

        public const int Pairs = 3;
        public const int RedQuality = 7;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_RED_RUNE_OPEN] = (s, b) => Open(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_RED_RUNE_QUERY_ATTR] = (s, b) => Query(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_RED_RUNE_PICK_UP_ATTR] = (s, b) => PickUp(s, Serializer.Deserialize<C2SRedRunePickUpAttr>(b));
            routes[NetOpcodes_C2SEnum.C2S_RED_RUNE_LOCK_ATTR] = (s, b) => Lock(s, Serializer.Deserialize<C2SRedRuneLockAttr>(b));
            routes[NetOpcodes_C2SEnum.C2S_RED_RUNE_WASH_ATTR] = (s, b) => Wash(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_RED_RUNE_LEVEL_UP] = (s, b) => LevelUp(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        /// <summary>
        /// The grade of an attribute value by the RuneEffect row of its effect and the rune's quality, or -1.
        /// </summary>
        private static int Grade(int quality, PBRuneAttr attr)
        {
            Tables effects = Tables.Get("RuneEffect");
            foreach (int id in effects.Ids)
            {
                if (effects.Int(id, "Effect") == attr.effect && effects.Int(id, "Quality") == quality)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        if (effects.Int(id, "Rise_Min" + i) <= attr.value && attr.value <= effects.Int(id, "Rise_Max" + i))
                        {
                            return effects.Int(id, "Colour" + i);
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// A rune's attributes: one a RuneEffect row of its quality, open (locked 1), the value rolled
        /// within the row's ranges; the rest of the wash panel's lines come shut (locked 0).
        /// </summary>
        public static PBRuneSlot NewAttrs(int index)
        {
            Tables effects = Tables.Get("RuneEffect");
            Random random = new Random();
            PBRuneSlot slot = new PBRuneSlot();
            slot.rune_id = index;
            foreach (int id in effects.Ids)
            {
                if (effects.Int(id, "Quality") == Tables.Item.Int(index, "Quality"))
                {
                    int max = effects.Int(id, "Rise_Min0");
                    for (int i = 0; i < 10; i++)
                    {
                        max = Math.Max(max, effects.Int(id, "Rise_Max" + i));
                    }
                    PBRuneAttr attr = new PBRuneAttr();
                    attr.attrId = slot.rune_attrs.Count;
                    attr.locked = 1;
                    attr.effect = effects.Int(id, "Effect");
                    attr.value = random.Next(effects.Int(id, "Rise_Min0"), max + 1);
                    slot.rune_attrs.Add(attr);
                }
            }
            while (slot.rune_attrs.Count < RuneArea.Lines)
            {
                PBRuneAttr shut = new PBRuneAttr();
                shut.attrId = slot.rune_attrs.Count;
                slot.rune_attrs.Add(shut);
            }
            return slot;
        }

        private static bool Fits(Role role, int constellation)
        {
            Tables table = Tables.Get("Constellation");
            List<PBRuneSlot> runes;
            if (table.Int(constellation, "Redrune") != 1 || !role.Runes.TryGetValue(constellation, out runes))
            {
                return false;
            }
            int holes = 0;
            for (int i = 0; i < 6; i++)
            {
                holes += table.Str(constellation, "HolePos" + i).Length > 0 ? 1 : 0;
            }
            return runes.Count == holes && runes.TrueForAll(r => Tables.Item.Int(r.rune_id, "Quality") >= 6
                && r.rune_attrs.FindAll(a => Grade(Tables.Item.Int(r.rune_id, "Quality"), a) >= 5).Count >= 3);
        }

        /// <summary>
        /// The Redrune rows of the level, or of the group at the level.
        /// </summary>
        private static List<int> Rows(int level, int group = -1)
        {
            Tables rows = Tables.Get("Redrune");
            return rows.Ids.FindAll(id => rows.Int(id, "Level") == level && (group < 0 || rows.Int(id, "Group") == group));
        }

        private static PBRedRuneAttr Pair(int row, bool locked)
        {
            Tables rows = Tables.Get("Redrune");
            PBRedRuneAttr pair = new PBRedRuneAttr();
            pair.group = rows.Int(row, "Group");
            pair.level = rows.Int(row, "Level");
            pair.isLocked = locked;
            for (int i = 1; i <= 2; i++)
            {
                PBRuneAttr attr = new PBRuneAttr();
                attr.effect = rows.Int(row, "Effect" + i);
                attr.value = rows.Int(row, "Value" + i);
                pair.rune_attrs.Add(attr);
            }
            return pair;
        }

        private static int Level(PBRedRuneSlot red)
        {
            return red.red_rune_attrs.Count == 0 ? 1 : red.red_rune_attrs[0].level;
        }

        private static void Send(GameSession session, int opcode, PBRedRuneSlot red)
        {
            List<int> next = Rows(Level(red) + 1);
            red.next_level_power_star = next.Count == 0 ? 0 : Tables.Get("Redrune").Int(next[0], "UpConsume");
            session.Send(opcode, red);
        }

        private static PBRedRuneSlot RedOf(GameSession session, int constellation, bool full)
        {
            PBRedRuneSlot red;
            if (session.Role == null || !session.Role.RedRunes.TryGetValue(constellation, out red) || (full && red.red_rune_attrs.Count < Pairs))
            {
                return null;
            }
            return red;
        }

        private void Open(GameSession session, int constellation)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                if (role.RedRunes.ContainsKey(constellation) || !Fits(role, constellation))
                {
                    Error(session, ErrorNotFit);
                    return;
                }
                PBRedRuneSlot red = new PBRedRuneSlot();
                red.id = constellation;
                role.RedRunes[constellation] = red;
                ConstellationArea.SendStarPower(session);
                PBInt msg = new PBInt();
                msg.int_value = constellation;
                session.Send(NetOpcodes_S2CEnum.S2C_RED_RUNE_OPEN, msg);
            }
        }

        private void Query(GameSession session, int constellation)
        {
            PBRedRuneSlot red = RedOf(session, constellation, false);
            if (red == null)
            {
                return;
            }
            lock (session.Role)
            {
                PBRedRuneSlot offer = new PBRedRuneSlot();
                offer.id = constellation;
                foreach (int row in Rows(Level(red)))
                {
                    offer.red_rune_attrs.Add(Pair(row, false));
                }
                ConstellationArea.SendStarPower(session);
                Send(session, NetOpcodes_S2CEnum.S2C_RED_QUERY_ATTR, offer);
            }
        }

        private void PickUp(GameSession session, C2SRedRunePickUpAttr req)
        {
            PBRedRuneSlot red = RedOf(session, req.constellation_id, false);
            if (red == null)
            {
                return;
            }
            lock (session.Role)
            {
                List<int> row = Rows(Level(red), req.attr_group);
                if (red.red_rune_attrs.Count >= Pairs || row.Count == 0 || red.red_rune_attrs.Exists(a => a.group == req.attr_group))
                {
                    return;
                }
                red.red_rune_attrs.Add(Pair(row[0], false));
                Send(session, NetOpcodes_S2CEnum.S2C_RED_PICK_UP_ATTR, red);
            }
        }

        /// <summary>
        /// Type 0 locks the pair, 1 unlocks it.
        /// </summary>
        private void Lock(GameSession session, C2SRedRuneLockAttr req)
        {
            PBRedRuneSlot red = RedOf(session, req.constellation_id, false);
            PBRedRuneAttr pair = red == null ? null : red.red_rune_attrs.Find(a => a.group == req.attr_group);
            if (pair == null)
            {
                return;
            }
            lock (session.Role)
            {
                if (req.type == 0 && red.red_rune_attrs.FindAll(a => a.isLocked).Count >= Pairs - 1)
                {
                    Error(session, ErrorLockedTwo);
                    return;
                }
                pair.isLocked = req.type == 0;
                Send(session, NetOpcodes_S2CEnum.S2C_RED_RUNE_LOCK_ATTR, red);
            }
        }

        private void Wash(GameSession session, int constellation)
        {
            PBRedRuneSlot red = RedOf(session, constellation, true);
            if (red == null)
            {
                return;
            }
            lock (session.Role)
            {
                int locked = red.red_rune_attrs.FindAll(a => a.isLocked).Count;
                Tables cost = Tables.Get("runecord");
                int row = cost.Ids.Find(id => cost.Int(id, "Quality") == RedQuality && cost.Int(id, "LockNum") == locked);
                if (!BagArea.PayDiamond(session, cost.Int(row, "Diamond")))
                {
                    return;
                }
                Random random = new Random();
                List<int> free = Rows(Level(red)).FindAll(r => !red.red_rune_attrs.Exists(a => a.isLocked && a.group == Tables.Get("Redrune").Int(r, "Group")));
                for (int i = 0; i < red.red_rune_attrs.Count; i++)
                {
                    if (!red.red_rune_attrs[i].isLocked)
                    {
                        int pick = free[random.Next(free.Count)];
                        free.Remove(pick);
                        red.red_rune_attrs[i] = Pair(pick, false);
                    }
                }
                Send(session, NetOpcodes_S2CEnum.S2C_RED_WASH_ATTR, red);
            }
        }

        private void LevelUp(GameSession session, int constellation)
        {
            PBRedRuneSlot red = RedOf(session, constellation, true);
            if (red == null)
            {
                return;
            }
            lock (session.Role)
            {
                if (Rows(Level(red) + 1).Count == 0)
                {
                    return;
                }
                int cost = Tables.Get("Redrune").Int(Rows(Level(red) + 1)[0], "UpConsume");
                if (session.Role.RuneStarPower < cost)
                {
                    Error(session, ConstellationArea.ErrorNoStarPower);
                    return;
                }
                session.Role.RuneStarPower -= cost;
                ConstellationArea.SendStarPower(session);
                for (int i = 0; i < red.red_rune_attrs.Count; i++)
                {
                    PBRedRuneAttr pair = red.red_rune_attrs[i];
                    red.red_rune_attrs[i] = Pair(Rows(pair.level + 1, pair.group)[0], pair.isLocked);
                }
                Send(session, NetOpcodes_S2CEnum.S2C_RED_LEVEL_UP, red);
            }
        }
    }
}

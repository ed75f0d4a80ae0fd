// A plain stand-in for the game's servers: the constellation formations activated and levelled, by the shipped StarSoul table.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        public long NewRoleRuneStarPower;
    }

    public partial class Role
    {
        //--- the level of each StarSoul SID, 0 until activated
        public Dictionary<int, int> ConsLevels = new Dictionary<int, int>();
        public long RuneStarPower = -1;
    }

    /// <summary>
    /// A formation (a StarSoul SID) is activated for GameConfig 339's diamonds; from level n it
    /// rises to n + 1 for the UpConsume rune star power of its row of level n + 1, while there is
    /// one. The levels come with the star power and the diamond balance the page's cost checks
    /// read.
    /// </summary>
    public class ConstellationArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoStarPower = -107601;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_CONSTELLATION_LEVEL] = (s, b) => Levels(s);
            routes[NetOpcodes_C2SEnum.C2S_CONSTELLATION_LEVEL_UP] = (s, b) => LevelUp(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                if (role.RuneStarPower < 0)
                {
                    role.RuneStarPower = State.NewRoleRuneStarPower;
                }
            }
        }

        /// <summary>
        /// The StarSoul row of the SID and level, or -1.
        /// </summary>
        private static int Row(int sid, int level)
        {
            Tables soul = Tables.Get("StarSoul");
            int index = soul.Ids.FindIndex(id => soul.Int(id, "SID") == sid && soul.Int(id, "AttributeLV") == level);
            return index < 0 ? -1 : soul.Ids[index];
        }

        private static PBConstellationLevel Level(Role role, int sid)
        {
            int level;
            role.ConsLevels.TryGetValue(sid, out level);
            PBConstellationLevel msg = new PBConstellationLevel();
            msg.id = sid;
            msg.level = level;
            return msg;
        }

        public static void SendStarPower(GameSession session)
        {
            PBLong power = new PBLong();
            power.long_value = session.Role.RuneStarPower;
            session.Send(NetOpcodes_S2CEnum.S2C_RUNE_STAR_POWER, power);
        }

        private void Levels(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                SendStarPower(session);
                BagArea.SendBalance(session);
                S2CConstellationLevel msg = new S2CConstellationLevel();
                Tables soul = Tables.Get("StarSoul");
                foreach (int id in soul.Ids)
                {
                    if (!msg.constellation_level_list.Exists(l => l.id == soul.Int(id, "SID")))
                    {
                        msg.constellation_level_list.Add(Level(role, soul.Int(id, "SID")));
                    }
                }
                session.Send(NetOpcodes_S2CEnum.S2C_CONS_LEVEL, msg);
            }
        }

        private void LevelUp(GameSession session, int sid)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                int level = Level(role, sid).level;
                int next = Row(sid, level + 1);
                if (next < 0)
                {
                    return;
                }
                if (level == 0)
                {
                    if (!BagArea.PayDiamond(session, Tables.GameConfig.Int(339, "Param")))
                    {
                        return;
                    }
                }
                else
                {
                    long cost = Tables.Get("StarSoul").Int(next, "UpConsume");
                    if (role.RuneStarPower < cost)
                    {
                        Error(session, ErrorNoStarPower);
                        return;
                    }
                    role.RuneStarPower -= cost;
                    SendStarPower(session);
                }
                role.ConsLevels[sid] = level + 1;
                session.Send(NetOpcodes_S2CEnum.S2C_CONS_UP, Level(role, sid));
            }
        }
    }
}

// A plain stand-in for the game's servers: the arena against copies of other players, and the queue of the matched PvP mode.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// The arena keeps one ranking: a role takes the last place when it first opens the arena and
    /// is shown the roles ranked just above it as opponents. The matched mode keeps a queue a role
    /// waits in once at most.
    /// </summary>
    public class PvpArea : RequestArea
    {
        public const int ErrorInQueue = -102001;
        public const int ErrorNotInQueue = -102002;

        //--- opponents shown above the role's place
        public const int Opponents = 3;
        //--- arena fights a day
        public const int ArenaFights = 5;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_ARENA_OPEN] = (s, b) => ArenaOpen(s);
            routes[NetOpcodes_C2SEnum.C2S_ARENA_RECORD] = (s, b) => ArenaRecord(s);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_PVP_ENTER_MATCH] = (s, b) => EnterQueue(s, PvpQueue.Zszz, NetOpcodes_S2CEnum.S2C_ENTER_PVP_ZSZZ);
            routes[NetOpcodes_C2SEnum.C2S_ROOM_PVP_QUIT_MATCH] = (s, b) => QuitQueue(s, PvpQueue.Zszz, NetOpcodes_S2CEnum.S2C_QUIT_PVP_ZSZZ);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.arena_count = ArenaFights - role.ArenaFought;
            PBDayCount dc = new PBDayCount();
            dc.type = (int)DayCountEnum.DC_ARENA;
            dc.count = ArenaFights - role.ArenaFought;
            data.day_count.day_count.Add(dc);
        }

        static PlayerAttr Attr(Role role)
        {
            PlayerAttr attr = new PlayerAttr();
            attr.role_id = role.RoleId;
            attr.name = role.Name;
            attr.level = role.Level;
            attr.occupation = role.Occupation;
            return attr;
        }

        /// <summary>
        /// The role's place (from 1) and the roles just above it, the role itself among them.
        /// </summary>
        void ArenaOpen(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CArenaOpened resp = new S2CArenaOpened();
            lock (State.PvpLock)
            {
                if (!State.ArenaRanking.Contains(role))
                {
                    State.ArenaRanking.Add(role);
                }
                int place = State.ArenaRanking.IndexOf(role);
                for (int i = Math.Max(0, place - Opponents); i <= place; i++)
                {
                    PBArenaPlayer player = new PBArenaPlayer();
                    player.order = i + 1;
                    player.player = Attr(State.ArenaRanking[i]);
                    resp.adversarys.Add(player);
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ARENA_OPENED, resp);
        }

        void ArenaRecord(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CArenaRecord resp = new S2CArenaRecord();
            lock (State.PvpLock)
            {
                resp.arenaRecords.AddRange(role.ArenaRecords);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ARENA_RECORD, resp);
        }

        void EnterQueue(GameSession session, PvpQueue queue, int answer)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                if (role.Queue != PvpQueue.None)
                {
                    GangArea.Error(session, ErrorInQueue);
                    return;
                }
                role.Queue = queue;
            }
            session.SendEmpty(answer);
        }

        void QuitQueue(GameSession session, PvpQueue queue, int answer)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.PvpLock)
            {
                if (role.Queue != queue)
                {
                    GangArea.Error(session, ErrorNotInQueue);
                    return;
                }
                role.Queue = PvpQueue.None;
            }
            session.SendEmpty(answer);
        }

    }

    public enum PvpQueue
    {
        None,
        Zszz,
    }

    public partial class Role
    {
        public int ArenaFought;
        public List<PBArenaRecord> ArenaRecords = new List<PBArenaRecord>();
        public PvpQueue Queue;
    }

    public partial class ServerState
    {
        public readonly object PvpLock = new object();
        //--- first place first
        public List<Role> ArenaRanking = new List<Role>();
    }
}

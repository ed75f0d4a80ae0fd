// A plain stand-in for the game's servers: the gang battle (GvG) match, from two gangs paired to its awards.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// A member's join pairs his gang with another gang not fighting (its members sign up with it):
    /// the joined members and the other gang's members enter GameConfig 260's scene in two battle
    /// groups. The clients tell who killed whom: a player relives in his client, a role no one plays
    /// is out. A match ends when a side has no one left or after FightSeconds (more kills win); each
    /// fighter keeps its result until he takes its points (ArenaAward's gang battle rows) in the lobby.
    /// </summary>
    public class GvgArea : RequestArea
    {
        //--- a match's length (the stand-in's choice)
        public const int FightSeconds = 180;
        public const int ConfigScene = 260;
        public const int ConfigReliveWait = 258;
        //--- the ArenaAward types of a won and a lost battle's points
        public const int AwardWin = 20;
        public const int AwardLost = 21;
        //--- the ArenaAward type of the points for a fighter's place by kills in his last battle
        public const int AwardPlace = 17;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_GROUP_GAME_PLAYER_DEAD] = (s, b) => Dead(s, Serializer.Deserialize<C2SGroupGamePlayerDead>(b));
            routes[NetOpcodes_C2SEnum.C2S_GROUP_GAME_QUIT_BATTLE] = (s, b) => { if (s.Role != null) State.GvgLeave(s.Role); };
            routes[NetOpcodes_C2SEnum.C2S_GANG_GVG_AWARD_INFO] = (s, b) => AwardInfo(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_GVG_AWARD] = (s, b) => Award(s);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.role_attr.gvg_point = role.GvgPoint;
        }

        void Dead(GameSession session, C2SGroupGamePlayerDead req)
        {
            lock (State.GangLock)
            {
                GvgBattle battle = session.Role == null ? null : State.GvgBattleOf(session.Role);
                Role dead = battle == null ? null : battle.Find(req.dead_id);
                Role killer = battle == null ? null : battle.Find(req.killer_id);
                //--- a player's death is his own client's word; a role no one plays falls at the first word
                bool played = dead != null && State.SessionOf(dead) != null;
                if (dead == null || !battle.Fighters.ContainsKey(dead) || (played && dead != session.Role))
                {
                    return;
                }
                if (killer != null && battle.Fighters.ContainsKey(killer) && battle.Fighters[killer] != battle.Fighters[dead])
                {
                    battle.Kills[killer] = battle.KillsOf(killer) + 1;
                    battle.SideKills[battle.Fighters[killer]]++;
                }
                if (!played)
                {
                    State.GvgOut(battle, dead);
                }
                State.GvgTell(battle, NetOpcodes_S2CEnum.S2C_GANG_GV_G_KILL_COUNT, new S2CKillCount());
                State.GvgCheckEnd(battle);
            }
        }

        /// <summary>
        /// The role's battles not yet taken, and his place by kills in the last.
        /// </summary>
        void AwardInfo(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.GangLock)
            {
                S2CGvGAward resp = new S2CGvGAward();
                resp.item.AddRange(role.GvgResults);
                resp.rank = role.GvgRank;
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_GV_G_AWARD_GET, resp);
            }
        }

        /// <summary>
        /// Each battle won or lost gives the points of its ArenaAward row for the role's level, and
        /// his place in the last those of its row.
        /// </summary>
        void Award(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (State.GangLock)
            {
                if (role.GvgResults.Count == 0)
                {
                    Error(session, GangArea.ErrorNoGvgAward);
                    return;
                }
                int points = Points(AwardPlace, role.GvgRank);
                foreach (PBGvGAward result in role.GvgResults)
                {
                    points += Points(result.win ? AwardWin : AwardLost, role.Level);
                }
                role.GvgResults.Clear();
                role.GvgPoint += points;
                PBLong point = new PBLong();
                point.long_value = role.GvgPoint;
                session.Send(NetOpcodes_S2CEnum.S2C_GANG_GV_G_POINT, point);
                Gang gang = State.GangOf(role);
                if (gang != null)
                {
                    session.Send(NetOpcodes_S2CEnum.S2C_GANG_GV_G_OPEN, GangArea.GvgOpen(State, gang, role));
                }
            }
        }

        static int Points(int type, int levelOrPlace)
        {
            Tables awards = Tables.Get("ArenaAward");
            foreach (int id in awards.Ids)
            {
                if (awards.Int(id, "Type") == type && levelOrPlace >= awards.Int(id, "Levelup") && levelOrPlace <= awards.Int(id, "Leveldown"))
                {
                    return awards.Int(id, "Win_1_1");
                }
            }
            return 0;
        }
    }

    public class GvgBattle
    {
        public int Id;
        public Gang[] Sides = new Gang[2];
        //--- fighter -> his side (0 or 1); one out or gone leaves it
        public Dictionary<Role, int> Fighters = new Dictionary<Role, int>();
        public List<Role> All = new List<Role>();
        public Dictionary<Role, int> Kills = new Dictionary<Role, int>();
        public int[] SideKills = new int[2];
        public long End;
        public Timer Clock;

        public Role Find(long roleId)
        {
            return All.Find(r => r.RoleId == roleId);
        }

        public int KillsOf(Role role)
        {
            int kills;
            Kills.TryGetValue(role, out kills);
            return kills;
        }
    }

    public partial class Role
    {
        public long GvgPoint;
        //--- the gang battles fought whose points are not taken yet
        public List<PBGvGAward> GvgResults = new List<PBGvGAward>();
        public int GvgRank;
        public int GvgKills;
    }

    public partial class ServerState
    {
        public List<GvgBattle> GvgBattles = new List<GvgBattle>();
        private int m_NextGvgBattle = 1;

        public GvgBattle GvgBattleOf(Role role)
        {
            return GvgBattles.Find(b => b.Fighters.ContainsKey(role));
        }

        /// <summary>
        /// A member of the gang joined: it meets the first other gang not fighting, and the fight begins.
        /// </summary>
        public void GvgMatch(Gang gang)
        {
            lock (GangLock)
            {
                Gang rival = Gangs.Find(g => g != gang && !GvgBattles.Exists(b => Array.IndexOf(b.Sides, g) >= 0));
                if (rival == null || GvgBattles.Exists(b => Array.IndexOf(b.Sides, gang) >= 0))
                {
                    return;
                }
                GvgBattle battle = new GvgBattle();
                battle.Id = m_NextGvgBattle++;
                battle.Sides[0] = gang;
                battle.Sides[1] = rival;
                foreach (KeyValuePair<Role, int> entry in gang.GvgLobby)
                {
                    if (entry.Value == GangArea.GvgJoining)
                    {
                        battle.Fighters[entry.Key] = 0;
                    }
                }
                foreach (GangMember member in rival.Members)
                {
                    battle.Fighters[member.Role] = 1;
                }
                battle.All.AddRange(battle.Fighters.Keys);
                battle.End = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + GvgArea.FightSeconds;
                GvgBattles.Add(battle);
                S2CGroupGameRoom room = new S2CGroupGameRoom();
                room.room_id = battle.Id;
                room.scene_id = Tables.GameConfig.Int(GvgArea.ConfigScene, "Param");
                foreach (KeyValuePair<Role, int> fighter in battle.Fighters)
                {
                    PlayerAttr attr = PvpArea.Attr(fighter.Key);
                    attr.battle_group = fighter.Value + 1;
                    room.players.Add(attr);
                    if (battle.Sides[fighter.Value].GvgLobby.ContainsKey(fighter.Key))
                    {
                        battle.Sides[fighter.Value].GvgLobby[fighter.Key] = GangArea.GvgFighting;
                    }
                }
                GvgTell(battle, NetOpcodes_S2CEnum.S2C_GANG_GV_G_ENTER, room);
                //--- the members in the city hear that their gang fights
                foreach (Gang side in battle.Sides)
                {
                    foreach (GangMember member in side.Members)
                    {
                        if (!battle.Fighters.ContainsKey(member.Role))
                        {
                            SendTo(member.Role, NetOpcodes_S2CEnum.S2C_GANG_GV_G_START, new PBInt());
                        }
                    }
                }
                battle.Clock = new Timer(o => GvgCheckEnd(battle, true), null, GvgArea.FightSeconds * 1000, Timeout.Infinite);
            }
        }

        /// <summary>
        /// A fighter's scene is loaded: the time left, his relive wait and the sides' count.
        /// </summary>
        public void GvgLoaded(Role role)
        {
            lock (GangLock)
            {
                GvgBattle battle = GvgBattleOf(role);
                if (battle == null)
                {
                    return;
                }
                PBLong left = new PBLong();
                left.long_value = Math.Max(0, battle.End - DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                SendTo(role, NetOpcodes_S2CEnum.S2C_GANG_GV_G_END_TIME, left);
                PBInt relive = new PBInt();
                relive.int_value = Tables.GameConfig.Int(GvgArea.ConfigReliveWait, "Param");
                SendTo(role, NetOpcodes_S2CEnum.S2C_GANG_GV_G_RELIVE_TIME, relive);
                SendTo(role, NetOpcodes_S2CEnum.S2C_GANG_GV_G_KILL_COUNT, new S2CKillCount());
            }
        }

        public void GvgLeave(Role role)
        {
            lock (GangLock)
            {
                GvgBattle battle = GvgBattleOf(role);
                if (battle != null)
                {
                    GvgOut(battle, role);
                    GvgCheckEnd(battle);
                }
            }
        }

        /// <summary>
        /// The fighter leaves the battle; every fighter's client takes him off the field.
        /// </summary>
        public void GvgOut(GvgBattle battle, Role role)
        {
            PBLong quit = new PBLong();
            quit.long_value = role.RoleId;
            GvgTell(battle, NetOpcodes_S2CEnum.S2C_GROUP_GAME_BATTLE_QUIT, quit);
            battle.Fighters.Remove(role);
        }

        public void GvgTell<T>(GvgBattle battle, int msgID, T msg)
        {
            foreach (Role fighter in new List<Role>(battle.Fighters.Keys))
            {
                SendTo(fighter, msgID, msg);
            }
        }

        /// <summary>
        /// A side with no one left loses; at the end of time the side with more kills wins (the
        /// gang that joined on a draw). Each fighter keeps the result, and places by his kills.
        /// </summary>
        public void GvgCheckEnd(GvgBattle battle, bool timeUp = false)
        {
            lock (GangLock)
            {
                int[] left = new int[2];
                foreach (int side in battle.Fighters.Values)
                {
                    left[side]++;
                }
                if (!GvgBattles.Contains(battle) || (!timeUp && left[0] > 0 && left[1] > 0))
                {
                    return;
                }
                int winner = left[0] == 0 ? 1 : left[1] == 0 ? 0 : battle.SideKills[1] > battle.SideKills[0] ? 1 : 0;
                GvgBattles.Remove(battle);
                battle.Clock.Dispose();
                List<Role> ranked = new List<Role>(battle.All);
                ranked.Sort((a, b) => battle.KillsOf(b).CompareTo(battle.KillsOf(a)));
                foreach (Role role in battle.All)
                {
                    int side = Array.IndexOf(battle.Sides, GangOf(role));
                    if (side < 0)
                    {
                        continue;
                    }
                    PBGvGAward result = new PBGvGAward();
                    result.gang_id = battle.Sides[side].Id;
                    result.gang_name = battle.Sides[side].Name;
                    result.gang_kill_count = battle.SideKills[side];
                    result.other_gang_id = battle.Sides[1 - side].Id;
                    result.other_gang_name = battle.Sides[1 - side].Name;
                    result.other_gang_kill_count = battle.SideKills[1 - side];
                    result.win = side == winner;
                    result.time = DateTime.Now.ToString("yyyy-MM-dd");
                    role.GvgResults.Add(result);
                    role.GvgRank = ranked.IndexOf(role) + 1;
                    role.GvgKills = battle.KillsOf(role);
                    if (battle.Sides[side].GvgLobby.ContainsKey(role))
                    {
                        battle.Sides[side].GvgLobby[role] = 0;
                    }
                    S2CGvGEnd end = new S2CGvGEnd();
                    end.win = result.win;
                    if (battle.Fighters.ContainsKey(role))
                    {
                        SendTo(role, NetOpcodes_S2CEnum.S2C_GANG_GV_G_END, end);
                    }
                }
            }
        }
    }
}

// A plain stand-in for the game's servers: the boss fights (the world boss, the gang boss and the field boss) once entered, by the shipped tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// A summoned world boss fights for the span of its activity (the Activity row's hours) from
    /// its call, a gang boss for its Build_Boss FightTime minutes. The ranking lists the roles in
    /// the fight by the damage each reported (the boss's ActivityBossControl) since the boss's call;
    /// the boss's life is its Monsters row's Life less that damage. The field boss of a line likewise
    /// (FieldBossConfig), ranked among the line's players. A world or gang boss whose fighters' damage
    /// reaches its life is killed: its fight is over, won, and each fighter hears its share and awards.
    /// </summary>
    public class BossArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoWorldBoss = -109042;

        //--- the client's ActivityBossSceneType: the gang boss, the world boss
        public const int FightGang = 1;
        public const int FightWorld = 2;
        //--- the world boss's row of the Activity table
        public const int WorldBossActivity = 206;
        //--- the GameConfig row of the wait before a killed role relives
        public const int ReliveWaitConfig = 400;
        //--- the GameConfig row of the world boss fights a day
        public const int WorldBossFightsConfig = 115;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_SCENE_ENTER] = (s, b) => WorldBossEnter(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_FIGHT_CD_TIME] = (s, b) => FightTime(s, FightWorld);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BOSS_FIGHT_CD_TIME] = (s, b) => FightTime(s, FightGang);
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_SCENE_OUT] = (s, b) => SceneOut(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BOSS_SCENE_OUT] = (s, b) => SceneOut(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_AWARD_GAIN] = (s, b) => WorldBossAwardGain(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_DAMAGE] = (s, b) => Damage(s, FightWorld, (UsActivityBossDamage)UsStructTo.BytesToStuct(b.ToArray(), typeof(UsActivityBossDamage)));
            routes[NetOpcodes_C2SEnum.C2S_GANG_BOSS_DAMAGE] = (s, b) => Damage(s, FightGang, (UsActivityBossDamage)UsStructTo.BytesToStuct(b.ToArray(), typeof(UsActivityBossDamage)));
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_CURRENT_LIFE] = (s, b) => CurrentLife(s, FightWorld);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BOSS_CURRENT_LIFE] = (s, b) => CurrentLife(s, FightGang);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BOSS_AWARD_GAIN] = (s, b) => GangBossAwardGain(s);
            routes[NetOpcodes_C2SEnum.C2S_GROUP_GAME_LOADED] = (s, b) => FieldBossLoaded(s);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_PLAYER_DEAD] = (s, b) => Dead(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_FIELD_BOSS_DAMAGE] = (s, b) => FieldBossDamage(s, (UsFieldBossDamage)UsStructTo.BytesToStuct(b.ToArray(), typeof(UsFieldBossDamage)));
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            AddDayCount(data, DayCountEnum.WORLD_BOSS_BATTLE_TIMES, WorldBossFightsLeft(role));
        }

        static int WorldBossFightsLeft(Role role)
        {
            return Math.Max(0, Tables.GameConfig.Int(WorldBossFightsConfig, "Param") - role.WorldBossFights);
        }

        /// <summary>
        /// The seconds left of the world boss's fight (0: none up).
        /// </summary>
        public static int WorldBossLeft(ServerState state)
        {
            Tables table = Tables.Get("Activity");
            int span = (table.Int(WorldBossActivity, "Hour1") - table.Int(WorldBossActivity, "Hour0")) * 3600 + (table.Int(WorldBossActivity, "Minute1") - table.Int(WorldBossActivity, "Minute0")) * 60;
            return state.WorldBoss == 0 || state.BossesKilled.Contains(state.WorldBossCallTime) ? 0 : Math.Max(0, (int)(state.WorldBossCallTime + span - DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
        }

        private void WorldBossEnter(GameSession session)
        {
            lock (State)
            {
                if (WorldBossLeft(State) == 0)
                {
                    Error(session, ErrorNoWorldBoss);
                    return;
                }
                session.Role.BossFight = FightWorld;
                session.Role.WorldBossFought = State.WorldBoss;
                session.Role.WorldBossFights++;
                DayCount(session, DayCountEnum.WORLD_BOSS_BATTLE_TIMES, WorldBossFightsLeft(session.Role));
                S2CBossEnter enter = new S2CBossEnter() { scene_id = Tables.Get("worldboss").Int(State.WorldBoss, "SceneId") };
                session.Role.InScene = enter.scene_id;
                enter.current_unique_skill_times = SceneArea.UniqueSkillUsed(session.Role, enter.scene_id);
                enter.left_cd = (int)Math.Max(0, session.Role.ReliveTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                enter.players.AddRange(State.Roles().FindAll(r => r.BossFight == FightWorld).ConvertAll(Fighter));
                session.Send(NetOpcodes_S2CEnum.S2C_ENTER_WORLD_BOSS_SCENE, enter);
            }
        }

        /// <summary>
        /// A role in a boss fight (or the copy a rob fights), as the fight's scene makes it: its battle attributes by its profession.
        /// </summary>
        public static PlayerAttr Fighter(Role role)
        {
            PlayerAttr attr = PvpArea.Attr(role);
            attr.battleAttr = SceneArea.Attr(role);
            return attr;
        }

        /// <summary>
        /// The fight's ranking so far and its seconds left, which the fight's rank panel counts down.
        /// </summary>
        private void FightTime(GameSession session, int fight)
        {
            Role role = session.Role;
            int left;
            if (fight == FightWorld)
            {
                lock (State)
                {
                    left = WorldBossLeft(State);
                }
            }
            else
            {
                lock (State.GangLock)
                {
                    Gang gang = State.GangOf(role);
                    left = gang == null || gang.BossId == 0 ? 0 : Math.Max(0, (int)(gang.BossCallTime + Tables.Get("Build_Boss").Int(gang.BossId, "FightTime") * 60 - DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
                    role.BossFight = FightGang;
                    if (gang != null && gang.BossId != 0)
                    {
                        role.GangBossFought = gang.BossId;
                        role.GangBossFoughtCall = gang.BossCallTime;
                    }
                }
            }
            S2CBossDamage rank;
            lock (State.GangLock)
            {
                rank = Rank(role, fight);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_BOSS_DAMAGE_RANK, rank);
            session.Send(NetOpcodes_S2CEnum.S2C_FIGHT_CD_TIME, new PBInt() { int_value = left });
        }

        /// <summary>
        /// The roles in the role's boss fight, the most damage first; and the call of that fight's boss.
        /// </summary>
        private List<Role> Fighters(Role role, int fight)
        {
            long call = BossCall(role, fight);
            List<Role> fighters = State.Roles().FindAll(r => r.BossFight == fight && BossCall(r, fight) == call);
            fighters.Sort((a, b) => DamageOf(b, call).CompareTo(DamageOf(a, call)));
            return fighters;
        }

        private long BossCall(Role role, int fight)
        {
            Gang gang = fight == FightGang ? State.GangOf(role) : null;
            return fight == FightWorld ? State.WorldBossCallTime : gang == null ? -1 : gang.BossCallTime;
        }

        private static int DamageOf(Role role, long call)
        {
            return role.BossDamageCall == call ? role.BossDamage : 0;
        }

        private S2CBossDamage Rank(Role role, int fight)
        {
            long call = BossCall(role, fight);
            S2CBossDamage rank = new S2CBossDamage();
            foreach (Role fighter in Fighters(role, fight))
            {
                rank.item.Add(new PBBossDamage() { order = rank.item.Count + 1, role_name = fighter.Name, damage = DamageOf(fighter, call) });
            }
            return rank;
        }

        /// <summary>
        /// The life the role's boss lost in its client: the role's damage grows, the role hears its
        /// place and the fighters the ranking.
        /// </summary>
        private void Damage(GameSession session, int fight, UsActivityBossDamage damage)
        {
            Role role = session.Role;
            List<Role> fighters;
            S2CBossDamage rank;
            S2CBossEnd end = null;
            lock (State.GangLock)
            {
                long call = BossCall(role, fight);
                if (State.BossesKilled.Contains(call))
                {
                    return;
                }
                role.BossDamage = DamageOf(role, call) + damage.Damage;
                role.BossDamageCall = call;
                role.BossHit = damage.BossId;
                fighters = Fighters(role, fight);
                rank = Rank(role, fight);
                int life = Tables.Get("Monsters").Int(damage.BossId, "Life");
                if (fighters.Sum(r => DamageOf(r, call)) >= life)
                {
                    //--- the boss is killed: its fight is over, each fighter owed its awards
                    State.BossesKilled.Add(call);
                    end = new S2CBossEnd() { is_win = true };
                    foreach (Role fighter in fighters)
                    {
                        PBBossEnd line = new PBBossEnd() { role_id = fighter.RoleId, role_name = fighter.Name, damage = DamageOf(fighter, call), damage_percent = DamageOf(fighter, call) * 10000 / life };
                        line.awards.AddRange(fight == FightWorld ? WorldBossAwards(State, fighter) : GangBossAwards(State, State.GangOf(fighter), fighter));
                        end.item.Add(line);
                    }
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_BOSS_DAMAGE_SELF, rank.item[fighters.IndexOf(role)]);
            foreach (Role fighter in fighters)
            {
                State.SendTo(fighter, NetOpcodes_S2CEnum.S2C_BOSS_DAMAGE_RANK, rank);
                if (end != null)
                {
                    State.SendTo(fighter, NetOpcodes_S2CEnum.S2C_ACTIVITY_BOSS_DIE, new PBInt() { int_value = damage.BossId });
                    State.SendTo(fighter, NetOpcodes_S2CEnum.S2C_ACTIVITY_BOSS_FIGHT_END, end);
                }
            }
        }

        /// <summary>
        /// The life left of the boss the role's fight hit (its Monsters row's Life less the fighters'
        /// damage); none heard yet of the world boss: the boss of its worldboss row.
        /// </summary>
        private void CurrentLife(GameSession session, int fight)
        {
            Role role = session.Role;
            S2CBossCurrentLife life = new S2CBossCurrentLife();
            lock (State.GangLock)
            {
                long call = BossCall(role, fight);
                List<Role> fighters = Fighters(role, fight).FindAll(r => r.BossDamageCall == call);
                life.boss_id = fighters.Count > 0 ? fighters[0].BossHit : fight == FightWorld && State.WorldBoss != 0 ? Tables.Get("worldboss").Int(State.WorldBoss, "BossID") : 0;
                if (life.boss_id != 0)
                {
                    life.current_life = Math.Max(0, Tables.Get("Monsters").Int(life.boss_id, "Life") - fighters.Sum(r => r.BossDamage));
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_REFRESH_ACTIVITY_BOSS_BLOOD, life);
        }

        /// <summary>
        /// The fight awards a role that fought the world boss is owed once its fight is over: the
        /// worldboss_reward rows of the boss.
        /// </summary>
        public static List<PBAward> WorldBossAwards(ServerState state, Role role)
        {
            List<PBAward> awards = new List<PBAward>();
            if (role.WorldBossFought != 0 && (state.WorldBoss != role.WorldBossFought || WorldBossLeft(state) == 0))
            {
                Tables table = Tables.Get("worldboss_reward");
                int boss = Tables.Get("worldboss").Int(role.WorldBossFought, "BossID");
                foreach (int id in table.Ids.FindAll(i => table.Int(i, "BossId") == boss))
                {
                    awards.Add(new PBAward() { type = AwardArea.AwardItem, param1 = table.Int(id, "Item_0"), param2 = table.Int(id, "Num_0") });
                }
            }
            return awards;
        }

        /// <summary>
        /// The fight awards a role that fought its gang's boss is owed once that fight is over: the
        /// boss's Build_Boss BattleItem rows.
        /// </summary>
        public static List<PBAward> GangBossAwards(ServerState state, Gang gang, Role role)
        {
            List<PBAward> awards = new List<PBAward>();
            Tables bosses = Tables.Get("Build_Boss");
            if (role.GangBossFought != 0 && gang != null && (gang.BossCallTime != role.GangBossFoughtCall || state.BossesKilled.Contains(gang.BossCallTime) || gang.BossCallTime + bosses.Int(gang.BossId, "FightTime") * 60 <= DateTimeOffset.UtcNow.ToUnixTimeSeconds()))
            {
                for (int i = 0; i < 2; i++)
                {
                    awards.Add(new PBAward() { type = AwardArea.AwardItem, param1 = bosses.Int(role.GangBossFought, "BattleItem" + i), param2 = bosses.Int(role.GangBossFought, "BattleNum" + i) });
                }
            }
            return awards;
        }

        private void GangBossAwardGain(GameSession session)
        {
            Role role = session.Role;
            PBAwardList got = new PBAwardList();
            lock (State.GangLock)
            {
                got.awards.AddRange(GangBossAwards(State, State.GangOf(role), role));
                if (got.awards.Count == 0)
                {
                    Error(session, AwardArea.ErrorNotReached);
                    return;
                }
                role.GangBossFought = 0;
            }
            foreach (PBAward award in got.awards)
            {
                BagArea.GiveItem(session, (int)award.param1, award.param2);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_GANG_BOSS_AWARD_GAIN, got);
        }

        private void WorldBossAwardGain(GameSession session)
        {
            Role role = session.Role;
            PBAwardList got = new PBAwardList();
            lock (State)
            {
                got.awards.AddRange(WorldBossAwards(State, role));
            }
            if (got.awards.Count == 0)
            {
                Error(session, AwardArea.ErrorNotReached);
                return;
            }
            role.WorldBossFought = 0;
            foreach (PBAward award in got.awards)
            {
                BagArea.GiveItem(session, (int)award.param1, award.param2);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_GAIN_WORLD_BOSS_AWARD_SUCCESS, got);
        }

        /// <summary>
        /// The field boss line whose room holds the role (0: none).
        /// </summary>
        private int FieldBossLine(Role role)
        {
            foreach (KeyValuePair<int, List<Role>> room in State.FieldBossRooms)
            {
                if (room.Value.Contains(role))
                {
                    return room.Key;
                }
            }
            return 0;
        }

        private static int FieldBossDamageOf(Role role, int line)
        {
            return role.FieldBossLine == line ? role.FieldBossDamage : 0;
        }

        /// <summary>
        /// The field boss's scene is loaded: the role is told the life its line's boss has left (its
        /// Monsters row's Life less the damage the line's players did).
        /// </summary>
        private void FieldBossLoaded(GameSession session)
        {
            PBInt life = new PBInt();
            lock (State)
            {
                int line = FieldBossLine(session.Role);
                if (line == 0)
                {
                    return;
                }
                life.int_value = Math.Max(0, Tables.Get("Monsters").Int(Tables.Get("FieldBossConfig").Int(line, "BossId"), "Life") - State.FieldBossRooms[line].Sum(r => FieldBossDamageOf(r, line)));
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FIELD_BOSS_INFO, life);
        }

        /// <summary>
        /// The life the field boss lost in the role's client: the role's damage on its line grows, the
        /// role hears its place and the line's players the ranking, the most damage first. The blow
        /// that spends the boss's life kills it (for good: the stand-in's bosses come back never).
        /// </summary>
        private void FieldBossDamage(GameSession session, UsFieldBossDamage damage)
        {
            Role role = session.Role;
            S2CDamageRank rank = new S2CDamageRank();
            List<Role> room;
            bool killed;
            lock (State)
            {
                int line = FieldBossLine(role);
                int life = line == 0 ? 0 : Tables.Get("Monsters").Int(Tables.Get("FieldBossConfig").Int(line, "BossId"), "Life") - State.FieldBossRooms[line].Sum(r => FieldBossDamageOf(r, line));
                if (life <= 0)
                {
                    return;
                }
                killed = damage.Damage >= life;
                role.FieldBossDamage = FieldBossDamageOf(role, line) + damage.Damage;
                role.FieldBossLine = line;
                room = new List<Role>(State.FieldBossRooms[line]);
                room.Sort((a, b) => FieldBossDamageOf(b, line).CompareTo(FieldBossDamageOf(a, line)));
                foreach (Role fighter in room)
                {
                    rank.rank_list.Add(new PBDamageRank() { rank = rank.rank_list.Count + 1, role_name = fighter.Name, damage = FieldBossDamageOf(fighter, line) });
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FIELD_BOSS_RANK_SELF, rank.rank_list[room.IndexOf(role)]);
            foreach (Role fighter in room)
            {
                State.SendTo(fighter, NetOpcodes_S2CEnum.S2C_FIELD_BOSS_RANK_LIST, rank);
                if (killed)
                {
                    //--- the blow that spends the boss's life kills it: the line's fight is over, won
                    State.SendTo(fighter, NetOpcodes_S2CEnum.S2C_FIELD_BOSS_DIE, new PBInt());
                    State.SendTo(fighter, NetOpcodes_S2CEnum.S2C_FIELD_BOSS_END, new S2CFieldBossEnd() { kill_boss = fighter == role, killer_name = role.Name });
                }
            }
        }

        /// <summary>
        /// A role the boss killed relives after GameConfig 400's wait less 3 s (as the field boss's
        /// client counts it), unless it relived for diamonds meanwhile; the world or gang boss's
        /// fighter is told the wait, then its end.
        /// </summary>
        private void Dead(GameSession session, int sceneId)
        {
            Role role = session.Role;
            //--- the fight's client names no scene (0): the role's own counts
            if (role == null || role.InScene == 0 || (role.BossFight == 0 && FieldBossLine(role) == 0))
            {
                return;
            }
            sceneId = role.InScene;
            int wait = Tables.GameConfig.Int(ReliveWaitConfig, "Param") - 3;
            int relives = role.Relives;
            if (role.BossFight != 0)
            {
                role.ReliveTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + Math.Max(0, wait);
                session.Send(NetOpcodes_S2CEnum.S2C_ACTIVITY_BOSS_DEAD_CD, new PBInt() { int_value = wait });
            }
            role.ReliveClock = new Timer(o =>
            {
                if (role.InScene != sceneId)
                {
                    return;
                }
                if (role.BossFight != 0)
                {
                    State.SendTo(role, NetOpcodes_S2CEnum.S2C_ACTIVITY_BOSS_DEAD_CD, new PBInt());
                }
                if (role.Relives == relives)
                {
                    State.SendTo(role, NetOpcodes_S2CEnum.S2C_SCENE_RELIVE, new PBInt() { int_value = role.Relives });
                }
            }, null, Math.Max(0, wait) * 1000, Timeout.Infinite);
        }

        private void SceneOut(GameSession session)
        {
            session.Role.BossFight = 0;
            session.Role.InScene = 0;
        }
    }

    public partial class ServerState
    {
        //--- when the world boss up was called (unix seconds)
        public long WorldBossCallTime;
        //--- the calls of the bosses killed (world and gang boss): their fights are over
        public HashSet<long> BossesKilled = new HashSet<long>();
    }

    public partial class Role
    {
        //--- the boss fight the role is in (0: none); the world boss it fought, its awards not yet taken (0: none)
        public int BossFight;
        public int WorldBossFought;
        //--- the world boss fights entered today
        public int WorldBossFights;
        //--- the damage the role did to its boss fight's boss (the boss's Monsters id) since the boss's call (unix seconds)
        public int BossDamage;
        public int BossHit;
        public long BossDamageCall;
        //--- the gang boss (Build_Boss id) the role fought and its call (unix seconds), its awards not yet taken (0: none)
        public int GangBossFought;
        public long GangBossFoughtCall;
        //--- the damage the role did to the field boss of its line
        public int FieldBossDamage;
        public int FieldBossLine;
        //--- the wait of a role the boss killed, and when it ends (unix seconds)
        public Timer ReliveClock;
        public long ReliveTime;
    }
}

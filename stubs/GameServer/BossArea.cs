// A plain stand-in for the game's servers: the boss fights (the world boss and the gang boss) once entered, by the shipped tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;

namespace GameServer
{
    /// <summary>
    /// A summoned world boss fights for the span of its activity (the Activity row's hours) from
    /// its call, a gang boss for its Build_Boss FightTime minutes. The ranking lists the roles in
    /// the fight (no damage is heard: nothing in the boss scenes reports it).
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

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_SCENE_ENTER] = (s, b) => WorldBossEnter(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_FIGHT_CD_TIME] = (s, b) => FightTime(s, FightWorld);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BOSS_FIGHT_CD_TIME] = (s, b) => FightTime(s, FightGang);
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_SCENE_OUT] = (s, b) => SceneOut(s);
            routes[NetOpcodes_C2SEnum.C2S_GANG_BOSS_SCENE_OUT] = (s, b) => SceneOut(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_AWARD_GAIN] = (s, b) => WorldBossAwardGain(s);
        }

        /// <summary>
        /// The seconds left of the world boss's fight (0: none up).
        /// </summary>
        public static int WorldBossLeft(ServerState state)
        {
            Tables table = Tables.Get("Activity");
            int span = (table.Int(WorldBossActivity, "Hour1") - table.Int(WorldBossActivity, "Hour0")) * 3600 + (table.Int(WorldBossActivity, "Minute1") - table.Int(WorldBossActivity, "Minute0")) * 60;
            return state.WorldBoss == 0 ? 0 : Math.Max(0, (int)(state.WorldBossCallTime + span - DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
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
                session.Role.InScene = Tables.Get("worldboss").Int(State.WorldBoss, "SceneId");
                S2CBossEnter resp = new S2CBossEnter() { scene_id = session.Role.InScene, current_unique_skill_times = SceneArea.UniqueSkillUsed(session.Role, session.Role.InScene) };
                resp.players.AddRange(State.Roles().FindAll(r => r.BossFight == FightWorld).ConvertAll(PvpArea.Attr));
                session.Send(NetOpcodes_S2CEnum.S2C_ENTER_WORLD_BOSS_SCENE, resp);
            }
        }

        /// <summary>
        /// The fight's ranking so far and its seconds left, which the fight's rank panel counts down.
        /// </summary>
        private void FightTime(GameSession session, int fight)
        {
            Role role = session.Role;
            int left;
            List<Role> fighters;
            if (fight == FightWorld)
            {
                lock (State)
                {
                    left = WorldBossLeft(State);
                }
                fighters = State.Roles().FindAll(r => r.BossFight == FightWorld);
            }
            else
            {
                lock (State.GangLock)
                {
                    Gang gang = State.GangOf(role);
                    left = gang == null || gang.BossId == 0 ? 0 : Math.Max(0, (int)(gang.BossCallTime + Tables.Get("Build_Boss").Int(gang.BossId, "FightTime") * 60 - DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
                    role.BossFight = FightGang;
                    fighters = State.Roles().FindAll(r => r.BossFight == FightGang && State.GangOf(r) == gang);
                }
            }
            S2CBossDamage rank = new S2CBossDamage();
            foreach (Role fighter in fighters)
            {
                rank.item.Add(new PBBossDamage() { order = rank.item.Count + 1, role_name = fighter.Name });
            }
            session.Send(NetOpcodes_S2CEnum.S2C_BOSS_DAMAGE_RANK, rank);
            session.Send(NetOpcodes_S2CEnum.S2C_FIGHT_CD_TIME, new PBInt() { int_value = left });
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
    }

    public partial class Role
    {
        //--- the boss fight the role is in (0: none); the world boss it fought, its awards not yet taken (0: none)
        public int BossFight;
        public int WorldBossFought;
    }
}

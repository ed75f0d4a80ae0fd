// A plain stand-in for the game's servers: the dungeons beyond the plain scenes (the trial tower, the zodiac scenes, ...).
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// The trial tower (SceneThrough table): a role climbs from floor 1, one floor a pass; a sweep
    /// passes the floors from the current one up to the highest ever passed; a reset goes back to
    /// floor 1, as often a day as the Vip table's SceneThroughTime allows, for diamonds by the
    /// GameConfig prices.
    /// </summary>
    public class DungeonArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoResetLeft = -105001;
        public const int ErrorNothingToSweep = -105002;
        public const int ErrorFloorClosed = -105003;

        //--- the award type the sweep dialog sums as points
        public const int AwardPoints = 18;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_GO_INTO] = (s, b) => ThroughGoInto(s);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_ENTER] = (s, b) => ThroughEnter(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_PASSED] = (s, b) => ThroughPassed(s, Serializer.Deserialize<C2SSceneThroughPassed>(b));
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_QUICK_PASSING] = (s, b) => ThroughSweep(s);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_RESET] = (s, b) => ThroughReset(s);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            AddDayCount(data, DayCountEnum.THROUGH_RESET_TIMES, role.ThroughResets);
        }

        public static void AddDayCount(S2CEnterData data, DayCountEnum type, int count)
        {
            PBDayCount dc = new PBDayCount();
            dc.type = (int)type;
            dc.count = count;
            data.day_count.day_count.Add(dc);
        }

        public static void DayCount(GameSession session, DayCountEnum type, int count)
        {
            PBDayCount dc = new PBDayCount();
            dc.type = (int)type;
            dc.count = count;
            session.Send(NetOpcodes_S2CEnum.S2C_DAY_COUNT_UPDATE, dc);
        }

        //--- D06: the trial tower

        void ThroughGoInto(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CSceneThroughGoInto resp = new S2CSceneThroughGoInto();
            resp.current_scene_no = role.ThroughFloor;
            resp.current_week_point = role.ThroughPoints;
            resp.historical_max_scene_no = role.ThroughMax;
            resp.real_historical_max_scene_no = role.ThroughMax;
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_THROUGH_GO_INTO, resp);
        }

        void ThroughEnter(GameSession session, int floor)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (floor < 1 || floor > role.ThroughFloor || !Tables.Get("SceneThrough").Has(floor))
            {
                Error(session, ErrorFloorClosed);
                return;
            }
            PBInt resp = new PBInt();
            resp.int_value = floor;
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_THROUGH_ENTER, resp);
        }

        static PBAward Points(int floor)
        {
            PBAward award = new PBAward();
            award.type = AwardPoints;
            award.param1 = Tables.Get("SceneThrough").Int(floor, "BasicsIntegral");
            return award;
        }

        void SendPoints(GameSession session)
        {
            PBLong points = new PBLong();
            points.long_value = session.Role.ThroughPoints;
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_THROUGH_REFRESH_POINTS, points);
        }

        /// <summary>
        /// A won fight on the current floor passes it and earns its points.
        /// </summary>
        void ThroughPassed(GameSession session, C2SSceneThroughPassed req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CSceneThroughPassed resp = new S2CSceneThroughPassed();
            if (req.isPassed && req.scene_no == role.ThroughFloor && Tables.Get("SceneThrough").Has(req.scene_no))
            {
                PBAward award = Points(role.ThroughFloor);
                role.ThroughPoints += award.param1;
                resp.sceneAwards.Add(award);
                role.ThroughMax = Math.Max(role.ThroughMax, role.ThroughFloor);
                role.ThroughFloor++;
            }
            resp.current_scene_no = role.ThroughFloor;
            resp.real_historical_max_scene_no = role.ThroughMax;
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_THROUGH_PASSED, resp);
            SendPoints(session);
        }

        void ThroughSweep(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.ThroughFloor > role.ThroughMax)
            {
                Error(session, ErrorNothingToSweep);
                return;
            }
            S2CSceneThroughQuickPassing resp = new S2CSceneThroughQuickPassing();
            for (; role.ThroughFloor <= role.ThroughMax; role.ThroughFloor++)
            {
                S2CSceneThroughPassedAward passed = new S2CSceneThroughPassedAward();
                passed.level = role.ThroughFloor;
                PBAward award = Points(role.ThroughFloor);
                role.ThroughPoints += award.param1;
                passed.sceneAwards.Add(award);
                resp.passedAwards.Add(passed);
            }
            resp.current_scene_no = role.ThroughFloor;
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_THROUGH_FAST_PASSING, resp);
            SendPoints(session);
        }

        void ThroughReset(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.ThroughResets >= Tables.Get("Vip").Int(0, "SceneThroughTime"))
            {
                Error(session, ErrorNoResetLeft);
                return;
            }
            int cost = Tables.GameConfig.Int(411, "Param") + role.ThroughResets * Tables.GameConfig.Int(412, "Param");
            if (!BagArea.PayDiamond(session, cost))
            {
                return;
            }
            role.ThroughResets++;
            role.ThroughFloor = 1;
            DayCount(session, DayCountEnum.THROUGH_RESET_TIMES, role.ThroughResets);
            S2CSceneThroughReset resp = new S2CSceneThroughReset();
            resp.current_scene_no = role.ThroughFloor;
            resp.historical_max_scene_no = role.ThroughMax;
            resp.real_historical_max_scene_no = role.ThroughMax;
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_THROUGH_RESET, resp);
        }
    }

    public partial class Role
    {
        public int ThroughFloor = 1;
        public int ThroughMax;
        public long ThroughPoints;
        public int ThroughResets;
    }
}

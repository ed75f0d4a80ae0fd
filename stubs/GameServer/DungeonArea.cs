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
    /// GameConfig prices. The zodiac scenes (GameScene rows of SceneType 8, in id order) open one
    /// by one as each is won; a won scene can be mopped up, each fight or mop-up taking one of the
    /// day's attempts (GameConfig 174), with its Item_1 as the reward; attempts are bought only
    /// as far as the Vip table's Constellation allows. In the balance tower a greeting goes to
    /// its sender and the player it names; an attempt costs GameConfig 342 diamonds. The boss
    /// challenge's screen is told the role's combat power, which the stand-in does not keep (0). A
    /// challenge quest (ChallengeQuest table) is finished once it is open to the role (level, occupation 5
    /// or the role's, the quest before it) and its pass-scene conditions are met; it gives its
    /// award items. An achievement battle (AchieveScene table) opens once the role's progress in
    /// its condition Type reaches Para and the battle before it (ParentNum) is passed; the
    /// stand-in counts type 1 as the role's level and knows no other; its fight is a stage's.
    /// </summary>
    public class DungeonArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoResetLeft = -105001;
        public const int ErrorNothingToSweep = -105002;
        public const int ErrorFloorClosed = -105003;
        public const int ErrorZodiacClosed = -105011;
        public const int ErrorNoAttemptLeft = -105012;
        public const int ErrorNoBuyLeft = -105013;
        public const int ErrorChallengeUnmet = -105031;
        public const int ErrorAchieveClosed = -105041;

        public const int ZodiacSceneType = 8;
        public const int ConditionPassScene = 2;
        public const int AchieveLevel = 1;

        //--- the award type the sweep dialog sums as points
        public const int AwardPoints = 18;
        public const int AwardItem = 3;
        public const int SweepTicket = 280000;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_GO_INTO] = (s, b) => ThroughGoInto(s);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_ENTER] = (s, b) => ThroughEnter(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_PASSED] = (s, b) => ThroughPassed(s, Serializer.Deserialize<C2SSceneThroughPassed>(b));
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_QUICK_PASSING] = (s, b) => ThroughSweep(s);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_RESET] = (s, b) => ThroughReset(s);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_BUY_TIME] = (s, b) => ThroughBuyTime(s, Serializer.Deserialize<PBInt>(b).int_value);
            // leaving the tower for the city: the client waits for no answer, and the tower keeps no one in it
            routes[NetOpcodes_C2SEnum.C2S_SCENE_THROUGH_GO_OUT] = (s, b) => { };
            routes[NetOpcodes_C2SEnum.C2S_CONSTELLATION_ENTER] = (s, b) => ZodiacEnter(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_CONSTELLATION_PASSED] = (s, b) => ZodiacPassed(s, Serializer.Deserialize<C2SOutScene>(b));
            routes[NetOpcodes_C2SEnum.C2S_CONSTELLATION_MOP_UP] = (s, b) => ZodiacMopUp(s, Serializer.Deserialize<C2SConstellationMopUp>(b));
            routes[NetOpcodes_C2SEnum.C2S_CONSTELLATION_ADD_DAYCOUNT] = (s, b) => ZodiacBuy(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_HERO_BALANCE_MESSAGE] = (s, b) => BalanceGreet(s, Serializer.Deserialize<PBHeroBalanceMsg>(b));
            routes[NetOpcodes_C2SEnum.C2S_HERO_BALANCE_ADD_DAYCOUNT] = (s, b) => BalanceBuy(s);
            routes[NetOpcodes_C2SEnum.C2S_CHALLENGE_INFO] = (s, b) => ChallengeInfo(s);
            routes[NetOpcodes_C2SEnum.C2S_NEW_OCCUPATION_TASK_SUBMIT] = (s, b) => ChallengeSubmit(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_ACHIEVE_SCENE_STATUS] = (s, b) => AchieveStatus(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_ACHIEVE_SCENE_ENTER] = (s, b) => AchieveEnter(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_ACHIEVE_SCENE_OUT] = (s, b) => AchieveOut(s, Serializer.Deserialize<C2SAchieveScene>(b));
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            AddDayCount(data, DayCountEnum.THROUGH_RESET_TIMES, role.ThroughResets);
            AddDayCount(data, DayCountEnum.ZODIAC_DAY_COUNT, ZodiacLeft(role));
            AddDayCount(data, DayCountEnum.ZODIAC_BUY_DAY_COUNT, role.ZodiacBought);
            data.finishedOccupationQuests.AddRange(role.ChallengesDone);
            data.achieve_scenes.item.AddRange(role.AchievesPassed);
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
            role.InScene = Tables.Get("SceneThrough").Int(floor, "SceneID");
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
            role.InScene = 0;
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

        /// <summary>
        /// The points first: the sweep's screen shows them with its result.
        /// </summary>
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
            SendPoints(session);
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_THROUGH_FAST_PASSING, resp);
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

        /// <summary>
        /// A floor's time run out: its panel's choice 0 buys GameConfig 413's seconds for 414's diamonds, choice 1
        /// 415's for 416's.
        /// </summary>
        void ThroughBuyTime(GameSession session, int timeType)
        {
            if (session.Role == null || timeType < 0 || timeType > 1)
            {
                return;
            }
            if (!BagArea.PayDiamond(session, Tables.GameConfig.Int(414 + timeType * 2, "Param")))
            {
                return;
            }
            PBInt resp = new PBInt();
            resp.int_value = Tables.GameConfig.Int(413 + timeType * 2, "Param");
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_THROUGH_BUY_TIME, resp);
        }

        //--- D07: the zodiac scenes

        static List<int> ZodiacScenes()
        {
            Tables scenes = Tables.Get("GameScene");
            List<int> ids = scenes.Ids.FindAll(id => scenes.Int(id, "SceneType") == ZodiacSceneType);
            ids.Sort();
            return ids;
        }

        static int ZodiacLeft(Role role)
        {
            return Tables.GameConfig.Int(174, "Param") + role.ZodiacBought - role.ZodiacFought;
        }

        /// <summary>
        /// The highest open scene: the one after the last won, the first at the start, the last
        /// when all are won.
        /// </summary>
        static int ZodiacOpen(Role role)
        {
            List<int> scenes = ZodiacScenes();
            return scenes[Math.Min(scenes.IndexOf(role.ZodiacWon) + 1, scenes.Count - 1)];
        }

        /// <summary>
        /// The highest open scene and its battle (the Constellation_Scene row's BattleType).
        /// </summary>
        public static PBConstellationScene ZodiacScene(Role role)
        {
            PBConstellationScene scene = new PBConstellationScene();
            scene.scene_id = ZodiacOpen(role);
            scene.battle_id = Tables.Get("Constellation_Scene").IntBy("SceneID", scene.scene_id.ToString(), "BattleType");
            return scene;
        }

        bool ZodiacTake(GameSession session, int sceneId, int times, int highest)
        {
            Role role = session.Role;
            if (!ZodiacScenes().Contains(sceneId) || sceneId > highest)
            {
                Error(session, ErrorZodiacClosed);
                return false;
            }
            if (times < 1 || ZodiacLeft(role) < times)
            {
                Error(session, ErrorNoAttemptLeft);
                return false;
            }
            return true;
        }

        void ZodiacEnter(GameSession session, int sceneId)
        {
            Role role = session.Role;
            if (role == null || !ZodiacTake(session, sceneId, 1, ZodiacOpen(role)))
            {
                return;
            }
            role.InScene = sceneId;
            PBInt resp = new PBInt();
            resp.int_value = sceneId;
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_ENTERED, resp);
        }

        /// <summary>
        /// A won fight takes an attempt and opens the next scene.
        /// </summary>
        void ZodiacPassed(GameSession session, C2SOutScene req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            role.InScene = 0;
            if (req.is_pass == 0 || !ZodiacTake(session, req.scene_id, 1, ZodiacOpen(role)))
            {
                return;
            }
            role.ZodiacFought++;
            role.ZodiacWon = Math.Max(role.ZodiacWon, req.scene_id);
            DayCount(session, DayCountEnum.ZODIAC_DAY_COUNT, ZodiacLeft(role));
            session.Send(NetOpcodes_S2CEnum.S2C_CONSTELLATION_PASSED, ZodiacScene(role));
        }

        /// <summary>
        /// Each mop-up of a won scene is a passed scene with its reward; it takes a sweep ticket, or
        /// GameConfig 160's diamonds for each one missing.
        /// </summary>
        void ZodiacMopUp(GameSession session, C2SConstellationMopUp req)
        {
            Role role = session.Role;
            if (role == null || !ZodiacTake(session, req.scene_id, req.times, role.ZodiacWon))
            {
                return;
            }
            int tickets = Math.Min(BagArea.CountItems(role, SweepTicket), req.times);
            if (!BagArea.PayDiamond(session, (req.times - tickets) * Tables.GameConfig.Int(160, "Param")))
            {
                return;
            }
            if (tickets > 0)
            {
                BagArea.TakeItems(session, SweepTicket, tickets);
            }
            int item = Tables.Get("GameScene").Int(req.scene_id, "Item_1");
            for (int i = 0; i < req.times; i++)
            {
                role.ZodiacFought++;
                S2CScenePassed resp = new S2CScenePassed();
                resp.pass_scene_info = new PBPassSceneInfo();
                resp.pass_scene_info.scene_id = req.scene_id;
                if (BagArea.GiveItem(session, item, 1))
                {
                    PBAward award = new PBAward();
                    award.type = AwardItem;
                    award.param1 = item;
                    award.param2 = 1;
                    resp.sceneAwards.Add(award);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_SCENE_PASSED, resp);
            }
            DayCount(session, DayCountEnum.ZODIAC_DAY_COUNT, ZodiacLeft(role));
        }

        /// <summary>
        /// Each bought attempt costs GameConfig 146 more by 147 every third one bought today; the
        /// whole at most 200.
        /// </summary>
        void ZodiacBuy(GameSession session, int count)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (count < 1 || role.ZodiacBought + count > Tables.Get("Vip").Int(0, "Constellation"))
            {
                Error(session, ErrorNoBuyLeft);
                return;
            }
            int cost = 0;
            for (int i = 0; i < count; i++)
            {
                cost += Tables.GameConfig.Int(146, "Param") + (role.ZodiacBought + i) / 3 * Tables.GameConfig.Int(147, "Param");
            }
            if (!BagArea.PayDiamond(session, Math.Min(cost, 200)))
            {
                return;
            }
            role.ZodiacBought += count;
            DayCount(session, DayCountEnum.ZODIAC_BUY_DAY_COUNT, role.ZodiacBought);
            DayCount(session, DayCountEnum.ZODIAC_DAY_COUNT, ZodiacLeft(role));
        }

        //--- D10: the balance tower

        void BalanceGreet(GameSession session, PBHeroBalanceMsg msg)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            State.SetOnline(role, session);
            msg.role_id_from = role.RoleId;
            session.Send(NetOpcodes_S2CEnum.S2C_HERO_BALANCE_MESSAGE, msg);
            Role to = State.FindRoleById(msg.role_id_to);
            if (to != null && to != role)
            {
                State.SendTo(to, NetOpcodes_S2CEnum.S2C_HERO_BALANCE_MESSAGE, msg);
            }
        }

        /// <summary>
        /// Answers the attempts bought today.
        /// </summary>
        void BalanceBuy(GameSession session)
        {
            Role role = session.Role;
            if (role == null || !BagArea.PayDiamond(session, Tables.GameConfig.Int(342, "Param")))
            {
                return;
            }
            role.BalanceBought++;
            PBInt resp = new PBInt();
            resp.int_value = role.BalanceBought;
            session.Send(NetOpcodes_S2CEnum.S2C_PUSH_TOWER_COUNT, resp);
        }

        //--- D11: the boss challenge and the challenge quests

        void ChallengeInfo(GameSession session)
        {
            if (session.Role != null)
            {
                session.Send(NetOpcodes_S2CEnum.S2C_CHALLENGE_INFO, new S2CChallenge() { combat_power = SceneArea.Attr(session.Role).combat_power });
            }
        }

        static bool ChallengeMet(Role role, Tables quests, int id)
        {
            int pre = quests.Int(id, "PreQuest");
            int occupation = quests.Int(id, "NeedOccupation");
            if (role.Level < quests.Int(id, "NeedLevel") || (occupation != 5 && occupation != role.Occupation) || (pre > 0 && !role.ChallengesDone.Contains(pre)))
            {
                return false;
            }
            for (int i = 1; i <= 4; i++)
            {
                int type = quests.Int(id, "Condition" + i + "_Type");
                if (type > 0 && (type != ConditionPassScene || !role.PassedScenes.Contains(quests.Int(id, "Condition" + i + "_Value1"))))
                {
                    return false;
                }
            }
            return true;
        }

        void ChallengeSubmit(GameSession session, int id)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            Tables quests = Tables.Get("ChallengeQuest");
            if (!quests.Has(id) || role.ChallengesDone.Contains(id) || !ChallengeMet(role, quests, id))
            {
                Error(session, ErrorChallengeUnmet);
                return;
            }
            role.ChallengesDone.Add(id);
            for (int i = 1; i <= 3; i++)
            {
                if (quests.Int(id, "Award" + i + "_HaveAward") == 1)
                {
                    BagArea.GiveItem(session, quests.Int(id, "Award" + i + "_ItemID"), quests.Int(id, "Award" + i + "_Count"));
                }
            }
            S2CNewOccupationResp resp = new S2CNewOccupationResp();
            resp.quest_id = id;
            resp.upgraded_occupation = -1;
            session.Send(NetOpcodes_S2CEnum.S2C_OCCUPATION_TASK_SUBMIT, resp);
        }

        //--- D12: the achievement battles

        static int AchieveRow(int sceneId)
        {
            return Tables.Get("AchieveScene").Find("SceneID", sceneId);
        }

        static int AchieveProgress(Role role, int type)
        {
            return type == AchieveLevel ? role.Level : 0;
        }

        void AchieveStatus(GameSession session, int sceneId)
        {
            Role role = session.Role;
            int row = AchieveRow(sceneId);
            if (role == null || row < 0)
            {
                return;
            }
            S2CAchieveStatus resp = new S2CAchieveStatus();
            resp.type = Tables.Get("AchieveScene").Int(row, "Type");
            resp.status = AchieveProgress(role, resp.type);
            session.Send(NetOpcodes_S2CEnum.S2C_ACHIEVE_BATTLE_STATE, resp);
        }

        void AchieveEnter(GameSession session, int sceneId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            Tables battles = Tables.Get("AchieveScene");
            int row = AchieveRow(sceneId);
            int pre = row < 0 ? 0 : battles.Int(row, "ParentNum");
            if (row < 0 || role.AchievesPassed.Contains(sceneId) || AchieveProgress(role, battles.Int(row, "Type")) < battles.Int(row, "Para")
                || (pre > 0 && !role.AchievesPassed.Contains(battles.Int(pre, "SceneID"))))
            {
                Error(session, ErrorAchieveClosed);
                return;
            }
            role.AchieveIn = sceneId;
            role.InScene = sceneId;
            PBInt resp = new PBInt();
            resp.int_value = sceneId;
            session.Send(NetOpcodes_S2CEnum.S2C_ACHIEVE_SCENE_ENTER, resp);
        }

        /// <summary>
        /// A battle won after its enter is passed.
        /// </summary>
        void AchieveOut(GameSession session, C2SAchieveScene req)
        {
            Role role = session.Role;
            if (role == null || role.AchieveIn != req.scene_id)
            {
                return;
            }
            role.AchieveIn = 0;
            role.InScene = 0;
            if (req.is_pass)
            {
                role.AchievesPassed.Add(req.scene_id);
                PBInt resp = new PBInt();
                resp.int_value = req.scene_id;
                session.Send(NetOpcodes_S2CEnum.S2C_ACHIEVE_SCENE_END, resp);
            }
        }
    }

    public partial class Role
    {
        public int ThroughFloor = 1;
        public int ThroughMax;
        public long ThroughPoints;
        public int ThroughResets;
        public int ZodiacWon;
        public int ZodiacFought;
        public int ZodiacBought;
        public int BalanceBought;
        public List<int> ChallengesDone = new List<int>();
        public List<int> AchievesPassed = new List<int>();
        public int AchieveIn;
    }
}

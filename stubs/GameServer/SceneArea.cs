// A plain stand-in for the game's servers: the single-player stages of the GameScene table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// A stage of the GameScene table is entered when the role has its UnLockLevel and its CostTili
    /// in stamina, which the entry takes; a hero stage (Difficulty 2) also takes one of its Number
    /// entries a day and those bought (as many a day as the role's Vip row's SceneBuy, the n-th for
    /// GameConfig 74 + (n - 1) * GameConfig 75 diamonds). The fight itself runs on the client: the
    /// server hands the role its battle attributes (the Players row of its profession), a relive in
    /// the stage for the price of the relive coin item or, without one, its diamonds, and on a won
    /// stage records it passed with its stars and gives its money award (WinType_1 money, Win_1_1
    /// the sum, or WinType_1 exp: the role's level goes up while its exp reaches the Exp row of its
    /// level, which that level-up takes); a passed stage is swept for its stamina and award a run.
    /// The money and fairy dungeons (GameScene BattleType 3000, 4000) take one of their activity's
    /// Number entries a day and those bought (GameConfig 332 or 334 a day, for GameConfig 333 or 335
    /// diamonds each); the exp dungeon (2000) takes its activity's too, its buys a day the role's Vip row's
    /// ExpBuy, the n-th (from 0) for GameConfig 169 + n / GameConfig 170 * GameConfig 171 diamonds, at
    /// most GameConfig 172. A scene's unique skill is used FreeSkill times free, then BuySkill times (-1: no
    /// end) for GameConfig 101 + n * GameConfig 102 diamonds (the n-th bought one from 0, at most
    /// GameConfig 103); the boss fights' entries tell the uses so far. The win window's multiplied award
    /// (a BuyReward row) buys the stage just won's money award that many times over, once, for the price of
    /// the row's column of that multiple in diamonds (BuyType 3). A monster of a running activity in the city
    /// (an ActivityNpc row, the role at its Level) is fought in its SceneId; won, the scene's money award.
    /// </summary>
    public class SceneArea : RequestArea
    {
        public const int ErrorNoScene = -103001;
        public const int ErrorLevel = -103002;
        public const int ErrorStamina = -103003;
        public const int ErrorNoDayCount = -103004;
        public const int ErrorNotInScene = -103005;
        public const int ErrorNotPassed = -103006;
        public const int ErrorNoBuyLeft = -103007;
        public const int ErrorNoReward = -103008;
        public const int RedDiamondType = 3;

        public const int DifficultyHero = 2;
        //--- the newbie battle, whose fight begins at the server's word
        public const int NewbieShowScene = 1;
        public const int AwardMoney = 2;
        public const int AwardExp = 1;
        public const int ReliveCoinConfig = 55;
        public const int RelivePriceItem = 150009;
        //--- the Players row of each profession (0 to 3), as the client's Client.GetPlayerByProfession picks it
        static readonly int[] ProfessionPlayers = { 2, 1, 4, 3 };
        public const int SceneBuyConfig = 74;
        public const int SceneBuyAddConfig = 75;
        public const int UniqueSkillFirstConfig = 101;
        public const int UniqueSkillNextConfig = 102;
        public const int UniqueSkillMaxConfig = 103;
        //--- the activity dungeons: BattleType, activity, the day counts of entries left and bought, the GameConfig rows of
        //    the buys a day and of their price
        static readonly int[][] Dungeons =
        {
            new[] { 3000, 204, (int)DayCountEnum.MONEY_ACTIVITY_DAY_COUNT, (int)DayCountEnum.SCENE_TYPE_MONEY_BUY, 332, 333 },
            new[] { 4000, 106, (int)DayCountEnum.EXP_ACTIVITY_FAME_COUNT, (int)DayCountEnum.SCENE_TYPE_FAIRY_BUY, 334, 335 },
            new[] { 2000, 203, (int)DayCountEnum.EXP_ACTIVITY_DAY_COUNT, (int)DayCountEnum.EXP_ACTIVITY_BUY_DAY_COUNT, 0, 0 },
        };
        public const int ExpBuyCostConfig = 169;
        public const int ExpBuyStepCountConfig = 170;
        public const int ExpBuyStepCostConfig = 171;
        public const int ExpBuyMaxCostConfig = 172;
        //--- the stage each role won last, whose award may be bought again
        readonly Dictionary<long, int> m_Won = new Dictionary<long, int>();

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_SCENE_ENTER_SCENE] = (s, b) => Enter(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_PLAYER_BATTLE_ATTR] = (s, b) => BattleAttr(s);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_OUT_SCENE] = (s, b) => Out(s, Serializer.Deserialize<C2SOutScene>(b));
            routes[NetOpcodes_C2SEnum.C2S_SCENE_RELIVE] = (s, b) => Relive(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_HANG_ACTION] = (s, b) => Sweep(s, Serializer.Deserialize<C2SHangAction>(b));
            routes[NetOpcodes_C2SEnum.C2S_SHOW_SCENE_DATA] = (s, b) => ShowScene(s);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_ADD_DAY_COUNT] = (s, b) => BuyDayCount(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_MONEY_ADD_DAYCOUNT] = (s, b) => BuyDungeon(s, Dungeons[0]);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_FAIRY_ADD_DAYCOUNT] = (s, b) => BuyDungeon(s, Dungeons[1]);
            routes[NetOpcodes_C2SEnum.C2S_SCENE_EXP_ADD_DAYCOUNT] = (s, b) => BuyExpDungeon(s, Dungeons[2]);
            routes[NetOpcodes_C2SEnum.C2S_SKILL_UNIQUE] = (s, b) => UseUniqueSkill(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_BUY_REWARD] = (s, b) => BuyReward(s, Serializer.Deserialize<C2SBuyReward>(b));
            routes[NetOpcodes_C2SEnum.C2S_ACTIVITY_ENTER_SCENE] = (s, b) => ActivityEnter(s, Serializer.Deserialize<C2SActivityEnterScene>(b));
            routes[NetOpcodes_C2SEnum.C2S_ACTIVITY_OUT_SCENE] = (s, b) => ActivityOut(s, Serializer.Deserialize<C2SActivityOutScene>(b));
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.battle_attr = Attr(role);
            OpenedBy(role, data.role_attr);
            foreach (int sceneId in new SortedSet<int>(role.SceneDayCounts.Keys.Concat(role.SceneDayBought.Keys)))
            {
                data.scene_day_count.scene_day_count.Add(DayCount(role, sceneId));
            }
            foreach (int[] dungeon in Dungeons)
            {
                AddDayCount(data, (DayCountEnum)dungeon[2], DungeonLeft(role, dungeon));
                AddDayCount(data, (DayCountEnum)dungeon[3], DungeonCount(role.DungeonBought, dungeon));
            }
        }

        static int DungeonCount(Dictionary<int, int> counts, int[] dungeon)
        {
            int count;
            counts.TryGetValue(dungeon[0], out count);
            return count;
        }

        static int DungeonLeft(Role role, int[] dungeon)
        {
            return Tables.Get("Activity").Int(dungeon[1], "Number") + DungeonCount(role.DungeonBought, dungeon) - DungeonCount(role.DungeonUsed, dungeon);
        }

        void BuyDungeon(GameSession session, int[] dungeon)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            int bought = DungeonCount(role.DungeonBought, dungeon);
            if (bought >= Tables.GameConfig.Int(dungeon[4], "Param"))
            {
                Error(session, ErrorNoBuyLeft);
                return;
            }
            if (!BagArea.PayDiamond(session, Tables.GameConfig.Int(dungeon[5], "Param")))
            {
                return;
            }
            role.DungeonBought[dungeon[0]] = bought + 1;
            DayCount(session, (DayCountEnum)dungeon[2], DungeonLeft(role, dungeon));
            DayCount(session, (DayCountEnum)dungeon[3], bought + 1);
        }

        void BuyExpDungeon(GameSession session, int[] dungeon)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            int bought = DungeonCount(role.DungeonBought, dungeon);
            if (bought >= Tables.Get("Vip").Int(role.VipLevel, "ExpBuy"))
            {
                Error(session, ErrorNoBuyLeft);
                return;
            }
            int cost = SteppedPrice(ExpBuyCostConfig, bought, Tables.GameConfig.Int(ExpBuyStepCountConfig, "Param"), ExpBuyStepCostConfig, ExpBuyMaxCostConfig);
            if (!BagArea.PayDiamond(session, cost))
            {
                return;
            }
            role.DungeonBought[dungeon[0]] = bought + 1;
            DayCount(session, (DayCountEnum)dungeon[2], DungeonLeft(role, dungeon));
            DayCount(session, (DayCountEnum)dungeon[3], bought + 1);
        }

        /// <summary>
        /// The campaigns (BattleType) of the passed stages and of the stages their TurnOn opens, and
        /// those opened stages not yet passed.
        /// </summary>
        static void OpenedBy(Role role, RoleAttr attr)
        {
            Tables scenes = Tables.Get("GameScene");
            SortedSet<int> battles = new SortedSet<int>();
            SortedSet<int> opened = new SortedSet<int>();
            foreach (int sceneId in role.PassedScenes)
            {
                battles.Add(scenes.Int(sceneId, "BattleType"));
                foreach (string next in (scenes.Str(sceneId, "TurnOn") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int id = int.Parse(next);
                    if (scenes.Has(id) && !role.PassedScenes.Contains(id))
                    {
                        opened.Add(id);
                        battles.Add(scenes.Int(id, "BattleType"));
                    }
                }
            }
            battles.Remove(0);
            attr.open_battles = string.Join(",", battles);
            attr.open_scenes = string.Join(",", opened);
        }

        public static PlayerBattleAttr Attr(Role role)
        {
            Tables players = Tables.Get("Players");
            PlayerBattleAttr attr = new PlayerBattleAttr();
            attr.level = role.Level;
            attr.life = players.Int(ProfessionPlayers[role.Occupation], "Life");
            attr.physics_attack = players.Int(ProfessionPlayers[role.Occupation], "PhysicsAttack");
            attr.magic_attack = players.Int(ProfessionPlayers[role.Occupation], "MagicAttack");
            attr.gem_resonance.AddRange(GemArea.Resonances(role).gem_resonance);
            attr.combat_power = EnterData.CombatPower(role.Occupation, attr);
            return attr;
        }

        /// <summary>
        /// A hero stage's entries left today (count) and bought today (count2).
        /// </summary>
        static PBCount DayCount(Role role, int sceneId)
        {
            int used, bought;
            role.SceneDayCounts.TryGetValue(sceneId, out used);
            role.SceneDayBought.TryGetValue(sceneId, out bought);
            PBCount count = new PBCount();
            count.id = sceneId;
            count.count = Tables.Get("GameScene").Int(sceneId, "Number") + bought - used;
            count.count2 = bought;
            return count;
        }

        void SendDayCount(GameSession session, int sceneId)
        {
            S2CSceneDayCount counts = new S2CSceneDayCount();
            counts.scene_day_count.Add(DayCount(session.Role, sceneId));
            session.Send(NetOpcodes_S2CEnum.S2C_HERO_COUNT, counts);
        }

        void BuyDayCount(GameSession session, int sceneId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            Tables scenes = Tables.Get("GameScene");
            int bought;
            role.SceneDayBought.TryGetValue(sceneId, out bought);
            if (!scenes.Has(sceneId) || scenes.Int(sceneId, "Difficulty") != DifficultyHero || bought >= Tables.Get("Vip").Int(role.VipLevel, "SceneBuy"))
            {
                Error(session, ErrorNoBuyLeft);
                return;
            }
            if (!BagArea.PayDiamond(session, Tables.GameConfig.Int(SceneBuyConfig, "Param") + bought * Tables.GameConfig.Int(SceneBuyAddConfig, "Param")))
            {
                return;
            }
            role.SceneDayBought[sceneId] = bought + 1;
            SendDayCount(session, sceneId);
        }

        void Enter(GameSession session, int sceneId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            Tables scenes = Tables.Get("GameScene");
            int used, bought;
            role.SceneDayCounts.TryGetValue(sceneId, out used);
            role.SceneDayBought.TryGetValue(sceneId, out bought);
            bool hero = scenes.Has(sceneId) && scenes.Int(sceneId, "Difficulty") == DifficultyHero;
            int[] dungeon = Array.Find(Dungeons, d => scenes.Has(sceneId) && scenes.Int(sceneId, "BattleType") == d[0]);
            int error = !scenes.Has(sceneId) ? ErrorNoScene
                : role.Level < scenes.Int(sceneId, "UnLockLevel") ? ErrorLevel
                : role.Stamina < scenes.Int(sceneId, "CostTili") ? ErrorStamina
                : hero && used >= scenes.Int(sceneId, "Number") + bought ? ErrorNoDayCount
                : dungeon != null && DungeonLeft(role, dungeon) <= 0 ? ErrorNoDayCount : 0;
            if (error != 0)
            {
                Error(session, error);
                return;
            }
            role.Stamina -= scenes.Int(sceneId, "CostTili");
            SendStamina(session);
            if (hero)
            {
                role.SceneDayCounts[sceneId] = used + 1;
                SendDayCount(session, sceneId);
            }
            if (dungeon != null)
            {
                role.DungeonUsed[dungeon[0]] = DungeonCount(role.DungeonUsed, dungeon) + 1;
                DayCount(session, (DayCountEnum)dungeon[2], DungeonLeft(role, dungeon));
            }
            role.InScene = sceneId;
            role.Relives = 0;
            PBInt entered = new PBInt();
            entered.int_value = sceneId;
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_ENTERED, entered);
        }

        /// <summary>
        /// In a stage the client waits for the refresh to begin the fight (in the newbie battle, for the
        /// word to play it too); elsewhere it shows them.
        /// </summary>
        void BattleAttr(GameSession session)
        {
            if (session.Role != null)
            {
                session.Send(session.Role.InScene != 0 ? NetOpcodes_S2CEnum.S2C_PLAYER_BATTLE_ATTR_REFRESH_DONE : NetOpcodes_S2CEnum.S2C_PLAYER_BATTLE_ATTR, Attr(session.Role));
                if (session.Role.InScene == NewbieShowScene)
                {
                    session.SendEmpty(NetOpcodes_S2CEnum.S2C_PLAY_FIGHT);
                }
            }
        }

        /// <summary>
        /// A role that has passed no stage is shown the newbie battle: the fighters in it (the role).
        /// </summary>
        void ShowScene(GameSession session)
        {
            if (session.Role != null)
            {
                S2CPlayerAttrs resp = new S2CPlayerAttrs();
                resp.player_attrs.Add(CityArea.Attr(session.Role));
                session.Send(NetOpcodes_S2CEnum.S2C_SHOW_SCENE_ROLES, resp);
            }
        }

        void Out(GameSession session, C2SOutScene req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.InScene == 0 || role.InScene != req.scene_id)
            {
                Error(session, ErrorNotInScene);
                return;
            }
            role.InScene = 0;
            S2CScenePassed resp = new S2CScenePassed();
            if (req.is_pass == 1)
            {
                if (!role.PassedScenes.Contains(req.scene_id))
                {
                    role.PassedScenes.Add(req.scene_id);
                    // an achievement the new stage reaches is told as it completes
                    List<int> before = QuestArea.AchisDone(role, role.PassedScenes.Count - 1);
                    foreach (int id in QuestArea.AchisDone(role, role.PassedScenes.Count))
                    {
                        if (!before.Contains(id))
                        {
                            PBAchievement done = new PBAchievement();
                            done.achi_id = id;
                            done.complete_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                            session.Send(NetOpcodes_S2CEnum.S2C_ACHI_COMPLETE, done);
                        }
                    }
                }
                resp.pass_scene_info = new PBPassSceneInfo();
                resp.pass_scene_info.scene_id = req.scene_id;
                resp.pass_scene_info.star = req.star;
                m_Won[role.RoleId] = req.scene_id;
                PBAward award = MoneyAward(req.scene_id);
                CardArea.Deal(role, award);
                if (award != null)
                {
                    resp.sceneAwards.Add(award);
                    BagArea.SetMoney(session, role.Money + award.param1);
                }
                if (Tables.Get("GameScene").Int(req.scene_id, "WinType_1") == AwardExp)
                {
                    award = new PBAward() { type = AwardExp, param1 = Tables.Get("GameScene").Int(req.scene_id, "Win_1_1") };
                    resp.sceneAwards.Add(award);
                    GiveExp(session, award.param1);
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_PASSED, resp);
        }

        void ActivityEnter(GameSession session, C2SActivityEnterScene req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            Tables monsters = Tables.Get("ActivityNpc");
            int monster = monsters.Find("SceneId", req.scene_id);
            int error = !Tables.Get("Activity").Has(req.activity_id) || monster < 0 || !Tables.Get("GameScene").Has(req.scene_id) ? ErrorNoScene
                : role.Level < monsters.Int(monster, "Level") ? ErrorLevel : 0;
            if (error != 0)
            {
                Error(session, error);
                return;
            }
            role.InScene = req.scene_id;
            S2CActivityEnterScene resp = new S2CActivityEnterScene();
            resp.activity_id = req.activity_id;
            resp.scene_id = req.scene_id;
            session.Send(NetOpcodes_S2CEnum.S2C_ACTIVITY_ENTER_SCENE, resp);
        }

        void ActivityOut(GameSession session, C2SActivityOutScene req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.InScene == 0 || role.InScene != req.scene_id)
            {
                Error(session, ErrorNotInScene);
                return;
            }
            role.InScene = 0;
            S2CActivityOutScene resp = new S2CActivityOutScene();
            PBAward award = MoneyAward(req.scene_id);
            if (req.is_pass == 1 && award != null)
            {
                resp.awards.Add(award);
                BagArea.SetMoney(session, role.Money + award.param1);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ACTIVITY_QUIT_SCENE, resp);
        }

        void BuyReward(GameSession session, C2SBuyReward req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            Tables rewards = Tables.Get("BuyReward");
            int column = Enumerable.Range(1, 3).FirstOrDefault(i => rewards.Has(req.scene_id) && rewards.Int(req.scene_id, "Multiple_" + i + "_2") == req.buy_reward_times);
            PBAward award = MoneyAward(req.scene_id);
            int won;
            if (!m_Won.TryGetValue(role.RoleId, out won) || won != req.scene_id || column == 0 || award == null
                || rewards.Int(req.scene_id, "BuyType_" + column) != RedDiamondType)
            {
                Error(session, ErrorNoReward);
                return;
            }
            if (!BagArea.PayDiamond(session, rewards.Int(req.scene_id, "Number_" + column + "_1")))
            {
                return;
            }
            m_Won.Remove(role.RoleId);
            BagArea.SetMoney(session, role.Money + award.param1 * (req.buy_reward_times - 1));
        }

        /// <summary>
        /// The stamina a buy or a gift fills up to: GameConfig 124 (MaxStamina), the client's cap.
        /// </summary>
        public static int MaxStamina
        {
            get { return Tables.GameConfig.Int(124, "Param"); }
        }

        /// <summary>
        /// The role's stamina, as the client shows it.
        /// </summary>
        public static void SendStamina(GameSession session)
        {
            PBLong stamina = new PBLong();
            stamina.long_value = session.Role.Stamina;
            session.Send(NetOpcodes_S2CEnum.S2C_STAMINA, stamina);
        }

        public static void GiveExp(GameSession session, long exp)
        {
            Role role = session.Role;
            Tables levels = Tables.Get("Exp");
            int level = role.Level;
            role.Exp += exp;
            while (levels.Has(role.Level) && role.Exp >= levels.Int(role.Level, "Experience"))
            {
                role.Exp -= levels.Int(role.Level, "Experience");
                role.Level++;
            }
            if (role.Level != level)
            {
                session.Send(NetOpcodes_S2CEnum.S2C_ROLE_LEVEL, new PBLong() { long_value = role.Level });
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ROLE_EXP, new PBLong() { long_value = role.Exp });
        }

        public static PBAward MoneyAward(int sceneId)
        {
            Tables scenes = Tables.Get("GameScene");
            if (scenes.Int(sceneId, "WinType_1") != AwardMoney)
            {
                return null;
            }
            PBAward award = new PBAward();
            award.type = AwardMoney;
            award.param1 = scenes.Int(sceneId, "Win_1_1");
            return award;
        }

        /// <summary>
        /// A passed stage fought over without a fight, total_count times (-1: as often as the
        /// stamina allows), each time for its stamina and its award.
        /// </summary>
        void Sweep(GameSession session, C2SHangAction req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (!role.PassedScenes.Contains(req.scene_id))
            {
                Error(session, ErrorNotPassed);
                return;
            }
            int cost = Tables.Get("GameScene").Int(req.scene_id, "CostTili");
            int count = req.total_count != -1 ? req.total_count : cost > 0 ? role.Stamina / cost : 1;
            if (count <= 0 || role.Stamina < cost * count)
            {
                Error(session, ErrorStamina);
                return;
            }
            S2CHang resp = new S2CHang();
            resp.scene_id = req.scene_id;
            resp.total_count = count;
            long money = role.Money;
            for (int i = 1; i <= count; i++)
            {
                PBHangAward run = new PBHangAward();
                run.action_id = i;
                PBAward award = MoneyAward(req.scene_id);
                if (award != null)
                {
                    run.awards.Add(award);
                    money += award.param1;
                }
                resp.awards.Add(run);
            }
            role.Stamina -= cost * count;
            SendStamina(session);
            BagArea.SetMoney(session, money);
            session.Send(NetOpcodes_S2CEnum.S2C_HANG_ACTION, resp);
        }

        public static int UniqueSkillUsed(Role role, int sceneId)
        {
            int used;
            role.UniqueSkillUsed.TryGetValue(sceneId, out used);
            return used;
        }

        void UseUniqueSkill(GameSession session, int sceneId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            Tables scenes = Tables.Get("GameScene");
            int used = UniqueSkillUsed(role, sceneId);
            int free = scenes.Int(sceneId, "FreeSkill");
            int buy = scenes.Int(sceneId, "BuySkill");
            if (!scenes.Has(sceneId) || (buy != -1 && used >= free + buy))
            {
                Error(session, ErrorNoBuyLeft);
                return;
            }
            if (used >= free && !BagArea.PayDiamond(session, Math.Min(Tables.GameConfig.Int(UniqueSkillFirstConfig, "Param") + (used - free) * Tables.GameConfig.Int(UniqueSkillNextConfig, "Param"), Tables.GameConfig.Int(UniqueSkillMaxConfig, "Param"))))
            {
                return;
            }
            role.UniqueSkillUsed[sceneId] = used + 1;
        }

        void Relive(GameSession session, int sceneId)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (role.InScene == 0 || role.InScene != sceneId)
            {
                Error(session, ErrorNotInScene);
                return;
            }
            int coin = Tables.GameConfig.Int(ReliveCoinConfig, "Param");
            if (BagArea.CountItems(role, coin) > 0)
            {
                BagArea.TakeItems(session, coin, 1);
            }
            else if (!BagArea.PayDiamond(session, Tables.Item.Int(RelivePriceItem, "Expend_2")))
            {
                return;
            }
            role.ReliveTime = 0;
            PBInt relived = new PBInt();
            relived.int_value = ++role.Relives;
            session.Send(NetOpcodes_S2CEnum.S2C_SCENE_RELIVE, relived);
        }
    }

    public partial class Role
    {
        //--- the stage the role fights in (0: none), and its relives there
        public int InScene;
        public int Relives;
        //--- the exp toward the next level
        public long Exp;
        //--- hero stage to the entries taken and bought today
        public Dictionary<int, int> SceneDayCounts = new Dictionary<int, int>();
        public Dictionary<int, int> SceneDayBought = new Dictionary<int, int>();
        //--- activity dungeon (BattleType) to its entries taken and bought today
        public Dictionary<int, int> DungeonUsed = new Dictionary<int, int>();
        public Dictionary<int, int> DungeonBought = new Dictionary<int, int>();
        //--- scene to the unique skill's uses there
        public Dictionary<int, int> UniqueSkillUsed = new Dictionary<int, int>();
    }
}

// A plain stand-in for the game's servers: the activity calendar and the activities (convoy, roulette, tarot, world and field boss, diamond lottery, goddess prayer), by the shipped tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// An activity of the Activity table opened daily at set times (OpenDay 0, Hour0 not -1) runs
    /// from Hour0:Minute0 to Hour1:Minute1 of the server's clock. A convoy caravan starts at one
    /// star and is on the road for the GameConfig minutes. Draws (roulette, tarot deal, lottery
    /// prize) use System.Random; day counts are never reset (the stand-in keeps no calendar).
    /// </summary>
    public class ActivityArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorConvoyRunning = -109011;
        public const int ErrorNoWrest = -109012;
        public const int ErrorNoConvoy = -109013;
        public const int ErrorNoBox = -109014;

        //--- the convoy's settings in GameConfig: minutes on the road, gold and diamond star-up prices
        public const int ConfigConvoyMinutes = 298;
        public const int ConfigStarUpGold = 305;
        public const int ConfigStarUpDiamond = 316;
        public const int ConvoyMaxStar = 7;
        public const int PayGold = 1;
        //--- a rob is fought in the client's arena scene, 1001 while no GameScene row is one (Client.GetPVPAsyncScene)
        public const int WrestScene = 1001;

        //--- the roulette: free and paid spins a day, the diamonds a paid spin costs, the score a spin gives
        public const int RouletteFree = 1;
        public const int RoulettePaid = 10;
        public const int RouletteCost = 20;
        public const int RouletteScore = 10;
        public const int AwardRouletteScore = 12;
        public const int ErrorNoSpinsLeft = -109021;

        //--- the tarot: a card's face before it is opened; opening one already open; the gold a tarot card sells for
        public const int TarotHidden = 95000;
        public const int ErrorTarotOpen = -109031;
        public const int ErrorTarotCards = -109032;
        public const int TarotCardPrice = 50;

        //--- the client's own code for a second prayer in a day
        public const int ErrorPrayed = -25907;

        //--- the world boss: one summoned at a time, server-wide
        public const int ErrorBossRunning = -109041;
        public const int CostGold = 1;

        //--- the timed diamond lottery: claiming before signing up or before the wait is over
        public const int ErrorLotteryNotReady = -109051;

        //--- the field boss: a line holds so many players; past half full it shows busy
        public const int FieldBossRoomSize = 20;
        public const int ErrorLineFull = -109061;

        private Random m_Random = new Random();

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_ACTIVITY_LEFT_SECOND] = (s, b) => LeftSecond(s);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_INFO] = (s, b) => ConvoyInfo(s, NetOpcodes_S2CEnum.S2C_CONVOY_MAIN_INFO);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_STAR_UP] = (s, b) => ConvoyStarUp(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_ACTION] = (s, b) => ConvoyStart(s);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_SCORE_BOX_BUY] = (s, b) => ScoreBoxOpen(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_ENTER] = (s, b) => ShipEnter(s, NetOpcodes_S2CEnum.S2C_CONVOY_ENTER);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_REFRESH] = (s, b) => ShipEnter(s, NetOpcodes_S2CEnum.S2C_CONVOY_REFRESH);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_BEGIN] = (s, b) => ShipBegin(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_DIRECT_COMPLETE] = (s, b) => ShipComplete(s);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_DRAW_AWARD] = (s, b) => ShipAward(s);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_WREST] = (s, b) => Wrest(s, Serializer.Deserialize<C2SConvoyWrest>(b).role_id);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_WREST_END] = (s, b) => WrestEnd(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_LOG] = (s, b) => ConvoyLog(s);
            routes[NetOpcodes_C2SEnum.C2S_ROULETTE_SHOW] = (s, b) => RouletteShow(s);
            routes[NetOpcodes_C2SEnum.C2S_ROULETTE_BUY] = (s, b) => RouletteBuy(s);
            routes[NetOpcodes_C2SEnum.C2S_ROULETTE_LEVELS_SHOW] = (s, b) => RouletteLevels(s);
            routes[NetOpcodes_C2SEnum.C2S_ROULETTE_LEVEL_GET] = (s, b) => RouletteLevelGet(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_ROULETTE_AWARD_LOG] = (s, b) => RouletteLog(s);
            routes[NetOpcodes_C2SEnum.C2S_TL_SHOW] = (s, b) => TarotShow(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_OPEN] = (s, b) => WorldBossOpen(s);
            routes[NetOpcodes_C2SEnum.C2S_WORLD_BOSS_CALL] = (s, b) => CallWorldBoss(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_TIME_DIAMOND_SHOW] = (s, b) => s.Send(NetOpcodes_S2CEnum.S2C_DIAMOND_LOTTERY_ENTER, Lottery(s.Role));
            routes[NetOpcodes_C2SEnum.C2S_TIME_DIAMOND_SIGN_UP] = (s, b) => LotterySignUp(s);
            routes[NetOpcodes_C2SEnum.C2S_TIME_DIAMOND_GAIN] = (s, b) => LotteryGain(s);
            routes[NetOpcodes_C2SEnum.C2S_FIELD_BOSS_ROOM_LIST] = (s, b) => FieldBossRooms(s);
            routes[NetOpcodes_C2SEnum.C2S_FIELD_BOSS_ENTER] = (s, b) => FieldBossEnter(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_LAKESS_GET_PRICE] = (s, b) => GoddessPrice(s);
            routes[NetOpcodes_C2SEnum.C2S_LAKESS_PRAY] = (s, b) => GoddessPray(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_LAKESS_GET_AWARD] = (s, b) => GoddessAwards(s);
            routes[NetOpcodes_C2SEnum.C2S_LAKESS_GET_DAILY_AWARD] = (s, b) => GoddessDailyAward(s, Serializer.Deserialize<C2SLakessAwardIncome>(b));
            routes[NetOpcodes_C2SEnum.C2S_TL_OPEN] = (s, b) => TarotOpen(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_TL_SELL] = (s, b) => TarotSell(s);
            routes[NetOpcodes_C2SEnum.C2S_TLAWARD_SHOW] = (s, b) => TarotAwards(s);
            routes[NetOpcodes_C2SEnum.C2S_TLAWARD_GET] = (s, b) => TarotAwardGet(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            AddDayCount(data, DayCountEnum.DC_ROULETTE_FREE_PLAY, role.RouletteFreeSpins);
            AddDayCount(data, DayCountEnum.DC_ROULEETE_PLAY_COUNT, role.RoulettePaidSpins);
            AddDayCount(data, DayCountEnum.DC_WREST_COUNT, Tables.Get("ConvoyExplain").Int(1, "WrestCount") - role.Wrests);
            //--- the escort ship's own escorts left today
            AddDayCount(data, DayCountEnum.DC_CONVOY_COUNT, Tables.Get("ConvoyExplain").Int(1, "ConvoyCount") - role.ShipConvoys);
            //--- the convoy's score today and its score boxes opened (bit n: box n + 1)
            if (role.ConvoyScore < 0)
            {
                role.ConvoyScore = State.NewRoleConvoyScore;
            }
            AddDayCount(data, DayCountEnum.CONVOY_SCORECOUNT, role.ConvoyScore);
            AddDayCount(data, DayCountEnum.CONVOY_BOXSTATE, role.ConvoyBoxes);
        }

        //--- the escort ship (L04): each other player with no client escorts a caravan on the road;
        //--- the role's own escort (a ConvoyPeople row) is on the road for its CostTime minutes (the shipped
        //--- ConvoyExpend row, the client's price of it, asks nothing)

        private void ShipEnter(GameSession session, int opcode)
        {
            S2CConvoyPlayers resp = new S2CConvoyPlayers();
            int seconds = Tables.GameConfig.Int(ConfigConvoyMinutes, "Param") * 60;
            foreach (Role other in State.Roles().FindAll(r => r != session.Role && State.SessionOf(r) == null))
            {
                resp.convoy_players.Add(new PBConvoyPlayer() { role_id = other.RoleId, convoy_id = (int)(other.RoleId % 100000), role_name = other.Name, role_level = other.Level, convoy_obj = 1, left_time = seconds, state = 1 });
            }
            resp.player = ShipConvoy(session.Role);
            session.Send(opcode, resp);
        }

        /// <summary>
        /// The role's own escort (state 1 on the road, 2 arrived with its award unclaimed), or none.
        /// </summary>
        private static PBConvoyPlayer ShipConvoy(Role role)
        {
            if (role.ShipPeople == 0)
            {
                return null;
            }
            int left = Math.Max(0, (int)(role.ShipConvoyEnd - DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
            return new PBConvoyPlayer() { role_id = role.RoleId, convoy_id = (int)(role.RoleId % 100000), role_name = role.Name, role_level = role.Level, convoy_obj = role.ShipPeople, left_time = left, state = left > 0 ? 1 : 2 };
        }

        private void ShipBegin(GameSession session, int people)
        {
            Role role = session.Role;
            lock (role)
            {
                Tables table = Tables.Get("ConvoyPeople");
                if (role.ShipPeople != 0 || !table.Has(people) || role.ShipConvoys >= Tables.Get("ConvoyExplain").Int(1, "ConvoyCount"))
                {
                    Error(session, ErrorConvoyRunning);
                    return;
                }
                role.ShipConvoys++;
                role.ShipPeople = people;
                role.ShipConvoyEnd = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + table.Int(people, "CostTime") * 60;
                DayCount(session, DayCountEnum.DC_CONVOY_COUNT, Tables.Get("ConvoyExplain").Int(1, "ConvoyCount") - role.ShipConvoys);
                session.Send(NetOpcodes_S2CEnum.S2C_CONVOY_BEGIN, ShipConvoy(role));
            }
        }

        /// <summary>
        /// The escort arrives at once for its minutes left (rounded up) times the ConvoyExplain
        /// price a minute (the column the client reads as it), in diamonds.
        /// </summary>
        private void ShipComplete(GameSession session)
        {
            Role role = session.Role;
            lock (role)
            {
                PBConvoyPlayer convoy = ShipConvoy(role);
                if (convoy == null || convoy.state != 1)
                {
                    Error(session, ErrorNoConvoy);
                    return;
                }
                if (BagArea.PayDiamond(session, (convoy.left_time + 59) / 60 * Tables.Get("ConvoyExplain").Int(1, "Speed")))
                {
                    role.ShipConvoyEnd = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    session.SendEmpty(NetOpcodes_S2CEnum.S2C_CONVOY_DIRECT_COMPLETE);
                }
            }
        }

        /// <summary>
        /// An arrived escort's award: the gold and experience of the Convoy row of the role's level
        /// for its people (none robbed: the stand-in's players rob no escort of a player).
        /// </summary>
        private void ShipAward(GameSession session)
        {
            Role role = session.Role;
            lock (role)
            {
                PBConvoyPlayer convoy = ShipConvoy(role);
                if (convoy == null || convoy.state != 2)
                {
                    Error(session, ErrorNoConvoy);
                    return;
                }
                Tables table = Tables.Get("Convoy");
                int row = table.Ids.FindLast(id => role.Level >= table.Int(id, "Levelup") && role.Level <= table.Int(id, "Leveldown"));
                S2CConvoyDrawAward award = new S2CConvoyDrawAward();
                award.money = award.final_money = row == 0 ? 0 : table.Int(row, "Gold" + role.ShipPeople);
                award.exp = award.final_exp = row == 0 ? 0 : table.Int(row, "Exp" + role.ShipPeople);
                role.ShipPeople = 0;
                BagArea.SetMoney(session, role.Money + award.final_money);
                session.Send(NetOpcodes_S2CEnum.S2C_CONVOY_DRAW_AWARD, award);
            }
        }

        private void ConvoyLog(GameSession session)
        {
            S2CConvoyLog resp = new S2CConvoyLog();
            resp.log_list.AddRange(session.Role.ConvoyLogs);
            session.Send(NetOpcodes_S2CEnum.S2C_CONVOY_LOG, resp);
        }

        /// <summary>
        /// A rob of another player's caravan is a fight against a copy of its escort, while the
        /// day's robs last.
        /// </summary>
        private void Wrest(GameSession session, long roleId)
        {
            Role role = session.Role;
            Role target = State.FindRoleById(roleId);
            if (role.Wrests >= Tables.Get("ConvoyExplain").Int(1, "WrestCount") || target == null || target == role)
            {
                Error(session, ErrorNoWrest);
                return;
            }
            role.WrestTarget = target;
            role.InScene = WrestScene;
            session.Send(NetOpcodes_S2CEnum.S2C_CONVOY_WREST, new S2CConvoyWrest() { player_attr = BossArea.Fighter(target), convoy_obj = 1 });
        }

        /// <summary>
        /// The fight's end spends a rob; both sides' logs tell of it (the stand-in's caravans carry
        /// no goods to take).
        /// </summary>
        private void WrestEnd(GameSession session, int result)
        {
            Role role = session.Role;
            Role target = role.WrestTarget;
            if (target == null)
            {
                return;
            }
            role.WrestTarget = null;
            role.InScene = 0;
            role.Wrests++;
            bool won = result == 1;
            role.ConvoyLogs.Insert(0, new PBConvoyLog() { type = won ? 2 : 3, obj_name = target.Name });
            target.ConvoyLogs.Insert(0, new PBConvoyLog() { type = won ? 4 : 5, obj_name = role.Name });
            session.Send(NetOpcodes_S2CEnum.S2C_CONVOY_WREST_END, new S2CConvoyWrestEnd());
            DayCount(session, DayCountEnum.DC_WREST_COUNT, Tables.Get("ConvoyExplain").Int(1, "WrestCount") - role.Wrests);
        }

        private static int ConvoyTimeUp(Role role)
        {
            return Math.Max(0, (int)(role.ConvoyEnd - DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
        }

        private void ConvoyInfo(GameSession session, int opcode)
        {
            S2CConvoyInfo info = new S2CConvoyInfo();
            info.star = session.Role.ConvoyStar;
            info.time_up = ConvoyTimeUp(session.Role);
            session.Send(opcode, info);
        }

        /// <summary>
        /// One star more (up to the top) for the gold or the diamond price, while no caravan is on
        /// the road.
        /// </summary>
        private void ConvoyStarUp(GameSession session, int payWith)
        {
            Role role = session.Role;
            lock (role)
            {
                if (ConvoyTimeUp(role) > 0)
                {
                    Error(session, ErrorConvoyRunning);
                    return;
                }
                bool paid = payWith == PayGold
                    ? BagArea.PayMoney(session, Tables.GameConfig.Int(ConfigStarUpGold, "Param"))
                    : BagArea.PayDiamond(session, Tables.GameConfig.Int(ConfigStarUpDiamond, "Param"));
                if (paid)
                {
                    role.ConvoyStar = Math.Min(role.ConvoyStar + 1, ConvoyMaxStar);
                    session.Send(NetOpcodes_S2CEnum.S2C_CONVOY_STAR_UP, new PBInt() { int_value = role.ConvoyStar });
                }
            }
        }

        private void ConvoyStart(GameSession session)
        {
            Role role = session.Role;
            lock (role)
            {
                if (ConvoyTimeUp(role) > 0)
                {
                    Error(session, ErrorConvoyRunning);
                    return;
                }
                int seconds = State.ConvoySeconds > 0 ? State.ConvoySeconds : Tables.GameConfig.Int(ConfigConvoyMinutes, "Param") * 60;
                role.ConvoyEnd = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + seconds;
                role.ConvoyClock = new Timer(o => ConvoyArrive(role), null, seconds * 1000, Timeout.Infinite);
                ConvoyInfo(session, NetOpcodes_S2CEnum.S2C_CONVOY_START);
            }
        }

        /// <summary>
        /// The caravan arrived: the ArmsConvoyReward row of the role's level and star gives its
        /// experience (WinNum_1) and the day's convoy score (WinNum_2); an online role is told (none
        /// robbed: nothing robs a convoy caravan).
        /// </summary>
        private void ConvoyArrive(Role role)
        {
            lock (role)
            {
                Tables table = Tables.Get("ArmsConvoyReward");
                int row = table.Ids.Find(id => role.Level >= table.Int(id, "LevelMin") && role.Level <= table.Int(id, "LevelMax") && table.Int(id, "Quality") == role.ConvoyStar);
                role.ConvoyScore += row == 0 ? 0 : table.Int(row, "WinNum_2");
                GameSession session = State.SessionOf(role);
                if (session == null)
                {
                    role.Exp += row == 0 ? 0 : table.Int(row, "WinNum_1");
                    return;
                }
                SceneArea.GiveExp(session, row == 0 ? 0 : table.Int(row, "WinNum_1"));
                DayCount(session, DayCountEnum.CONVOY_SCORECOUNT, role.ConvoyScore);
                session.Send(NetOpcodes_S2CEnum.S2C_CONVOY_REWARDS, new S2CConvoyInfo() { star = role.ConvoyStar });
            }
        }

        /// <summary>
        /// A score box (ConvoyApBox row) opens once the day's score reaches its ApNum, once, and
        /// gives its items.
        /// </summary>
        private void ScoreBoxOpen(GameSession session, int box)
        {
            Role role = session.Role;
            lock (role)
            {
                Tables table = Tables.Get("ConvoyApBox");
                if (!table.Has(box) || role.ConvoyScore < table.Int(box, "ApNum") || (role.ConvoyBoxes & 1 << box - 1) != 0)
                {
                    Error(session, ErrorNoBox);
                    return;
                }
                role.ConvoyBoxes |= 1 << box - 1;
                for (int n = 1; n <= 3; n++)
                {
                    if (table.Int(box, "ItemID_" + n) > 0)
                    {
                        BagArea.GiveItem(session, table.Int(box, "ItemID_" + n), table.Int(box, "ItemNum_" + n));
                    }
                }
                DayCount(session, DayCountEnum.CONVOY_BOXSTATE, role.ConvoyBoxes);
            }
        }

        /// <summary>
        /// The wheel's grids are the rows of the Roulette table, by position.
        /// </summary>
        private void RouletteShow(GameSession session)
        {
            Tables table = Tables.Get("Roulette");
            S2CRouletteShow show = new S2CRouletteShow();
            show.pos = session.Role.RoulettePos;
            show.score = session.Role.RouletteScore;
            show.freeTime = RouletteFree;
            show.maxPayTime = RoulettePaid;
            show.cost = RouletteCost;
            foreach (int pos in table.Ids)
            {
                S2CRoulette grid = new S2CRoulette();
                grid.pos = pos;
                grid.itemId = table.Int(pos, "ItemId");
                grid.count = table.Int(pos, "Count");
                grid.name = table.Str(pos, "Name");
                grid.des = table.Str(pos, "Desc");
                grid.type = table.Int(pos, "Type");
                show.itemList.Add(grid);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ROULETTE_SHOW, show);
        }

        /// <summary>
        /// A spin, free while the day's free spins last and then for diamonds, stops on a grid
        /// drawn at random and gives its item and the spin's score.
        /// </summary>
        private void RouletteBuy(GameSession session)
        {
            Role role = session.Role;
            lock (role)
            {
                Tables table = Tables.Get("Roulette");
                bool free = role.RouletteFreeSpins < RouletteFree;
                if (!free && role.RoulettePaidSpins >= RoulettePaid)
                {
                    Error(session, ErrorNoSpinsLeft);
                    return;
                }
                if (!free && !BagArea.PayDiamond(session, RouletteCost))
                {
                    return;
                }
                int end = table.Ids[m_Random.Next(table.Ids.Count)];
                if (!BagArea.GiveItem(session, table.Int(end, "ItemId"), table.Int(end, "Count")))
                {
                    return;
                }
                S2CRouletteBuy buy = new S2CRouletteBuy();
                buy.posStart = role.RoulettePos;
                buy.posEnd = end;
                buy.awardList.Add(new PBAward() { type = AwardArea.AwardItem, param1 = table.Int(end, "ItemId"), param2 = table.Int(end, "Count") });
                buy.awardList.Add(new PBAward() { type = AwardRouletteScore, param1 = RouletteScore });
                role.RoulettePos = end;
                role.RouletteScore += RouletteScore;
                role.RouletteLog.Insert(0, buy.awardList[0]);
                DayCount(session, free ? DayCountEnum.DC_ROULETTE_FREE_PLAY : DayCountEnum.DC_ROULEETE_PLAY_COUNT, free ? ++role.RouletteFreeSpins : ++role.RoulettePaidSpins);
                session.Send(NetOpcodes_S2CEnum.S2C_ROULETTE_BUY, buy);
                session.Send(NetOpcodes_S2CEnum.S2C_ROULETTE_SCORE, new PBInt() { int_value = role.RouletteScore });
            }
        }

        /// <summary>
        /// The score levels of the RouletteLevel table (its ID the score) with their awards: 2
        /// claimed, 1 reached, 0 not yet.
        /// </summary>
        private void RouletteLevels(GameSession session)
        {
            Role role = session.Role;
            Tables table = Tables.Get("RouletteLevel");
            S2CRouletteLevels levels = new S2CRouletteLevels();
            lock (role)
            {
                foreach (int level in table.Ids)
                {
                    S2CRouletteLevelAwards row = new S2CRouletteLevelAwards();
                    row.level = level;
                    row.status = role.RouletteLevelsClaimed.Contains(level) ? 2 : role.RouletteScore >= level ? 1 : 0;
                    row.awards.Add(AwardArea.FirstAward(table, level));
                    levels.awards.Add(row);
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ROULETTE_AWARD_SHOW, levels);
        }

        /// <summary>
        /// A level's award, once, when the score has reached it.
        /// </summary>
        private void RouletteLevelGet(GameSession session, int level)
        {
            Role role = session.Role;
            lock (role)
            {
                if (!Tables.Get("RouletteLevel").Has(level) || role.RouletteScore < level)
                {
                    Error(session, AwardArea.ErrorNotReached);
                    return;
                }
                if (role.RouletteLevelsClaimed.Contains(level))
                {
                    Error(session, AwardArea.ErrorClaimed);
                    return;
                }
                role.RouletteLevelsClaimed.Add(level);
                AwardArea.GiveAwards(session, Tables.Get("RouletteLevel"), level, "Type", "Param");
                session.Send(NetOpcodes_S2CEnum.S2C_ROULETTE_AWARD_GET, new PBInt() { int_value = level });
            }
        }

        private void RouletteLog(GameSession session)
        {
            S2CRouletteawardLog log = new S2CRouletteawardLog();
            lock (session.Role)
            {
                log.award.AddRange(session.Role.RouletteLog);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_GET_ROULETTE_LOG, log);
        }

        /// <summary>
        /// The 16 cards lie face down, dealt at random from the TarotDeck table the first time.
        /// </summary>
        private void TarotShow(GameSession session)
        {
            Role role = session.Role;
            lock (role)
            {
                session.Send(NetOpcodes_S2CEnum.S2C_TL_SHOW, TarotCards(role));
            }
        }

        private S2CTLCardList TarotCards(Role role)
        {
            S2CTLCardList list = new S2CTLCardList();
            list.singleCardPrice = TarotCardPrice;
            foreach (int card in Deal(role))
            {
                bool open = role.TarotOpen.Contains(list.cards.Count + 1);
                S2CTLCard tl = TarotCard(card, open);
                tl.isavailable = role.TarotExchanged.Contains(list.cards.Count + 1);
                list.cards.Add(tl);
            }
            return list;
        }

        /// <summary>
        /// The positions of the open tarot cards (TarotDeck Group 1 or 2) not yet traded, of the
        /// group (0: either).
        /// </summary>
        private List<int> TarotKept(Role role, int group)
        {
            Tables deck = Tables.Get("TarotDeck");
            List<int> cards = Deal(role);
            return role.TarotOpen.FindAll(pos => deck.Int(cards[pos - 1], "Group") > 0 && !role.TarotExchanged.Contains(pos)
                && (group == 0 || deck.Int(cards[pos - 1], "Group") == group));
        }

        private void TarotSell(GameSession session)
        {
            Role role = session.Role;
            lock (role)
            {
                List<int> kept = TarotKept(role, 0);
                if (kept.Count == 0)
                {
                    Error(session, ErrorTarotCards);
                    return;
                }
                role.TarotExchanged.AddRange(kept);
                BagArea.SetMoney(session, role.Money + kept.Count * TarotCardPrice);
                session.SendEmpty(NetOpcodes_S2CEnum.S2C_TL_SELL);
            }
        }

        /// <summary>
        /// The five awards of the stand-in's TarotAward table: so many cards of a group (0: either).
        /// </summary>
        private void TarotAwards(GameSession session)
        {
            Tables table = Tables.Get("TarotAward");
            S2CTLAwardList list = new S2CTLAwardList();
            foreach (int id in table.Ids)
            {
                list.awards.Add(new S2CTLAward() { index = id, cardGroup = table.Int(id, "Group"), count = table.Int(id, "Count"), item_id = table.Int(id, "ItemId") });
            }
            session.Send(NetOpcodes_S2CEnum.S2C_TL_AWARD_SHOW, list);
        }

        /// <summary>
        /// The award is traded for its count of kept cards of its group, which are traded then.
        /// </summary>
        private void TarotAwardGet(GameSession session, int index)
        {
            Role role = session.Role;
            Tables table = Tables.Get("TarotAward");
            lock (role)
            {
                List<int> kept = TarotKept(role, table.Int(index, "Group"));
                if (!table.Has(index) || kept.Count < table.Int(index, "Count"))
                {
                    Error(session, ErrorTarotCards);
                    return;
                }
                role.TarotExchanged.AddRange(kept.GetRange(0, table.Int(index, "Count")));
                S2CTLAwardSend got = new S2CTLAwardSend();
                got.award.Add(AwardArea.GiveItemAward(session, table, index));
                session.Send(NetOpcodes_S2CEnum.S2C_TL_AWARD_DATA, TarotCards(role));
                session.Send(NetOpcodes_S2CEnum.S2C_TAROT_AWARD, got);
            }
        }

        private List<int> Deal(Role role)
        {
            if (role.TarotCards.Count == 0)
            {
                role.TarotCards.AddRange(Tables.Get("TarotDeck").Ids);
                for (int i = role.TarotCards.Count - 1; i > 0; i--)
                {
                    int j = m_Random.Next(i + 1);
                    int card = role.TarotCards[i];
                    role.TarotCards[i] = role.TarotCards[j];
                    role.TarotCards[j] = card;
                }
            }
            return role.TarotCards;
        }

        private static S2CTLCard TarotCard(int card, bool open)
        {
            Tables deck = Tables.Get("TarotDeck");
            S2CTLCard tl = new S2CTLCard();
            tl.bopen = open;
            tl.itemId = open ? deck.Int(card, "ItemId") : TarotHidden;
            tl.group = open ? deck.Int(card, "Group") : 0;
            tl.count = open ? deck.Int(card, "Count") : 0;
            return tl;
        }

        /// <summary>
        /// The n-th card opened costs the Tarot table's row n (CostType 2 gold, 6 diamonds); a
        /// card that is an item goes to the bag.
        /// </summary>
        private void TarotOpen(GameSession session, int pos)
        {
            Role role = session.Role;
            lock (role)
            {
                List<int> cards = Deal(role);
                if (pos < 1 || pos > cards.Count || role.TarotOpen.Contains(pos))
                {
                    Error(session, ErrorTarotOpen);
                    return;
                }
                Tables price = Tables.Get("Tarot");
                int nth = role.TarotOpen.Count + 1;
                int cost = price.Int(nth, "Expend");
                bool paid = price.Int(nth, "CostType") == AwardArea.AwardDiamond ? BagArea.PayDiamond(session, cost) : BagArea.PayMoney(session, cost);
                if (!paid)
                {
                    return;
                }
                role.TarotOpen.Add(pos);
                S2CTLCard card = TarotCard(cards[pos - 1], true);
                if (card.itemId < TarotHidden)
                {
                    BagArea.GiveItem(session, card.itemId, card.count);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_TL_OPEN, card);
            }
        }

        /// <summary>
        /// The goddesses of the Goddess table at their Price in diamonds; one prayer a day, which
        /// lasts until midnight.
        /// </summary>
        private void GoddessPrice(GameSession session)
        {
            Tables table = Tables.Get("Goddess");
            S2CLakessPrice price = new S2CLakessPrice();
            price.duration = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
            price.prayed = session.Role.GoddessPrayed;
            foreach (int id in table.Ids)
            {
                price.lakessId.Add(id);
                price.price.Add(table.Int(id, "Price"));
            }
            session.Send(NetOpcodes_S2CEnum.S2C_GODDESS_PRICE, price);
        }

        private void GoddessPray(GameSession session, int goddess)
        {
            Role role = session.Role;
            lock (role)
            {
                if (role.GoddessPrayed != 0)
                {
                    Error(session, ErrorPrayed);
                    return;
                }
                if (Tables.Get("Goddess").Has(goddess) && BagArea.PayDiamond(session, Tables.Get("Goddess").Int(goddess, "Price")))
                {
                    role.GoddessPrayed = goddess;
                    role.GoddessPrayedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    session.Send(NetOpcodes_S2CEnum.S2C_GODDESS_PRAY, new PBInt() { int_value = goddess });
                }
            }
        }

        /// <summary>
        /// The daily awards of the goddess prayed to (the stand-in's GoddessAward rows of that
        /// goddess): the award of day n is claimable from the n-th day since the prayer, once.
        /// </summary>
        private void GoddessAwards(GameSession session)
        {
            Role role = session.Role;
            Tables table = Tables.Get("GoddessAward");
            S2CLakessAwards list = new S2CLakessAwards();
            lock (role)
            {
                int days = (int)((DateTimeOffset.UtcNow.ToUnixTimeSeconds() - role.GoddessPrayedAt) / 86400) + 1;
                foreach (int id in table.Ids.FindAll(i => role.GoddessPrayed != 0 && table.Int(i, "Goddess") == role.GoddessPrayed))
                {
                    int day = table.Int(id, "Day");
                    bool claimed = role.GoddessDaysClaimed.Contains(day);
                    S2CLakessDailyAwards daily = new S2CLakessDailyAwards() { lakessId = role.GoddessPrayed, day = day, available = !claimed && day <= days ? 1 : 0, get_time = claimed ? 1 : 0 };
                    daily.awards.Add(AwardArea.FirstAward(table, id));
                    list.awards.Add(daily);
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_GODDESS_AWARD, list);
        }

        private void GoddessDailyAward(GameSession session, C2SLakessAwardIncome want)
        {
            Role role = session.Role;
            Tables table = Tables.Get("GoddessAward");
            lock (role)
            {
                int id = table.Ids.Find(i => table.Int(i, "Goddess") == want.lakessId && table.Int(i, "Day") == want.day);
                int days = (int)((DateTimeOffset.UtcNow.ToUnixTimeSeconds() - role.GoddessPrayedAt) / 86400) + 1;
                if (id == 0 || want.lakessId != role.GoddessPrayed || want.day > days)
                {
                    Error(session, AwardArea.ErrorNotReached);
                    return;
                }
                if (role.GoddessDaysClaimed.Contains(want.day))
                {
                    Error(session, AwardArea.ErrorClaimed);
                    return;
                }
                role.GoddessDaysClaimed.Add(want.day);
                AwardArea.GiveAwards(session, table, id, "Type", "Param");
                session.Send(NetOpcodes_S2CEnum.S2C_OBTAIN_GODDESS_AWARD, new S2CLakessAwardIncome() { lakessId = want.lakessId, day = want.day });
            }
        }

        private S2CBossStatus BossStatus()
        {
            S2CBossStatus status = new S2CBossStatus();
            lock (State)
            {
                status.open = BossArea.WorldBossLeft(State) > 0 ? 1 : 0;
                status.ndb_id = State.WorldBoss;
                status.call_role_name = State.WorldBossCaller ?? string.Empty;
            }
            return status;
        }

        private void WorldBossOpen(GameSession session)
        {
            S2CBossStatus status = BossStatus();
            lock (State)
            {
                status.awards.AddRange(BossArea.WorldBossAwards(State, session.Role));
            }
            session.Send(NetOpcodes_S2CEnum.S2C_WORLD_BOSS_OPEN, status);
        }

        /// <summary>
        /// The boss of the worldboss row of that scene, for its Cost (CostType 1 gold, else
        /// diamonds), while no other boss is up; the caller gets the row's ItemId, ItemNum.
        /// </summary>
        private void CallWorldBoss(GameSession session, int sceneId)
        {
            Tables table = Tables.Get("worldboss");
            int boss = table.Find("SceneId", sceneId);
            lock (State)
            {
                if (boss < 0 || BossArea.WorldBossLeft(State) > 0)
                {
                    Error(session, ErrorBossRunning);
                    return;
                }
                int cost = table.Int(boss, "Cost");
                if (table.Int(boss, "CostType") == CostGold ? !BagArea.PayMoney(session, cost) : !BagArea.PayDiamond(session, cost))
                {
                    return;
                }
                State.WorldBoss = boss;
                State.WorldBossCaller = session.Role.Name;
                State.WorldBossCallTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            session.Send(NetOpcodes_S2CEnum.S2C_WORLD_BOSS_CALL, BossStatus());
            session.Send(NetOpcodes_S2CEnum.S2C_WORLD_BOSS_CALL_AWARD, AwardArea.GiveItemAward(session, table, boss));
        }

        private static S2CTimeDiamond Lottery(Role role)
        {
            S2CTimeDiamond lottery = new S2CTimeDiamond();
            lottery.sign_up = role.LotteryDrawAt > 0 ? 1 : 0;
            lottery.left_second = Math.Max(0, (int)(role.LotteryDrawAt - DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
            return lottery;
        }

        /// <summary>
        /// Signing up starts the server's wait (ServerState.LotteryWait seconds); then a prize of
        /// the TimeDiamond table, drawn at random, is claimed once.
        /// </summary>
        private void LotterySignUp(GameSession session)
        {
            Role role = session.Role;
            lock (role)
            {
                if (role.LotteryDrawAt == 0)
                {
                    role.LotteryDrawAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + State.LotteryWait;
                }
                session.Send(NetOpcodes_S2CEnum.S2C_DIAMOND_LOTTERY_SIGN_UP, new PBInt() { int_value = Lottery(role).left_second });
            }
        }

        private void LotteryGain(GameSession session)
        {
            Role role = session.Role;
            lock (role)
            {
                S2CTimeDiamond lottery = Lottery(role);
                if (lottery.sign_up == 0 || lottery.left_second > 0)
                {
                    Error(session, ErrorLotteryNotReady);
                    return;
                }
                Tables table = Tables.Get("TimeDiamond");
                int prize = table.Int(table.Ids[m_Random.Next(table.Ids.Count)], "Num");
                role.LotteryDrawAt = 0;
                role.Diamond += prize;
                BagArea.SendBalance(session);
                session.Send(NetOpcodes_S2CEnum.S2C_DIAMOND_LOTTERY_GAIN, new PBInt() { int_value = prize });
            }
        }

        /// <summary>
        /// A line of each FieldBossConfig row: 1 free, 2 past half full, 3 full; its boss killed once
        /// the line's players' damage spent its Monsters row's Life.
        /// </summary>
        private void FieldBossRooms(GameSession session)
        {
            S2CFieldBossRoomList list = new S2CFieldBossRoomList();
            lock (State)
            {
                foreach (int line in Tables.Get("FieldBossConfig").Ids)
                {
                    int players = RoomOf(line).Count;
                    int damage = 0;
                    RoomOf(line).ForEach(r => damage += r.FieldBossLine == line ? r.FieldBossDamage : 0);
                    list.state_list.Add(new PBFieldBossRoomState() { id = line, state = players >= FieldBossRoomSize ? 3 : players * 2 >= FieldBossRoomSize ? 2 : 1,
                        boss_killed = damage >= Tables.Get("Monsters").Int(Tables.Get("FieldBossConfig").Int(line, "BossId"), "Life") });
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FIELD_BOSS_ROOM_LIST, list);
        }

        private List<Role> RoomOf(int line)
        {
            List<Role> room;
            if (!State.FieldBossRooms.TryGetValue(line, out room))
            {
                State.FieldBossRooms[line] = room = new List<Role>();
            }
            return room;
        }

        /// <summary>
        /// The role joins the line's room (leaving any other) and is told its boss and players.
        /// </summary>
        private void FieldBossEnter(GameSession session, int line)
        {
            Tables table = Tables.Get("FieldBossConfig");
            S2CFieldBossEnter enter = new S2CFieldBossEnter();
            bool mainAi;
            lock (State)
            {
                List<Role> room = RoomOf(line);
                if (!table.Has(line) || (room.Count >= FieldBossRoomSize && !room.Contains(session.Role)))
                {
                    Error(session, ErrorLineFull);
                    return;
                }
                foreach (List<Role> other in State.FieldBossRooms.Values)
                {
                    other.Remove(session.Role);
                }
                room.Add(session.Role);
                enter.boss_id = table.Int(line, "BossId");
                enter.group_room = new S2CGroupGameRoom() { room_id = line, scene_id = table.Int(line, "SceneId") };
                foreach (Role role in room)
                {
                    enter.group_room.players.Add(BossArea.Fighter(role));
                }
                session.Role.InScene = (int)enter.group_room.scene_id;
                //--- the first player on the line runs its boss's AI
                mainAi = room.TrueForAll(r => r == session.Role || State.SessionOf(r) == null);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_FIELD_BOSS_ENTER, enter);
            if (mainAi)
            {
                session.Send(NetOpcodes_S2CEnum.S2C_PVE_GAME_SCENE_MAIN_AI, new S2CPveGameSceneMainAi() { main_ai = 1 });
            }
        }

        /// <summary>
        /// Seconds until each timed activity next opens; 0 while it runs.
        /// </summary>
        private void LeftSecond(GameSession session)
        {
            Tables table = Tables.Get("Activity");
            S2CActivityLeftSecond left = new S2CActivityLeftSecond();
            //--- the activities running now: every daily one open all day, and the timed ones within their hours
            S2CActivity running = new S2CActivity();
            DateTime now = DateTime.Now;
            foreach (int id in table.Ids)
            {
                if (table.Str(id, "OpenDay") != "0")
                {
                    continue;
                }
                PBActivity run = new PBActivity();
                run.activity_id = id;
                if (table.Str(id, "Hour0") == "-1")
                {
                    running.activity.Add(run);
                    continue;
                }
                DateTime open = now.Date.AddHours(table.Int(id, "Hour0")).AddMinutes(table.Int(id, "Minute0"));
                DateTime close = now.Date.AddHours(table.Int(id, "Hour1")).AddMinutes(table.Int(id, "Minute1"));
                PBActivityLeftSecond item = new PBActivityLeftSecond();
                item.id = id;
                item.left_second = now >= open && now < close ? 0 : (int)((now < open ? open : open.AddDays(1)) - now).TotalSeconds;
                left.item.Add(item);
                if (item.left_second == 0)
                {
                    run.left_time = (int)(close - now).TotalSeconds;
                    running.activity.Add(run);
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ACTIVITY_LIST, running);
            session.Send(NetOpcodes_S2CEnum.S2C_ACTIVITY_LEFT_SECOND, left);
        }
    }

    public partial class ServerState
    {
        //--- the world boss up (its worldboss id, 0: none) and who summoned it
        public int WorldBoss;
        public string WorldBossCaller;
        //--- the timed diamond lottery's wait between signing up and the draw, in seconds
        public int LotteryWait = 600;
        //--- the roles in each field boss line
        public Dictionary<int, List<Role>> FieldBossRooms = new Dictionary<int, List<Role>>();
        //--- a convoy caravan's time on the road in seconds (0: GameConfig's minutes)
        public int ConvoySeconds;
        //--- a new role's convoy score
        public int NewRoleConvoyScore;
    }

    public partial class Role
    {
        //--- the roulette's grid, score and spins today (free, paid)
        public int RoulettePos = 1;
        public int RouletteScore;
        public int RouletteFreeSpins;
        public int RoulettePaidSpins;
        //--- the score levels claimed, the prizes won (newest first)
        public List<int> RouletteLevelsClaimed = new List<int>();
        public List<PBAward> RouletteLog = new List<PBAward>();
        //--- the tarot deck dealt (TarotDeck ids by position - 1) and the positions opened
        public List<int> TarotCards = new List<int>();
        public List<int> TarotOpen = new List<int>();
        //--- the tarot cards traded for an award or sold (positions)
        public List<int> TarotExchanged = new List<int>();
        //--- the goddess prayed to today (0: none), when (unix seconds), the days of her awards claimed
        public int GoddessPrayed;
        public long GoddessPrayedAt;
        public List<int> GoddessDaysClaimed = new List<int>();
        //--- when the lottery signed up for may be drawn (unix seconds, 0: not signed up)
        public long LotteryDrawAt;
        public int ConvoyStar = 1;
        //--- when the caravan on the road arrives (unix seconds), its clock, the day's convoy score
        public long ConvoyEnd;
        public Timer ConvoyClock;
        public int ConvoyScore = -1;
        public int ConvoyBoxes;
        //--- robs today, the caravan's escort being robbed, the escort ship's log (newest first)
        public int Wrests;
        public Role WrestTarget;
        public List<PBConvoyLog> ConvoyLogs = new List<PBConvoyLog>();
        //--- the escort ship's own escorts today, the people escorting (0: none), when it arrives (unix seconds)
        public int ShipConvoys;
        public int ShipPeople;
        public long ShipConvoyEnd;
    }
}

// A plain stand-in for the game's servers: the award centre (login-day boxes, battle awards) and the holiday gifts, by the shipped award tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// A role has logged in on each day since it was made; the login-day box of a day (OpenServer
    /// table) is claimable once that many days have passed, once; a battle's award (BattleReward)
    /// once its last scene is passed; a holiday gift (Holiday) for one of each of its word items.
    /// The gifts the server holds for a role (compensations, charge awards: "i-TYPE-ID" and a count) are claimed
    /// in part or whole: gold (type 2) or items (type 3).
    /// </summary>
    public class AwardArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorClaimed = -109001;
        public const int ErrorNotReached = -109002;
        public const int ErrorNoWords = -109003;

        //--- the client's AwardType
        public const int AwardMoney = 2;
        public const int AwardItem = 3;
        public const int AwardHonour = 4;
        //--- the client's DataCountEnum.ARENA_COUNT
        public const int CountArenaFights = 2;
        public const int AwardDiamond = 6;
        //--- the client's AwardMinType of the battle awards and the login-day boxes
        public const int AwardGrowUp = 3;
        public const int AwardOpenServer = 8;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_DAYS_STATUS] = (s, b) => LoginDaysStatus(s);
            routes[NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_DAYS_GAIN] = (s, b) => LoginDaysGain(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_HOLIDAY_AWARD_SHOW] = (s, b) => HolidayShow(s);
            routes[NetOpcodes_C2SEnum.C2S_HOLIDAY_AWARD_GET] = (s, b) => HolidayGet(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_AWARD_BATTLE_STATUS] = (s, b) => BattleStatus(s);
            routes[NetOpcodes_C2SEnum.C2S_AWARD_BATTLE_GAIN] = (s, b) => BattleGain(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_AWARD_STATUS] = (s, b) => AwardStatus(s);
            routes[NetOpcodes_C2SEnum.C2S_EARLYACTIVITY_GET_INFO] = (s, b) => EarlyActivities(s);
            routes[NetOpcodes_C2SEnum.C2S_EARLYACTIVITY_DRAW] = (s, b) => EarlyActivityDraw(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_EARLYACTIVITY_OPTION_DISPLAY] = (s, b) => EarlyActivityButton(s);
            routes[NetOpcodes_C2SEnum.C2S_EARLYACTIVITY_DISPLAY] = (s, b) => EarlyActivityNotice(s);
            routes[NetOpcodes_C2SEnum.C2S_AWARD_PANEL_COMPENSATION_QUERY] = (s, b) => GiftQuery(s, s.Role.Compensations, NetOpcodes_S2CEnum.S2C_COMPENSATION_QUERY);
            routes[NetOpcodes_C2SEnum.C2S_AWARD_PANEL_COMPENSATION_GAIN] = (s, b) => GiftGain(s, s.Role.Compensations, Serializer.Deserialize<PBUserItemMinus>(b), NetOpcodes_S2CEnum.S2C_COMPENSATION_GAIN);
            routes[NetOpcodes_C2SEnum.C2S_AWARD_PANEL_CHARGE_AWARD_QUERY] = (s, b) => ChargeAwardQuery(s);
            routes[NetOpcodes_C2SEnum.C2S_AWARD_PANEL_CHARGE_AWARD_GAIN] = (s, b) => GiftGain(s, s.Role.ChargeAwards, Serializer.Deserialize<PBUserItemMinus>(b), NetOpcodes_S2CEnum.S2C_CHARGE_AWARD_GAIN);
            routes[NetOpcodes_C2SEnum.C2S_AWARD_SERVER_CHARGE_DRAW] = (s, b) => ServerChargeDraw(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_DAILY_AWARD_DRAW] = (s, b) => DailyAwardDraw(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            //--- the arena's fights fought (the daily award's condition) and whether today's is drawn
            data.data_count.data_count.Add(new PBCount() { id = CountArenaFights, count = role.ArenaFought });
            AddDayCount(data, DayCountEnum.DC_ARENA_RANK_AWARD, role.ArenaAwardDrawn ? 1 : 0);
        }

        /// <summary>
        /// The arena's daily award (type 2), once a fight is fought, once: the ArenaAward row of the
        /// role's place (after the ranked players while unranked), its gold and honour.
        /// </summary>
        private void DailyAwardDraw(GameSession session, int type)
        {
            Role role = session.Role;
            Tables table = Tables.Get("ArenaAward");
            lock (role)
            {
                int place;
                lock (State.PvpLock)
                {
                    place = State.ArenaRanking.Contains(role) ? State.ArenaRanking.IndexOf(role) + 1 : State.ArenaRanking.Count + 1;
                }
                int row = table.Ids.Find(id => table.Int(id, "Type") == type && place >= table.Int(id, "Levelup") && (table.Int(id, "Leveldown") == -1 || place <= table.Int(id, "Leveldown")));
                if (row == 0 || role.ArenaFought == 0)
                {
                    Error(session, ErrorNotReached);
                    return;
                }
                if (role.ArenaAwardDrawn)
                {
                    Error(session, ErrorClaimed);
                    return;
                }
                role.ArenaAwardDrawn = true;
                for (int n = 1; table.Str(row, "WinType_" + n) != string.Empty; n++)
                {
                    int amount = table.Int(row, "Win_" + n + "_1");
                    if (table.Int(row, "WinType_" + n) == AwardMoney)
                    {
                        BagArea.SetMoney(session, role.Money + amount);
                    }
                    if (table.Int(row, "WinType_" + n) == AwardHonour)
                    {
                        role.Honor += amount;
                        session.Send(NetOpcodes_S2CEnum.S2C_ROLE_HONOR, new PBLong() { long_value = role.Honor });
                    }
                }
                DayCount(session, DayCountEnum.DC_ARENA_RANK_AWARD, 1);
                session.Send(NetOpcodes_S2CEnum.S2C_DAILY_AWARD_DRAW, new PBInt() { int_value = type });
            }
        }

        /// <summary>
        /// Each Reward row with the awards of its kind (MinRewardType: 3 the battle awards, 8 the
        /// login-day boxes) reached and not yet claimed; the other kinds have none.
        /// </summary>
        private void AwardStatus(GameSession session)
        {
            Role role = session.Role;
            Tables reward = Tables.Get("Reward"), scenes = Tables.Get("GameScene");
            S2CAwardStatus status = new S2CAwardStatus();
            lock (role)
            {
                foreach (int id in reward.Ids)
                {
                    int count = 0;
                    if (reward.Int(id, "MinRewardType") == AwardGrowUp)
                    {
                        count = Tables.Get("BattleReward").Ids.FindAll(n => !role.BattleAwardsClaimed.Contains(n) && role.PassedScenes.Exists(s => scenes.Int(s, "BattleType") == n && scenes.Int(s, "lastness") == 1)).Count;
                    }
                    if (reward.Int(id, "MinRewardType") == AwardOpenServer)
                    {
                        count = Tables.Get("OpenServer").Ids.FindAll(d => d <= LoginDays(role) && (role.LoginDaysClaimed & (1 << (d - 1))) == 0).Count;
                    }
                    status.item.Add(new PBAwardStatus() { id = id, count = count });
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_AWARD_GUIDE_STATUS, status);
        }

        public static int LoginDays(Role role)
        {
            return (int)(DateTimeOffset.UtcNow - DateTimeOffset.FromUnixTimeSeconds(role.CreateTime)).TotalDays + 1;
        }

        private void LoginDaysStatus(GameSession session)
        {
            Role role = session.Role;
            lock (role)
            {
                session.Send(NetOpcodes_S2CEnum.S2C_LOGIN_DAYS_COUNT, new PBInt() { int_value = LoginDays(role) });
                session.Send(NetOpcodes_S2CEnum.S2C_LOGIN_DAYS_AWARD, new PBInt() { int_value = role.LoginDaysClaimed });
            }
        }

        private void LoginDaysGain(GameSession session, int day)
        {
            Role role = session.Role;
            lock (role)
            {
                Tables table = Tables.Get("OpenServer");
                if (!table.Has(day) || day > LoginDays(role))
                {
                    Error(session, ErrorNotReached);
                    return;
                }
                if ((role.LoginDaysClaimed & (1 << (day - 1))) != 0)
                {
                    Error(session, ErrorClaimed);
                    return;
                }
                role.LoginDaysClaimed |= 1 << (day - 1);
                GiveAwards(session, table, day, "Type", "Param");
                session.Send(NetOpcodes_S2CEnum.S2C_LOGIN_DAYS_GAIN, new PBInt() { int_value = day });
            }
        }

        private void BattleStatus(GameSession session)
        {
            PBIntList claimed = new PBIntList();
            lock (session.Role)
            {
                claimed.item.AddRange(session.Role.BattleAwardsClaimed);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_AWARD_BATTLE_STATUS, claimed);
        }

        /// <summary>
        /// The award of a battle (BattleReward row of its id) once the battle's last scene is passed.
        /// </summary>
        private void BattleGain(GameSession session, int battle)
        {
            Role role = session.Role;
            lock (role)
            {
                Tables scenes = Tables.Get("GameScene");
                if (!role.PassedScenes.Exists(s => scenes.Int(s, "BattleType") == battle && scenes.Int(s, "lastness") == 1) || !Tables.Get("BattleReward").Has(battle))
                {
                    Error(session, ErrorNotReached);
                    return;
                }
                if (role.BattleAwardsClaimed.Contains(battle))
                {
                    Error(session, ErrorClaimed);
                    return;
                }
                role.BattleAwardsClaimed.Add(battle);
                GiveAwards(session, Tables.Get("BattleReward"), battle, "Type", "Param");
                session.Send(NetOpcodes_S2CEnum.S2C_AWARD_BATTLE_GAIN, new PBInt() { int_value = battle });
            }
        }

        /// <summary>
        /// The new-server gifts of the stand-in's EarlyActivity table: state 1 (claimable) once the
        /// role reaches the row's Level and until it is drawn, else 0.
        /// </summary>
        private void EarlyActivities(GameSession session)
        {
            Role role = session.Role;
            Tables table = Tables.Get("EarlyActivity");
            S2CEarlyActivityDataList list = new S2CEarlyActivityDataList();
            lock (role)
            {
                foreach (int id in table.Ids)
                {
                    bool open = role.Level >= table.Int(id, "Level") && !role.EarlyActivitiesDrawn.Contains(id);
                    list.data.Add(new S2CEarlyActivityData() { activityId = id, title = table.Str(id, "Title"), description = table.Str(id, "Desc"), awards = table.Str(id, "Awards"), state = open ? 1 : 0 });
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_GET_EARLY_ACTIVITY_INFO, list);
        }

        /// <summary>
        /// The new-server gifts' button shows while a gift is claimable (the count of them).
        /// </summary>
        private void EarlyActivityButton(GameSession session)
        {
            Role role = session.Role;
            Tables table = Tables.Get("EarlyActivity");
            lock (role)
            {
                int open = table.Ids.FindAll(id => role.Level >= table.Int(id, "Level") && !role.EarlyActivitiesDrawn.Contains(id)).Count;
                session.Send(NetOpcodes_S2CEnum.S2C_EARLY_ACTIVITY_BTN_DISPLAY, new PBInt() { int_value = open });
            }
        }

        /// <summary>
        /// A claimable gift's awards ("type-id-count;...": 2 gold, 3 items), once.
        /// </summary>
        /// <summary>
        /// The new-server gifts' notice: each EarlyActivity row's title and text, a line each.
        /// </summary>
        private void EarlyActivityNotice(GameSession session)
        {
            Tables table = Tables.Get("EarlyActivity");
            List<string> lines = table.Ids.ConvertAll(id => table.Str(id, "Title") + ": " + table.Str(id, "Desc"));
            session.Send(NetOpcodes_S2CEnum.S2C_EARLY_ACTIVITY_DISPLAY, new PBString() { str_value = string.Join("\n", lines) });
        }

        private void EarlyActivityDraw(GameSession session, int id)
        {
            Role role = session.Role;
            Tables table = Tables.Get("EarlyActivity");
            lock (role)
            {
                if (!table.Has(id) || role.Level < table.Int(id, "Level"))
                {
                    Error(session, ErrorNotReached);
                    return;
                }
                if (role.EarlyActivitiesDrawn.Contains(id))
                {
                    Error(session, ErrorClaimed);
                    return;
                }
                role.EarlyActivitiesDrawn.Add(id);
                foreach (string award in table.Str(id, "Awards").Split(';'))
                {
                    string[] part = award.Split('-');
                    if (int.Parse(part[0]) == AwardMoney)
                    {
                        BagArea.SetMoney(session, role.Money + int.Parse(part[2]));
                    }
                    GiveAward(session, int.Parse(part[0]), part[1] + "," + part[2]);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_EARLY_ACTIVITY_DRAW, new PBInt() { int_value = id });
            }
        }

        /// <summary>
        /// The word items of the holiday (each Holiday row's Words) the role holds, as counts.
        /// </summary>
        private static List<PBAward> Words(Role role)
        {
            Tables table = Tables.Get("Holiday");
            List<PBAward> words = new List<PBAward>();
            foreach (int id in table.Ids)
            {
                foreach (string word in table.Str(id, "Words").Split(';'))
                {
                    if (!words.Exists(w => w.param1 == int.Parse(word)))
                    {
                        words.Add(new PBAward() { type = AwardItem, param1 = int.Parse(word), param2 = BagArea.CountItems(role, int.Parse(word)) });
                    }
                }
            }
            return words;
        }

        private void HolidayShow(GameSession session)
        {
            Tables table = Tables.Get("Holiday");
            S2CHolidayAwardList list = new S2CHolidayAwardList();
            foreach (int id in table.Ids)
            {
                list.title = table.Str(id, "Title");
                list.content = table.Str(id, "Content");
                S2CHolidayAward group = new S2CHolidayAward();
                group.index = id;
                group.desc = new PBString() { str_value = table.Str(id, "Desc") };
                foreach (string word in table.Str(id, "Words").Split(';'))
                {
                    group.item_ids.Add(int.Parse(word));
                }
                list.group_awards.Add(group);
            }
            lock (session.Role)
            {
                list.awards.AddRange(Words(session.Role));
            }
            session.Send(NetOpcodes_S2CEnum.S2C_HOLIDAY_AWARD_SHOW, list);
        }

        /// <summary>
        /// One of each word item of the row is exchanged for the row's award.
        /// </summary>
        private void HolidayGet(GameSession session, int id)
        {
            Role role = session.Role;
            Tables table = Tables.Get("Holiday");
            lock (role)
            {
                string[] words = table.Str(id, "Words").Split(';');
                if (!table.Has(id) || Array.Exists(words, w => BagArea.CountItems(role, int.Parse(w)) < 1))
                {
                    Error(session, ErrorNoWords);
                    return;
                }
                foreach (string word in words)
                {
                    BagArea.TakeItems(session, int.Parse(word), 1);
                }
                GiveAwards(session, table, id, "Type", "Param");
                S2CHolidayAwardGet got = new S2CHolidayAwardGet();
                got.words.AddRange(Words(role));
                got.awards.Add(FirstAward(table, id));
                session.Send(NetOpcodes_S2CEnum.S2C_HOLIDAY_AWARD_GET, got);
            }
        }

        /// <summary>
        /// The first award of a table row (Type1, Param1 "index,count") as the client shows it.
        /// </summary>
        public static PBAward FirstAward(Tables table, int id)
        {
            string[] item = table.Str(id, "Param1").Split(',');
            return new PBAward() { type = table.Int(id, "Type1"), param1 = int.Parse(item[0]), param2 = int.Parse(item[1]) };
        }

        /// <summary>
        /// The awards of a table row (TypeN, ParamN from N = 1, as the client's triples): the item
        /// awards, "index,count;..."; the shipped rows hold no other kind.
        /// </summary>
        private void GiftQuery(GameSession session, List<S2CActivityItemQueryResult> gifts, int opcode)
        {
            lock (session.Role)
            {
                S2CActivityItemQueryResultList resp = new S2CActivityItemQueryResultList();
                resp.row.AddRange(gifts);
                session.Send(opcode, resp);
            }
        }

        private void GiftGain(GameSession session, List<S2CActivityItemQueryResult> gifts, PBUserItemMinus gain, int opcode)
        {
            Role role = session.Role;
            lock (role)
            {
                S2CActivityItemQueryResult gift = gifts.Find(g => g.activity_id == gain.activity_id && g.item_code == gain.item_code);
                if (gift == null || gain.item_num <= 0 || gain.item_num > gift.item_num)
                {
                    Error(session, ErrorClaimed);
                    return;
                }
                gift.item_num -= gain.item_num;
                if (gift.item_num == 0)
                {
                    gifts.Remove(gift);
                }
                string[] code = gain.item_code.Split('-');
                if (int.Parse(code[1]) == AwardMoney)
                {
                    BagArea.SetMoney(session, role.Money + gain.item_num);
                }
                else if (int.Parse(code[1]) == AwardItem)
                {
                    BagArea.GiveItem(session, int.Parse(code[2]), gain.item_num);
                }
                session.Send(opcode, gain);
            }
        }

        /// <summary>
        /// The charge awards' page: the charge awards held, then the server's charge awards, if any
        /// (the client adds the second list to the first).
        /// </summary>
        private void ChargeAwardQuery(GameSession session)
        {
            GiftQuery(session, session.Role.ChargeAwards, NetOpcodes_S2CEnum.S2C_CHARGE_AWARD_QUERY);
            lock (session.Role)
            {
                if (session.Role.ServerChargeAwards.Count > 0)
                {
                    S2CAwardServerCharge resp = new S2CAwardServerCharge();
                    resp.awards.AddRange(session.Role.ServerChargeAwards);
                    session.Send(NetOpcodes_S2CEnum.S2C_SERVER_AWARD_QUERY, resp);
                }
            }
        }

        /// <summary>
        /// A server's charge award drawn whole: gold (type 2, param2 of it) or an item (type 3: param1, param2 of it).
        /// </summary>
        private void ServerChargeDraw(GameSession session, int id)
        {
            Role role = session.Role;
            lock (role)
            {
                PBChargeAward award = role.ServerChargeAwards.Find(a => a.id == id);
                if (award == null)
                {
                    Error(session, ErrorClaimed);
                    return;
                }
                role.ServerChargeAwards.Remove(award);
                if (award.type == AwardMoney)
                {
                    BagArea.SetMoney(session, role.Money + award.param2);
                }
                else if (award.type == AwardItem)
                {
                    BagArea.GiveItem(session, award.param1, award.param2);
                }
                session.Send(NetOpcodes_S2CEnum.S2C_SERVER_CHARGE_GAIN, new PBInt() { int_value = id });
            }
        }

        public static void GiveAwards(GameSession session, Tables table, int id, string type, string param)
        {
            for (int n = 1; table.Str(id, type + n) != string.Empty; n++)
            {
                GiveAward(session, table.Int(id, type + n), table.Str(id, param + n));
            }
        }

        /// <summary>
        /// Gives the role the ItemId, ItemNum of a table row and returns that award as the client shows it.
        /// </summary>
        public static PBAward GiveItemAward(GameSession session, Tables table, int id)
        {
            BagArea.GiveItem(session, table.Int(id, "ItemId"), table.Int(id, "ItemNum"));
            return new PBAward() { type = AwardItem, param1 = table.Int(id, "ItemId"), param2 = table.Int(id, "ItemNum") };
        }

        public static void GiveAward(GameSession session, int type, string param)
        {
            if (type != AwardItem)
            {
                return;
            }
            foreach (string pair in param.Split(';'))
            {
                string[] item = pair.Split(',');
                if (item.Length == 2)
                {
                    BagArea.GiveItem(session, int.Parse(item[0]), int.Parse(item[1]));
                }
            }
        }
    }

    public partial class Role
    {
        //--- bit n: the login-day box of day n + 1 is claimed
        public int LoginDaysClaimed;
        //--- the battles whose award is claimed
        public List<int> BattleAwardsClaimed = new List<int>();
        //--- whether the arena's daily award is drawn
        public bool ArenaAwardDrawn;
        //--- the new-server gifts drawn
        public List<int> EarlyActivitiesDrawn = new List<int>();
        //--- the gifts the server holds for the role (compensations), none for a new role
        public List<S2CActivityItemQueryResult> Compensations = new List<S2CActivityItemQueryResult>();
        //--- the charge awards the server holds for the role, none for a role that never charged
        public List<S2CActivityItemQueryResult> ChargeAwards = new List<S2CActivityItemQueryResult>();
        //--- the server's charge awards held for the role (id, param1 the item, param2 the count, type), none likewise
        public List<PBChargeAward> ServerChargeAwards = new List<PBChargeAward>();
    }
}

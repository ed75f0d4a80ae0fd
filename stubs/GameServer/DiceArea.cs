// A plain stand-in for the game's servers: the dice board ('Authur map'), by its shipped square table.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// Each board (0 junior: treasure_arthur, 1 senior: treasure_new) has a boat with lives; a roll
    /// of 1-6 moves it that many squares round the table's rows, gives the square's Money and takes
    /// its Dam lives; a life costs the client's price in diamonds, up to 5. The day's summary of a
    /// board is the gold its rolls gave today. An auto run (its start and end) is answered with the
    /// gold its rolls gave.
    /// </summary>
    public class DiceArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoLife = -109101;

        //--- the client's CPlayerConfig.DiamondForBuyBoatHp(_senior) and its cap of lives
        static readonly int[] LifeCost = { 10, 20 };
        public const int MaxLife = 5;
        public const int AwardCash = 1;

        readonly Random m_Random = new Random();

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_RECOVERY_NOTIFY] = (s, b) => Enter(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_AUTHUR_MAP] = (s, b) => Roll(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_PAY] = (s, b) => BuyLife(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_COUNT_AWARD] = (s, b) => DaySummary(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_LIST_AWARD] = (s, b) => AwardLog(s);
            routes[NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_START_BATCH] = (s, b) => StartBatch(s);
            routes[NetOpcodes_C2SEnum.C2S_AUTHUR_MAP_END_BATCH] = (s, b) => EndBatch(s);
        }

        private Boat BoatOf(Role role, int board)
        {
            Boat boat;
            if (!role.Boats.TryGetValue(board, out boat))
            {
                role.Boats[board] = boat = new Boat() { Life = State.NewBoatLife };
            }
            return boat;
        }

        private void Enter(GameSession session, int board)
        {
            lock (session.Role)
            {
                Boat boat = BoatOf(session.Role, board);
                session.Send(NetOpcodes_S2CEnum.S2C_ENTER_STORE_HOUSE, new S2CAuthurMapRecoveryNotify() { position = boat.Room, life = boat.Life, isBigBoat = board });
            }
        }

        private void Roll(GameSession session, int board)
        {
            Role role = session.Role;
            lock (role)
            {
                Boat boat = BoatOf(role, board);
                if (boat.Life <= 0)
                {
                    Error(session, ErrorNoLife);
                    return;
                }
                Tables squares = Tables.Get(board == 0 ? "treasure_arthur" : "treasure_new");
                int dice = m_Random.Next(1, 7);
                boat.Room = (boat.Room + dice - 1) % squares.Ids.Count + 1;
                int money = squares.Int(boat.Room, "Money"), dam = Math.Min(boat.Life, squares.Int(boat.Room, "Dam"));
                boat.Life -= dam;
                if (boat.Day != DateTime.Today)
                {
                    boat.Day = DateTime.Today;
                    boat.DayGold = 0;
                }
                boat.DayGold += money;
                if (money > 0)
                {
                    role.RollGold.Add(money);
                }
                if (role.BatchGold >= 0)
                {
                    role.BatchGold += money;
                }
                BagArea.SetMoney(session, role.Money + money);
                session.Send(NetOpcodes_S2CEnum.S2C_PLAY_BOULT, new S2CAuthurMap() { awardId = boat.Room, count = dice, awardValue = money, dam = dam });
            }
        }

        //--- a row a kind of award (the client's EnumAwardType): the gold
        private void DaySummary(GameSession session, int board)
        {
            lock (session.Role)
            {
                Boat boat = BoatOf(session.Role, board);
                S2CAuthurMapReportDaily resp = new S2CAuthurMapReportDaily();
                if (boat.Day == DateTime.Today && boat.DayGold > 0)
                {
                    resp.award.Add(new S2CAuthurMapAward() { item_id = AwardCash, item_count = boat.DayGold });
                }
                session.Send(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_AWARD_SUM_LOG, resp);
            }
        }

        //--- the log: a row the gold of each roll that gave some
        private void AwardLog(GameSession session)
        {
            lock (session.Role)
            {
                S2CAuthurMapAwardList resp = new S2CAuthurMapAwardList();
                foreach (int gold in session.Role.RollGold)
                {
                    resp.award.Add(new S2CAuthurMapAward() { item_id = AwardCash, item_count = gold });
                }
                session.Send(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_AWARD_LOG, resp);
            }
        }

        private void StartBatch(GameSession session)
        {
            session.Role.BatchGold = 0;
            session.SendEmpty(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_START);
        }

        private void EndBatch(GameSession session)
        {
            lock (session.Role)
            {
                S2CAuthurMapBatchEnd resp = new S2CAuthurMapBatchEnd();
                if (session.Role.BatchGold > 0)
                {
                    resp.award.Add(new S2CAuthurMapAward() { item_id = AwardCash, item_count = session.Role.BatchGold });
                }
                session.Role.BatchGold = -1;
                session.Send(NetOpcodes_S2CEnum.S2C_AUTHUR_MAP_END, resp);
            }
        }

        private void BuyLife(GameSession session, int board)
        {
            lock (session.Role)
            {
                Boat boat = BoatOf(session.Role, board);
                if (boat.Life < MaxLife && BagArea.PayDiamond(session, LifeCost[board]))
                {
                    boat.Life++;
                    session.Send(NetOpcodes_S2CEnum.S2C_BUY_BOAT_HP, new PBInt() { int_value = boat.Life });
                }
            }
        }
    }

    public class Boat
    {
        //--- the square it stands on (0: the start) and its lives
        public int Room;
        public int Life;
        //--- the day its gold was counted for, and the gold of that day
        public DateTime Day;
        public int DayGold;
    }

    public partial class ServerState
    {
        //--- the lives of a new boat
        public int NewBoatLife = DiceArea.MaxLife;
    }

    public partial class Role
    {
        //--- the boat of each dice board
        public Dictionary<int, Boat> Boats = new Dictionary<int, Boat>();
        //--- the gold of each roll that gave some, in order
        public List<int> RollGold = new List<int>();
        //--- the gold of the auto run going on (-1: none)
        public int BatchGold = -1;
    }
}

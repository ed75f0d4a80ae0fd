// A plain stand-in for the game's servers: the activity calendar, by the shipped Activity table.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// An activity of the Activity table opened daily at set times (OpenDay 0, Hour0 not -1) runs
    /// from Hour0:Minute0 to Hour1:Minute1 of the server's clock. A convoy caravan starts at one
    /// star and is on the road for the GameConfig minutes.
    /// </summary>
    public class ActivityArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorConvoyRunning = -109011;

        //--- the convoy's settings in GameConfig: minutes on the road, gold and diamond star-up prices
        public const int ConfigConvoyMinutes = 298;
        public const int ConfigStarUpGold = 305;
        public const int ConfigStarUpDiamond = 316;
        public const int ConvoyMaxStar = 7;
        public const int PayGold = 1;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_ACTIVITY_LEFT_SECOND] = (s, b) => LeftSecond(s);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_INFO] = (s, b) => ConvoyInfo(s, NetOpcodes_S2CEnum.S2C_CONVOY_MAIN_INFO);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_STAR_UP] = (s, b) => ConvoyStarUp(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_CONVOY_ACTION] = (s, b) => ConvoyStart(s);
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
                role.ConvoyEnd = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + Tables.GameConfig.Int(ConfigConvoyMinutes, "Param") * 60;
                ConvoyInfo(session, NetOpcodes_S2CEnum.S2C_CONVOY_START);
            }
        }

        /// <summary>
        /// Seconds until each timed activity next opens; 0 while it runs.
        /// </summary>
        private void LeftSecond(GameSession session)
        {
            Tables table = Tables.Get("Activity");
            S2CActivityLeftSecond left = new S2CActivityLeftSecond();
            DateTime now = DateTime.Now;
            foreach (int id in table.Ids)
            {
                if (table.Str(id, "OpenDay") != "0" || table.Str(id, "Hour0") == "-1")
                {
                    continue;
                }
                DateTime open = now.Date.AddHours(table.Int(id, "Hour0")).AddMinutes(table.Int(id, "Minute0"));
                DateTime close = now.Date.AddHours(table.Int(id, "Hour1")).AddMinutes(table.Int(id, "Minute1"));
                PBActivityLeftSecond item = new PBActivityLeftSecond();
                item.id = id;
                item.left_second = now >= open && now < close ? 0 : (int)((now < open ? open : open.AddDays(1)) - now).TotalSeconds;
                left.item.Add(item);
            }
            session.Send(NetOpcodes_S2CEnum.S2C_ACTIVITY_LEFT_SECOND, left);
        }
    }

    public partial class Role
    {
        public int ConvoyStar = 1;
        //--- when the caravan on the road arrives (unix seconds)
        public long ConvoyEnd;
    }
}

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
    /// from Hour0:Minute0 to Hour1:Minute1 of the server's clock.
    /// </summary>
    public class ActivityArea : RequestArea
    {
        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_ACTIVITY_LEFT_SECOND] = (s, b) => LeftSecond(s);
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
}

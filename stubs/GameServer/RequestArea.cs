// A plain stand-in for the game's servers: the requests beyond the start, one area of the game a class.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;

namespace GameServer
{
    /// <summary>
    /// A group of requests the stand-in answers beyond the start. Each non-abstract subclass in this
    /// assembly is made once per server and registers its opcodes; it may also fill its part of a
    /// role's enter data. Answers come from the request and the server's state, never fixed replies.
    /// </summary>
    public abstract class RequestArea
    {
        protected ServerSettings Settings;
        protected ServerState State;

        public void Init(ServerSettings settings, ServerState state)
        {
            Settings = settings;
            State = state;
        }

        public abstract void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes);

        public virtual void FillEnter(Role role, S2CEnterData data)
        {
        }

        /// <summary>
        /// The client shows the Texts line of the code.
        /// </summary>
        public static void Error(GameSession session, int code)
        {
            S2CErrorCode resp = new S2CErrorCode();
            resp.error_code = code;
            session.Send(NetOpcodes_S2CEnum.S2C_ERROR_CODE, resp);
        }

        /// <summary>
        /// A day counter as the enter data lists it and S2C_DAY_COUNT_UPDATE sends it.
        /// </summary>
        public static PBDayCount DayCountOf(DayCountEnum type, int count)
        {
            PBDayCount dc = new PBDayCount();
            dc.type = (int)type;
            dc.count = count;
            return dc;
        }

        public static void AddDayCount(S2CEnterData data, DayCountEnum type, int count)
        {
            data.day_count.day_count.Add(DayCountOf(type, count));
        }

        public static void DayCount(GameSession session, DayCountEnum type, int count)
        {
            session.Send(NetOpcodes_S2CEnum.S2C_DAY_COUNT_UPDATE, DayCountOf(type, count));
        }

        /// <summary>
        /// A buy's diamonds as the client prices it: GameConfig baseId's, addId's more for every step bought
        /// before, at most maxId's.
        /// </summary>
        public static int SteppedPrice(int baseId, int bought, int step, int addId, int maxId)
        {
            return Math.Min(Tables.GameConfig.Int(baseId, "Param") + bought / step * Tables.GameConfig.Int(addId, "Param"), Tables.GameConfig.Int(maxId, "Param"));
        }

        public static List<RequestArea> MakeAll(ServerSettings settings, ServerState state)
        {
            List<RequestArea> areas = new List<RequestArea>();
            foreach (Type type in typeof(RequestArea).Assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(RequestArea)) && !type.IsAbstract)
                {
                    RequestArea area = (RequestArea)Activator.CreateInstance(type);
                    area.Init(settings, state);
                    areas.Add(area);
                }
            }
            return areas;
        }
    }
}

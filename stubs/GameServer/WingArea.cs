// A plain stand-in for the game's servers: the role's wing data and the wing it shows in town.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        public int NewRoleWingLevel;
    }

    public partial class Role
    {
        public int WingLevel = -1;
        //--- the wing shown in town, 0: none
        public int WingShown;
    }

    /// <summary>
    /// The role shows any wing from 1 up to its wing level, or none (0).
    /// </summary>
    public class WingArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorWingNotReached = -107801;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_WING_GET_DATA] = (s, b) => Get(s);
            routes[NetOpcodes_C2SEnum.C2S_WING_HIDE] = (s, b) => Show(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                if (role.WingLevel < 0)
                {
                    role.WingLevel = State.NewRoleWingLevel;
                    role.WingShown = role.WingLevel;
                }
            }
        }

        private void Get(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CWingData msg = new S2CWingData();
            msg.wingType = role.WingLevel;
            msg.isShow = role.WingShown > 0;
            msg.displayWingType = role.WingShown;
            session.Send(NetOpcodes_S2CEnum.S2C_ENTER_WING_SCENE, msg);
        }

        private void Show(GameSession session, int wing)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (wing < 0 || wing > role.WingLevel)
            {
                Error(session, ErrorWingNotReached);
                return;
            }
            role.WingShown = wing;
            PBInt msg = new PBInt();
            msg.int_value = wing;
            session.Send(NetOpcodes_S2CEnum.S2C_HIDE_WING, msg);
        }
    }
}

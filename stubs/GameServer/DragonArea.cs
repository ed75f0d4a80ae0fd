// A plain stand-in for the game's servers: the dragon's orbs opened one after another for dragon stones, by the shipped Dragon table.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        public int NewRoleDragonStone;
    }

    public partial class Role
    {
        public int DragonId = 1;
        public int DragonOpenId;
        public int DragonStone = -1;
    }

    /// <summary>
    /// The orbs open in the Dragon table's NextNum order from orb 1 (-1: none left); an orb of
    /// the role's dragon (Type) opens at its Unlock level for its deplete dragon stones.
    /// </summary>
    public class DragonArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoDragonStone = -107401;
        public const int ErrorDragonLevel = -107402;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_DRAGON_GET] = (s, b) => Get(s);
            routes[NetOpcodes_C2SEnum.C2S_DRAGON_OPEN] = (s, b) => Open(s);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                if (role.DragonStone < 0)
                {
                    role.DragonStone = State.NewRoleDragonStone;
                }
                data.role_attr.dragon_stone = role.DragonStone;
            }
        }

        private void Get(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CDragonData msg = new S2CDragonData();
            msg.dragon_id = role.DragonId;
            msg.open_id = role.DragonOpenId;
            session.Send(NetOpcodes_S2CEnum.S2C_DRAGON_ENTER, msg);
        }

        private void Open(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                Tables dragon = Tables.Get("Dragon");
                int next = role.DragonOpenId == 0 ? 1 : dragon.Int(role.DragonOpenId, "NextNum");
                if (!dragon.Has(next) || dragon.Int(next, "Type") != role.DragonId)
                {
                    return;
                }
                if (role.Level < dragon.Int(next, "Unlock"))
                {
                    Error(session, ErrorDragonLevel);
                    return;
                }
                if (role.DragonStone < dragon.Int(next, "deplete"))
                {
                    Error(session, ErrorNoDragonStone);
                    return;
                }
                role.DragonStone -= dragon.Int(next, "deplete");
                role.DragonOpenId = next;
                PBLong stone = new PBLong();
                stone.long_value = role.DragonStone;
                session.Send(NetOpcodes_S2CEnum.S2C_DRAGON_STONE_CHANGE, stone);
                PBInt open = new PBInt();
                open.int_value = next;
                session.Send(NetOpcodes_S2CEnum.S2C_DRAGON_OPEN, open);
            }
        }
    }
}

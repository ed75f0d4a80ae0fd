// A plain stand-in for the game's servers: the dragon's orbs opened one after another for dragon stones, by the shipped Dragon table;
// the dragon fed its DragonLv items and advanced by chance.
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
        public int DragonExp;
        public int DragonPro;
    }

    /// <summary>
    /// The orbs open in the Dragon table's NextNum order from orb 1 (-1: none left); an orb of
    /// the role's dragon (Type) opens at its Unlock level for its deplete dragon stones. The dragon
    /// (a DragonLv row) is fed its CostItem up to CostItemNum; full, its advance chance (in ten
    /// thousandths) is its Award, raised by GameConfig 42 for GameConfig 41 diamonds; an advance
    /// that comes up turns it into its Next dragon.
    /// </summary>
    public class DragonArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNoDragonStone = -107401;
        public const int ErrorDragonLevel = -107402;

        public const int ConfigProbabilityDiamond = 41;
        public const int ConfigProbabilityAdd = 42;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_DRAGON_GET] = (s, b) => Get(s);
            routes[NetOpcodes_C2SEnum.C2S_DRAGON_OPEN] = (s, b) => Open(s);
            routes[NetOpcodes_C2SEnum.C2S_DRAGON_ADD_EXP] = (s, b) => AddExp(s);
            routes[NetOpcodes_C2SEnum.C2S_DRAGON_ADVANCE_PROBABILITY] = (s, b) => AddProbability(s);
            routes[NetOpcodes_C2SEnum.C2S_DRAGON_ADVANCE] = (s, b) => Advance(s);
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
            msg.exp = role.DragonExp;
            msg.pro = role.DragonPro;
            SendEffect(session, role);
            session.Send(NetOpcodes_S2CEnum.S2C_DRAGON_ENTER, msg);
        }

        /// <summary>
        /// The opened orbs' effects (the NextNum chain from orb 1 to the last opened), each orb's
        /// Effect_n and num_n for the role's occupation n, summed by effect.
        /// </summary>
        private void SendEffect(GameSession session, Role role)
        {
            Tables dragon = Tables.Get("Dragon");
            S2CDragonEffect msg = new S2CDragonEffect();
            int id = role.DragonOpenId == 0 ? -1 : 1;
            while (dragon.Has(id))
            {
                int effectId = dragon.Int(id, "Effect_" + role.Occupation);
                PBEffect effect = msg.open.Find(e => e.effect_id == effectId);
                if (effect == null)
                {
                    effect = new PBEffect();
                    effect.effect_id = effectId;
                    msg.open.Add(effect);
                }
                effect.effect_value += dragon.Int(id, "num_" + role.Occupation);
                id = id == role.DragonOpenId ? -1 : dragon.Int(id, "NextNum");
            }
            session.Send(NetOpcodes_S2CEnum.S2C_DRAGON_EFFECT_CHANGE, msg);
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
                SendEffect(session, role);
            }
        }

        private void AddExp(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                Tables level = Tables.Get("DragonLv");
                int item = level.Int(role.DragonId, "CostItem");
                int take = Math.Min(BagArea.CountItems(role, item), level.Int(role.DragonId, "CostItemNum") - role.DragonExp);
                if (level.Int(role.DragonId, "Next") == -1 || take <= 0 || !BagArea.TakeItems(session, item, take))
                {
                    return;
                }
                role.DragonExp += take;
                Send(session, NetOpcodes_S2CEnum.S2C_DRAGON_EXP_CHANGE, role.DragonExp);
                if (role.DragonExp == level.Int(role.DragonId, "CostItemNum"))
                {
                    role.DragonPro = level.Int(role.DragonId, "Award");
                    Send(session, NetOpcodes_S2CEnum.S2C_DRAGON_ADVANCE_PROABILITY, role.DragonPro);
                }
            }
        }

        private void AddProbability(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                if (role.DragonExp < Tables.Get("DragonLv").Int(role.DragonId, "CostItemNum")
                    || !BagArea.PayDiamond(session, Tables.GameConfig.Int(ConfigProbabilityDiamond, "Param")))
                {
                    return;
                }
                role.DragonPro = Math.Min(10000, role.DragonPro + Tables.GameConfig.Int(ConfigProbabilityAdd, "Param"));
                Send(session, NetOpcodes_S2CEnum.S2C_DRAGON_ADVANCE_PROABILITY, role.DragonPro);
            }
        }

        private void Advance(GameSession session)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                Tables level = Tables.Get("DragonLv");
                if (level.Int(role.DragonId, "Next") == -1 || role.DragonExp < level.Int(role.DragonId, "CostItemNum"))
                {
                    return;
                }
                bool success = new Random().Next(10000) < role.DragonPro;
                if (success)
                {
                    role.DragonId = level.Int(role.DragonId, "Next");
                    role.DragonExp = 0;
                    role.DragonPro = 0;
                }
                Send(session, NetOpcodes_S2CEnum.S2C_DRAGON_UPGRADE_SUCCESS, success ? 1 : 0);
            }
        }

        private static void Send(GameSession session, int opcode, int value)
        {
            PBInt msg = new PBInt();
            msg.int_value = value;
            session.Send(opcode, msg);
        }
    }
}

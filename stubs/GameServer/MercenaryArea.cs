// A plain stand-in for the game's servers: the mercenaries recruited in the tavern, by the shipped Mercenary_Tavern table.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        public List<S2CMercenary> Mercenaries = new List<S2CMercenary>();
        //--- bit (tavern ID - 1) set: that tavern mercenary is recruited
        public int TavernRecruited;
    }

    /// <summary>
    /// A tavern row's mercenary (MercenaryID) joins once, for one of its CostItem from the bag
    /// (-1: none), in the next mercenary slot.
    /// </summary>
    public class MercenaryArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorRecruited = -107101;
        public const int ErrorRecruitCost = -107102;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_MERCENARY_RECRUIT] = (s, b) => Recruit(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public override void FillEnter(Role role, S2CEnterData data)
        {
            lock (role)
            {
                data.mercenarys.item.AddRange(role.Mercenaries);
                data.data_count.data_count.Add(TavernCount(role));
            }
        }

        private static PBCount TavernCount(Role role)
        {
            PBCount count = new PBCount();
            count.id = (int)PBLoginCountType.PB_LOGIN_MERCENARY_TAVERN_MERCENARYS;
            count.count = role.TavernRecruited;
            return count;
        }

        private void Recruit(GameSession session, int mercenaryId)
        {
            Role role = session.Role;
            Tables tavern = Tables.Get("Mercenary_Tavern");
            int type = tavern.Find("MercenaryID", mercenaryId);
            if (role == null || type <= 0)
            {
                return;
            }
            lock (role)
            {
                if ((role.TavernRecruited >> (type - 1) & 1) == 1)
                {
                    Error(session, ErrorRecruited);
                    return;
                }
                int cost = tavern.Int(type, "CostItem");
                if (cost != -1 && !BagArea.TakeItems(session, cost, 1))
                {
                    Error(session, ErrorRecruitCost);
                    return;
                }
                role.TavernRecruited |= 1 << (type - 1);
                S2CMercenary mercenary = new S2CMercenary();
                mercenary.mercenary = new PBMercenary();
                mercenary.mercenary.slot = role.Mercenaries.Count;
                mercenary.mercenary.mercenary_id = mercenaryId;
                mercenary.mercenary.level = 1;
                mercenary.battleAttr = new PBMercenaryBattleAttr();
                mercenary.battleAttr.slot = mercenary.mercenary.slot;
                mercenary.battleAttr.attr = new PlayerBattleAttr();
                role.Mercenaries.Add(mercenary);
                session.Send(NetOpcodes_S2CEnum.S2C_DATA_COUNT, TavernCount(role));
                session.Send(NetOpcodes_S2CEnum.S2C_MERCENARY_RECRUIT, mercenary);
            }
        }
    }
}

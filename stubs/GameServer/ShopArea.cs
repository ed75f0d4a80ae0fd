// A plain stand-in for the game's servers: the shops, VIP levels and charges, by the shipped Shop and Vip tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        public int VipLevel;
    }

    /// <summary>
    /// A Shop row (keyed by the item it sells) is sold to a role of its RoleLv and vipLv for
    /// Expend each: CostType 1 in diamonds, any other in gold.
    /// </summary>
    public class ShopArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNotForSale = -110001;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_SHOP_BUY_ITEM] = (s, b) => Buy(s, Serializer.Deserialize<C2SShopBuyItem>(b));
        }

        /// <summary>
        /// The role's diamonds (the start's, on the first enter) as the enter data's coin.
        /// </summary>
        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.role_attr.coin = role.StartItemsGiven ? role.Diamond : State.NewRoleDiamond;
        }

        private void Buy(GameSession session, C2SShopBuyItem req)
        {
            Role role = session.Role;
            Tables shop = Tables.Get("Shop");
            if (role == null || req.count <= 0)
            {
                return;
            }
            lock (role)
            {
                int id = req.item_id;
                if (!shop.Has(id) || role.Level < shop.Int(id, "RoleLv") || role.VipLevel < shop.Int(id, "vipLv"))
                {
                    Error(session, ErrorNotForSale);
                    return;
                }
                bool diamond = shop.Int(id, "CostType") == 1;
                int cost = shop.Int(id, "Expend") * req.count;
                if ((diamond ? role.Diamond : role.Money) < cost)
                {
                    Error(session, diamond ? BagArea.ErrorNoDiamond : BagArea.ErrorNoMoney);
                    return;
                }
                if (!BagArea.GiveItem(session, id, req.count))
                {
                    return;
                }
                if (diamond)
                {
                    BagArea.PayDiamond(session, cost);
                }
                else
                {
                    BagArea.PayMoney(session, cost);
                }
                PBInt bought = new PBInt();
                bought.int_value = id;
                session.Send(NetOpcodes_S2CEnum.S2C_BUY_ITEM_SUCCESS, bought);
            }
        }
    }
}

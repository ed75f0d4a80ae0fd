// A plain stand-in for the game's servers: the NPC shops, the limited-time shop, the soul-fragment shop, the quick buy (with its achievement discount), the battle buff shop and the player exchange, by the shipped Shop, OffShop, SoulShop, ItemBuy, Discount, AchieveScene, Market_Money and BuffWares tables.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class ServerState
    {
        //--- the player exchange's goods on sale, with their sellers
        public List<KeyValuePair<Role, PBExchangeGoods>> Goods = new List<KeyValuePair<Role, PBExchangeGoods>>();
        private long m_NextGoods;
        //--- the limited-time shop: how many of each item are sold
        public Dictionary<int, int> OffShopSold = new Dictionary<int, int>();
        //--- the soul fragments a new role starts with
        public long NewRoleSoulMoney;

        /// <summary>
        /// Puts quantity of the item index on sale for price diamonds, for a day.
        /// </summary>
        public PBExchangeGoods ExchangeList(Role seller, int index, int quantity, string data, int price)
        {
            PBExchangeGoods goods = new PBExchangeGoods();
            goods.goods_attr = new PBGoodsAttr();
            goods.goods_attr.item_date = new ItemData();
            goods.goods_attr.item_date.item_index = index;
            goods.goods_attr.item_date.quantity = quantity;
            goods.goods_attr.item_date.data = data;
            goods.quantity = quantity;
            goods.price = price;
            goods.left_time = ShopArea.SaleSeconds;
            lock (Goods)
            {
                goods.exchange_id = ++m_NextGoods;
                Goods.Add(new KeyValuePair<Role, PBExchangeGoods>(seller, goods));
            }
            return goods;
        }
    }

    public partial class Role
    {
        public int VipLevel;
        //--- the exchange: goods bought and not yet drawn, goods sold
        public List<PBExchangeGoods> Bought = new List<PBExchangeGoods>();
        public List<PBExchangeHistory> Sold = new List<PBExchangeHistory>();
        //--- the limited-time shop: how many of each item the role bought
        public Dictionary<int, int> OffShopBought = new Dictionary<int, int>();
        //--- the soul-fragment shop: the role's fragments, the slots bought on the day of its stock
        public bool SoulMoneyGiven;
        public long SoulFragmentMoney;
        public DateTime SoulShopDay;
        public HashSet<int> SoulShopBought = new HashSet<int>();
        //--- the battle buff shop: the BuffWares buffs bought for each battle scene
        public Dictionary<int, HashSet<int>> BuffsBought = new Dictionary<int, HashSet<int>>();
    }

    /// <summary>
    /// A Shop row (keyed by the item it sells) is sold to a role of its RoleLv and vipLv for
    /// Expend each: CostType 1 in diamonds, any other in gold. On the player exchange a bag stack
    /// is put on sale for diamonds (the seller paying a gold fee), found by name and quality, a
    /// page of GameConfig 89 at a time; the buyer pays, draws the goods later, and the seller gets
    /// the price less GameConfig 85 parts in 10000. A quick buy (an ItemBuy row) is open when the table has it with a price, and its tier n
    /// gives Num{n} and the bonus Num{n}_1 of ItemId for SalePrice{n} diamonds. A battle's buff (a
    /// BuffWares row) is bought once for that battle scene, for its Contribution in gold (Money 1) or
    /// diamonds.
    /// </summary>
    public class ShopArea : RequestArea
    {
        //--- error codes, shown by the client as the Texts line of that id
        public const int ErrorNotForSale = -110001;
        public const int ErrorGoodsGone = -110004;
        public const int ErrorSoldOut = -110006;
        public const int ErrorLimitReached = -110007;
        public const int ErrorSlotBought = -110008;
        public const int ErrorNoSoulMoney = -110009;

        public const int SaleSeconds = 24 * 3600;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_SHOP_BUY_ITEM] = (s, b) => Buy(s, Serializer.Deserialize<C2SShopBuyItem>(b));
            routes[NetOpcodes_C2SEnum.C2S_OFFSHOP_SHOW] = (s, b) => OffShopShow(s);
            routes[NetOpcodes_C2SEnum.C2S_OFFSHOP_BUY] = (s, b) => OffShopBuy(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_SHOP_DATA_GET] = (s, b) => SoulShop(s);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_SHOP_CHARGE] = (s, b) => SoulShopBuy(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_SOUL_SHOP_FLUSH] = (s, b) => SoulShopFlush(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_EFFECTIVELY_OPEN] = (s, b) => QuickBuyOpen(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_EFFECTIVELY_BUY] = (s, b) => QuickBuy(s, Serializer.Deserialize<C2SEffectivelyBuy>(b));
            routes[NetOpcodes_C2SEnum.C2S_ACHIEVE_ITEMBUY_DISCOUNT] = (s, b) => QuickBuyDiscount(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_EXCHANGE_GOODS_LIST] = (s, b) => GoodsList(s, Serializer.Deserialize<C2SExchangeGoodsList>(b));
            routes[NetOpcodes_C2SEnum.C2S_EXCHANGE_SELL] = (s, b) => Sell(s, Serializer.Deserialize<C2SExchangeSell>(b));
            routes[NetOpcodes_C2SEnum.C2S_EXCHANGE_SELL_LIST] = (s, b) => SellList(s);
            routes[NetOpcodes_C2SEnum.C2S_EXCHANGE_CANCEL] = (s, b) => Cancel(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_EXCHANGE_BUY] = (s, b) => BuyGoods(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_EXCHANGE_BUY_HISTORY] = (s, b) => BuyHistory(s);
            routes[NetOpcodes_C2SEnum.C2S_EXCHANGE_DRAW] = (s, b) => Draw(s, Serializer.Deserialize<PBLong>(b).long_value);
            routes[NetOpcodes_C2SEnum.C2S_EXCHANGE_SELL_HISTORY] = (s, b) => SellHistory(s);
            routes[NetOpcodes_C2SEnum.C2S_BUFFER_ITEM_LIST] = (s, b) => SendBuffs(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_BUFFER_ITEM_BUY] = (s, b) => BuyBuff(s, Serializer.Deserialize<C2SBufferItemBuy>(b));
            //--- leaving the exchange: the server keeps no list of who looks at it, and answers nothing
            routes[NetOpcodes_C2SEnum.C2S_EXCHANGE_EXIT] = (s, b) => { };
        }

        /// <summary>
        /// The role's diamonds (the start's, on the first enter) as the enter data's coin.
        /// </summary>
        public override void FillEnter(Role role, S2CEnterData data)
        {
            data.role_attr.coin = role.StartItemsGiven ? role.Diamond : State.NewRoleDiamond;
            if (!role.SoulMoneyGiven)
            {
                role.SoulMoneyGiven = true;
                role.SoulFragmentMoney = State.NewRoleSoulMoney;
            }
            data.role_attr.soul_fragment_money = role.SoulFragmentMoney;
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

        //--- the limited-time shop: the OffShop rows (keyed by item) on sale all day, Store of each
        //--- in all and Limit to a role, for Cost diamonds

        private static int Count(Dictionary<int, int> counts, int id)
        {
            int count;
            counts.TryGetValue(id, out count);
            return count;
        }

        private void OffShopShow(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            Tables shop = Tables.Get("OffShop");
            S2COffshopShow show = new S2COffshopShow();
            show.promoId = 1;
            show.beginTime = (int)new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds();
            show.lastTime = show.beginTime + 24 * 3600 - 1;
            lock (State.OffShopSold)
            {
                foreach (int id in shop.Ids)
                {
                    S2COffshopItem item = new S2COffshopItem();
                    item.itemId = id;
                    item.type = shop.Str(id, "Type");
                    item.costType = shop.Int(id, "CostType");
                    item.cost = shop.Int(id, "Cost");
                    item.store = shop.Int(id, "Store") - Count(State.OffShopSold, id);
                    item.limited_role = shop.Int(id, "Limit");
                    item.bought_count = Count(session.Role.OffShopBought, id);
                    show.shopItem.Add(item);
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_LIMIT_MARKET_UI_SHOW, show);
        }

        private void OffShopBuy(GameSession session, int id)
        {
            Tables shop = Tables.Get("OffShop");
            Role role = session.Role;
            if (role == null || !shop.Has(id))
            {
                return;
            }
            lock (State.OffShopSold)
            {
                if (Count(State.OffShopSold, id) >= shop.Int(id, "Store"))
                {
                    Error(session, ErrorSoldOut);
                    return;
                }
                if (Count(role.OffShopBought, id) >= shop.Int(id, "Limit"))
                {
                    Error(session, ErrorLimitReached);
                    return;
                }
                if (role.Diamond < shop.Int(id, "Cost"))
                {
                    Error(session, BagArea.ErrorNoDiamond);
                    return;
                }
                if (!BagArea.GiveItem(session, id, 1))
                {
                    return;
                }
                BagArea.PayDiamond(session, shop.Int(id, "Cost"));
                State.OffShopSold[id] = Count(State.OffShopSold, id) + 1;
                role.OffShopBought[id] = Count(role.OffShopBought, id) + 1;
            }
            PBInt bought = new PBInt();
            bought.int_value = id;
            session.Send(NetOpcodes_S2CEnum.S2C_LIMIT_MARKET_UI_BUY, bought);
            OffShopShow(session);
        }

        //--- the soul-fragment shop: each SoulShop row (its slot) sold once a day, its stock new
        //--- at midnight

        private void SoulShop(GameSession session)
        {
            Role role = session.Role;
            Tables shop = Tables.Get("SoulShop");
            if (role == null)
            {
                return;
            }
            S2CShopItemList list = new S2CShopItemList();
            lock (role)
            {
                if (role.SoulShopDay != DateTime.Today)
                {
                    role.SoulShopDay = DateTime.Today;
                    role.SoulShopBought.Clear();
                }
                foreach (int pos in shop.Ids)
                {
                    PBShopItem item = new PBShopItem();
                    item.pos = pos;
                    item.item_id = shop.Int(pos, "ItemId");
                    item.item_num = shop.Int(pos, "Num");
                    item.price = shop.Int(pos, "Price");
                    item.type = shop.Int(pos, "Type");
                    item.charge_time = role.SoulShopBought.Contains(pos) ? 1 : 0;
                    list.item.Add(item);
                }
            }
            list.remain_time = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
            session.Send(NetOpcodes_S2CEnum.S2C_GET_SOUL_FRAGMENT_SHOP_DATA, list);
        }

        private void SoulShopBuy(GameSession session, int pos)
        {
            Role role = session.Role;
            Tables shop = Tables.Get("SoulShop");
            if (role == null || !shop.Has(pos))
            {
                return;
            }
            lock (role)
            {
                int price = shop.Int(pos, "Price");
                if (role.SoulShopBought.Contains(pos) || role.SoulShopDay != DateTime.Today)
                {
                    Error(session, ErrorSlotBought);
                }
                else if (role.SoulFragmentMoney < price)
                {
                    Error(session, ErrorNoSoulMoney);
                }
                else if (BagArea.GiveItem(session, shop.Int(pos, "ItemId"), shop.Int(pos, "Num")))
                {
                    role.SoulFragmentMoney -= price;
                    role.SoulShopBought.Add(pos);
                    SendSoulMoney(session, role);
                    PBInt bought = new PBInt();
                    bought.int_value = pos;
                    session.Send(NetOpcodes_S2CEnum.S2C_SOUL_FRAGMENT_CHANGE, bought);
                }
            }
        }

        /// <summary>
        /// Tells the client the role's soul-fragment money.
        /// </summary>
        public static void SendSoulMoney(GameSession session, Role role)
        {
            PBInt money = new PBInt();
            money.int_value = (int)role.SoulFragmentMoney;
            session.Send(NetOpcodes_S2CEnum.S2C_SOUL_FRAGMENT_MONEY_CHANGE, money);
        }

        /// <summary>
        /// Kind 1: the stock the day's end renews; kind 2: renewed now for a proof (GameConfig 311)
        /// or, without one, GameConfig 285 diamonds.
        /// </summary>
        private void SoulShopFlush(GameSession session, int kind)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (kind == 2)
            {
                lock (role)
                {
                    if (!BagArea.TakeItems(session, Tables.GameConfig.Int(311, "Param"), 1) && !BagArea.PayDiamond(session, Tables.GameConfig.Int(285, "Param")))
                    {
                        return;
                    }
                    role.SoulShopBought.Clear();
                }
            }
            SoulShop(session);
        }

        //--- the quick buy

        private void QuickBuyOpen(GameSession session, int id)
        {
            S2CItemBuy resp = new S2CItemBuy();
            resp.id = id;
            Tables offers = Tables.Get("ItemBuy");
            resp.is_open = offers.Has(id) && offers.Int(id, "SalePrice0") > 0;
            session.Send(NetOpcodes_S2CEnum.S2C_CHECK_QUICK_BUY_OPEN, resp);
        }

        /// <summary>
        /// The rate (of 10000) an ItemBuy row sells at: the lowest Cost of its Discount rows (BuyType)
        /// whose achievement the role has, an AchieveScene battle of the row's Part and Type passed.
        /// </summary>
        private static int Discount(Role role, int id)
        {
            Tables discounts = Tables.Get("Discount");
            Tables battles = Tables.Get("AchieveScene");
            int rate = 10000;
            foreach (int row in discounts.Ids)
            {
                foreach (int scene in role.AchievesPassed)
                {
                    int battle = battles.Find("SceneID", scene);
                    if (discounts.Int(row, "BuyType") == id && battles.Int(battle, "Part") == discounts.Int(row, "Part") && battles.Int(battle, "Type") == discounts.Int(row, "Type"))
                    {
                        rate = Math.Min(rate, discounts.Int(row, "Cost"));
                    }
                }
            }
            return rate;
        }

        private void QuickBuyDiscount(GameSession session, int id)
        {
            if (session.Role != null)
            {
                session.Send(NetOpcodes_S2CEnum.S2C_ACHIEVE_ITEM_BUY_DISCOUNT, new PBInt() { int_value = Discount(session.Role, id) });
            }
        }

        private void QuickBuy(GameSession session, C2SEffectivelyBuy req)
        {
            Role role = session.Role;
            Tables offers = Tables.Get("ItemBuy");
            int count = offers.Int(req.id, "Num" + req.item_num) + offers.Int(req.id, "Num" + req.item_num + "_1");
            if (role == null || count <= 0)
            {
                return;
            }
            lock (role)
            {
                int cost = offers.Int(req.id, "SalePrice" + req.item_num) * Discount(role, req.id) / 10000;
                if (role.Diamond < cost)
                {
                    Error(session, BagArea.ErrorNoDiamond);
                }
                else if (BagArea.GiveItem(session, offers.Int(req.id, "ItemId"), count))
                {
                    BagArea.PayDiamond(session, cost);
                    session.SendEmpty(NetOpcodes_S2CEnum.S2C_QUICK_BUY);
                }
            }
        }

        //--- the player exchange

        private void GoodsList(GameSession session, C2SExchangeGoodsList req)
        {
            int size = Math.Max(Tables.GameConfig.Int(89, "Param"), 1);
            List<PBExchangeGoods> found = new List<PBExchangeGoods>();
            lock (State.Goods)
            {
                foreach (KeyValuePair<Role, PBExchangeGoods> sale in State.Goods)
                {
                    int index = sale.Value.goods_attr.item_date.item_index;
                    if (Tables.Item.Str(index, "Name").Contains(req.keyword ?? string.Empty) && (req.quality < 0 || Tables.Item.Int(index, "Quality") == req.quality))
                    {
                        found.Add(sale.Value);
                    }
                }
            }
            //--- the price order: 0 the cheapest first, 1 the dearest
            found.Sort((a, b) => req.order == 1 ? b.price.CompareTo(a.price) : a.price.CompareTo(b.price));
            S2CExchangeGoodsList resp = new S2CExchangeGoodsList();
            resp.page = Math.Max(req.page, 1);
            resp.total_count = found.Count;
            resp.total_page = (found.Count + size - 1) / size;
            resp.exchange_goods.AddRange(found.GetRange(Math.Min((resp.page - 1) * size, found.Count), Math.Max(Math.Min(size, found.Count - (resp.page - 1) * size), 0)));
            session.Send(NetOpcodes_S2CEnum.S2C_GET_EXCHANGE_SELLING_LIST, resp);
        }

        private void Sell(GameSession session, C2SExchangeSell req)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                S2CInventoryAddItem item = BagArea.FindItem(role, req.item_id);
                int count = Math.Max(req.quantity, 1);
                if (item == null || BagArea.BagOf(item.item_slot) != BagArea.MainBag || count > item.item_data.quantity || req.price <= 0)
                {
                    return;
                }
                if (!BagArea.PayMoney(session, SaleFee(item.item_data.item_index)))
                {
                    return;
                }
                BagArea.TakeItem(session, item, count, false);
                session.Send(NetOpcodes_S2CEnum.S2C_EXCHANGE_SELL_ITEM, State.ExchangeList(role, item.item_data.item_index, count, item.item_data.data, req.price));
            }
        }

        /// <summary>
        /// The gold the seller pays: the Market_Money row of the item's Quality whose MinLv to
        /// MaxLv holds its UseLevel.
        /// </summary>
        private static int SaleFee(int index)
        {
            Tables fees = Tables.Get("Market_Money");
            int level = Tables.Item.Int(index, "UseLevel");
            foreach (int id in fees.Ids)
            {
                if (fees.Int(id, "Quality") == Tables.Item.Int(index, "Quality") && fees.Int(id, "MinLv") <= level && level <= fees.Int(id, "MaxLv"))
                {
                    return fees.Int(id, "MoneyNum");
                }
            }
            return 0;
        }

        private void SellList(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CExchangeSellList resp = new S2CExchangeSellList();
            lock (State.Goods)
            {
                State.Goods.FindAll(g => g.Key == session.Role).ForEach(g => resp.exchange_goods.Add(g.Value));
            }
            session.Send(NetOpcodes_S2CEnum.S2C_EXCHANGE_GET_MY_SELLING_ITEM_LIST, resp);
        }

        /// <summary>
        /// Takes the goods off sale when the role may: its own for a cancel, another's for a buy.
        /// </summary>
        private PBExchangeGoods TakeGoods(GameSession session, long id, bool own, out Role seller)
        {
            seller = null;
            if (session.Role == null)
            {
                return null;
            }
            lock (State.Goods)
            {
                int at = State.Goods.FindIndex(g => g.Value.exchange_id == id && (g.Key == session.Role) == own);
                seller = at < 0 ? null : State.Goods[at].Key;
                if (at < 0)
                {
                    Error(session, ErrorGoodsGone);
                    return null;
                }
                if (!own && !BagArea.PayDiamond(session, State.Goods[at].Value.price))
                {
                    return null;
                }
                PBExchangeGoods goods = State.Goods[at].Value;
                State.Goods.RemoveAt(at);
                return goods;
            }
        }

        private void Cancel(GameSession session, long id)
        {
            Role seller;
            PBExchangeGoods goods = TakeGoods(session, id, true, out seller);
            if (goods != null)
            {
                BagArea.GiveItem(session, goods.goods_attr.item_date.item_index, goods.quantity, goods.goods_attr.item_date.data);
                PBLong resp = new PBLong();
                resp.long_value = id;
                session.Send(NetOpcodes_S2CEnum.S2C_EXCHANGE_CANCLE_SELL_ITEM, resp);
            }
        }

        private void BuyGoods(GameSession session, long id)
        {
            Role seller;
            PBExchangeGoods goods = TakeGoods(session, id, false, out seller);
            if (goods == null)
            {
                return;
            }
            lock (seller)
            {
                seller.Diamond += goods.price - (int)((long)goods.price * Tables.GameConfig.Int(85, "Param") / 10000);
                PBExchangeHistory sold = new PBExchangeHistory();
                sold.item_index = goods.goods_attr.item_date.item_index;
                sold.price = goods.price;
                seller.Sold.Add(sold);
            }
            session.Role.Bought.Add(goods);
            PBLong resp = new PBLong();
            resp.long_value = id;
            session.Send(NetOpcodes_S2CEnum.S2C_EXCHANGE_BUY_ITEM, resp);
        }

        private void BuyHistory(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CExchangeBuyHistory resp = new S2CExchangeBuyHistory();
            resp.buy_history.AddRange(session.Role.Bought);
            session.Send(NetOpcodes_S2CEnum.S2C_EXCHANGE_GET_MY_BUY_HISTORY, resp);
        }

        private void Draw(GameSession session, long id)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            lock (role)
            {
                PBExchangeGoods goods = role.Bought.Find(g => g.exchange_id == id);
                if (goods != null && BagArea.GiveItem(session, goods.goods_attr.item_date.item_index, goods.quantity, goods.goods_attr.item_date.data, 1))
                {
                    role.Bought.Remove(goods);
                    PBLong resp = new PBLong();
                    resp.long_value = id;
                    session.Send(NetOpcodes_S2CEnum.S2C_EXCHANGE_DRAW_MY_BUY_ITEM, resp);
                }
            }
        }

        private void SellHistory(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CExchangeSellHistory resp = new S2CExchangeSellHistory();
            resp.sell_history.AddRange(session.Role.Sold);
            session.Send(NetOpcodes_S2CEnum.S2C_EXCHANGE_GET_MY_SELLING_HISTORY, resp);
        }

        private static void SendBuffs(GameSession session, int scene)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            S2CBufferItemList list = new S2CBufferItemList();
            HashSet<int> bought;
            if (role.BuffsBought.TryGetValue(scene, out bought))
            {
                foreach (int id in bought)
                {
                    list.buff_item_list.Add(new PBBufferItem() { id = id, num = 1 });
                }
            }
            session.Send(NetOpcodes_S2CEnum.S2C_GANG_GV_G_AND_SEVEN_PK_BUFFER, list);
        }

        private void BuyBuff(GameSession session, C2SBufferItemBuy req)
        {
            Role role = session.Role;
            Tables wares = Tables.Get("BuffWares");
            int row = wares.Find("BuffWares_ID", req.buff_item_id);
            if (role == null || row == -1)
            {
                return;
            }
            lock (role)
            {
                HashSet<int> bought;
                if (!role.BuffsBought.TryGetValue(req.scene_id, out bought))
                {
                    role.BuffsBought[req.scene_id] = bought = new HashSet<int>();
                }
                if (bought.Contains(req.buff_item_id))
                {
                    Error(session, ErrorLimitReached);
                    return;
                }
                int cost = wares.Int(row, "Contribution");
                if (wares.Int(row, "Money") == 1 ? BagArea.PayMoney(session, cost) : BagArea.PayDiamond(session, cost))
                {
                    bought.Add(req.buff_item_id);
                    SendBuffs(session, req.scene_id);
                }
            }
        }
    }
}

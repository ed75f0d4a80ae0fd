using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop jobs (M01 NPC shop, M02 limited-time shop, M03 quick buy, M04 exchange, M05 charge,
/// M06 month card, M07 VIP, M11 soul-fragment shop) through the screens' handlers, the server
/// stand-in's answers and the client's handlers. The channel SDK answers unpaid unless a test sets
/// it paid; a test plays the billing service, which tells the server of an order the SDK paid.
/// </summary>
public class ShopJobsTests
{
    static GameObject Screen(string name)
    {
        GameObject screen = (GameObject)Object.Instantiate(Resources.Load("Prefab/UI/" + name) as GameObject);
        screen.name = name;
        return screen;
    }

    [Fact]
    public void TheDiamondShopListsWhatTheRoleMayBuyAndSellsItForDiamonds()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleDiamond = 25;
            run.Run(typeof(ShopJobsTests), nameof(BuyInDiamondShop), run.ServerListUrl, run.Device);
        }
    }

    static void BuyInDiamondShop(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        ShopUI shop = Screen("ShopUI").AddComponent<ShopUI>();
        Player.Frames(1);
        Client.DoOpenShop((int)ShopTypes.ST_Diamond);
        ShopItemCell[] cells = shop.GetComponentsInChildren<ShopItemCell>(true);
        Assert.Single(cells);
        Assert.Contains("Healing Potion", cells[0].m_ItemName.text);
        Assert.Equal("10", cells[0].m_ItemExpend.text);

        ShopItemToolTips tips = Screen("ShopItemToolTips").AddComponent<ShopItemToolTips>();
        CItem potion = new CItem();
        potion.Init(BagJobsTests.Potion, 0, 0, string.Empty);
        tips.setItemData(potion, 10);
        tips.SendMessage("OnBuyItem");
        Player.Pump(() => BagJobsTests.InBag(0) != null && Client.ClientRole.coin == 15);
        Assert.Equal(1, BagJobsTests.InBag(0).m_nQuantity);

        tips.SendMessage("OnBuyItem");
        tips.SendMessage("OnBuyItem");
        Player.Pump(() => shown.Contains(CDataMgr.GetText(BagArea.ErrorNoDiamond)));
        Assert.Equal(2, BagJobsTests.InBag(0).m_nQuantity);
        Assert.Equal(5, Client.ClientRole.coin);

        CItem key = new CItem();
        key.Init(BagJobsTests.OldKey, 0, 0, string.Empty);
        tips.setItemData(key, 50);
        tips.SendMessage("OnBuyItem");
        Player.Pump(() => shown.Contains(CDataMgr.GetText(ShopArea.ErrorNotForSale)));
    }

    /// <summary>
    /// The SDK's controller as the start makes it, and the recharge screen.
    /// </summary>
    static miPayUI OpenPay()
    {
        // the start's SDK init, whose answer logs in: the run has logged in already
        Singleton<PlatformCall>.Instance.Call("U3dInit", "{}");
        Player.Frames(1);
        new GameObject("PlatformSDKObj").AddComponent<PlatformSDKController>().InitSDK();
        return Screen("miPayUI").AddComponent<miPayUI>();
    }

    /// <summary>
    /// The channel's billing service: when the SDK answers an order paid, it tells the server
    /// stand-in so. The SDK's answers are kept in the list.
    /// </summary>
    static List<string> BillWhenPaid(ServerState state, int diamonds)
    {
        List<string> answers = new List<string>();
        string order = null;
        Singleton<Client>.Instance.ChargeOrderID += (token, id) => order = id;
        PlatformSDKController.mSelf.PayFinish += msg =>
        {
            answers.Add(msg);
            if (msg.Contains("\"code\":\"1\""))
            {
                state.ChargePaid(order, diamonds);
            }
        };
        return answers;
    }

    static readonly PayConfig Pack = new PayConfig() { Id = 1, Type = PaymentType.RedDiamond, Price = 10, Number = 100 };

    [Fact]
    public void ARechargeIsUnpaidUntilTheChannelSaysPaidAndThenCreditsDiamondsAndVipProgress()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(ShopJobsTests), nameof(Recharge), run.ServerListUrl, run.Device, run.Server.State);
        }
    }

    static void Recharge(string url, string device, ServerState state)
    {
        Player.EnterNewRole(url, device);
        miPayUI pay = OpenPay();
        List<string> answers = BillWhenPaid(state, Pack.Number);
        VipUI vip = Screen("VipUI").AddComponent<VipUI>();
        vip.m_PageViewController.m_PageSize = 960;
        Player.Frames(1);
        Assert.Equal("0/600", vip.m_ExpLabel.text);

        pay.OnBuyBtnClick(Pack);
        Player.Pump(() => answers.Count == 1);
        Player.Frames(5);
        Assert.Contains("\"code\":\"0\"", answers[0]);
        Assert.Single(state.Orders);
        Assert.Equal(0, Client.ClientRole.coin);

        com.lk.sdk.PluginInterface.PayAnswersPaid = true;
        pay.OnBuyBtnClick(Pack);
        Player.Pump(() => Client.ClientRole.coin == 100 && Client.VipMgr.Vip.Level == 1);
        Assert.Single(state.Orders);
        Assert.Equal("100/600", vip.m_ExpLabel.text);
        Assert.Equal(string.Format(CDataMgr.GetText((int)EClientText.E_CT_30135), 1), vip.m_VipLevel.text);
    }

    [Fact]
    public void AVipClaimsHisLevelsGiftOnceAndNotTheNextLevels()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(ShopJobsTests), nameof(ClaimVipGift), run.ServerListUrl, run.Device, run.Server.State);
        }
    }

    /// <summary>
    /// A pack of 100 diamonds, charged and paid.
    /// </summary>
    static void ChargeAPack(ServerState state)
    {
        com.lk.sdk.PluginInterface.PayAnswersPaid = true;
        miPayUI pay = OpenPay();
        BillWhenPaid(state, Pack.Number);
        Player.Frames(1);
        pay.OnBuyBtnClick(Pack);
        Player.Pump(() => Client.RedDiamond == Pack.Number);
    }

    static void ClaimVipGift(string url, string device, ServerState state)
    {
        Player.EnterNewRole(url, device);
        ChargeAPack(state);
        Assert.Equal(1, Client.VipMgr.Vip.Level);

        List<string> shown = BagJobsTests.Shown();
        GameObject gifts = Screen("VipAwardUI");
        VipAwardCell one = GiftCell(gifts, 1);
        VipAwardCell two = GiftCell(gifts, 2);
        Assert.True(one.m_ObtainGiftBtn.enable);
        Assert.False(two.m_ObtainGiftBtn.enable);
        UICamera.SimulateClick(one.m_ObtainGiftBtn.gameObject);
        Player.Pump(() => BagJobsTests.InBag(0) != null);
        Assert.Equal(5, BagJobsTests.InBag(0).m_nQuantity);
        Assert.False(one.m_ObtainGiftBtn.enable);
        Assert.Equal(CDataMgr.GetText(EClientText.E_CT_3029), one.m_ObtainGiftBtn.GetComponentInChildren<UILabel>().text);

        CClientSendMessage.SendAwardVipGain(1);
        CClientSendMessage.SendAwardVipGain(2);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(ChargeArea.ErrorGiftClaimed)) && shown.Contains(CDataMgr.GetText(ChargeArea.ErrorVipTooLow)));
        Assert.Equal(5, BagJobsTests.InBag(0).m_nQuantity);
    }

    static VipAwardCell GiftCell(GameObject screen, int level)
    {
        VipAwardCell cell = screen.transform.Find("Table/Cell" + level).gameObject.AddComponent<VipAwardCell>();
        cell.items = new GameObject[3];
        for (int i = 0; i < cell.items.Length; i++)
        {
            cell.items[i] = cell.transform.Find("Item" + i).gameObject;
        }
        cell.SetCellData(level);
        return cell;
    }

    static void ClickOK()
    {
        Player.Frames(1);
        Object.FindObjectOfType<UIMessageBoxController>().SendMessage("OnClickOK");
    }

    [Fact]
    public void AnExchangeBuyerPaysDiamondsDrawsTheGoodsAndTheSellerGetsThePriceLessTheFee()
    {
        using (GameRun run = new GameRun())
        {
            Role brom = run.Server.State.CreateOtherRole("Brom", 12);
            run.Server.State.ExchangeList(brom, BagJobsTests.OldKey, 1, string.Empty, 30);
            run.Run(typeof(ShopJobsTests), nameof(BuyOnExchange), run.ServerListUrl, run.Device, run.Server.State);
            Assert.Equal(27, brom.Diamond);
            Assert.Single(brom.Sold);
        }
    }

    static void BuyOnExchange(string url, string device, ServerState state)
    {
        Player.EnterNewRole(url, device);
        ChargeAPack(state);
        Screen("UI Root").AddComponent<UIRoot>();
        List<string> shown = BagJobsTests.Shown();
        CClientSendMessage.SendGetExchangeSellingList(0, "Key");
        Player.Pump(() => Client.ExchangeMgr.GetCurPageSellingList().Count == 1);
        ExchangeItemCell cell = Screen("ExchangeItemCell").AddComponent<ExchangeItemCell>();
        cell.SetExchangeItemCellData(Client.ExchangeMgr.GetCurPageSellingList()[0], false);
        Assert.Equal("30", cell.RedDiamondLbl.text);
        cell.SendMessage("OnBuyBtn");
        ClickOK();
        Player.Pump(() => Client.ExchangeMgr.IsThereAnyBuyThingCanBeDraw());
        Assert.Equal(70, Client.RedDiamond);
        Assert.Empty(Client.ExchangeMgr.GetCurPageSellingList());

        ExchangeBuyHistoryCell bought = Screen("ExchangeBuyHistoryCell").AddComponent<ExchangeBuyHistoryCell>();
        bought.SetCellData(Client.ExchangeMgr.MyBuyHistory[0]);
        bought.SendMessage("OnDrawBtn");
        Player.Pump(() => BagJobsTests.InBag(0) != null);
        Assert.Equal(BagJobsTests.OldKey, BagJobsTests.InBag(0).GetID());
        Assert.False(Client.ExchangeMgr.IsThereAnyBuyThingCanBeDraw());

        cell.SendMessage("OnBuyBtn");
        ClickOK();
        Player.Pump(() => shown.Contains(CDataMgr.GetText(ShopArea.ErrorGoodsGone)));
        Assert.Equal(70, Client.RedDiamond);
    }

    [Fact]
    public void ASellerPutsAStackOnTheExchangeAndTakesItBack()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { BagJobsTests.Potion, 3 }))
        {
            run.Server.State.NewRoleMoney = 15;
            run.Run(typeof(ShopJobsTests), nameof(SellOnExchange), run.ServerListUrl, run.Device);
        }
    }

    static void SellOnExchange(string url, string device)
    {
        Player.EnterNewRole(url, device);
        Screen("UI Root").AddComponent<UIRoot>();
        ExchangeSelllUIController sell = Screen("ExchangeSellUI").AddComponent<ExchangeSelllUIController>();
        Player.Frames(1);
        Client.DoExchangePutSellItemEve(BagJobsTests.InBag(0));
        sell.DiamondInputLbl.text = "20";
        sell.SendMessage("OnSellBtn");
        ClickOK();
        Player.Pump(() => Client.ExchangeMgr.MySellingItems.Count == 1);
        Assert.Equal(2, BagJobsTests.InBag(0).m_nQuantity);
        Assert.Equal(20, Client.ExchangeMgr.MySellingItems[0].price);
        Assert.Equal(5, Client.ClientRole.money);

        sell.GetComponentsInChildren<ExchangeItemCell>()[0].SendMessage("OnCancleSellBtn");
        Player.Pump(() => Client.ExchangeMgr.MySellingItems.Count == 0);
        Assert.Equal(3, BagJobsTests.InBag(0).m_nQuantity);
    }

    [Fact]
    public void AQuickBuyOfAShortItemSellsTheChosenTierForDiamonds()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(ShopJobsTests), nameof(QuickBuy), run.ServerListUrl, run.Device, run.Server.State);
        }
    }

    static void QuickBuy(string url, string device, ServerState state)
    {
        Player.EnterNewRole(url, device);
        ChargeAPack(state);
        Screen("UI Root").AddComponent<UIRoot>();
        Screen("UIViewController").AddComponent<UIViewController>();
        ClientOperator.DoItemQuickBuyUI(BagJobsTests.Potion);
        Player.Pump(() => Object.FindObjectOfType<QuickBuyUIController>() != null);
        QuickBuyUIController quick = Object.FindObjectOfType<QuickBuyUIController>();
        QuickBuyCellController[] tiers = quick.GetComponentsInChildren<QuickBuyCellController>();
        Assert.Equal(5, tiers.Length);
        Assert.Equal("x 5", tiers[1].mCountLbl.text);
        Assert.Equal("8", tiers[1].mDiamondCountLbl.text);
        tiers[1].SendMessage("OnClick");
        ClickOK();
        Player.Pump(() => BagJobsTests.InBag(0) != null && Client.RedDiamond == 92);
        Assert.Equal(6, BagJobsTests.InBag(0).m_nQuantity);
        Player.Frames(1);
        Assert.Null(Object.FindObjectOfType<QuickBuyUIController>());
    }

    [Fact]
    public void AMonthCardBoughtAndPaidGivesItsDiamondsOnceADay()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(ShopJobsTests), nameof(MonthCard), run.ServerListUrl, run.Device, run.Server.State);
        }
    }

    static void MonthCard(string url, string device, ServerState state)
    {
        Player.EnterNewRole(url, device);
        com.lk.sdk.PluginInterface.PayAnswersPaid = true;
        miPayUI pay = OpenPay();
        BillWhenPaid(state, 300);
        Player.Frames(1);
        pay.OnBuyBtnClick(new PayConfig() { Id = 2, Type = PaymentType.MonthCard, Price = 30, Number = 300 });
        Player.Pump(() => Client.VipMgr.CurCost == 300);
        Assert.Equal(0, Client.RedDiamond);

        List<string> shown = BagJobsTests.Shown();
        GameObject screen = Screen("MonthCardUI");
        screen.transform.Find("Panel/Clip/Awards").gameObject.AddComponent<MonthCardAwardController>();
        UILabel until = screen.GetComponentInChildren<UILabel>();
        Player.Pump(() => until.text.StartsWith("Month card until"));
        Assert.EndsWith(System.DateTime.Today.AddDays(29).Day + "23:59:59", until.text);

        MonthCardCell today = Screen("MonthCardCell").AddComponent<MonthCardCell>();
        today.SendMessage("GainMonthCard");
        Player.Pump(() => Client.RedDiamond == 10);
        today.SendMessage("GainMonthCard");
        Player.Pump(() => shown.Contains(CDataMgr.GetText(ChargeArea.ErrorNoMonthCardAward)));
        Assert.Equal(10, Client.RedDiamond);
    }

    [Fact]
    public void TheLimitedTimeShopSellsAnOfferFromItsStockUpToTheRolesLimit()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleDiamond = 50;
            run.Run(typeof(ShopJobsTests), nameof(BuyLimitedOffer), run.ServerListUrl, run.Device);
        }
    }

    static void BuyLimitedOffer(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> shown = BagJobsTests.Shown();
        LimitMarketUI market = Screen("LimitMarketUI").AddComponent<LimitMarketUI>();
        Player.Pump(() => market.GetComponentsInChildren<MarketItemCell>().Length == 1);
        MarketItemCell offer = market.GetComponentsInChildren<MarketItemCell>()[0];
        Assert.Equal("5", offer.Lbl_Expend.text);
        Assert.Equal("10", offer.Lbl_RemainNum.text);

        CItem potion = new CItem();
        potion.Init(BagJobsTests.Potion, 0, 0, string.Empty);
        potion.m_shopType = (int)ShopTypes.ST_LimitMarket;
        BagJobsTests.TapTooltipButton(potion, ItemOperCode.E_IOC_LimitMarket);
        Player.Pump(() => BagJobsTests.InBag(0) != null && Client.ClientRole.coin == 45);
        Player.Pump(() => System.Array.Exists(market.GetComponentsInChildren<MarketItemCell>(), c => c.Lbl_RemainNum.text == "9"));

        BagJobsTests.TapTooltipButton(potion, ItemOperCode.E_IOC_LimitMarket);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(ShopArea.ErrorLimitReached)));
        Assert.Equal(1, BagJobsTests.InBag(0).m_nQuantity);
    }

    [Fact]
    public void TheSoulFragmentShopSellsEachSlotOnceForFragments()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleSoulMoney = 30;
            run.Run(typeof(ShopJobsTests), nameof(BuyWithFragments), run.ServerListUrl, run.Device);
        }
    }

    static void BuyWithFragments(string url, string device)
    {
        Player.EnterNewRole(url, device);
        Screen("UI Root").AddComponent<UIRoot>();
        List<string> shown = BagJobsTests.Shown();
        GameObject screen = Screen("SoulFragmentShop");
        screen.SetActive(false);
        SoulFragmentShop shop = screen.AddComponent<SoulFragmentShop>();
        shop.items = new SoulFragmentItemCell[2];
        for (int i = 0; i < shop.items.Length; i++)
        {
            shop.items[i] = screen.transform.Find("Slots/Slot" + i).gameObject.AddComponent<SoulFragmentItemCell>();
        }
        screen.SetActive(true);
        Player.Pump(() => shop.m_SoulMoneyCountLbl.text == "Soul fragments: 30");
        Assert.Equal("10", shop.items[0].costLbl.text);
        Assert.Equal("25", shop.items[1].costLbl.text);

        shop.items[0].SendMessage("OnClick");
        ClickOK();
        Player.Pump(() => BagJobsTests.InBag(0) != null && shop.m_SoulMoneyCountLbl.text == "Soul fragments: 20");
        Assert.Equal(2, BagJobsTests.InBag(0).m_nQuantity);
        Assert.False(shop.items[0].mSoulCost.activeSelf);

        CClientSendMessage.SendSoulFragmentShopCharge(1);
        CClientSendMessage.SendSoulFragmentShopCharge(2);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(ShopArea.ErrorSlotBought)) && shown.Contains(CDataMgr.GetText(ShopArea.ErrorNoSoulMoney)));
        Assert.Equal(20, Client.ClientRole.soul_fragment_money);
    }
}

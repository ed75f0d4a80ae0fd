using GameServer;
using Xunit;

/// <summary>
/// The shop, charge and VIP jobs (M) as a new player does them from the city with ./start.
/// Pay answers unpaid: no test here sets the SDK stand-in paid.
/// </summary>
public class ShopJobsTests
{
    /// <summary>
    /// The city's red-diamond bar's plus opens the VIP screen.
    /// </summary>
    static void OpenVip(HostGame game)
    {
        game.Click("MoneyBar/RedDiamond/PlusBtn");
        game.Until(() => game.Shows("VipUI/VipUI/Pages/Cell0"));
    }

    /// <summary>
    /// The run's new player's role, the last the server made.
    /// </summary>
    static Role Me(HostRun run)
    {
        long id = 1000001;
        while (run.Server.State.FindRoleById(id + 1) != null)
        {
            id++;
        }
        return run.Server.State.FindRoleById(id);
    }

    /// <summary>
    /// Whether a line of the screen's dump holds this object name and text.
    /// </summary>
    static bool Shows(HostGame game, string line)
    {
        return game.Do("dump").Contains(line);
    }

    [Fact]
    public void M07TheAwardCentresVipPageClaimsTheGiftOfALevelReached()
    {
        using (HostRun run = new HostRun("--new-role-vip", "1"))
        {
            HostGame game = run.InCity();
            game.Click("AwardBtn");
            game.Until(() => game.Shows("AwardUI/leftBtnList/Award_Item_7"));
            game.Click("AwardUI/leftBtnList/Award_Item_7");
            game.Until(() => game.Label("VipAwardCell/btn/Label") == HostRun.Text(30062));
            game.Click("VipAwardCell(Clone)/btn#0");
            game.Until(() => game.Label("VipAwardCell/btn/Label") == HostRun.Text(3029));
            Assert.Equal(5, BagArea.CountItems(Me(run), BagJobsTests.Potion));
        }
    }

    [Fact]
    public void M07TheVipScreenShowsTheLevelAndPrivilegesAndGivesTheLevelsGiftOnce()
    {
        using (HostRun run = new HostRun("--new-role-vip", "1"))
        {
            HostGame game = run.InCity();
            OpenVip(game);
            Assert.Equal("VIP 1", game.Label("VipUI/m_VipLevel"));
            Assert.Equal("100/600", game.Label("VipUI/m_ExpLabel"));
            Assert.Equal("VIP 3 privileges", game.Label("Pages/Cell0/m_LeftTitle"));
            Assert.Equal("Buy stamina three times more a day", game.Label("Cell0/m_VipInfoCon/Privilege/Text"));
            game.Click("VipUI/VipUI/PreBtn");
            game.Until(() => game.Label("Pages/Cell0/m_LeftTitle") == "VIP 1 privileges");

            game.Click("VipUI/Pages/Cell0/GiftBtn");
            game.Until(() => game.Label("Cell0/GiftBtn") == HostRun.Text(3029));
            Role role = Me(run);
            Assert.Equal(5, BagArea.CountItems(role, BagJobsTests.Potion));
            // claimed: the button no longer answers; the next level's is closed below it
            game.Click("VipUI/Pages/Cell0/GiftBtn");
            game.Click("VipUI/Pages/Cell1/GiftBtn");
            game.Do("wait 1");
            Assert.Equal(5, BagArea.CountItems(role, BagJobsTests.Potion));
            Assert.Equal(0, BagArea.CountItems(role, BagJobsTests.SteelSword));

            // the VIP channel: the hall's icon a VIP role is shown brings the server's notice
            game.Click("VipUI/CloseBtn");
            game.Click("TopRightHorizontal/VipNotifyBtn");
            game.Until(() => game.Label("QuestionTips/Content") == "VIP 1: 100 diamonds charged. VIP 2 at 300.");
            Assert.Equal("VIP channel", game.Label("QuestionTips/Title"));
        }
    }

    [Fact]
    public void M07ALevelsPageShownAgainAfterTheLastLevelsStillHasItsGiftButton()
    {
        using (HostRun run = new HostRun("--new-role-vip", "3"))
        {
            HostGame game = run.InCity();
            OpenVip(game);
            // VIP 5 has no VipAward row: its page hides the button, and level 3 comes back on that page
            while (game.Label("Pages/Cell0/m_LeftTitle") != "VIP 5 privileges")
            {
                game.Click("VipUI/VipUI/NextBtn");
                game.Do("wait 1");
            }
            while (game.Label("Pages/Cell0/m_LeftTitle") != "VIP 3 privileges")
            {
                game.Click("VipUI/VipUI/PreBtn");
                game.Do("wait 1");
            }
            game.Click("VipUI/Pages/Cell0/GiftBtn");
            game.Until(() => BagArea.CountItems(Me(run), BagJobsTests.Potion) == 10);
        }
    }

    [Fact]
    public void M05AChargePackAndTheMonthCardGetTheServersOrdersAndStayUnpaidAsTheChannelAnswers()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "50"))
        {
            HostGame game = run.InCity();
            OpenVip(game);
            game.Click("VipUI/CashBtn");
            game.Until(() => game.Shows("PayUI/Packs/Payment_Cell_1"));
            // the screen's tips run over two lines, which Label does not read: look for the lines
            Assert.True(Shows(game, "m_RedDiamondCount \"X100\"") && Shows(game, "m_MonthCardTitle \"Month card\""));
            // the first charge of the 100-diamond pack is doubled (Pay IsDouble): its cell is marked
            game.Until(() => game.Shows("Payment_Cell_0/m_upFlag") && !game.Shows("Payment_Cell_1/m_upFlag"));
            Assert.True(Shows(game, "m_AwardLbl \"100\""));
            game.Click("PayUI/Packs/Payment_Cell_0");
            game.Until(() => run.Server.State.Orders.Count == 1);
            game.Do("wait 2");
            Assert.Single(run.Server.State.Orders);
            Assert.True(Shows(game, "Lbl_Gold \"50\"") && Shows(game, "m_ExpLabel \"0/600\""));

            // the month card: the server takes the card's charge, then gives its order; unpaid too
            game.Click("PayUI/Packs/Payment_Cell_1");
            game.Until(() => run.Server.State.MonthCardOrders.Count == 1 && run.Server.State.Orders.Count == 2);
            game.Do("wait 2");
            Assert.Equal(2, run.Server.State.Orders.Count);
            Assert.Equal(System.DateTime.MinValue, Me(run).MonthCardEnd);

            // the billing service's notice of the pack's order (no SDK here): its first charge comes doubled
            string pack = System.Linq.Enumerable.First(run.Server.State.Orders.Keys, o => !run.Server.State.MonthCardOrders.Contains(o));
            Assert.True(run.Server.State.ChargePaid(pack, 100));
            Assert.Equal(250, Me(run).Diamond);
        }
    }

    [Fact]
    public void M03TheSevenBattlesBuffShopSellsEachBuffOnceForItsPrice()
    {
        using (HostRun run = new HostRun("--new-role-level", "40", "--new-role-gold", "150"))
        {
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_7");
            game.Until(() => Shows(game, "Name \"Battle Cry(0/1)\"") && Shows(game, "Name \"Iron Skin(0/1)\""));
            game.Click("List/Item(Clone)/BuyBtn#0");
            game.Until(() => game.ShowsText("Buy it for 100 gold?"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => Shows(game, "Name \"Battle Cry(1/1)\""));
            Assert.Equal(50, Me(run).Money);
        }
    }

    /// <summary>
    /// The exchange's search panel: a name, and the quality the panel keeps or one step down.
    /// </summary>
    static void Search(HostGame game, string name, bool qualityDown)
    {
        game.Click("ExchangeBuyUI/ConditionBtn");
        game.Do("wait 1");
        game.Type("Condition/Input", name);
        if (qualityDown)
        {
            game.Click("Condition/DecreaseQualityBtn");
        }
        game.Click("Condition/SearchBtn");
        game.Do("wait 3");
    }

    [Fact]
    public void M04TheExchangeFindsOtherPlayersGoodsSellsOneForDiamondsAndHandsItOver()
    {
        using (HostRun run = new HostRun("--other-roles", "2", "--new-role-diamonds", "100"))
        {
            HostGame game = run.InCity();
            game.Click("AuctionBtn");
            game.Until(() => game.Label("ExchangeBuyUI/Page") == "Page 1/1");
            // the runes are of quality 4, one step down from the panel's first
            Search(game, "Rune", false);
            Assert.Equal("0 goods found.", game.Label("ExchangeBuyUI/NoItemHint"));
            Search(game, "Rune", true);
            Assert.False(game.Shows("ExchangeBuyUI/NoItemHint"));
            Assert.Equal(2, run.Server.State.Goods.Count);
            // the price order's step: the dearest first
            game.Click("ExchangeBuyUI/ConditionBtn");
            game.Click("Condition/DecreaseOrderBtn");
            Assert.Equal(HostRun.Text(41105), game.Label("Condition/Price"));
            game.Click("Condition/SearchBtn");
            game.Until(() => game.Label("Goods/Goods/RedDiamondLbl") == "25");

            game.Click("Goods/Goods/BuyBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            string price = game.Label("MessageBox/m_LabelMessage").Split(' ')[2];
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("MoneyBar/RedDiamond/Money") == (100 - int.Parse(price)).ToString());
            Assert.Single(run.Server.State.Goods);

            game.Click("ExchangeMainUI/BoughtTab");
            game.Do("wait 2");
            game.Until(() => game.Label("BoughtPage/ExchangeBuyHistoryUI/Table/Bought/BuyHintLbl") == "You bought [0070dd]Great Star Rune[-].");
            game.Click("Table/Bought/DrawBtn");
            game.Until(() => BagArea.CountItems(Me(run), EquipJobsTests.GreatStarRune) > 0);
            // goods drawn come unbound: the sell page's cell opens the common bag, whose tooltip puts one in to list
            game.Click("ExchangeMainUI/SellTab");
            game.Click("ExchangeSellUI/SellBtn");
            game.Until(() => game.Shows("CommonBackCloseBag/BaseRowCell/Cell0"));
            game.Click("CommonBackCloseBag/BaseRowCell/Cell0#0");
            game.Until(() => game.Label("TooltipsButton0/Label") == "Sell");
            game.Click("TooltipsButton0");
            game.Click("Count/OkBtn");
            Assert.Equal("5", game.Label("ExchangeSellUI/Price/Label"));
            game.Type("ExchangeSellUI/Price", "30");
            game.Click("ExchangeSellUI/SellBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("Selling/Goods/RedDiamondLbl") == "30");
            // another's buy of it: the fourth tab lists what the role's goods sold for
            Me(run).Sold.Add(new net_protocol.PBExchangeHistory { item_index = EquipJobsTests.GreatStarRune, price = 30 });
            game.Click("ExchangeMainUI/SoldTab");
            game.Until(() => game.Label("Table/Sold/mHintLbl") == "You sold [0070dd]Great Star Rune[-].");
            Assert.Equal("30", game.Label("Table/Sold/mGetDiamondLbl"));
        }
    }

    [Fact]
    public void M04ACountTheCountPanelRejectsLeavesTheListedStacksCountToSell()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            lock (Me(run))
            {
                BagArea.GiveItem(run.Server.State.SessionOf(Me(run)), EquipJobsTests.GreatStarRune, 3, "", 1);
            }
            game.Click("AuctionBtn");
            game.Click("ExchangeMainUI/SellTab");
            game.Click("ExchangeSellUI/SellBtn");
            game.Until(() => game.Shows("CommonBackCloseBag/BaseRowCell/Cell0"));
            game.Click("CommonBackCloseBag/BaseRowCell/Cell0#0");
            game.Click("TooltipsButton0");
            game.Type("Count/Input", "2");
            game.Click("Count/OkBtn");
            Assert.Equal("2", game.Label("ExchangeSellUI/ItemCount"));
            // the cell's change, the same stack, a count above the three the bag holds: refused
            game.Click("ExchangeSellUI/SellCell");
            game.Click("TooltipsButton0");
            game.Until(() => game.Shows("CommonBackCloseBag/BaseRowCell/Cell0"));
            game.Click("CommonBackCloseBag/BaseRowCell/Cell0#0");
            game.Click("TooltipsButton0");
            game.Type("Count/Input", "9");
            game.Click("Count/OkBtn");
            game.Type("ExchangeSellUI/Price", "30");
            game.Click("ExchangeSellUI/SellBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("Selling/Goods/RedDiamondLbl") == "30");
            Assert.Equal(1, BagArea.CountItems(Me(run), EquipJobsTests.GreatStarRune));
        }
    }

    [Fact]
    public void M04ABuyerShortOfDiamondsIsToldSoAndSentToTheVipScreenAndTheGoodsStay()
    {
        using (HostRun run = new HostRun("--other-roles", "1", "--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            game.Click("AuctionBtn");
            game.Until(() => game.Label("Goods/Goods/RedDiamondLbl") == "20");
            game.Click("Goods/Goods/BuyBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            // the box's second line asks to get diamonds
            Assert.True(Shows(game, "\n" + HostRun.Text(40201) + "\""));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Shows("VipUI/VipUI/CashBtn"));
            Assert.Single(run.Server.State.Goods);
            Assert.Equal(10, Me(run).Diamond);
        }
    }

    [Fact]
    public void M02TheLimitedTimeShopShowsItsOffersByKindWithPriceStockAndTheRolesLimitAndSellsOneThroughItsTooltip()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            game.Click("LimitMarketBtn");
            game.Until(() => game.Label("Offers/Offer/Lbl_ItemName") == "[ffffff]Healing Potion[-]");
            Assert.True(Shows(game, "LblTarget \"Potions\"") && Shows(game, "LblTarget \"Arms\""));
            Assert.Equal("5", game.Label("Offers/Offer/Lbl_Expend"));
            Assert.Equal("10", game.Label("Offers/Offer/Lbl_RemainNum"));
            Assert.Equal("[ffff00]You may buy 1 of 1[-]", game.Label("Offers/Offer/Lbl_LimitNum"));

            game.Click("Offers/Offer#0");
            game.Until(() => game.Shows("TooltipsButton225"));
            game.Click("TooltipsButton225");
            game.Until(() => game.Label("Offers/Offer/Lbl_LimitNum") == "[ff0000]You may buy 0 of 1[-]");
            Assert.Equal("9", game.Label("Offers/Offer/Lbl_RemainNum"));
            Assert.Equal(5, Me(run).Diamond);
            Assert.Equal(1, BagArea.CountItems(Me(run), BagJobsTests.Potion));
            Assert.EndsWith(" bought [ffffff]Healing Potion[-]", game.Label("LimitMsgCell/MsgLabel"));
            // another's buy shows once the refresh button asks the list again
            run.Server.State.OffShopSold[new System.Collections.Generic.List<int>(run.Server.State.OffShopSold.Keys)[0]]++;
            game.Click("LimitMarketUI/RefreshBtn");
            game.Until(() => game.Label("Offers/Offer/Lbl_RemainNum") == "8");
        }
    }

    [Fact]
    public void M01TheGemPagesShopSellsAnItemForDiamondsThroughItsTooltip()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "30"))
        {
            HostGame game = run.InCity();
            game.Click("GemBtn");
            game.Until(() => game.Shows("GemStoneUI/Role/ShopBtn"));
            game.Click("GemStoneUI/Role/ShopBtn");
            game.Until(() => game.Shows("ShopUI/Pages/Page0/ShopItemCell(Clone)/Name"));
            Assert.Equal("10", game.Label("Page0/ShopItemCell/Price"));
            game.Click("ShopUI/Pages/Page0/ShopItemCell(Clone)");
            game.Until(() => game.Shows("TooltipsButton220"));
            game.Click("TooltipsButton220");
            Role role = Me(run);
            game.Until(() => role.Diamond == 20);
            Assert.Contains(role.Items, i => i.item_data.item_index == BagJobsTests.Potion);
        }
    }
    [Fact]
    public void M06TheMonthCardPageListsTheDaysLeftAndClaimsTodaysDiamonds()
    {
        using (HostRun run = new HostRun("--new-role-month-card", "3"))
        {
            HostGame game = run.InCity();
            // a month card (the charge answers unpaid here): two days left after today; the equipment page's mark tells of it
            Role me = Me(run);
            game.Click("PersonBtn");
            game.Until(() => game.Shows("RoleEquipPage/MoonCard"));
            game.Click("RoleEquipPage/MoonCard");
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == HostRun.Text(7258));
            game.Click("MessageBox/m_OkBtn");
            game.Click("RoleUI/CloseBtn");
            game.Click("AwardBtn");
            game.Until(() => game.ShowsText("Month Card"));
            game.Click("AwardUI/leftBtnList/Award_Item_3");
            game.Until(() => game.Shows("Table/MonthCardCell(Clone)#2"));
            string end = System.DateTime.Today.AddDays(2).ToString("yyyy-M-d");
            Assert.Equal("Month card until " + end + " 23:59:59", game.Label("AwardUI/loginNode/Title"));

            game.Click("Table/MonthCardCell(Clone)/btn#0");
            game.Until(() => me.Diamond == 10 && !game.Shows("Table/MonthCardCell(Clone)#2"));
            Assert.True(game.Shows("Table/MonthCardCell(Clone)#1"));
            Assert.Equal("10", game.Label("MoneyBar/RedDiamond/Money"));
        }
    }
    [Fact]
    public void M03APartStarShortOfDragonSoulsOpensTheQuickBuyWhichSellsThemForDiamondsAtTheAchievementsDiscount()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "10"))
        {
            HostGame game = EquipJobsTests.InCity(run, 100, new[] { BagJobsTests.IronSword, 1, InventoryFormula.MakeSlot((int)EInventoryIndicies.EII_Equip, EquipSlot.WEAPON) });
            // the achievement battle Old Mill (AchieveScene Part 1, Type 1) passed: Discount row 1, 8000 of 10000
            Me(run).AchievesPassed.Add(6001);
            game.Click("EquipBtn");
            game.Until(() => game.Shows("PartStarTap"));
            game.Click("PartStarTap");
            game.Click("PartStarPage/Left/RoleBtn");
            game.Click("UpstarBtn");
            game.Until(() => game.Shows("QuickBuyUI(Clone)/Cells/Cell(Clone)#4"));
            Assert.True(game.ShowsText("x 5"));
            game.Until(() => game.ShowsText("Dragon souls 20% off once a Trials battle is passed."));
            Assert.True(Shows(game, "mDicountLbl \"6\""));

            // five souls and one more for 8 diamonds, 6 at the discount
            game.Click("QuickBuyUI/Cells/Cell(Clone)#1");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => !game.Shows("QuickBuyUI(Clone)") && game.Label("m_SoulHave") == "6");
            Assert.Equal(4, Me(run).Diamond);
        }
    }

    [Fact]
    public void M08AChargedRolesFirstChargeButtonOpensTheAwardCentresChargeAwards()
    {
        using (HostRun run = new HostRun("--new-role-vip", "3"))
        {
            HostGame game = run.InCity();
            game.Click("FirstPayBtn");
            game.Until(() => game.Label("FirstPayUI/AwardBtn/Label") == HostRun.Text(41714));
            game.Click("FirstPayUI/AwardBtn");
            game.Until(() => game.Label("LoginAward/AwardUI/leftBtnList/Award_Item_0/TextLabel") == "Charge Awards" && game.Shows("CrashAwardUI"));
            // the charges (VIP 3's 600) reach the first charge's row and the cumulative 600's: their items to claim
            game.Until(() => game.ShowsText("Healing Potion +5") && game.ShowsText("Steel Sword +1") && game.ShowsText("Star Dust +3"));
            game.Click("CrashAwardUI/List/GiftCell(Clone)/m_ObtainBtn");
            game.Until(() => ActivityJobsTests.Me(run).ChargeAwards.Count == 3);
        }
    }

    [Fact]
    public void M08TheFirstAndCumulativeChargeShowTheirAwardsAndSendTheUnpaidToTheChargeScreen()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("FirstPayBtn");
            game.Until(() => game.Shows("FirstPayUI/Items/Item1"));
            Assert.False(game.Shows("FirstPayUI/Items/Item2"));
            Assert.Equal(HostRun.Text(41710), game.Label("FirstPayUI/AwardBtn/Label"));
            game.Click("FirstPayUI/AwardBtn");
            game.Until(() => game.Shows("VipUI/VipUI/CashBtn"));

            game.Click("AccumulativePayBtn");
            game.Until(() => game.Label("AccumulativePayUI/PaySum") == "Charged: 0");
            Assert.StartsWith("Ends in ", game.Label("AccumulativePayUI/CountDown"));
            Assert.True(game.Shows("AccumulativePayUI/Items/Item1") && !game.Shows("AccumulativePayUI/Items/Item2"));

            // the big gift packs: the server announces them, their icon asks; a row a tier, short of it
            game.Click("BigGiftBtn");
            game.Until(() => game.Label("Awards/Cell/Desc") == "Charge 600 diamonds this week (0/600)");
            Assert.Equal("Charge gifts", game.Label("BigGiftUI/Tabs/Tab/LblTarget"));
            Assert.True(game.Shows("Awards/Cell(Clone)/Items/Item(Clone)#1") && !game.Shows("Awards/Cell(Clone)/DrawBtn"));
            game.Click("Awards/Cell(Clone)/GoChargeBtn");
            game.Until(() => game.Shows("VipUI/VipUI/CashBtn"));
            game.Click("Tabs/Tab#1");
            game.Until(() => game.Label("Awards/SingleCell/Desc") == "Charge 600 diamonds at once");
            game.Click("Tabs/Tab#2");
            game.Until(() => game.Label("Awards/RechargeCell/Desc") == "Charge 600 diamonds this week (0/600)" && game.Shows("RechargeCell(Clone)/GoChargeBtn"));
        }
    }

    [Fact]
    public void M10ThePhoneGiftTakesADigitsOnlyNumberAndTheWeChatGiftSendsTheUnchargedToCharge()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("PhoneGiftBtn");
            game.Until(() => game.Label("TelephoneCharge/m_ContentLbl") == "Leave a phone number for the download gift's card.");
            game.Type("TelephoneCharge/PhoneNum", "12ab");
            game.Click("TelephoneCharge/CommitBtn");
            game.Until(() => game.ShowsText(HostRun.Text(30210)));
            game.Type("TelephoneCharge/PhoneNum", "13800000000");
            game.Click("TelephoneCharge/CommitBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => Me(run).DownPkgPhone == "13800000000" && game.ShowsText(HostRun.Text(30215)));

            game.Click("WeChatGiftBtn");
            game.Until(() => game.Label("ChargeActive/CommitBtn/Label") == HostRun.Text(30211));
            Assert.Equal("Charge once for the WeChat gift.", game.Label("ChargeActive/m_ContentLbl"));
            game.Click("ChargeActive/CommitBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Shows("VipUI/VipUI/CashBtn"));
            Assert.Null(Me(run).WxGiftPhone);
        }
    }

    [Fact]
    public void M10AChargedRoleLeavesItsNumberForTheWeChatGiftAndIsToldForFiveSeconds()
    {
        using (HostRun run = new HostRun("--new-role-vip", "1"))
        {
            HostGame game = run.InCity();
            game.Click("WeChatGiftBtn");
            game.Until(() => game.Label("ChargeActive/CommitBtn/Label") == HostRun.Text(30205));
            game.Type("ChargeActive/PhoneNum", "13800000000");
            game.Click("ChargeActive/CommitBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => Me(run).WxGiftPhone == "13800000000" && game.ShowsText(HostRun.Text(30213)));
        }
    }

    [Fact]
    public void M11TheSoulFragmentShopSellsASlotForFragmentsAndARestockShortOfDiamondsIsToldSo()
    {
        using (HostRun run = new HostRun("--new-role-soul-fragments", "30", "--new-role-diamonds", "5"))
        {
            HostGame game = run.InCity();
            game.Click("SoulShopBtn");
            game.Until(() => game.Label("SoulFragmentShop/m_SoulMoneyCountLbl") == "Soul fragments: 30");
            Assert.Equal("10", game.Label("Slots/Slot0/costLbl"));
            game.Click("Slots/Slot0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("SoulFragmentShop/m_SoulMoneyCountLbl") == "Soul fragments: 20");
            Assert.Equal(2, BagArea.CountItems(Me(run), BagJobsTests.Potion));

            game.Click("SoulFragmentShop/FlushBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            // the code's own message: what is short, then the offer to get diamonds
            Assert.Contains("m_LabelMessage \"You need 20 more diamondsRestock now\n" + HostRun.Text(40201) + "\"", game.Do("dump"));
            Assert.Equal(5, Me(run).Diamond);
        }
    }
}

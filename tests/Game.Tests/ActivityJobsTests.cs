using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The activity and award jobs (L01-L14) through their screens' controllers, the network and the
/// server stand-in.
/// </summary>
public class ActivityJobsTests
{
    [Fact]
    public void TheFirstDaysLoginBoxIsClaimedOnceAndTheSecondWaitsForItsDay()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(ActivityJobsTests), nameof(LoginDayBoxes), run.ServerListUrl, run.Device);
        }
    }

    static void LoginDayBoxes(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Player.Tips();
        AwardUI(AwardMinType.Award_Type_OpenServer);
        GameObject cell = Prefab("HeroAward/AwardCell");
        AwardItemCtrl ctrl = cell.AddComponent<AwardItemCtrl>();
        ctrl.items = new[] { Find(cell, "item0"), Find(cell, "item1"), Find(cell, "item2") };
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        AwardController award = Screen("HeroAward/AwardCtrl", Player.Child(Player.Child(root, "panel"), "list")).AddComponent<AwardController>();
        Player.Pump(() => award.mTableViewController.CellCount == 2);
        AwardItemCtrl[] cells = award.mTableViewController.GetComponentsInChildren<AwardItemCtrl>();
        Assert.Equal("First Day Box", cells[0].title.text);
        Assert.Equal(CDataMgr.GetText(30062), cells[0].btn.GetComponentInChildren<UILabel>().text);
        Assert.Equal(CDataMgr.GetText(3030), cells[1].btn.GetComponentInChildren<UILabel>().text);

        UICamera.SimulateClick(cells[0].btn);
        Player.Pump(() => cells[0].btn.GetComponentInChildren<UILabel>().text == CDataMgr.GetText(3029));
        Assert.Equal(2, Client.Inventory.GetMainBag().LookItem(0).m_nQuantity);

        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_DAYS_GAIN, new PBInt() { int_value = 1 });
        Player.Pump(() => tips.Contains(CDataMgr.GetText(AwardArea.ErrorClaimed)));
        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_DAYS_GAIN, new PBInt() { int_value = 2 });
        Player.Pump(() => tips.Contains(CDataMgr.GetText(AwardArea.ErrorNotReached)));
        Assert.Null(Client.Inventory.GetMainBag().LookItem(1));
    }

    [Fact]
    public void TheAwardOfAPassedBattleIsClaimedAndOneNotPassedIsRefused()
    {
        using (GameRun run = new GameRun("--new-role-scenes", "1,2,101"))
        {
            run.Run(typeof(ActivityJobsTests), nameof(BattleAwards), run.ServerListUrl, run.Device);
        }
    }

    static void BattleAwards(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Player.Tips();
        AwardUI(AwardMinType.Award_Type_Growup);
        GameObject cell = Prefab("HeroAward/GrowUpCell");
        cell.AddComponent<GrowUpCell>().items = new[] { Find(cell, "item0"), Find(cell, "item1"), Find(cell, "item2") };
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        GrowUpAwardUI page = Screen("HeroAward/GroupUpAwardUI", Player.Child(Player.Child(root, "panel"), "list")).AddComponent<GrowUpAwardUI>();
        page.itemPrefab = cell;
        Player.Pump(() => page.itemlist.GetComponentsInChildren<GrowUpCell>().Length == 2);
        GrowUpCell[] cells = page.itemlist.GetComponentsInChildren<GrowUpCell>();
        Assert.Equal("Clear the newbie battle", cells[0].desc.text);
        Assert.Equal(CDataMgr.GetText(30062), cells[0].btnLabel.text);
        Assert.Equal(CDataMgr.GetText(3030), cells[1].btnLabel.text);

        cells[0].SendMessage("OnObtainAward");
        Player.Pump(() => cells[0].btnLabel.text == CDataMgr.GetText(3029));
        Assert.Equal(BagJobsTests.IronSword, Client.Inventory.GetMainBag().LookItem(0).GetID());
        Assert.Contains(1, Client.BattleMgr.HaveGetedBattleAwardList);

        cells[1].SendMessage("OnObtainAward");
        Player.Pump(() => tips.Contains(CDataMgr.GetText(AwardArea.ErrorNotReached)));
        Assert.Null(Client.Inventory.GetMainBag().LookItem(1));
    }

    [Fact]
    public void TheCalendarCountsDownToTheBossAndEntersItButRefusesAnActivityAboveTheLevel()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("ActiveBtn");
            // the boss counts down to noon, the convoy waits for level 30
            System.DateTime now = System.DateTime.Now, noon = now.Date.AddHours(12);
            string boss = now >= noon && now < noon.AddMinutes(30) ? "Open now" : " to open";
            game.Until(() => game.Label("ActivityUI/BtnList/Activity_Item_Cell_0/mDescLbl").EndsWith(boss));
            Assert.Equal("Opens at level 30", game.Label("ActivityUI/BtnList/Activity_Item_Cell_1/mDescLbl"));
            Assert.Equal("World Boss", game.Label("ActivityUI/BtnList/Activity_Item_Cell_0/mTitle"));
            Assert.Equal("World Boss", game.Label("ActivityUI/style0/title_name"));

            game.Click("ActivityUI/m_EnterBtn");
            game.Until(() => game.Shows("MainUIPanel/WorldBossUI"));
            game.Click("ActivityUI/BtnList/Activity_Item_Cell_1");
            Assert.Equal("Escort a caravan to the city.", game.Label("ActivityUI/style1/lbl_DesCribe"));
            game.Click("ActivityUI/m_EnterBtn");
            game.Do("wait 1");
            Assert.Equal("GameHall", game.Level);
        }
    }

    [Fact]
    public void AConvoyIsRaisedAStarForGoldAndStarted()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleLevel = 30;
            run.Server.State.NewRoleMoney = 300;
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_1");
            game.Until(() => game.Label("ConvoyOperatePanel/mConvoyBtnLbl") == "Escort");
            Assert.Equal("Life +10%", game.Label("ConvoyOperatePanel/mBloodAddLbl"));

            game.Click("ConvoyOperatePanel/GoldRefreshBtn");
            game.Until(() => game.Label("ConvoyOperatePanel/mBloodAddLbl") == "Life +15%");
            Assert.Equal("Exp +150", game.Label("ConvoyOperatePanel/mExpAddLbl"));
            game.Click("ConvoyOperatePanel/StartBtn");
            game.Until(() => !game.Shows("ConvoyOperatePanel"));
        }
    }

    [Fact]
    public void TheWheelSpinsFreeThenForDiamondsAndGivesTheGridItStopsOn()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleDiamond = 20;
            run.Run(typeof(ActivityJobsTests), nameof(Roulette), run.ServerListUrl, run.Device);
        }
    }

    static void Roulette(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Player.Tips();
        RouletteController wheel = Screen("HeroRoulette/RouletteUI", new GameObject("UI Root")).AddComponent<RouletteController>();
        wheel.m_grids = new RouletteItemController[4];
        for (int i = 0; i < 4; i++)
        {
            wheel.m_grids[i] = Find(wheel.gameObject, "grid" + i).AddComponent<RouletteItemController>();
            wheel.m_grids[i].m_gridID = i + 1;
        }
        Player.Pump(() => wheel.m_freeTips.text == "Free spins 1/1");
        string[] prizes = { "Healing Potion x2", "Old Key x1", "Iron Sword x1", "Healing Potion x5" };
        List<string> won = new List<string>();
        Singleton<Client>.Instance.RouletteResult += (grid, direction, text) => won.Add(text);
        for (int spin = 1; spin <= 2; spin++)
        {
            wheel.SendMessage("StartRoulette");
            Player.Pump(() => won.Count == spin);
            Assert.Contains(prizes, p => won[spin - 1] == CDataMgr.GetText(7035) + " " + p + "\n Roulette score x10");
            Assert.Equal("Score " + spin * 10, wheel.m_myScore.text);
        }
        Assert.Equal("20 diamonds a spin, 9/10 left", wheel.m_freeTips.text);
        Assert.Equal(0, Client.RedDiamond + Client.BlueDiamond);
        Assert.NotNull(Client.Inventory.GetMainBag().LookItem(0));
        wheel.SendMessage("StartRoulette");
        Player.Pump(() => tips.Contains(CDataMgr.GetText(BagArea.ErrorNoDiamond)));
    }

    [Fact]
    public void TheFirstTarotCardOpensFreeToADealtCardAndTheNextCostsGold()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(ActivityJobsTests), nameof(Tarot), run.ServerListUrl, run.Device);
        }
    }

    static void Tarot(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Player.Tips();
        TaLuoUIController tarot = Screen("HeroTaLuo/TaLuoUI", new GameObject("UI Root")).AddComponent<TaLuoUIController>();
        TaLuoCellController[] cells = tarot.parentGo.GetComponentsInChildren<TaLuoCellController>();
        Assert.Equal(16, cells.Length);

        UICamera.SimulateClick(cells[4].gameObject);
        Player.Pump(() => cells[4].CurItemId != ActivityArea.TarotHidden);
        Assert.Contains(Tables.Get("TarotDeck").Ids, id => Tables.Get("TarotDeck").Int(id, "ItemId") == cells[4].CurItemId);
        Assert.Equal(cells[4].CurItemId < ActivityArea.TarotHidden, Client.Inventory.GetMainBag().LookItem(0) != null);

        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_TL_OPEN, new PBInt() { int_value = 5 });
        Player.Pump(() => tips.Contains(CDataMgr.GetText(ActivityArea.ErrorTarotOpen)));
        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_TL_OPEN, new PBInt() { int_value = 7 });
        Player.Pump(() => tips.Contains(CDataMgr.GetText(BagArea.ErrorNoMoney)));
        Assert.Equal(ActivityArea.TarotHidden, cells[6].CurItemId);
    }

    [Fact]
    public void APrayerToAGoddessIsPaidInDiamondsOnceADay()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleDiamond = 10;
            run.Run(typeof(ActivityJobsTests), nameof(GoddessPrayer), run.ServerListUrl, run.Device);
        }
    }

    static void GoddessPrayer(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Player.Tips();
        ((GameObject)Object.Instantiate(Resources.Load("UI Root"))).AddComponent<UIRoot>();
        GoddessContoller temple = Screen("HeroAward/GoddessUI", new GameObject("Panel")).AddComponent<GoddessContoller>();
        Player.Pump(() => temple.m_parent.GetComponentsInChildren<GoddessCellController>().Length == 2);
        GoddessCellController[] goddesses = temple.m_parent.GetComponentsInChildren<GoddessCellController>();
        Assert.Equal("Selene", goddesses[1].m_nameLabel.text);
        Assert.Equal("30", goddesses[1].m_moneyLabel.text);
        Assert.StartsWith("The prayer ends in ", temple.m_Time.text);

        Pray(goddesses[1]);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(BagArea.ErrorNoDiamond)));
        Pray(goddesses[0]);
        Player.Pump(() => goddesses[0].m_effect.activeSelf);
        Assert.False(goddesses[1].m_effect.activeSelf);
        Assert.Equal(0, Client.RedDiamond + Client.BlueDiamond);
        CClientSendMessage.SendGoddessPray(1);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(ActivityArea.ErrorPrayed)));
    }

    [Fact]
    public void AWorldBossAsksItsPriceToBeSummonedAndFindsTooFewDiamonds()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("ActiveBtn");
            game.Until(() => game.Shows("ActivityUI/BtnList/Activity_Item_Cell_0"));
            game.Click("ActivityUI/m_EnterBtn");
            game.Until(() => game.Label("WorldBossUI/boss0/m_lblSceneName") == "Frost Giant(0/3)");

            game.Click("WorldBossUI/m_BtnSummon");
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == "Summon Frost Giant for 50 more diamonds?");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == HostRun.Text(40201));
            Assert.Equal(0, run.Server.State.WorldBoss);
        }
    }

    [Fact]
    public void TheDiamondLotteryIsDrawnOnceItsWaitAfterSigningUpIsOver()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.LotteryWait = 2;
            run.Run(typeof(ActivityJobsTests), nameof(DiamondLottery), run.ServerListUrl, run.Device);
        }
    }

    static void DiamondLottery(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Player.Tips();
        GameObject screen = Screen("HeroActivity/DiamondLotteryUI", new GameObject("UI Root"));
        screen.SetActive(false);
        DiamondLotteryController lottery = screen.AddComponent<DiamondLotteryController>();
        lottery.HintBackground = new[] { Find(screen, "hint0").AddComponent<UITexture>(), Find(screen, "hint1").AddComponent<UITexture>() };
        Find(screen, "PressBar").AddComponent<DiamondLotteryPressEffectController>();
        UILabel countDown = Find(lottery.CountDownParent, "Time").AddComponent<UILabel>();
        Find(lottery.AwardCell, "Name").AddComponent<UILabel>();
        Find(lottery.AwardCell, "Num").AddComponent<UILabel>();
        screen.SetActive(true);
        Player.Pump(() => lottery.ApplyBtn.activeSelf && !lottery.CountDownParent.activeSelf);

        System.DateTime signedUp = System.DateTime.Now;
        lottery.SendMessage("OnApplyBtn");
        Player.Pump(() => countDown.text == "00:00:02");
        lottery.SendMessage("OnGetRewardBtn");
        Player.Pump(() => tips.Contains(CDataMgr.GetText(ActivityArea.ErrorLotteryNotReady)));
        Player.Pump(() => System.DateTime.Now > signedUp.AddSeconds(2.5) && countDown.text == "Hold to draw!");
        lottery.SendMessage("OnGetRewardBtn");
        Player.Pump(() => lottery.AwardInfoLbl.text != string.Empty);
        Assert.Contains(new[] { 10, 50, 200 }, n => n == Client.RedDiamond);
        Assert.Equal(new[] { "A handful of diamonds", "A pouch of diamonds", "A chest of diamonds" }[System.Array.IndexOf(new[] { 10, 50, 200 }, Client.RedDiamond)], lottery.AwardInfoLbl.text);
    }

    /// <summary>
    /// A tap on the goddess and OK on the box that asks for the price.
    /// </summary>
    static void Pray(GoddessCellController goddess)
    {
        UICamera.SimulateClick(goddess.gameObject);
        Player.Frames(1);
        UIMessageBoxController box = Object.FindObjectOfType<UIMessageBoxController>();
        Assert.Equal(string.Format(CDataMgr.GetText(3229), goddess.m_moneyLabel.text), box.m_LabelMessage.text);
        box.SendMessage("OnClickOK");
    }

    [Fact]
    public void FestivalWordsAreTradedForTheirGiftAndAGiftWhoseWordsAreMissingIsRefused()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { BagJobsTests.Potion, 1 }, new[] { BagJobsTests.OldKey, 1 }))
        {
            run.Run(typeof(ActivityJobsTests), nameof(Festival), run.ServerListUrl, run.Device);
        }
    }

    static void Festival(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Player.Tips();
        GameObject row = Prefab("FestivalItemCell");
        row.AddComponent<FestivalItem>().items = new[] { Find(row, "word0"), Find(row, "word1") };
        FestivalUICtr festival = Screen("HeroAward/FestivalUI", new GameObject("UI Root")).AddComponent<FestivalUICtr>();
        Player.Pump(() => festival.m_dragList.GetComponentsInChildren<FestivalItem>().Length == 2);
        FestivalItem[] gifts = festival.m_dragList.GetComponentsInChildren<FestivalItem>();
        Assert.Equal("Spring Festival", festival.m_title.text);
        Assert.Equal("A potion and a key for a sword", gifts[0].m_desLable.text);

        gifts[0].SendMessage("OnAwardClick");
        Player.Pump(() => tips.Exists(t => t.StartsWith("Festival reward: ")));
        Assert.Contains("Iron Sword[-]*1 ", tips.Find(t => t.StartsWith("Festival reward: ")));
        Assert.Equal(BagJobsTests.IronSword, Client.Inventory.GetMainBag().LookItem(0).GetID());
        Assert.Null(Client.Inventory.GetMainBag().LookItem(1));
        gifts[0].SendMessage("OnAwardClick");
        Player.Pump(() => tips.Contains(CDataMgr.GetText(AwardArea.ErrorNoWords)));
    }

    [Fact]
    public void AFieldBossLineIsChosenAndEnteredButAFullLineIsRefused()
    {
        using (GameRun run = new GameRun())
        {
            List<Role> full = new List<Role>();
            for (int i = 0; i < ActivityArea.FieldBossRoomSize; i++)
            {
                full.Add(run.Server.State.CreateOtherRole("Hunter" + i, 10));
            }
            run.Server.State.FieldBossRooms[1] = full;
            run.Run(typeof(ActivityJobsTests), nameof(FieldBossLines), run.ServerListUrl, run.Device);
        }
    }

    static void FieldBossLines(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = Player.Tips();
        UIChangeLine picker = Screen("HeroFieldBoss/ChangeLineUI", new GameObject("UI Root")).AddComponent<UIChangeLine>();
        Player.Pump(() => picker.ItemListContainer.GetComponentsInChildren<ChangeLineItem>().Length == 2);
        ChangeLineItem[] lines = picker.ItemListContainer.GetComponentsInChildren<ChangeLineItem>();
        Assert.Equal("Line 1", lines[0].LineName.text);
        Assert.Equal("redline", lines[0].StateImage.spriteName);
        picker.SendMessage("OnOkBtn");
        Player.Pump(() => tips.Contains(CDataMgr.GetText(47120)));

        lines[0].SendMessage("OnClick");
        picker.SendMessage("OnOkBtn");
        Player.Pump(() => tips.Contains(CDataMgr.GetText(ActivityArea.ErrorLineFull)));
        lines[1].SendMessage("OnClick");
        picker.SendMessage("OnOkBtn");
        Player.Pump(() => Client.FieldBossMgr.SceneLineId == 2);
        Assert.Equal(9101, Client.FieldBossMgr.BossId);
        Assert.True(Client.FieldBossMgr.PlayerDic.ContainsKey(Client.ClientRole.role_id));
    }

    /// <summary>
    /// The award centre showing this page: its tabs' tables stay unread, as the page's controller
    /// reads only the page shown.
    /// </summary>
    static void AwardUI(AwardMinType page)
    {
        GameObject hall = new GameObject("AwardUI");
        hall.SetActive(false);
        global::AwardUI.mSelf = hall.AddComponent<AwardUI>();
        global::AwardUI.mSelf.CurrMinType = page;
    }

    /// <summary>
    /// The prefab at this path under Prefab/UI, which no file holds: a blank placeholder the test
    /// puts the prefab's scripts on.
    /// </summary>
    static GameObject Prefab(string path)
    {
        return (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(path));
    }

    /// <summary>
    /// The screen of this prefab, put under the parent.
    /// </summary>
    static GameObject Screen(string path, GameObject parent)
    {
        GameObject screen = (GameObject)Object.Instantiate(Prefab(path));
        screen.transform.parent = parent.transform;
        return screen;
    }

    static GameObject Find(GameObject parent, string path)
    {
        return parent.transform.Find(path).gameObject;
    }
}

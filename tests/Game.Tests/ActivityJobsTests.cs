using System.Linq;
using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The activity and award jobs (L01-L13) as a player reaches them with ./start: the hall's activity
/// calendar and award icons, then the screens' own buttons.
/// </summary>
public class ActivityJobsTests
{
    [Fact]
    public void TheFirstDaysLoginBoxIsClaimedOnceAndTheSecondWaitsForItsDay()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("AwardBtn");
            game.Until(() => game.Shows("AwardUI/leftBtnList/Award_Item_1"));
            game.Click("AwardUI/leftBtnList/Award_Item_1");
            game.Until(() => game.Label("AwardCtrl/mTableViewController/AwardCell/title") == "First Day Box");
            Assert.Equal(HostRun.Text(30062), game.Label("AwardCtrl/mTableViewController/AwardCell/btn"));

            game.Click("AwardCtrl/mTableViewController/AwardCell/btn#0");
            game.Until(() => game.Label("AwardCtrl/mTableViewController/AwardCell/btn") == HostRun.Text(3029));
            Assert.Equal(1, Me(run).LoginDaysClaimed);
            game.Click("AwardCtrl/mTableViewController/AwardCell/btn#1");
            game.Do("wait 1");
            Assert.Equal(1, Me(run).LoginDaysClaimed);
        }
    }

    [Fact]
    public void TheAwardOfAPassedBattleIsClaimedAndOneNotPassedIsRefused()
    {
        // the newbie battle's last scene passed
        using (HostRun run = new HostRun("--new-role-scenes", "1,2,101"))
        {
            HostGame game = run.InCity();
            game.Click("AwardBtn");
            game.Until(() => game.Label("GroupUpAwardUI/itemlist/GrowUpCell/btnLabel") == HostRun.Text(30062));
            Assert.Equal("Clear the newbie battle", game.Label("GroupUpAwardUI/itemlist/GrowUpCell/desc"));
            game.Click("GroupUpAwardUI/itemlist/GrowUpCell/btn#0");
            game.Until(() => game.Label("GroupUpAwardUI/itemlist/GrowUpCell/btnLabel") == HostRun.Text(3029));
            Assert.Equal(new[] { 1 }, Me(run).BattleAwardsClaimed);
            // the second battle is not passed
            game.Click("GroupUpAwardUI/itemlist/GrowUpCell/btn#1");
            game.Do("wait 1");
            Assert.Single(Me(run).BattleAwardsClaimed);
        }
    }

    [Fact]
    public void TheNewServerGiftsNoticeShowsAGiftReachedIsDrawnAndTheGiftsAndChargeAwardsHeldAreClaimed()
    {
        using (HostRun run = new HostRun("--gift-codes", "HERO1:10001:2"))
        {
            HostGame game = run.InCity();
            // the hall's new-server button: the gifts' notice
            game.Click("NewServerAwardBtn");
            game.Until(() => game.Do("dump").Contains("m_content \"Welcome: A gift for every new hero.\nLevel 10: Reach level 10.\""));
            Assert.True(game.ShowsText("New Server Gifts"));
            game.Click("GiftUI/CloseBtn");
            game.Until(() => !game.Shows("GiftUI/CloseBtn"));

            // a gift above the level is not listed
            game.Click("AwardBtn");
            game.Until(() => game.Shows("AwardUI/leftBtnList/Award_Item_4"));
            game.Click("AwardUI/leftBtnList/Award_Item_4");
            game.Until(() => game.Label("ServerAwardUI/List/ServerAwardCell/m_Content1") == "A gift for every new hero.");
            Assert.Single(game.Do("dump").Split('\n'), l => l.Contains("ServerAwardCell"));
            Assert.False(game.Shows("GroupUpAwardUI"));
            game.Click("ServerAwardUI/List/ServerAwardCell/m_ObtainBtn");
            game.Until(() => !game.Shows("ServerAwardUI/List/ServerAwardCell"));
            Assert.Equal(1000, Me(run).Money);
            Assert.Equal(5, BagArea.CountItems(Me(run), BagJobsTests.Potion));

            // the gifts page: a gift the server holds for the role (notice 1 of the compensate table)
            Me(run).Compensations.Add(new S2CActivityItemQueryResult() { activity_id = 12010001, item_code = "i-3-" + BagJobsTests.Potion, item_num = 2 });
            game.Click("AwardUI/leftBtnList/Award_Item_5");
            game.Until(() => game.Label("GiftAwardUI/List/GiftCell/m_Content1") == "A gift for the server's upkeep.");
            game.Click("GiftAwardUI/List/GiftCell(Clone)/m_ObtainBtn");
            game.Until(() => game.Label("GiftAwardUI/List/GiftCell/m_Content1") == null);
            Assert.Equal(7, BagArea.CountItems(Me(run), BagJobsTests.Potion));
            // a gift code's gift (notice 4) joins the page, once
            game.Type("GiftCodeItem/Input", "HERO1");
            game.Click("GiftCodeItem/m_ObtainBtn");
            game.Until(() => game.Label("GiftAwardUI/List/GiftCell/m_Content1") == "The gift of your gift code.");
            game.Click("GiftCodeItem/m_ObtainBtn");
            game.Until(() => game.ShowsText("The gift code could not be used."));
            // the charge awards' page likewise (notice 2), then a server's charge award
            Me(run).ChargeAwards.Add(new S2CActivityItemQueryResult() { activity_id = 12020001, item_code = "i-2-0", item_num = 300 });
            Me(run).ServerChargeAwards.Add(new PBChargeAward() { id = 1, param2 = 200, type = 2 });
            game.Click("AwardUI/leftBtnList/Award_Item_6");
            game.Until(() => game.ShowsText("Gold +300") && game.ShowsText("Gold +200"));
            game.Click("CrashAwardUI/List/GiftCell(Clone)/m_ObtainBtn");
            game.Until(() => !game.ShowsText("Gold +200"));
            game.Click("CrashAwardUI/List/GiftCell(Clone)/m_ObtainBtn");
            game.Until(() => game.Label("CrashAwardUI/List/GiftCell/m_Content1") == null);
            Assert.Equal(1500, Me(run).Money);
        }
    }

    [Fact]
    public void TheArenasDailyAwardOfThePlaceIsClaimedOnceAFightIsFought()
    {
        using (HostRun run = new HostRun())
        {
            string device = HostRun.NewDevice();
            HostGame game = run.Game(device);
            game.LogIn();
            game.CreateRole(2);
            game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 40f);
            Me(run).ArenaFought = 1;
            game = run.Game(device);
            game.LogIn();
            game.Until(() => game.Shows("ChooseRoleUI/StartBtn"), 30f);
            game.Click("ChooseRoleUI/StartBtn");
            game.Until(() => game.Level == "GameHall" && game.Shows("AwardBtn"), 40f);
            game.Do("wait 1");
            game.Click("AwardBtn");
            game.Until(() => game.Shows("AwardUI/leftBtnList/Award_Item_2"));
            game.Click("AwardUI/leftBtnList/Award_Item_2");
            // unranked: the first place's award, the only place there is
            game.Until(() => game.Label("ArenaAwardUI/itemlist/ArenaAwardCell/btnLabel") == HostRun.Text(30062));
            game.Click("ArenaAwardUI/itemlist/ArenaAwardCell/btn");
            game.Until(() => game.Label("ArenaAwardUI/itemlist/ArenaAwardCell/btnLabel") == HostRun.Text(3029));
            Assert.Equal(50000, Me(run).Money);
            Assert.Equal(500, Me(run).Honor);
        }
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
            game.Until(() => (game.Label("ActivityUI/BtnList/Activity_Item_Cell_0/mDescLbl") ?? "").EndsWith(boss));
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
    public void AConvoysScoreBoxIsOpenedAndACaravanIsRaisedAStarForGoldStartedAndArrives()
    {
        using (HostRun run = new HostRun("--new-role-level", "30", "--new-role-gold", "300"))
        {
            run.Server.State.NewRoleConvoyScore = 10;
            run.Server.State.ConvoySeconds = 2;
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_1");
            game.Until(() => game.Label("ConvoyOperatePanel/mConvoyBtnLbl") == "Escort");
            Assert.Equal("Life +10%", game.Label("ConvoyOperatePanel/mBloodAddLbl"));
            Assert.False(game.Shows("Stars/Star#1"));

            // the first score box reached: its items, once
            game.Click("ConvoyOperatePanel/mScoreBoxParrent/mScoreBoxCloneHost(Clone)#0");
            game.Until(() => game.Shows("mScoreBoxCloneHost(Clone)/ConvoyBoxInfo(Clone)/mBoxCanGet"));
            game.Click("mScoreBoxCloneHost(Clone)/ConvoyBoxInfo(Clone)/mBoxCanGet");
            game.Until(() => BagArea.CountItems(Me(run), BagJobsTests.Potion) == 1 && Me(run).ConvoyBoxes == 1);

            game.Click("ConvoyOperatePanel/GoldRefreshBtn");
            game.Until(() => game.Label("ConvoyOperatePanel/mBloodAddLbl") == "Life +15%");
            Assert.Equal("Exp +150", game.Label("ConvoyOperatePanel/mExpAddLbl"));
            Assert.True(game.Shows("Stars/Star#1"));
            game.Click("ConvoyOperatePanel/StartBtn");
            game.Until(() => !game.Shows("ConvoyOperatePanel"));
            // no ambush window (a caravan's details) is open
            Assert.False(game.Shows("Label_Name"));
            // the caravan arrives: the star's experience and score
            game.Until(() => game.Label("RewardsUI/Label_RoleExp") == "Role exp +150");
            Assert.Equal(18, Me(run).ConvoyScore);
        }
    }

    [Fact]
    public void TheWheelSpinsFreeThenForDiamondsAndNotWithoutThem()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "20"))
        {
            HostGame game = run.InCity();
            game.Click("RouletteBtn");
            game.Until(() => game.Label("RouletteUI/m_freeTips") == "Free spins 1/1");
            game.Click("RouletteUI/m_BeginButton");
            game.Until(() => game.Label("RouletteUI/m_myScore") == "Score 10");
            // the button waits for the wheel to stop; its prize's text has two lines, which the
            // dump shows as they are
            game.Do("wait 5");
            game.Click("RouletteUI/m_BeginButton");
            game.Until(() => Says(game, "m_myScore", "Score 20") && Says(game, "m_freeTips", "20 diamonds a spin, 9/10 left"));
            Assert.Equal(0, Me(run).Diamond);
            Assert.NotEmpty(Me(run).Items);

            game.Click("RouletteUI/m_BeginButton");
            game.Do("wait 2");
            Assert.True(Says(game, "m_myScore", "Score 20"));

            // the score's first level (10) is claimed once; the log lists the two prizes
            game.Click("RouletteUI/AwardsBtn");
            game.Until(() => Says(game, "m_levelLabel", "10 points"));
            game.Click("m_awards/Levels/RouletteLevelCell/m_obtainBtn#0");
            game.Until(() => Says(game, "m_btnLabel", HostRun.Text(3029)));
            Assert.Equal(new[] { 10 }, Me(run).RouletteLevelsClaimed);
            game.Click("RouletteUI/LogBtn");
            game.Until(() => game.Do("dump").Split("AwardLogCell(Clone)").Length == 3);
        }
    }

    [Fact]
    public void TheFirstTarotCardOpensFreeNotAgainAndTradesForItsSuitsAward()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            // the deal: the first suit's first card last
            Me(run).TarotCards.AddRange(Enumerable.Range(2, 15).Append(1));
            game.Click("TarotBtn");
            game.Until(() => game.Shows("TaLuoUI/parentGo/TaLuoCellPrafab"));
            game.Click("TaLuoUI/parentGo/TaLuoCellPrafab");
            game.Until(() => Me(run).TarotOpen.Count == 1);
            Assert.Equal(16, Me(run).TarotOpen[0]);
            game.Click("TaLuoUI/parentGo/TaLuoCellPrafab");
            game.Do("wait 1");
            Assert.Single(Me(run).TarotOpen);

            // the first suit's first card (the last dealt) trades for the first award
            game.Click("TaLuoUI/TarotBtn");
            game.Until(() => game.Label("AwardUI/Awards/AwardCell/Lbl_Group") == "First suit x1 ([6fff21]1[-]/1)");
            game.Click("AwardUI/Awards/AwardCell#0");
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == "Trade the cards for this award?");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => Me(run).TarotExchanged.Count == 1);
            Assert.Equal(2, BagArea.CountItems(Me(run), BagJobsTests.Potion));
        }
    }

    [Fact]
    public void APrayerToAGoddessIsPaidInDiamondsOnceADayAndHerDailyAwardsFollow()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "30"))
        {
            HostGame game = run.InCity();
            game.Click("GoddessBtn");
            game.Until(() => game.Label("GoddessUI/m_parent/m_goddessPrefab/m_nameLabel") == "Aurora");
            Assert.StartsWith("The prayer ends in ", game.Label("GoddessUI/m_Time"));

            // the second goddess, Selene, asks 30 diamonds
            game.Click("GoddessUI/m_parent/m_goddessPrefab#1");
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == string.Format(HostRun.Text(3229), "30"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => Me(run).GoddessPrayed == 2);
            Assert.Equal(0, Me(run).Diamond);
            game.Until(() => game.Shows("GoddessUI/m_parent/m_goddessPrefab/m_effect"));

            // her first day's award is claimed in the award centre; the second waits for its day
            game.Click("AwardBtn");
            game.Until(() => game.Shows("AwardUI/GoddessAwardBtn"));
            game.Click("AwardUI/GoddessAwardBtn");
            game.Until(() => game.Label("GoddessAwardUI/Days/GoddessAwardDay/m_dayLabel") == "Day 1");
            Assert.Equal("Iris's gifts", game.Label("GoddessAwardUI/m_goddessName03"));
            game.Click("GoddessAwardUI/Days/GoddessAwardDay/m_obtainBtn#0");
            game.Until(() => BagArea.CountItems(Me(run), BagJobsTests.Potion) == 1);
            game.Click("GoddessAwardUI/Days/GoddessAwardDay/m_obtainBtn#1");
            game.Do("wait 1");
            Assert.Equal(new[] { 1 }, Me(run).GoddessDaysClaimed);
        }
    }

    [Fact]
    public void AWorldBossIsSummonedForItsDiamondsAndItsCallerGetsTheCallAward()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "50"))
        {
            HostGame game = run.InCity();
            game.Click("ActiveBtn");
            game.Until(() => game.Shows("ActivityUI/BtnList/Activity_Item_Cell_0"));
            game.Click("ActivityUI/m_EnterBtn");
            game.Until(() => game.Label("WorldBossUI/boss0/m_lblSceneName") == "Frost Giant(0/3)");

            game.Click("WorldBossUI/m_BtnSummon");
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == "Summon Frost Giant for 50 more diamonds?");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => run.Server.State.WorldBoss != 0);
            Assert.Equal(0, Me(run).Diamond);
            // the caller's award, the worldboss row's ItemId, ItemNum
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == "The boss answers your summons. You got Healing Potion x5.");
            Assert.Equal(5, BagArea.CountItems(Me(run), BagJobsTests.Potion));
        }
    }

    [Fact]
    public void AnotherPlayersWorldBossIsFoughtWhileItsHalfHourLasts()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.WorldBoss = 1;
            run.Server.State.WorldBossCaller = "Rival";
            run.Server.State.WorldBossCallTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            HostGame game = run.InCity();
            Me(run).BossDamage = 500; Me(run).BossDamageCall = run.Server.State.WorldBossCallTime; Me(run).BossHit = 9001;
            game.Click("ActiveBtn");
            game.Until(() => game.Shows("ActivityUI/BtnList/Activity_Item_Cell_0"));
            game.Click("ActivityUI/m_EnterBtn");
            game.Until(() => game.Label("WorldBossUI/boss0/m_lblSceneName") == "Frost Giant(0/3)");
            Assert.Equal("Fights left 3/3", game.Label("WorldBossUI/m_UseableFightCount"));
            game.Do("wait 1");
            game.Click("WorldBossUI/m_BtnFight");
            // the rank panel lists the fighters and counts down the fight's time; the boss has the life the server says is left
            game.Until(() => game.Level == "PvPScene" && !game.Shows("Camera2D/Ready") && (game.Label("RankNode/node/CdTime") ?? "").StartsWith("29:"), 30f);
            dynamic scene = game.GameType("SceneControl").GetField("mSelf").GetValue(null);
            game.Until(() => ((IEnumerable<object>)scene.mAllModelGoDic.Values).Any(m => ((dynamic)m).GroupType == 1 && ((dynamic)m).CUnderAttack.Life == 1000));
            Assert.Equal(BossArea.FightWorld, Me(run).BossFight);
            game.Click("ExitBtn");
            game.Until(() => Me(run).BossFight == 0 && game.Level == "GameHall" && game.Shows("role_name_lbl"), 30f);
        }
    }

    [Fact]
    public void AWorldBossAnotherPlayerSummonsWhileTheScreenIsOpenIsFoughtFromItsRow()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("ActiveBtn");
            game.Until(() => game.Shows("ActivityUI/BtnList/Activity_Item_Cell_0"));
            game.Click("ActivityUI/m_EnterBtn");
            game.Until(() => game.Label("WorldBossUI/boss0/m_lblSceneName") == "Frost Giant(0/3)");
            // another player summons it: the server tells every player (the stand-in tells only its caller)
            run.Server.State.WorldBoss = 1;
            run.Server.State.WorldBossCaller = "Rival";
            run.Server.State.WorldBossCallTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            run.Server.State.SendTo(Me(run), NetOpcodes_S2CEnum.S2C_WORLD_BOSS_CALL, new S2CBossStatus() { open = 1, ndb_id = 1, call_role_name = "Rival" });
            game.Until(() => game.Label("WorldBossUI/m_CallCDLbl") == "Summoned by Rival");
            game.Click("WorldBossUI/boss0");
            Assert.Equal("Summoned by Rival", game.Label("WorldBossUI/m_CallCDLbl"));
            game.Click("WorldBossUI/m_BtnFight");
            game.Until(() => game.Level == "PvPScene", 30f);
        }
    }

    [Fact]
    public void TheWorldBossFightsAwardIsTakenOnceItsFightIsOver()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.WorldBoss = 1;
            HostGame game = run.InCity();
            Me(run).WorldBossFought = 1;
            game.Click("ActiveBtn");
            game.Until(() => game.Shows("ActivityUI/BtnList/Activity_Item_Cell_0"));
            game.Click("ActivityUI/m_EnterBtn");
            game.Until(() => game.Label("WorldBossUI/boss0/m_lblSceneName") == "Frost Giant(0/3)");
            game.Click("WorldBossUI/m_BtnGain");
            game.Until(() => BagArea.CountItems(Me(run), BagJobsTests.Potion) == 3);
            Assert.Equal(0, Me(run).WorldBossFought);
        }
    }

    [Fact]
    public void TheDiamondLotteryCountsDownFromTheSignUpToTheHeldPressBarsDraw()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.LotteryWait = 2;
            HostGame game = run.InCity();
            game.Click("LotteryBtn");
            game.Until(() => game.Shows("DiamondLotteryUI/ApplyBtn") && !game.Shows("DiamondLotteryUI/CountDownParent"));
            Assert.Equal("A handful of diamonds", game.Label("DiamondLotteryUI/AwardCellParent/AwardCell/Name"));
            game.Click("DiamondLotteryUI/ApplyBtn");
            game.Until(() => game.Label("DiamondLotteryUI/CountDownParent/Time") == "00:00:02");
            game.Until(() => game.Label("DiamondLotteryUI/CountDownParent/Time") == "Hold to draw!");
            // the press bar fills in a second's hold and draws; a shorter hold starts it over
            Assert.Equal("", game.Do("press DiamondLotteryUI/PressBar 0.5"));
            game.Do("wait 1");
            Assert.Equal(0, Me(run).Diamond);
            game.Do("press DiamondLotteryUI/PressBar 1.2");
            game.Until(() => Me(run).Diamond > 0 && game.ShowsText("Diamonds +" + Me(run).Diamond) && game.Shows("DiamondLotteryUI/ApplyBtn"));
        }
    }

    [Fact]
    public void FestivalWordsAreTradedForTheirGiftAndAGiftWhoseWordsAreMissingIsRefused()
    {
        using (HostRun run = new HostRun("--new-role-items", BagJobsTests.OldKey + ":1," + BagJobsTests.SteelSword + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("FestivalBtn");
            game.Until(() => game.Label("FestivalUI/m_title") == "Spring Festival");
            // the last gift: a key and a steel sword for potions
            game.Click("FestivalUI/m_dragList/FestivalItemCell/AwardBtn");
            game.Until(() => BagArea.CountItems(Me(run), BagJobsTests.Potion) == 5);
            Assert.Equal(0, BagArea.CountItems(Me(run), BagJobsTests.OldKey));
            game.Click("FestivalUI/m_dragList/FestivalItemCell/AwardBtn");
            game.Do("wait 1");
            Assert.Equal(5, BagArea.CountItems(Me(run), BagJobsTests.Potion));
        }
    }

    [Fact]
    public void AFieldBossLineIsPickedAndEnteredButAFullLineIsRefused()
    {
        using (HostRun run = new HostRun("--new-role-level", "20"))
        {
            List<Role> full = new List<Role>();
            for (int i = 0; i < ActivityArea.FieldBossRoomSize; i++)
            {
                full.Add(run.Server.State.CreateOtherRole("Hunter" + i, 10));
            }
            run.Server.State.FieldBossRooms[2] = full;
            // line 1's boss was killed (its Monsters Life, 1500, spent)
            Role slayer = run.Server.State.CreateOtherRole("Slayer", 10);
            slayer.FieldBossLine = 1;
            slayer.FieldBossDamage = 1500;
            run.Server.State.FieldBossRooms[1] = new List<Role>() { slayer };
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_8");
            game.Until(() => game.Label("ChangeLineUI/ItemListContainer/LineItemTemplate/LineName") == "Line 1");
            Assert.True(game.Shows("LineItemTemplate/BossStateImage") && !game.Shows("LineItemTemplate/BossStateImage#1"));
            // the last line, line 2, is full
            game.Click("ChangeLineUI/ItemListContainer/LineItemTemplate");
            game.Click("ChangeLineUI/OkBtn");
            game.Do("wait 1");
            Assert.Equal(ActivityArea.FieldBossRoomSize, run.Server.State.FieldBossRooms[2].Count);
            run.Server.State.FieldBossRooms[2].RemoveAt(0);
            game.Click("ChangeLineUI/OkBtn");
            game.Until(() => run.Server.State.FieldBossRooms[2].Exists(r => r == Me(run)));
            // the fight holds the role and the line's other players, each under its name tag
            game.Until(() => game.Level == "PvPScene" && game.ShowsText("Lv.10 Hunter1") && game.Label("RoleInfo/NameText").StartsWith("Lv20"), 60f);
        }
    }

    /// <summary>
    /// L03: the open line list follows its poll: a line's boss killed meanwhile is marked.
    /// </summary>
    [Fact]
    public void TheOpenLineListMarksALineWhoseBossIsKilledMeanwhile()
    {
        using (HostRun run = new HostRun("--new-role-level", "20"))
        {
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_8");
            game.Until(() => game.Label("ChangeLineUI/ItemListContainer/LineItemTemplate/LineName") == "Line 1");
            Assert.False(game.Shows("LineItemTemplate/BossStateImage"));
            Role slayer = run.Server.State.CreateOtherRole("Slayer", 10);
            slayer.FieldBossLine = 1;
            slayer.FieldBossDamage = 1500;
            lock (run.Server.State)
            {
                run.Server.State.FieldBossRooms[1] = new List<Role>() { slayer };
            }
            game.Until(() => game.Shows("LineItemTemplate/BossStateImage") && !game.Shows("LineItemTemplate/BossStateImage#1"));
        }
    }

    /// <summary>
    /// Whether the screen shows the label of that name with that text.
    /// </summary>
    static bool Says(HostGame game, string name, string text)
    {
        return game.Do("dump").Contains(name + " \"" + text + "\"");
    }

    /// <summary>
    /// The role the test's player made.
    /// </summary>
    public static Role Me(HostRun run)
    {
        return run.Server.State.Roles().Single();
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using GameServer;
using Xunit;

/// <summary>
/// The battle jobs (D01..D06, D13) as a new player plays them with ./start: the campaign map from
/// the hall, a stage's panel (or the calendar's tower, or a new role's newbie battle), the fight and its result.
/// </summary>
public class BattleJobsTests
{
    /// <summary>
    /// The hall's battle button, the campaign's page and the stage's flag: the stage panel.
    /// </summary>
    static void OpenStage(HostGame game, int sceneId)
    {
        game.Click("BattleBtn");
        game.Until(() => game.Shows("BattleMap/Pages/Page/Flags/Flag" + sceneId));
        game.Click("Flag" + sceneId);
        game.Until(() => game.Shows("BattleMap/SceneUI/m_EnterButton") && game.Label("SceneUI/m_Title") != "");
    }

    [Fact]
    public void D01_AStageChosenOnTheCampaignMapIsEnteredForItsStamina()
    {
        using (HostRun run = new HostRun("--new-role-scenes", "1,2,101"))
        {
            HostGame game = run.InCity();
            OpenStage(game, 3);
            game.Until(() => game.Label("SceneUI/m_Title") == "Forest Road");
            // the campaign's last stage (101) passed, the page gives its award once
            game.Click("BattleMap/Pages/Page/PassAwardBtn");
            game.Until(() => ActivityJobsTests.Me(run).BattleAwardsClaimed.Contains(1));
            // its star award chest lists the campaign's battleaward row, owed once every stage is passed
            game.Click("BattleMap/Pages/Page/StarAwardBtn");
            game.Until(() => game.Do("dump").Contains("Iron Sword  +1"));
            game.Click("BattleStarAward/GetAwardBtn");
            game.Until(() => game.ShowsText(HostRun.Text(7032)));
            game.Click("SceneUI/m_EnterButton");
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl"), 30f);
        }
    }

    /// <summary>
    /// The stage's panel's enter button: the battle scene, its fight begun.
    /// </summary>
    static void Enter(HostGame game)
    {
        game.Click("SceneUI/m_EnterButton");
        game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl") && !game.Shows("Camera2D/Ready"), 30f);
    }

    /// <summary>
    /// The life of each monster of the battle (its enemy group, 1).
    /// </summary>
    static List<int> Lives(HostGame game)
    {
        AssemblyLoadContext context = (AssemblyLoadContext)typeof(HostGame).GetField("m_Context", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        Type type = context.Assemblies.Select(a => a.GetType("SceneControl")).First(t => t != null);
        object scene = type.GetField("mSelf").GetValue(null);
        List<int> lives = new List<int>();
        foreach (object model in ((IDictionary)type.GetField("mAllModelGoDic").GetValue(scene)).Values)
        {
            object underAttack = model.GetType().GetField("CUnderAttack").GetValue(model);
            if ((int)model.GetType().GetProperty("GroupType").GetValue(model) == 1)
                lives.Add((int)underAttack.GetType().GetProperty("Life").GetValue(underAttack));
        }
        return lives;
    }

    [Fact]
    public void D02_TheAttackButtonsTapLandsABlowOnTheWolvesWithItsDamageNumber()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            OpenStage(game, 5);
            Enter(game);
            game.Until(() => Lives(game).SequenceEqual(new[] { 300, 300 }));
            // the wolves come at the role; one tap on the attack button as they reach it
            game.Do("wait 2");
            // C02: as they wake, the SkillLink row of the stage and class hints its skills (Fireball, Meteor)
            game.Until(() => game.Shows("SkillLinkUI/Skill1"));
            game.Click("Attackstick");
            game.Until(() => Lives(game).All(life => life < 300) && game.Shows("DamageNum"));
            Assert.True(game.ShowsText("Lv1 Forest Wolf"));
            // the number's glyphs, a to j for 0 to 9, read the life a wolf lost, highest digit first
            string glyphs = ((dynamic)game.Call("Host.GameHost", "Find", "DamageNum")).GetComponent(game.GameType("EasyMotion2D.BitmapFontTextRenderer")).text;
            Assert.Contains(300 - int.Parse(string.Concat(glyphs.Select(c => (char)(c - 'a' + '0')))), Lives(game));
        }
    }

    [Fact]
    public void D02_TheWorldBossFightsUniqueSkillIsUsedFreeThenForItsDiamonds()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "10"))
        {
            run.Server.State.WorldBoss = 1;
            run.Server.State.WorldBossCallTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            HostGame game = run.InCity();
            game.Click("ActiveBtn");
            game.Until(() => game.Shows("ActivityUI/BtnList/Activity_Item_Cell_0"));
            game.Click("ActivityUI/m_EnterBtn");
            game.Until(() => game.Label("WorldBossUI/boss0/m_lblSceneName") == "Frost Giant(0/3)");
            game.Do("wait 1");
            game.Click("WorldBossUI/m_BtnFight");
            game.Until(() => game.Level == "PvPScene" && !game.Shows("Camera2D/Ready") && game.Shows("Camera/UniqueSkill"), 30f);
            Assert.Equal("1/1", game.Label("UniqueSkill/Times/Free/Count"));
            // shown, the button is placed (its AlignMode) by the next frame
            game.Do("wait 0.1");
            game.Click("UniqueSkill");
            game.Until(() => ActivityJobsTests.Me(run).UniqueSkillUsed.GetValueOrDefault(201) == 1);
            // its 5 seconds' cooldown over, the second use is the first bought (GameConfig 101)
            game.Do("wait 6");
            game.Click("UniqueSkill");
            game.Until(() => ActivityJobsTests.Me(run).UniqueSkillUsed.GetValueOrDefault(201) == 2);
            Assert.Equal(0, ActivityJobsTests.Me(run).Diamond);
            // the next costs 15, which the role lacks
            game.Do("wait 6");
            game.Click("UniqueSkill");
            game.Until(() => game.ShowsText("Not enough diamonds."));
        }
    }

    [Fact]
    public void L02_ARoleTheWorldBossKilledComesBackToItsFightStillWaitingItsRelive()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.WorldBoss = 1;
            run.Server.State.WorldBossCallTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            HostGame game = PvpJobsTests.EnterActivity(run, "Activity_Item_Cell_0");
            game.Until(() => game.Label("WorldBossUI/boss0/m_lblSceneName") == "Frost Giant(0/3)");
            game.Click("WorldBossUI/m_BtnFight");
            game.Until(() => game.Level == "PvPScene" && !game.Shows("Camera2D/Ready"), 30f);
            PvpJobsTests.HitTheBoss(game);
            // left alone by the boss's row, it is bitten to death: the relive window with its wait
            game.Until(() => game.Shows("BossAutoReliveUI"), 60f);
            game.Click("ExitBtn");
            game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 30f);
            game.Click("ActiveBtn");
            game.Until(() => game.Shows("ActivityUI/BtnList/Activity_Item_Cell_0"));
            game.Click("ActivityUI/BtnList/Activity_Item_Cell_0");
            game.Click("ActivityUI/m_EnterBtn");
            game.Until(() => game.Label("WorldBossUI/boss0/m_lblSceneName") == "Frost Giant(0/3)");
            game.Click("WorldBossUI/m_BtnFight");
            // back before its wait is over, the fight shows the role dead for the rest of it (the enter's left_cd)
            game.Until(() => game.Label("BossAutoReliveUI/ReliveBtn/Title") == HostRun.Text(41306), 30f);
            game.Until(() => !game.Shows("BossAutoReliveUI") && game.Shows("Attackstick"), 30f);
        }
    }

    [Fact]
    public void D05_AStageWonByKillingItsWolvesShowsItsResultWithItsMoneyAward()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            OpenStage(game, 5);
            Enter(game);
            game.Do("wait 2");
            game.Attack(() => !game.Shows("Attackstick"));
            game.Until(() => game.Label("SummaryUI/Win/Panel/BattleKillNumLabel") == "2");
            // a tap on the result turns it to its prize page
            game.Click("SummaryUI/Win/Panel");
            game.Until(() => (game.Label("SummaryUI/Win/Panel/RoleExpNumLabel") ?? "").Contains("100"));
            // its cards, shown, turned and shuffled, flip for what they were dealt: the first free
            game.Until(() => game.Label("Cards/Card1/Desc/Free") == HostRun.Text(46315));
            game.Click("Cards/Card1");
            game.Until(() => game.Label("Cards/Card1/Award/Count") == "200");
        }
    }

    [Fact]
    public void D03_APassedStageIsSweptFromItsPanelForItsStaminaAndAwardARun()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            // stage 3 is won by living through its two seconds; its result's confirm leads back
            OpenStage(game, 3);
            Enter(game);
            LeaveWon(game);
            // the hero stage it opened is told in a box, which OK closes
            game.Until(() => game.Shows("EnterHeroSceneBox/OkBtn"));
            game.Click("EnterHeroSceneBox/OkBtn");
            OpenStage(game, 3);
            game.Click("SceneUI/m_AutoPlayButton");
            game.Until(() => game.Label("MonsterItemCell/Label") == "Forest Wolf * 2");
            game.Click("AutoFight/Five");
            game.Click("AutoFight/StartBtn");
            game.Until(() => game.ShowsText("Run 5"));
            Assert.False(game.ShowsText("Run 6"));
        }
    }

    /// <summary>
    /// A won stage's result: its panel's tap shows the confirm, which leads back to the city.
    /// </summary>
    static void LeaveWon(HostGame game)
    {
        game.Until(() => game.Shows("SummaryUI/Win/Panel"), 30f);
        game.Click("SummaryUI/Win/Panel");
        game.Until(() => game.Shows("SummaryUI/Win/Panel/ConfirmButton"));
        game.Do("wait 1");
        game.Click("SummaryUI/Win/Panel/ConfirmButton");
        game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 40f);
    }

    /// <summary>
    /// The campaign page's hero tab and the hero version of stage 3's flag: its panel.
    /// </summary>
    static void OpenHeroStage(HostGame game)
    {
        game.Click("BattleBtn");
        game.Until(() => game.Shows("BattleMap/Pages/Page/RadioBtns/HeroBtn"));
        game.Click("RadioBtns/HeroBtn");
        game.Until(() => game.Label("Flags/Flag3/Lbl_Name") == "Forest Road (Hero)");
        game.Click("Flag3");
        game.Until(() => game.Label("SceneUI/m_Title") == "Forest Road (Hero)");
    }

    [Fact]
    public void D01_AHeroStagesDailyAttemptIsTakenTheNextIsRefusedAndOneIsBoughtForDiamonds()
    {
        using (HostRun run = new HostRun("--new-role-scenes", "1,2,3", "--new-role-vip", "1", "--new-role-diamonds", "20"))
        {
            HostGame game = run.InCity();
            OpenHeroStage(game);
            Assert.Equal("Lv.1", game.Label("Flags/Flag3/Lbl_Level"));
            Assert.Equal(HostRun.Text(30179) + "  150", game.Label("SceneUI/m_Type"));
            // GameScene Number: three a day, the count the panel shows before the first
            for (int left = 3; left > 0; left--)
            {
                Assert.Equal("(" + left + "/3)", game.Label("SceneUI/m_Count"));
                Enter(game);
                LeaveWon(game);
                OpenHeroStage(game);
            }
            Assert.Equal("(0/3)", game.Label("SceneUI/m_Count"));
            game.Click("SceneUI/m_EnterButton");
            game.Until(() => game.ShowsText(HostRun.Text(SceneArea.ErrorNoDayCount)));
            Assert.Equal("GameHall", game.Level);
            // VIP 1 buys one a day, for GameConfig 74's 20 diamonds
            game.Click("SceneUI/m_BuyScene");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("SceneUI/m_Count") == "(1/4)" && ActivityJobsTests.Me(run).Diamond == 0);
        }
    }

    [Fact]
    public void D01_AMoneyDungeonEntryIsBoughtForItsDiamondsAndTheDungeonEntered()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "20", "--new-role-level", "10"))
        {
            HostGame game = run.InCity();
            game.Click("ActiveBtn");
            game.Until(() => game.Label("ActivityUI/BtnList/Activity_Item_Cell_18/mTitle") == "Money Dungeon");
            game.Click("ActivityUI/BtnList/Activity_Item_Cell_18");
            game.Click("ActivityUI/m_EnterBtn");
            game.Until(() => game.Label("ExpActivityUI/AllCountLeftLbl") == string.Format(HostRun.Text(10403), 1));
            game.Click("ExpActivityUI/BuyCount/AddBtn");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("ExpActivityUI/AllCountLeftLbl") == string.Format(HostRun.Text(10403), 2) && ActivityJobsTests.Me(run).Diamond == 0);
            game.Click("ExpActivityUI/EnterBtn");
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl"), 30f);
        }
    }

    [Fact]
    public void D01_TheMoneyDungeonsWinBuysItsAwardDoubledForTheBuyRewardRowsDiamonds()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "10", "--new-role-level", "10"))
        {
            HostGame game = run.InCity();
            long money = ActivityJobsTests.Me(run).Money;
            game.Click("ActiveBtn");
            game.Until(() => game.Label("ActivityUI/BtnList/Activity_Item_Cell_18/mTitle") == "Money Dungeon");
            game.Click("ActivityUI/BtnList/Activity_Item_Cell_18");
            game.Click("ActivityUI/m_EnterBtn");
            game.Until(() => game.Label("ExpActivityUI/AllCountLeftLbl") == string.Format(HostRun.Text(10403), 1));
            game.Click("ExpActivityUI/EnterBtn");
            game.Until(() => game.Shows("SummaryUI/Win/Panel"), 40f);
            game.Click("SummaryUI/Win/Panel");
            game.Until(() => game.Label("SummaryUI/Win/Panel/RoleExpNumLabel") == "Gold +100");
            game.Do("wait 1");
            // x5 for 40 diamonds, too many: the code's message, and the prize page stays
            game.Click("MultiAwardGet/FiveBtn");
            game.Click("SummaryUI/Win/Panel/ConfirmButton");
            game.Until(() => game.ShowsText(HostRun.Text(-1445)));
            game.Do("wait 1");
            Assert.Equal("Gold +100", game.Label("SummaryUI/Win/Panel/RoleExpNumLabel"));
            // x2 for 10 diamonds: the money award once more
            game.Click("MultiAwardGet/DoubleBtn");
            game.Until(() => game.Label("SummaryUI/Win/Panel/RoleExpNumLabel") == "Gold +200");
            game.Click("SummaryUI/Win/Panel/ConfirmButton");
            game.Until(() => ActivityJobsTests.Me(run).Money == money + 200 && ActivityJobsTests.Me(run).Diamond == 0);
        }
    }

    [Fact]
    public void D01_TheExpDungeonsEntryUsedOneIsBoughtForItsDiamondsByAVipRole()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "20", "--new-role-level", "10", "--new-role-vip", "1"))
        {
            HostGame game = run.InCity();
            for (int left = 1; left >= 0; left--)
            {
                game.Click("ActiveBtn");
                game.Until(() => game.Label("ActivityUI/BtnList/Activity_Item_Cell_20/mTitle") == "Exp Dungeon");
                game.Click("ActivityUI/BtnList/Activity_Item_Cell_20");
                game.Click("ActivityUI/m_EnterBtn");
                game.Until(() => game.Label("ExpActivityUI/AllCountLeftLbl") == string.Format(HostRun.Text(10403), left));
                if (left == 1)
                {
                    Assert.False(game.Shows("ExpActivityUI/AddDayCountBtn"));
                    game.Click("ExpActivityUI/EnterBtn");
                    game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl") && !game.Shows("Camera2D/Ready"), 30f);
                    game.Click("ExitBtn");
                    game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 30f);
                }
            }
            // none left: the buy button, GameConfig 169's 20 diamonds (the VIP row's ExpBuy 1 a day)
            game.Click("ExpActivityUI/AddDayCountBtn");
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == "You need 20 more diamonds to buy one more attempt.");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("ExpActivityUI/AllCountLeftLbl") == string.Format(HostRun.Text(10403), 1) && ActivityJobsTests.Me(run).Diamond == 0);
        }
    }

    /// <summary>
    /// Stage 6's dire wolf kills the role at its first bite: the lose window with its relive.
    /// </summary>
    static void Die(HostGame game)
    {
        OpenStage(game, 6);
        Enter(game);
        // B09: the dire wolf, a boss whose Monsters row has WillWarning, wakes with the fight's warning
        game.Until(() => game.Label("WarnUI/SmallWarn1") == HostRun.Text(46201));
        game.Until(() => game.Shows("SummaryUI/Lose/Panel/ReliveButton"), 30f);
        Assert.Equal("Defeated", game.Label("SummaryUI/Lose/Panel/TitleLabel"));
        game.Do("wait 1");
        Assert.Equal(HostRun.Text(44201), game.Label("SummaryUI/Lose/Panel/SwordSuggestionLabel"));
    }

    [Fact]
    public void D04_ARoleKilledInAStageRelivesForItsDiamondsAndFightsOn()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity(0);
            Die(game);
            // D05: the lose window's bars, the role's life, damage and defences against stage 6's SenceValue row
            Assert.Equal("85% Strong,70% Fair,0% Weak", string.Join(",", new[] { "Life", "Damage", "Defence" }.Select(b => game.Label("NoteNormal/" + b + "/Value") + " " + game.Label("NoteNormal/" + b + "/Auto"))));
            game.Click("SummaryUI/Lose/Panel/ReliveButton");
            game.Until(() => !game.Shows("SummaryUI/Lose") && game.Shows("Attackstick"));
            Assert.Equal(0, ActivityJobsTests.Me(run).Diamond);
        }
    }

    [Fact]
    public void D04_ARoleWithoutDiamondsIsToldHowManyItsReliveLacks()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            Die(game);
            game.Click("SummaryUI/Lose/Panel/ReliveButton");
            game.Until(() => game.ShowsText("You need 10 more diamonds to relive\n" + HostRun.Text(40201)));
            Assert.True(game.Shows("SummaryUI/Lose/Panel/ReliveButton"));
            // D05: the lose window's market button leaves for the city, which opens its limited-time shop
            game.Click("SummaryUI/Lose/Panel/MarketButton");
            game.Until(() => game.Level == "GameHall" && game.Shows("LimitMarketUI/CloseBtn"), 30f);
            // O01: the Guide row of a lost stage brings its hint box in the city
            game.Until(() => game.Label("GuideHintBox/Title") == "Become stronger");
            // D04: the exp bar's check opens the become-stronger hint (the role's power, the level's recommended one, a Tips row a cell)
            game.Until(() => game.Label("CombatImproveHint/CombatRecommend") == HostRun.Text(44302) + "  300");
            Assert.Equal(HostRun.Text(44301) + "  150", game.Label("CombatImproveHint/CombatNow"));
            game.Click("HintCell/GoBtn#2");
            game.Until(() => game.Shows("SkillupUI/SkillUI/Skills"));
        }
    }

    /// <summary>
    /// The activity calendar's Trial Tower: the tower's scene.
    /// </summary>
    static void OpenTower(HostGame game)
    {
        game.Click("ActiveBtn");
        game.Until(() => game.Label("ActivityUI/BtnList/Activity_Item_Cell_13/mTitle") == "Trial Tower");
        game.Click("ActivityUI/BtnList/Activity_Item_Cell_13");
        game.Click("ActivityUI/m_EnterBtn");
    }

    [Fact]
    public void D06_TheTrialTowersFirstFloorIsFoughtFromTheCalendarAndItsPointsWon()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            OpenTower(game);
            game.Until(() => game.Level == "SceneThrough" && game.Label("Camera/CurrentSceneCharacteristicLabel") == "Foot soldiers");
            Assert.Equal("Floor 1", game.Label("Floor0/Label"));
            // the next floor chosen offers the way back to the current one
            game.Click("Floor0");
            game.Click("Floor1");
            game.Until(() => game.Shows("BackToThroughButton") && !game.Shows("ContinueThroughButton"));
            Assert.Equal("Back to floor 1", game.Label("Camera/BackToThroughLabel"));
            game.Click("BackToThroughButton");
            game.Until(() => game.Shows("ContinueThroughButton"));
            game.Click("ContinueThroughButton");
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl") && !game.Shows("Camera2D/Ready"), 30f);
            game.Do("wait 2");
            game.Attack(() => !game.Shows("Attackstick"));
            game.Until(() => game.Label("SummaryUI/ThroughWin/Panel/IndexLabel") == "1");
            Assert.Equal(10, ActivityJobsTests.Me(run).ThroughPoints);
            game.Click("SummaryUI/ThroughWin/Panel/ExitButton");
            game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 40f);

            // the tower's ranking: the boards on the tower's tab, the role first with its points
            OpenTower(game);
            game.Until(() => game.Level == "SceneThrough" && game.Shows("RankingBtn"));
            game.Click("RankingBtn");
            game.Until(() => game.Label("PveRankUI/List/ItemPrefab/ValueLabe1") == "10");
            Assert.Equal(ActivityJobsTests.Me(run).Name, game.Label("PveRankUI/List/ItemPrefab/NameLable"));
        }
    }

    [Fact]
    public void D06_TheTowersArrowsMoveItsFloorsAFloorBackAndOn()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            ActivityJobsTests.Me(run).ThroughFloor = 3;
            OpenTower(game);
            game.Until(() => game.Level == "SceneThrough" && game.Label("Floor0/Label") == "Floor 2");
            game.Click("LeftSceneBtn");
            game.Until(() => game.Label("Floor0/Label") == "Floor 1");
            game.Click("RightSceneBtn");
            game.Until(() => game.Label("Floor0/Label") == "Floor 2");
        }
    }

    [Fact]
    public void D06_AFloorCheckedAtTheEdgeThatAnArrowMovesIsTheOneContinueEnters()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            ActivityJobsTests.Me(run).ThroughFloor = 3;
            OpenTower(game);
            game.Until(() => game.Level == "SceneThrough" && game.Label("Floor0/Label") == "Floor 2");
            game.Click("Floor1");
            game.Click("Floor2");
            // floor 4 scrolls off: the edge box, still checked, now holds floor 3, the current one
            game.Click("LeftSceneBtn");
            game.Until(() => game.Label("Floor2/Label") == "Floor 3" && game.Shows("ContinueThroughButton"));
            game.Click("ContinueThroughButton");
            game.Until(() => game.Level == "PvPScene", 30f);
        }
    }

    [Fact]
    public void D06_AFloorWhoseTimeRunsOutIsGivenUpAndEnteredAgainFromItsLoseWindow()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "20"))
        {
            HostGame game = run.InCity();
            OpenTower(game);
            game.Until(() => game.Level == "SceneThrough" && game.Shows("ContinueThroughButton"));
            game.Do("wait 1");
            game.Click("ContinueThroughButton");
            // the wolves left alone for the floor's 60 seconds: the time panel, its OK with no time chosen gives up
            game.Until(() => game.Shows("SceneThroughBuyTimeUI/OkBtn"), 70f);
            game.Click("SceneThroughBuyTimeUI/OkBtn");
            game.Until(() => game.Label("SummaryUI/Lose/Panel/SceneThroughRepeatButton") == HostRun.Text(41017));
            game.Click("SceneThroughRepeatButton");
            game.Until(() => !game.Shows("SummaryUI") && game.Shows("Attackstick") && !game.Shows("Camera2D/Ready"), 30f);
            // its time run out again, the panel's second choice buys its 30 seconds for 20 diamonds
            game.Until(() => game.Label("SceneThroughBuyTimeUI/Right/Time") == "30S", 70f);
            game.Click("SceneThroughBuyTimeUI/Right");
            game.Until(() => game.Label("SceneThroughBuyTimeUI/OkBtn") == HostRun.Text(41108));
            game.Click("SceneThroughBuyTimeUI/OkBtn");
            game.Until(() => !game.Shows("SceneThroughBuyTimeUI") && ActivityJobsTests.Me(run).Diamond == 0 && !game.Shows("SummaryUI"));
        }
    }

    [Fact]
    public void D06_ATowerWithNoFloorPassedHasNothingToSweep()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            OpenTower(game);
            game.Until(() => game.Level == "SceneThrough" && game.Shows("FastThroughButton"));
            game.Click("FastThroughButton");
            game.Until(() => game.ShowsText(HostRun.Text(DungeonArea.ErrorNothingToSweep)));
            Assert.Equal(1, ActivityJobsTests.Me(run).ThroughFloor);
            game.Click("CloseBtn");
            game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 40f);
        }
    }

    [Fact]
    public void D13_ANewRoleWithNoStagePassedFightsTheNewbieBattleToItsEndDialogAndNamesItselfInScene2()
    {
        using (HostRun run = new HostRun("--new-role-scenes", "", "--other-roles", "1"))
        {
            string taken = run.Server.State.Roles().Single().Name;
            HostGame game = run.Game(HostRun.NewDevice());
            game.LogIn();
            game.CreateRole(2);
            game.Until(() => game.Level == "PvPScene" && Lives(game).Count == 2, 40f);
            var me = run.Server.State.Roles().Single(r => r.Name != taken);
            game.Attack(() => game.Shows("NewbieSceneEndDialog"));
            // a wolf half dead: the end dialog, its text after the fade; a tap shows it all, the next passes scene 1
            // and enters scene 2
            game.Until(() => game.Shows("NewbieSceneEndDialog/Text"));
            game.Click("Center/NewbieSceneEndDialog");
            game.Until(() => game.Shows("NewbieSceneEndDialog/Hint"));
            game.Do("wait 0.5");
            game.Click("Center/NewbieSceneEndDialog");
            game.Until(() => me.PassedScenes.Contains(1) && me.InScene == 2);
            // scene 2's dialog ends in the naming window (the server's name offered): another role's name is refused,
            // the one typed is bound and the dialog closes
            game.Until(() => game.Shows("Center/Dialog") && game.Shows("UICreteRoleNameGo/RandomBtn"), 30f);
            game.Type("UICreteRoleNameGo/NameInput", taken);
            game.Click("UICreteRoleNameGo/ConfirmBtn");
            game.Until(() => game.ShowsText(HostRun.Text(LoginHandler.ErrorRoleNameTaken)));
            game.Type("UICreteRoleNameGo/NameInput", "Aldric");
            game.Click("UICreteRoleNameGo/ConfirmBtn");
            game.Until(() => !game.Shows("Center/Dialog") && !game.Shows("UICreteRoleNameGo"));
            game.Until(() => game.Level == "GameHall" && me.PassedScenes.Contains(2) && (game.Label("role_name_lbl") ?? "").Contains("Aldric"), 40f);
        }
    }
}

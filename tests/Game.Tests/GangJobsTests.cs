/*
 * Drives the gang features end to end through the client's UI. Each test opens a HostRun, reaches
 * the gang scene through InGangScene (or InGangActivities for a gang already raised to level 2),
 * then clicks and types on UI paths. Until polls after each step until the client's labels,
 * visibility or dump, or the server's state, show the expected change. Tests also write
 * run.Server.State directly to add other players, grant experience or move clocks forward instead
 * of waiting. The helpers share no state and each waits before returning, so the next step starts
 * from a settled screen. The using block disposes each run when its test ends.
 */
using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The gang jobs (J01-J10) from the city's gang button, against the server stand-in; other players
/// are roles in the server's state (--other-roles, --other-gangs, or made by the test).
/// </summary>
public class GangJobsTests
{
    [Fact]
    public void APlayerSearchesTheGangsAppliesToOneAndThenFoundsHisOwn()
    {
        using (HostRun run = new HostRun())
        {
            // Both gangs and the city owner are set up before the scene opens, so the first gang
            // list the client fetches already holds them.
            Gang oaks = run.Server.State.CreateGang(run.Server.State.CreateOtherRole("Brom", 12), "Old Oaks");
            Gang wolves = run.Server.State.CreateGang(run.Server.State.CreateOtherRole("Vera", 12), "Wolves");
            run.Server.State.TerritoryOwners[1] = oaks;
            HostGame game = InGangScene(run);
            // the gang holding a city shows its name (GangTower 1)
            game.Until(() => game.ShowsText("Old Oaks") && game.ShowsText("Wolves") && game.ShowsText("Stone Ford"));
            // "Wol" matches only the Wolves, so Old Oaks must drop out of the list; the following
            // Until checks both sides of that filter.
            game.Type("m_AddGangNode/SearchInput", "Wol");
            game.Click("m_AddGangNode/SearchBtn");
            game.Until(() => !game.ShowsText("Old Oaks") && game.ShowsText("Wolves"));
            // After the search only one row is left, so tapping Table/GangItem selects the Wolves.
            game.Click("Table/GangItem");
            game.Click("GangEnter/BtnJoin");
            game.Until(() => wolves.Applicants.Count == 1);
            // Proves the application went only to the selected gang and was not copied to the
            // others.
            Assert.Empty(oaks.Applicants);

            // a name taken stays on the create panel; a free one founds the gang
            game.Click("GangEnter/BtnCreate");
            game.Type("CreateGangUI/Inputtext", "Wolves");
            game.Click("CreateGangUI/BtnCreate");
            // The error text is looked for in the whole dump rather than one label, and it is the
            // localized text of GangArea.ErrorGangNameTaken.
            game.Until(() => game.Do("dump").Contains(HostRun.Text(GangArea.ErrorGangNameTaken)));
            Assert.True(game.Shows("GangEnter/CreateGangUI"));
            Found(game, "Lions");
            // The founder is the first entry of the new gang's Members and holds the leader
            // position.
            Assert.Equal(GangArea.PositionLeader, run.Server.State.Gangs.Find(g => g.Name == "Lions").Members[0].Position);
        }
    }

    [Fact]
    public void ALeaderSeesHisGangChangesItsNoticeAndDisbandsItWithTwoConfirmations()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InGangScene(run);
            Found(game, "Lions");
            // A new gang counts only its founder, and the member list shows him as Leader.
            Assert.Equal("1", game.Label("GangMain/lblPeopleCount"));
            Assert.Equal("Leader", game.Label("Members/MemberCell/lblJob"));
            // Only typing happens here, with no save click, so the Until below checks that the
            // typed notice alone reaches the gang's Intro.
            game.Type("GangMain/GongGaoInput", "Welcome");
            game.Until(() => run.Server.State.Gangs[0].Intro == "Welcome");

            game.Click("GangMain/QuitBtn");
            // A leader's quit asks twice, first with text 9004 and then with 9005; each box is
            // answered before the next is awaited.
            game.Until(() => game.ShowsText(HostRun.Text(9004)));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(9005)));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Shows("GangEnter/BtnCreate"));
            // The disbanded gang was the only one on this run, so the server's list ends empty.
            Assert.Empty(run.Server.State.Gangs);
        }
    }

    /// <summary>
    /// The hall's gang button: the gang scene, which shows the gangs to a player in none.
    /// </summary>
    static HostGame InGangScene(HostRun run)
    {
        // The 30f limit gives the scene change longer than the default wait, and BtnCreate only
        // shows on the entry screen for a player outside any gang.
        HostGame game = run.InCity();
        game.Click("GangBtn");
        game.Until(() => game.Shows("GangEnter/BtnCreate"), 30f);
        return game;
    }

    /// <summary>
    /// Used by the territory test to check that the server's copy of the fighter's position reached
    /// the target. The x tolerance is wide and y is near exact: for a target of 1420, 200, a
    /// position of 1405, 200.4 passes (15 &lt; 20, 0.4 &lt; 1), and 1445, 200 fails.
    /// </summary>
    static bool WalkedTo(TerritoryBattle battle, float x, float y)
    {
        // The values are copied into a new list first, so the scan walks a snapshot and not the
        // live dictionary.
        foreach (PBVector3 p in new List<PBVector3>(battle.Positions.Values))
            if (System.Math.Abs(p.x - x) < 20f && System.Math.Abs(p.y - y) < 1f) return true;
        return false;
    }

    static float FighterX(HostGame game)
    {
        // dynamic lets the component's LocalPlayer and its GameObject be reached without their
        // types at compile time; only x is read, which the caller compares against zero.
        return ((dynamic)game.Call("UnityEngine.GameObject", "Find", "GangBattle")).GetComponent("GangBattleControl").LocalPlayer.GObject.transform.position.x;
    }

    static int Cells(HostGame game, string name)
    {
        // Counts the lines that name a clone exactly: splitting on " name(Clone)\n" yields one
        // piece more than the matches. Two cells give three pieces and so 2. The leading space and
        // trailing newline keep a longer name that ends in the same word from being counted.
        return game.Do("dump").Split(" " + name + "(Clone)\n").Length - 1;
    }

    /// <summary>
    /// Starts from the entry screen and returns only once the gang home shows the new name and at
    /// least one member cell, so callers can read the home's labels right away.
    /// </summary>
    static void Found(HostGame game, string name)
    {
        game.Click("GangEnter/BtnCreate");
        game.Type("CreateGangUI/Inputtext", name);
        game.Click("CreateGangUI/BtnCreate");
        game.Until(() => game.Label("GangMain/lblName") == name && game.Shows("Members/MemberCell"), 30f);
    }

    [Fact]
    public void ALeaderTakesInTheApplicantsAppointsOneKicksHimAndSetsTheJoiningRules()
    {
        // Three other roles and one other gang; by the time the manage page opens the new gang is
        // expected to hold at least two applicants.
        using (HostRun run = new HostRun("--other-roles", "3", "--other-gangs", "1"))
        {
            HostGame game = InGangScene(run);
            Found(game, "Lions");
            Gang lions = run.Server.State.Gangs.Find(g => g.Name == "Lions");
            game.Click("GangMain/ManageBtn");
            game.Until(() => game.ShowsText(lions.Applicants[0].Name) && game.ShowsText(lions.Applicants[1].Name));
            // Each pass approves one applicant. For members 2, one ApplyCell is left (3 - 2), and
            // for members 3 none remain.
            for (int members = 2; members <= 3; members++)
            {
                // The same path is tapped on each pass; it reaches whichever ApplyCell is still
                // shown.
                game.Click("ApplyCell/BtnOk");
                game.Until(() => game.ShowsText(HostRun.Text(7223)));
                game.Click("MessageBox/m_OkBtn");
                // members is read inside the lambda during its own pass, so each wait checks that
                // pass's expected count.
                game.Until(() => game.Label("GangMain/lblPeopleCount") == members.ToString() && Cells(game, "ApplyCell") == 3 - members);
            }
            // an offline member's time away, since the server made him
            Assert.True(game.ShowsText("1 minutes"));

            // the members' page: the last one made assistant, then chosen and put out
            game.Click("ManagerUI/GroupTab");
            // The members tab loads asynchronously, so BtnUp must be shown before it can be
            // tapped.
            game.Until(() => game.Shows("GroupCell/BtnUp"));
            game.Click("GroupCell/BtnUp");
            // Both the server's position change and the client's message are waited for, so the
            // kick that follows works on a promoted member.
            game.Until(() => lions.Members.Exists(m => m.Position == GangArea.PositionAssistant) && game.ShowsText(HostRun.Text(9014)));
            game.Click("GroupCell");
            game.Click("GroupUI/BtnKick");
            // Three members before the kick, two after, on both the client label and the server
            // list.
            game.Until(() => game.Label("GangMain/lblPeopleCount") == "2");
            Assert.Equal(2, lions.Members.Count);

            game.Click("ManagerUI/ApplyTab");
            game.Click("ApplyUI/SettingBtn");
            game.Type("Setting/MinLevel", "20");
            // AutoApprove is a toggle tapped once, so it goes from the new gang's off state to on.
            game.Click("Setting/AutoApprove");
            game.Click("Setting/SaveBtn");
            // The settings panel closes once its save is done, and the server's gang then holds
            // both values.
            game.Until(() => !game.Shows("Setting/SaveBtn"));
            Assert.True(lions.AutoApprove);
            Assert.Equal(20, lions.MinLevel);
        }
    }

    [Fact]
    public void ALeaderHandsHisGangOverQuitsItAndJoinsAGangThatTakesApplicantsOnItsOwn()
    {
        using (HostRun run = new HostRun("--other-roles", "2", "--other-gangs", "1"))
        {
            HostGame game = InGangScene(run);
            // Read before Found, so index 0 is the gang the run options created and not Lions.
            Gang band = run.Server.State.Gangs[0];
            Found(game, "Lions");
            Gang lions = run.Server.State.Gangs.Find(g => g.Name == "Lions");
            Role heir = lions.Applicants[0];
            // The applicant is added on the server directly; the client's member count rises to 2
            // with no action by the player.
            run.Server.State.GangJoin(lions, heir);
            game.Until(() => game.Label("GangMain/lblPeopleCount") == "2");
            game.Click("GangMain/ManageBtn");
            game.Click("ManagerUI/GiveUpTab");
            game.Until(() => game.Shows("GiveUpCell/BtnGiveUp"));
            game.Click("GiveUpCell/BtnGiveUp");
            // The confirmation names the heir through format text 9046, which shows the heir is
            // who the hand-over goes to.
            game.Until(() => game.ShowsText(string.Format(HostRun.Text(9046), heir.Name)));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("GangMain/lblMasterName") == heir.Name);
            // The former leader, the member who is not the heir, drops to the plain member
            // position.
            Assert.Equal(GangArea.PositionMember, lions.Members.Find(m => m.Role != heir).Position);

            // a member quits with one confirmation
            game.Click("GangMain/QuitBtn");
            // An ordinary member's quit needs only the single confirmation 9003, unlike the
            // leader's two.
            game.Until(() => game.ShowsText(HostRun.Text(9003)));
            game.Click("MessageBox/m_OkBtn");
            // Lions still appears in the list because its new leader keeps it alive.
            game.Until(() => game.Shows("GangEnter/BtnCreate") && game.ShowsText("Lions"));
            // the list asked for again holds each gang once
            Assert.Single(game.Do("dump").Split('\n'), l => l.Trim() == "labelGangName \"" + band.Name + "\"");
            game.Type("m_AddGangNode/SearchInput", band.Name);
            game.Click("m_AddGangNode/SearchBtn");
            game.Until(() => game.Shows("Table/GangItem") && !game.ShowsText("Lions"));
            game.Click("Table/GangItem");
            game.Click("GangEnter/BtnJoin");
            // No approval step is needed: the join lands straight in the band's home, and its
            // member count then includes the player.
            game.Until(() => game.Label("GangMain/lblName") == band.Name, 30f);
            Assert.Equal(2, band.Members.Count);
            // the home's close button goes back to the city
            game.Click("GangMain/CloseBtn");
            // The close button leaves the gang scene and returns to the GameHall level.
            game.Until(() => game.Level == "GameHall");
        }
    }

    [Fact]
    public void TheDonationPageListsTheThreeKindsAndADiamondDonationWithoutDiamondsIsRefused()
    {
        // The new role gets 1000 gold and no diamonds are given, so a gold donation can succeed
        // while the diamond one must fail.
        using (HostRun run = new HostRun("--new-role-gold", "1000"))
        {
            HostGame game = InGangScene(run);
            Found(game, "Lions");
            game.Click("GangMain/ContributeBtn");
            game.Until(() => game.ShowsText("10 contribution") && game.ShowsText("30 contribution") && game.ShowsText("50 contribution"));
            // the last cell's button (the host taps the cell made last)
            game.Click("DonateCell/DonateBtn");
            game.Until(() => game.Do("dump").Contains("m_LabelMessage \"" + HostRun.Text(40200) + "20"));
            Assert.Equal(0, run.Server.State.Gangs[0].Exp);
            // The "#0" suffix selects the first cell's button instead of the last. The success
            // text 8190 carries the player's role name and a donation of 10.
            game.Click("DonateCell/DonateBtn#0");
            game.Until(() => game.ShowsText(string.Format(HostRun.Text(8190), run.Server.State.Roles()[0].Name, 10)));
        }
    }

    [Fact]
    public void AMemberPraysOnceADayForContributionAndTheLogShowsIt()
    {
        // A prayer gives 20 to both the player's contribution and the gang's experience, and adds
        // one row to the pray log.
        using (HostRun run = new HostRun())
        {
            HostGame game = InGangScene(run);
            Found(game, "Lions");
            game.Click("GangMain/PrayBtn");
            game.Until(() => game.Shows("GangPray/BtnPray"));
            game.Click("GangPray/BtnPray");
            game.Until(() => game.Label("GangPray/Mycon") == "20" && game.Shows("GangPray/Row0/Info"));
            Assert.Equal(20, run.Server.State.Gangs[0].Exp);
            game.Click("GangPray/BtnPray");
            // A refused second prayer changes nothing visible, so the test waits one second before
            // checking that experience and the log are unchanged.
            game.Do("wait 1");
            Assert.Equal(20, run.Server.State.Gangs[0].Exp);
            Assert.Single(run.Server.State.Gangs[0].PrayLog);
        }
    }

    [Fact]
    public void TheLeaderLevelsTheGangUpAndBuildsUpToItsLevel()
    {
        // The building button is hidden while the gang is at level 1. Experience is written on the
        // server so the level-up goes through at once.
        using (HostRun run = new HostRun())
        {
            HostGame game = InGangScene(run);
            Found(game, "Lions");
            Assert.False(game.Shows("GangMain/BuildingBtn"));
            run.Server.State.Gangs[0].Exp = 1000;
            game.Click("GangMain/LevelUpBtn");
            game.Until(() => game.Shows("GangMain/BuildingBtn") && game.Label("GangMain/lblLevel") == "2");
            game.Click("GangMain/BuildingBtn");
            game.Until(() => game.ShowsText("ForgeLv0"));
            // Each pass upgrades the forge one level through its confirmation, from 0 to 1 and
            // then to 2.
            foreach (string level in new[] { "ForgeLv1", "ForgeLv2" })
            {
                // the last cell's button (the host taps the cell made last)
                game.Click("BuildingCell/UpgradeBtn");
                game.Until(() => game.Shows("MessageBox/m_OkBtn"));
                game.Click("MessageBox/m_OkBtn");
                game.Until(() => game.ShowsText(level));
            }
            // A third upgrade would take the forge to 3, above the gang's level 2, so the server
            // refuses it with ErrorBuildingLevel.
            game.Click("BuildingCell/UpgradeBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Do("dump").Contains(HostRun.Text(GangArea.ErrorBuildingLevel)));
            // Index 2 of Buildings is the building this page upgraded, and it stays at 2.
            Assert.Equal(2, run.Server.State.Gangs[0].Buildings[2]);
            // the page opened again holds each building once
            game.Click("GangBuilding/CloseBtn");
            game.Until(() => !game.Shows("GangBuilding/CloseBtn"));
            game.Click("GangMain/BuildingBtn");
            game.Until(() => game.ShowsText("ForgeLv2"));
            // After reopening, the page holds two BuildingCell clones, so the earlier cells were
            // not kept alongside new ones.
            Assert.Equal(2, Cells(game, "BuildingCell"));
        }
    }

    [Fact]
    public void AMemberLearnsTheForgesSkillWithHisContribution()
    {
        // Prayer first gives 20 contribution, and the forge is raised to level 1 so its skill page
        // can open.
        using (HostRun run = new HostRun())
        {
            HostGame game = InGangScene(run);
            Found(game, "Lions");
            game.Click("GangMain/PrayBtn");
            game.Click("GangPray/BtnPray");
            game.Until(() => game.Label("GangPray/Mycon") == "20");
            game.Click("GangPray/CloseBtn");
            run.Server.State.Gangs[0].Exp = 1000;
            game.Click("GangMain/LevelUpBtn");
            game.Until(() => game.Shows("GangMain/BuildingBtn"));
            game.Click("GangMain/BuildingBtn");
            game.Until(() => game.ShowsText("ForgeLv0"));
            game.Click("BuildingCell/UpgradeBtn");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText("ForgeLv1"));

            // the forge's skills: the first chosen, raised for 10 contribution; the next level's 20 is too much
            game.Click("GangBuilding/List/BuildingCell");
            // The skill label shows the current level in colour markup over the cap of 10.
            game.Until(() => game.Label("SkillUI/CurSkillName") == "Forge Might [6fff21]0[-]/10");
            game.Click("SkillUI/UpgradeBtn");
            game.Until(() => game.Label("SkillUI/CurSkillName") == "Forge Might [6fff21]1[-]/10");
            // The first level cost 10 of the prayer's 20, leaving 10. The next level's 20 exceeds
            // that, so it is refused and skill 7001 stays at 1.
            Assert.Equal(10, run.Server.State.Gangs[0].Members[0].Contribution);
            game.Click("SkillUI/UpgradeBtn");
            game.Until(() => game.ShowsText(HostRun.Text(GangArea.ErrorContribution)));
            Assert.Equal(1, run.Server.State.Gangs[0].Members[0].Role.GangSkills[7001]);
        }
    }

    [Fact]
    public void TheLeaderSummonsTheGangBossFromTheGangsActivitiesAndFightsIt()
    {
        using (HostRun run = new HostRun())
        {
            // Activity cell 0 is the gang boss.
            HostGame game = InGangActivities(run);
            game.Click("GangActivity/ActivityUI/BtnList/Activity_Item_Cell_0");
            game.Click("GangActivity/ActivityUI/m_EnterBtn");
            // the summon waits for the server's answer of the boss's state
            game.Until(() => game.Label("GangBossUI/m_WaitCallCDTime") == string.Format(HostRun.Text(30092), 0, 0));
            game.Click("GangBossUI/IntroduceBtn");
            game.Until(() => game.Label("BossIntroduceUI/IntroduceLbl") == HostRun.Text(30086));
            game.Click("GangBossUI/m_SummonBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            // The summon is confirmed and the server records boss 1 on the gang.
            game.Until(() => run.Server.State.Gangs[0].BossId == 1);
            // its caller gets the Build_Boss row's call award
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == HostRun.Text(30091) + string.Format(HostRun.Text(101), "Healing Potion", 2));
            game.Click("MessageBox/m_OkBtn");
            // the server's word of the call: the next call in GameConfig 100's hour
            string hour = string.Format(HostRun.Text(30092), 59, 0);
            // Either the full 60 minutes or any time in the 59th minute is accepted. The prefix
            // drops the last two characters of the 59-minute text so a countdown that has already
            // ticked still matches.
            game.Until(() => game.Label("GangBossUI/m_WaitCallCDTime") == string.Format(HostRun.Text(30092), 60, 0)
                || game.Label("GangBossUI/m_WaitCallCDTime").StartsWith(hour.Substring(0, hour.Length - 2)));
            game.Click("GangBossUI/m_FightBtn");
            // The fight is entered only once the PvP scene is loaded, its controls show and the
            // ready overlay is gone.
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl") && !game.Shows("Camera2D/Ready"), 30f);
            // the blows on the boss count on the fight's rank panel
            PvpJobsTests.HitTheBoss(game);
            // once the fight is over, its fighter takes the boss's fight awards
            run.Server.State.Gangs[0].BossCallTime -= 1800;
            game.Click("ExitBtn");
            game.Until(() => game.Level == "GameHall" && game.Shows("GangBtn"), 30f);
            game.Click("GangBtn");
            // Reopening the gang goes straight to its home, whose level label confirms the
            // server's gang was loaded again.
            game.Until(() => game.Label("GangMain/lblLevel") == "2", 30f);
            game.Click("GangMain/ActivityBtn");
            game.Until(() => game.Shows("GangActivity/ActivityUI/BtnList/Activity_Item_Cell_0"));
            game.Click("GangActivity/ActivityUI/BtnList/Activity_Item_Cell_0");
            game.Click("GangActivity/ActivityUI/m_EnterBtn");
            game.Until(() => game.Shows("GangBossUI/m_GainBtn"));
            game.Click("GangBossUI/m_GainBtn");
            // The count of 4 includes the two potions from the call award along with the fight
            // awards.
            game.Until(() => BagArea.CountItems(run.Server.State.Gangs[0].Members[0].Role, BagJobsTests.Potion) == 4);
        }
    }

    [Fact]
    public void AMemberEntersTheDungeonHisGangsLevelOpens()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InGangActivities(run);
            // Activity cell 1 is the dungeon. Its first scene shows 0 of 0 and costs 0 stamina,
            // and entering puts the role in scene 9101.
            game.Click("GangActivity/ActivityUI/BtnList/Activity_Item_Cell_1");
            game.Click("GangActivity/ActivityUI/m_EnterBtn");
            game.Until(() => game.Label("GangPveUI/Cell0/m_SceneName") == "Gang Cellar(0/0)" && game.Label("GangPveUI/m_CostTili") == HostRun.Text(7376) + ":0");
            game.Click("GangPveUI/EnterBtn");
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl") && !game.Shows("Camera2D/Ready"), 30f);
            Assert.Equal(9101, run.Server.State.Gangs[0].Members[0].Role.InScene);
        }
    }

    /// <summary>
    /// A founded gang raised to level 2, whose home then shows the activity button: the gang's
    /// activities.
    /// </summary>
    static HostGame InGangActivities(HostRun run)
    {
        // Founds Lions, writes enough experience on the server, then levels up; the activity
        // button only appears at level 2.
        HostGame game = InGangScene(run);
        Found(game, "Lions");
        run.Server.State.Gangs.Find(g => g.Name == "Lions").Exp = 1000;
        game.Click("GangMain/LevelUpBtn");
        game.Until(() => game.Shows("GangMain/ActivityBtn"));
        game.Click("GangMain/ActivityBtn");
        game.Until(() => game.Shows("GangActivity/ActivityUI/BtnList/Activity_Item_Cell_0"));
        return game;
    }

    [Fact]
    public void AMemberBuysFromTheGangShopWithContributionAndRestocksItWithDiamonds()
    {
        // The role starts with 10 diamonds, exactly what the restock in this test uses up.
        using (HostRun run = new HostRun("--new-role-diamonds", "10"))
        {
            HostGame game = InGangScene(run);
            Found(game, "Lions");
            game.Click("GangMain/ShopBtn");
            game.Until(() => game.Label("GangShop/ShopCell/m_ItemExpend") == "20");
            game.Click("GangShop/ShopCell");
            game.Click("ToolTips/Move/TooltipsButton222");
            // The potion costs 20 contribution and the new member has none, so the first purchase
            // is refused.
            game.Until(() => game.ShowsText(HostRun.Text(GangArea.ErrorContribution)));

            // a prayer gives the 20 contribution the potion costs
            game.Click("GangMain/PrayBtn");
            game.Click("GangPray/BtnPray");
            game.Until(() => game.Label("GangPray/Mycon") == "20");
            game.Click("GangPray/CloseBtn");
            game.Click("GangMain/ShopBtn");
            game.Click("GangShop/ShopCell");
            game.Click("ToolTips/Move/TooltipsButton222");
            // After the purchase the cell's price label changes to text 3039, and all 20
            // contribution is spent.
            game.Until(() => game.Label("GangShop/ShopCell/m_ItemExpend") == HostRun.Text(3039));
            Assert.Equal(0, run.Server.State.Gangs[0].Members[0].Contribution);

            game.Click("GangShop/RefreshBtn");
            game.Click("MessageBox/m_OkBtn");
            // The diamond restock brings back the cell's price of 20 and leaves the role with 0
            // diamonds.
            game.Until(() => game.Label("GangShop/ShopCell/m_ItemExpend") == "20");
            Assert.Equal(0, run.Server.State.Gangs[0].Members[0].Role.Diamond);
        }
    }

    [Fact]
    public void AMemberJoinsTheGangBattleFightsTheGangItIsPairedWithAndTakesItsPoints()
    {
        // The player's role starts at level 10, and one other role with its own gang gives the
        // battle an opponent.
        using (HostRun run = new HostRun("--new-role-level", "10", "--other-roles", "1", "--other-gangs", "1"))
        {
            HostGame game = InGangActivities(run);
            game.Click("GangActivity/ActivityUI/BtnList/Activity_Item_Cell_2");
            // The description of activity cell 2 is checked on the list before entering.
            Assert.Equal(HostRun.Text(30061), game.Label("ActivityUI/BtnList/Activity_Item_Cell_2/mDescLbl"));
            game.Click("GangActivity/ActivityUI/m_EnterBtn");
            game.Until(() => game.Level == "GangGvG" && game.Label("GangGvGUI/Members/State/Label") == "Waiting", 30f);
            game.Click("GangGvGUI/Tab1");
            game.Until(() => game.Shows("GangGvGUI/Page1") && !game.Shows("GangGvGUI/Page0"));
            game.Click("GangGvGUI/JoinBtn");
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl"), 30f);
            // the gang it meets (the other role's) on the field: one a side, till the wait before the fight ends
            game.Until(() => game.Label("UIGangGvGBattleDetail/Friends") == "1" && game.Label("UIGangGvGBattleDetail/Enemies") == "1" && !game.Shows("UIGangGvGReliveWaiting"));
            game.Attack(() => game.Shows("PVPSummarys/WinWindow"));
            // The win window alone is not enough: the server must also have removed the battle
            // from GvgBattles.
            game.Until(() => game.Shows("PVPSummarys/WinWindow") && run.Server.State.GvgBattles.Count == 0);
            game.Click("Camera/ExitBtn");
            game.Until(() => game.Shows("SevenPKTips/LeftBtn"));
            game.Click("SevenPKTips/LeftBtn");
            // Back in the lobby, the join button has become the prize button (text 69) and the
            // rank shows one kill.
            game.Until(() => game.Level == "GangGvG" && game.Label("GangGvGUI/mJoinOrTakePrizeBtnLbl") == HostRun.Text(69) && game.Label("GangGvGUI/Rank/Kill") == "1", 30f);

            // the prize: the day's won battle and the first place in kills, for ArenaAward's points
            game.Click("GangGvGUI/JoinBtn");
            // The award is 20 points for the won battle and 30 for first place in kills. Together
            // that is 50, which the assert after taking them checks on the role.
            game.Until(() => game.Label("RewardGetUI/List/Row/Won") == string.Format(HostRun.Text(47362), 1, 20) && game.Label("RewardGetUI/Rank") == string.Format(HostRun.Text(47366), 30));
            game.Click("RewardGetUI/TakeBtn");
            game.Until(() => game.Label("GangGvGUI/mJoinOrTakePrizeBtnLbl") != HostRun.Text(69));
            Role me = run.Server.State.Gangs.Find(g => g.Name == "Lions").Members[0].Role;
            Assert.Equal(50, me.GvgPoint);
            // the lobby's exchange: the battle points' shop (shop 17) with its points
            game.Click("GangGvGUI/ExchangeBtn");
            game.Until(() => game.ShowsText(string.Format(HostRun.Text(47318), 50)) && game.Do("dump").Contains("Badge of Valour"));
        }
    }

    [Fact]
    public void ALeaderBidsForACityAboveTheHighestBidAndFightsForItOnceItsBattleOpens()
    {
        // The battle opens in 3600 seconds, so the auction's countdown starts in its 59th minute.
        using (HostRun run = new HostRun("--other-roles", "1", "--other-gangs", "1", "--territory-battle-in", "3600"))
        {
            HostGame game = InGangActivities(run);
            game.Click("GangActivity/ActivityUI/BtnList/Activity_Item_Cell_3");
            OpenCity(game);
            Assert.Equal("Stone Ford", game.Label("GangCityUI/Auction/cityName"));
            // the time left till the battle opens, from the server's, counting down
            game.Until(() => (game.Label("GangCityUI/Auction/Time") ?? "").StartsWith("00:59:"));
            // above the other gang's bid of the city's Money
            Assert.Equal("1001", game.Label("GangCityUI/Auction/Input"));
            // Bidding 1200 puts Lions first and moves the suggested bid to one above it, 1201. The
            // later 1100 is below the highest bid and is refused.
            Bid(game, "1200");
            game.Until(() => game.Label("Auction/Ranks/AuctionRanking-1/gang_name") == "Lions" && game.Label("GangCityUI/Auction/Input") == "1201");
            Bid(game, "1100");
            game.Until(() => game.ShowsText(HostRun.Text(TerritoryArea.ErrorBidTooLow)));

            // the battle opens (its hour not waited for): the city's field, the two bidders' members on it
            Role brom = run.Server.State.CreateOtherRole("Brom", 12);
            run.Server.State.GangJoin(run.Server.State.Gangs.Find(g => g.Name == "Lions"), brom);
            run.Server.State.TerritoryOpenBattle();
            game.Until(() => game.Label("GangCityUI/m_BidBtnText") == HostRun.Text(7079));
            game.Click("GangCityUI/Auction/IntoFightBtn");
            game.Until(() => game.Level == "GangBattle" && game.Label("LeaveFriends/lbl_num") == "Friends 2/2" && game.Label("LeaveEnemys/lbl_num") == "Enemies 1/1", 30f);

            // before the fight the leader puts a member off the field
            game.Click("GangBattle/MemeberBtn");
            game.Until(() => game.ShowsText("Brom"));
            // Putting Brom off the field leaves one fighter a side (1/1 and 1/1).
            game.Click("MemberUI/List/MemberLine/KillOffBtn");
            game.Until(() => game.Label("LeaveFriends/lbl_num") == "Friends 1/1" && !game.ShowsText("Brom"));

            // a tap on the field's ground walks the leader toward it, up to the edge of his camp's side before the fight
            // (its B_Range, 1400-2000, less the 20 a fighter keeps from an edge)
            game.Click("Near/Ground");
            // FighterX > 0 shows the client placed the fighter, and WalkedTo checks the server saw
            // him stop near x 1420.
            game.Until(() => FighterX(game) > 0f && WalkedTo(run.Server.State.TerritoryBattles[1], 1420f, 200f));

            // the wait's time runs out (not waited for): the fight's five minutes, the other gang's fighter on the field
            TerritoryBattle battle = run.Server.State.TerritoryBattles[1];
            // Setting the phase and pulling FightAt back by the ready time ends the wait at once;
            // the fight timer then shows under five minutes with two fighters drawn.
            battle.Phase = TerritoryArea.BattleCountDown;
            battle.FightAt -= TerritoryArea.ReadySeconds;
            game.Until(() => (game.Label("GangBattle/RemindLbl") ?? "").StartsWith("00:04:") && System.Linq.Enumerable.Count(game.Do("dump").Split('\n'), l => l == "CityPlayer(Clone)") == 2);

            // so does the fight's: the side with more on the field holds the city
            battle.FightAt -= TerritoryArea.FightSeconds;
            game.Until(() => game.Label("SummaryUI/Award") == "Healing Potion + 1");
            // City 1's owner is now Lions.
            Assert.Equal("Lions", run.Server.State.TerritoryOwners[1].Name);
            game.Click("SummaryUI/ExitBtn");
            game.Until(() => game.Level == "GameHall", 30f);
        }
    }

    [Fact]
    public void OnceTheWarIsReadyAMemberSupportsABiddingGangOnce()
    {
        // The war becomes ready one second in, so supporting is open as soon as the auction panel
        // shows.
        using (HostRun run = new HostRun("--other-roles", "1", "--other-gangs", "1", "--territory-battle-in", "3600", "--territory-ready-in", "1"))
        {
            HostGame game = InGangActivities(run);
            game.Click("GangActivity/ActivityUI/BtnList/Activity_Item_Cell_3");
            OpenCity(game);
            // Icon0 chooses the first bidder, which is the gang the options made first, Gangs[0].
            game.Click("GangCityUI/Auction/Icon0");
            game.Click("GangSupport/SupportBtn");
            game.Until(() => game.Label("GangCityUI/Auction/SupportLbl") == "You support " + run.Server.State.Gangs[0].Name + ".");
            // City 1's support list holds a single entry after one support.
            Assert.Single(run.Server.State.TerritorySupports[1]);
        }
    }

    [Fact]
    public void AMemberWhoseSupportedGangWonTheCityTakesTheSupportAward()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InGangActivities(run);
            Role me = run.Server.State.Gangs[0].Members[0].Role;
            // he supported his gang for the city, and its battle is over: the gang holds it
            run.Server.State.TerritorySupportsOf(1)[me] = run.Server.State.Gangs[0];
            run.Server.State.TerritoryOwners[1] = run.Server.State.Gangs[0];
            game.Click("GangActivity/ActivityUI/BtnList/Activity_Item_Cell_3");
            game.Click("GangActivity/ActivityUI/m_EnterBtn");
            game.Until(() => !string.IsNullOrEmpty(game.Label("GangCityUI/m_CityName")));
            game.Click("GangCityUI/Grid/Cell0");
            game.Until(() => game.Label("GangCityUI/m_OccupyGangName") == "Holder: [fff8e7]Lions[-]");
            long before = me.Money;
            game.Click("GangCityUI/SupportAwardBtn");
            // The support award pays 100 gold, and the role's money is checked against its value
            // before the claim.
            game.Until(() => game.Label("SupportAward/GangName") == "Lions" && game.Label("SupportAward/Income") == "Gold +100");
            game.Click("SupportAward/OKBtn");
            game.Until(() => game.ShowsText(HostRun.Text(7087)) && me.Money == before + 100);
            game.Click("SupportAward/CloseBtn");
            game.Until(() => !game.Shows("GangCityUI/SupportAward"));
            // the held city's panel: its award (WarDendfit's 5 Star Dust, the map's award cell)
            Assert.Equal("5", game.Label("GangCityUI/Awards/Award0/Count"));
            game.Click("GangCityUI/BidBtn");
            game.Click("Occupy/AwardBtn");
            game.Until(() => game.Shows("Occupy/CheckSpr") && me.Items.Exists(i => i.item_data.item_index == EquipJobsTests.StarDust && i.item_data.quantity == 5));
        }
    }

    /// <summary>
    /// The calendar's territory entry (its city of the day chosen), the first city and the map's bid button: the city's auction.
    /// </summary>
    static void OpenCity(HostGame game)
    {
        // Waits for the city map's name so the grid is loaded, then opens the first city's
        // auction; callers expect Stone Ford there.
        game.Click("GangActivity/ActivityUI/m_EnterBtn");
        game.Until(() => !string.IsNullOrEmpty(game.Label("GangCityUI/m_CityName")));
        game.Click("GangCityUI/Grid/Cell0");
        game.Click("GangCityUI/BidBtn");
        game.Until(() => game.Label("GangCityUI/Auction/cityName") == "Stone Ford");
    }

    /// <summary>
    /// Types the price, bids and confirms, but returns without waiting for the server's answer, so
    /// each caller waits for its own outcome.
    /// </summary>
    static void Bid(HostGame game, string price)
    {
        game.Type("GangCityUI/Auction/Input", price);
        game.Click("GangCityUI/Auction/BidBtn");
        game.Until(() => game.Shows("MessageBox/m_OkBtn"));
        game.Click("MessageBox/m_OkBtn");
    }
}

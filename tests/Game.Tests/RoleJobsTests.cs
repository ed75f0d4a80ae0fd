using System;
using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The role's own jobs (skills, titles, fashion) through the client's own screens, the
/// network and the server stand-in.
/// </summary>
public class RoleJobsTests
{
    public const int Fireball = 301;
    const int FrostBolt = 302;

    [Fact]
    public void ASkillGoesUpALevelForItsGoldAndWaitsForTheRolesLevel()
    {
        using (HostRun run = new HostRun("--new-role-gold", "100"))
        {
            HostGame game = run.InCity();
            game.Click("SkillupBtn");
            game.Until(() => game.Label("SkillUpResult/Money") == "30");
            game.Click("SkillUpBtn");
            game.Until(() => game.Label("SkillUpResult/Money") == "60");
            Assert.Equal(HostRun.Text(1005).Replace("{0}", "1"), game.Label("SkillUpResult/Level"));
            Role role = run.Server.State.Roles()[0];
            Assert.Equal(1, role.Skills.Find(k => k.skill_id == Fireball).level);
            Assert.Equal(70, role.Money);

            // the next level needs role level 2: the panel says so and sends nothing
            game.Click("SkillUpBtn");
            game.Until(() => game.ShowsText(HostRun.Text(1100)));
            Assert.Equal(70, role.Money);
        }
    }

    [Fact]
    public void TheSkillScreenRaisesASkillWithPointsAndPutsItOnTheBar()
    {
        using (HostRun run = new HostRun("--new-role-level", "40", "--new-role-items", SkillResetScroll + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("RoleSkillBtn");
            game.Until(() => game.Shows("SkillClass0") && game.Label("RoleSkillUI/m_SpNum") == "19");
            // the chosen skill's type (one effect line, the second hidden) and tip; the show's material takes its texture
            game.Until(() => game.Label("RoleSkillUI/Effect0") == "Active skill");
            Assert.Null(game.Label("RoleSkillUI/Effect1"));
            Assert.Contains("(Ranged)", game.Label("RoleSkillUI/TipLbl"));
            dynamic show = ((dynamic)game.Call("Host.GameHost", "Find", "RoleSkillUI/SkillShow")).GetComponent(game.GameType("SkillShowController"));
            Assert.Equal("skillShow", (string)show.mt.mainTexture.name);
            Assert.Equal("", game.Label("SkillClass0/Key"));
            Assert.Equal("[fff8e7]Fireball[-]", game.Label("SkillList/Grid/SkillCell/Name"));
            game.Click("RoleSkillUI/UpdateBtn");
            Role role = run.Server.State.Roles()[0];
            game.Until(() => game.ShowsText("Level up!") && role.Skills.Find(k => k.skill_id == Fireball)?.level == 1);
            game.Until(() => game.Label("SkillCell/Level") == "[ff6000]Lv 1/5[-]" && game.Label("RoleSkillUI/m_SpNum") == "14");
            // each level takes its StudySpCost, 5 points: two more, then the 4 left are too few
            game.Click("RoleSkillUI/UpdateBtn");
            game.Until(() => game.Label("RoleSkillUI/m_SpNum") == "9");
            game.Click("RoleSkillUI/UpdateBtn");
            game.Until(() => game.Label("RoleSkillUI/m_SpNum") == "4");
            game.Click("RoleSkillUI/UpdateBtn");
            game.Until(() => game.ShowsText(HostRun.Text(RoleArea.ErrorSkillPoints)));
            game.Click("Bar/Slot0");
            game.Until(() => game.Label("SkillClass0/Key") == "1" && game.Label("SkillClass0/Name") == "Fire");
            // the second class's Frost Bolt on key 2; the first class's cell dragged onto its place swaps their places and keys
            game.Click("SkillClass1");
            game.Click("RoleSkillUI/UpdateBtn");
            game.Until(() => game.Label("SkillCell/Name") == "[fff8e7]Frost Bolt[-]" && game.Label("SkillCell/Level") == "[ff6000]Lv 1/5[-]");
            game.Click("Bar/Slot1");
            game.Until(() => game.Label("SkillClass1/Key") == "2");
            Assert.Equal("", game.Do("drag SkillClass0 SkillClass1"));
            game.Until(() => game.Label("SkillClass0/Key") == "2" && game.Label("SkillClass1/Key") == "1");
            Assert.Equal(1, role.Skills.Find(k => k.skill_id == Fireball).pos);
            Assert.Equal(0, role.Skills.Find(k => k.skill_id == FrostBolt).pos);

            // the reset button offers the scroll the bag holds; the server takes it, the skill learned with points
            // comes off the bar and its points come back
            game.Click("RoleSkillUI/ResetBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => BagArea.CountItems(role, SkillResetScroll) == 0);
            game.Until(() => role.Skills.Find(k => k != null && k.skill_id == Fireball) == null);
            game.Until(() => game.Label("SkillClass0/Key") == "" && game.Label("RoleSkillUI/m_SpNum") == "19");
        }
    }

    [Fact]
    public void ASkillPutOnTheBarIsCastInAStageFromItsButtonAndHitsTheWolves()
    {
        // level 11: the 5 points the skill's learning takes
        using (HostRun run = new HostRun("--new-role-level", "11"))
        {
            HostGame game = run.InCity();
            game.Click("RoleSkillBtn");
            game.Until(() => game.Shows("SkillClass0"));
            game.Click("RoleSkillUI/UpdateBtn");
            game.Until(() => game.ShowsText("Level up!"));
            // the first key stays empty: the new skill's flash finds its button past it and the fight goes on
            game.Click("Bar/Slot1");
            game.Until(() => game.Label("SkillClass0/Key") == "2");
            game.Click("BattleBtn");
            game.Until(() => game.Shows("BattleMap/Pages/Page/Flags/Flag5"));
            game.Click("Flag5");
            game.Until(() => game.Shows("BattleMap/SceneUI/m_EnterButton"));
            game.Click("SceneUI/m_EnterButton");
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl") && !game.Shows("Camera2D/Ready"), 30f);
            // the wolves come at the role; one tap on the skill's button as they reach it
            game.Do("wait 2");
            game.Click("AttackSkill1");
            game.Until(() => WolvesHit(game) && game.Shows("DamageNum"));
            game.Attack(() => !game.Shows("Attackstick"));
            game.Until(() => game.Label("SummaryUI/Win/Panel/BattleKillNumLabel") == "2");
        }
    }

    /// <summary>
    /// Whether a monster of the battle (its enemy group, 1) has lost a skill's blow: the Mage's 50 magic attack
    /// (Players' MagicAttack) less the luck's tenth, not the 1 a zero damage is raised to.
    /// </summary>
    static bool WolvesHit(HostGame game)
    {
        dynamic scene = game.GameType("SceneControl").GetField("mSelf").GetValue(null);
        foreach (dynamic model in scene.mAllModelGoDic.Values)
        {
            if (model.GroupType == 1 && model.CUnderAttack.Life <= 255) return true;
        }
        return false;
    }

    public const int SkillResetScroll = 10120;

    [Fact]
    public void AResetScrollFromTheBagTakesBackTheSkillsLearned()
    {
        using (HostRun run = new HostRun("--new-role-level", "2", "--new-role-gold", "100", "--new-role-items", SkillResetScroll + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("SkillupBtn");
            game.Until(() => game.Label("SkillUpResult/Money") == "30");
            game.Click("SkillUpBtn");
            game.Until(() => game.Label("SkillUpResult/Money") == "60");
            game.Click("SkillUpBtn");
            game.Until(() => game.Label("SkillUpResult/Level") == HostRun.Text(1005).Replace("{0}", "2"));

            game.Click("BagBtn");
            game.Until(() => game.Shows("BaseRowCell/Cell0#0"));
            game.Click("BaseRowCell/Cell0#0");
            game.Until(() => game.Shows("TooltipsButton203"));
            game.Click("TooltipsButton203");
            game.Until(() => game.Shows("m_OkBtn"));
            game.Click("m_OkBtn");
            Role role = run.Server.State.Roles()[0];
            // the server's thread clears and refills the list: a skill of a StudySpCost is taken back
            game.Until(() => role.Skills.Find(k => k != null && k.skill_id == Fireball) == null);
            Assert.Equal(0, BagArea.CountItems(role, SkillResetScroll));
            // the open skill page shows the new level the reset's answer brings
            game.Until(() => game.Label("Skills/Skill0/Level") == "0");
            game.Click("Skills/Skill0");
            game.Until(() => game.Label("SkillUpResult/Level") == HostRun.Text(1005).Replace("{0}", "0"));
        }
    }

    [Fact]
    public void ACostumeOfTheClassIsBoughtForDiamondsAndWornInBattleAndADearerOneSaysWhatIsMissing()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "150"))
        {
            HostGame game = run.InCity();
            game.Click("PersonBtn");
            game.Until(() => game.Shows("RoleUI/Btns/FashionBtn"));
            game.Click("RoleUI/Btns/FashionBtn");
            game.Until(() => game.Label("Fashion/Name") == "Starry Robe");
            Assert.Equal("50", game.Label("Fashion/Cost/Price"));
            game.Click("FashionLeftCell#2");
            game.Until(() => game.Label("Fashion/Name") == "Sage Armour");
            Assert.Equal("Buy", game.Label("BuyBtn/Label"));
            game.Click("BuyBtn");
            Role role = run.Server.State.Roles()[0];
            game.Until(() => game.Label("Wear/BattleBtn/Label") == HostRun.Text(46604));
            Assert.Equal(50, role.Diamond);
            game.Click("Wear/BattleBtn");
            game.Until(() => game.Label("Wear/BattleBtn/Label") == HostRun.Text(46605));
            Assert.Equal(1005, role.FashionBattleId);

            game.Click("FashionLeftCell#1");
            game.Until(() => game.Label("Fashion/Name") == "Moon Robe");
            game.Click("BuyBtn");
            game.Until(() => game.Shows("m_OkBtn"));
            Assert.Contains("m_LabelMessage \"" + HostRun.Text(40200) + "80", game.Do("dump"));
            Assert.DoesNotContain(1004, role.Fashions);
        }
    }

    /// <summary>
    /// C04: a role of level 10 has earned the Veteran title (its condition, the level) and wears it;
    /// an unearned title shows its progress (the stages passed).
    /// </summary>
    [Fact]
    public void TheTitleScreenListsAnEarnedTitleWhichIsWorn()
    {
        using (HostRun run = new HostRun("--new-role-level", "10"))
        {
            HostGame game = run.InCity();
            game.Click("TitleBtn");
            game.Until(() => game.Label("TitleSort/Sort1/SortName") == "Honour" && TitlesHeld(game) == 1);
            game.Click("TitleSort/Sort1");
            game.Until(() => game.Shows("Page/ConfirmBtn"));
            Assert.Equal("Veteran", game.Label("Page/FromLbl"));
            Assert.Equal("Earned 1/3", game.Label("Page/TitleNumLbl"));
            game.Click("Page/LeftCellParent/TitleCell#1");
            game.Until(() => game.Shows("Page/CountLbl") && game.Label("Page/CountLbl").Contains("Progress: ") && game.Label("Page/CountLbl").Contains("2/5"));
            Assert.False(game.Shows("Page/ConfirmBtn"));
            game.Click("Page/LeftCellParent/TitleCell#0");
            game.Click("Page/ConfirmBtn");
            game.Until(() => !game.Shows("Page/ConfirmBtn") && game.Shows("TitleCell/TitleOnUse"));
        }
    }

    /// <summary>
    /// C04: a title worn takes the place of the one worn of its sort (Newcomer and Veteran are both Honour), which is
    /// offered again.
    /// </summary>
    [Fact]
    public void ATitleWornTakesOffTheOneOfItsSort()
    {
        using (HostRun run = new HostRun("--new-role-level", "10", "--new-role-titles", "1"))
        {
            HostGame game = run.InCity();
            game.Click("TitleBtn");
            game.Until(() => TitlesHeld(game) == 2);
            game.Click("TitleSort/Sort1");
            game.Until(() => game.Shows("Page/ConfirmBtn"));
            game.Click("Page/ConfirmBtn");
            game.Until(() => game.Shows("TitleCell/TitleOnUse"));
            game.Click("Page/LeftCellParent/TitleCell#2");
            Assert.Equal("Newcomer", game.Label("Page/TitleOnShow/Name"));
            game.Click("Page/ConfirmBtn");
            game.Until(() => !game.Shows("Page/ConfirmBtn") && game.Shows("TitleCell/TitleOnUse") && !game.Shows("TitleCell/TitleOnUse#1"));
            game.Click("Page/LeftCellParent/TitleCell#0");
            game.Until(() => game.Shows("Page/ConfirmBtn"));
            // entered again, the role still wears it
            game.Click("OptionsBtn");
            game.Click("Main/ChangeRoleBtn");
            game.Until(() => game.Level == "LoginUI" && game.Shows("enterBtn"));
            game.Do("wait 2");
            game.Click("enterBtn");
            game.Until(() => game.Shows("ChooseRoleUI/StartBtn"));
            game.Do("wait 1");
            game.Click("ChooseRoleUI/StartBtn");
            game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 40f);
            game.Click("TitleBtn");
            game.Until(() => TitlesHeld(game) == 2);
            game.Click("TitleSort/Sort1");
            game.Until(() => game.Shows("TitleCell/TitleOnUse"));
        }
    }

    /// <summary>
    /// The titles the client holds once the server's list came (the screen shows none of it before a category opens).
    /// </summary>
    static int TitlesHeld(HostGame game)
    {
        object client = game.GameType("Client").GetProperty("Instance", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy).GetValue(null);
        return ((System.Collections.ICollection)client.GetType().GetField("TitleList").GetValue(client)).Count;
    }

    static HostGame InJobScreen(HostRun run)
    {
        HostGame game = run.InCity();
        game.Click("ChangeJobBtn");
        game.Until(() => game.Label("ChangeJobUI/Title") == "Mage");
        return game;
    }

    /// <summary>
    /// The screen's button, and the confirmation it asks for when it asks one.
    /// </summary>
    static void Transfer(HostGame game)
    {
        game.Click("TransferBtn");
        game.Do("wait 0.2");
        if (game.Shows("m_OkBtn"))
        {
            game.Click("m_OkBtn");
        }
    }

    [Fact]
    public void AnOldClassIsActivatedFreeAndSwitchingToItCostsDiamondsAndLogsOut()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "80"))
        {
            HostGame game = InJobScreen(run);
            Assert.Equal("Mage", game.Label("Jobs/Job2/State"));
            game.Click("Jobs/Job0");
            Assert.Equal("Swordswoman", game.Label("ChangeJobUI/Title"));
            Assert.Equal(HostRun.Text(46315), game.Label("ChangeJobUI/Cost"));
            game.Click("TransferBtn");
            game.Until(() => game.Label("Jobs/Job0/State") == "Swordswoman");
            Assert.Equal("Classes left to activate: 2", game.Label("ChangeJobUI/CanActivate"));
            Assert.Equal("20", game.Label("ChangeJobUI/Cost"));

            Transfer(game);
            game.Until(() => game.Level != "GameHall");
            Role role = run.Server.State.Roles()[0];
            Assert.Equal(1, role.Occupation);
            Assert.Equal(60, role.Diamond);
        }
    }

    [Fact]
    public void AClassIsRefusedBelowItsLevelAndASwitchWithoutItsDiamonds()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = InJobScreen(run);
            game.Click("Jobs/Job0");
            game.Click("TransferBtn");
            game.Until(() => game.Label("Jobs/Job0/State") == "Swordswoman");

            game.Click("Jobs/Job3");
            Assert.Equal("Needs [FF1E1E]level 10[-] and [6FFF21]VIP 0[-]", game.Label("ChangeJobUI/Condition"));
            Transfer(game);
            game.Until(() => game.Label("TishiCentre/Tips") == HostRun.Text(TransferArea.ErrorCondition));
            Assert.Equal("Locked", game.Label("Jobs/Job3/State"));

            game.Click("Jobs/Job0");
            Transfer(game);
            game.Until(() => game.Label("TishiCentre/Tips") == HostRun.Text(BagArea.ErrorNoDiamond));
            Assert.Equal(3, run.Server.State.Roles()[0].Occupation);
        }
    }

    [Fact]
    public void ABetterPieceThatComesInShowsItsHintWhoseButtonWearsIt()
    {
        using (HostRun run = new HostRun("--new-role-level", "2", "--new-role-items", BagJobsTests.WeaponChest + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("BagBtn");
            game.Until(() => game.Shows("BaseRowCell/Cell0#0"));
            game.Click("BaseRowCell/Cell0#0");
            game.Until(() => game.Shows("TooltipsButton203"));
            game.Click("TooltipsButton203");
            game.Until(() => game.Shows("EquipImproveHint/EquipBtn"));
            Assert.Equal("[ffff00]Combat power +20[-]", game.Label("EquipImproveHint/Power"));
            // the guide's hint box of better gear (O01)
            game.Until(() => game.Label("GuideHintBox/Title") == "Better gear");
            game.Click("EquipImproveHint/EquipBtn");
            game.Until(() => !game.Shows("EquipImproveHint"));
            Role role = run.Server.State.Roles()[0];
            game.Until(() => role.Items.Exists(i => i.item_data.item_index == BagJobsTests.SteelSword && BagArea.BagOf(i.item_slot) == BagArea.EquipBag));
        }
    }

    [Fact]
    public void TheCharacterPanelShowsTheRoleWithItsBagAndTurnsToItsAttributesAsTheServerSendsThem()
    {
        using (HostRun run = new HostRun("--new-role-quests", "1", "--new-role-items", BagJobsTests.Potion + ":3," + BagJobsTests.SteelSword + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("PersonBtn");
            game.Until(() => game.Shows("RoleUI/RoleEquipPage/Equip0") && game.Shows("RoleUI/MainBag/Bag/Table/BaseRowCell/Cell0"));
            Assert.EndsWith(" " + game.Label("role_name_lbl").Replace("[fff8e7]", "").Replace(" [-]", ""), game.Label("RoleEquipPage/Name"));
            Assert.Equal("Lv1", game.Label("RoleEquipPage/Level"));
            Assert.Equal("3", game.Label("RoleUI/MainBag/Bag/Table/BaseRowCell/Cell0/Count"));
            Assert.Equal("2/40", game.Label("RoleUI/MainBag/Count"));
            Assert.Equal(HostRun.Text(8275), game.Label("RightBtn/Label"));
            game.Click("RoleUI/MainBag/Bag/Table/BaseRowCell/Cell0#0");
            game.Until(() => game.ShowsText("Healing Potion"));
            // a piece's Break up turns the left page to the resolve page, whose cancel turns it back
            game.Click("RoleUI/MainBag/Bag/Table/BaseRowCell/Cell1#0");
            game.Until(() => game.Label("TooltipsButton1/Label") == "Break up");
            game.Click("TooltipsButton1");
            game.Until(() => game.Label("RoleUI/EquipResolveFunctionUI/MoneyCostLabel") == "130" && !game.Shows("RoleUI/RoleEquipPage"));
            game.Click("CancleBtn");
            game.Until(() => game.Shows("RoleUI/RoleEquipPage/Equip0") && !game.Shows("RoleUI/EquipResolveFunctionUI"));

            game.Click("RightBtn");
            game.Until(() => game.Shows("RoleUI/RoleDetailUI/Life"));
            Assert.Equal("1000", game.Label("RoleDetailUI/Life"));
            Assert.Equal("50", game.Label("RoleDetailUI/PhysicsAttack"));
            Assert.Equal("0", game.Label("RoleDetailUI/DefDam"));
            Assert.Equal(HostRun.Text(8321), game.Label("RightBtn/Label"));
            game.Until(() => !game.Shows("RoleUI/MainBag"));

            game.Click("CloseBtn");
            game.Until(() => !game.Shows("MainUIPanel/Role"));
            // a reopened panel builds its pages again in place of the ones it destroys
            game.Click("PersonBtn");
            game.Do("wait 1");
            Assert.True(game.Shows("RoleUI/RoleEquipPage/Equip0") && game.Shows("RoleUI/RoleDetailUI/Life") && game.Shows("Role/RoleAvatar"));
        }
    }

    /// <summary>
    /// C06: quest 1's 100 exp, handed in at level 1, reaches the Exp row of level 1: the role goes up a
    /// level, in the hall's label, and the guide's hint box of that level shows; its tap opens the skills.
    /// </summary>
    [Fact]
    public void C06_AQuestsExpThatReachesTheLevelsExpRaisesTheHallsLevel()
    {
        using (HostRun run = new HostRun("--new-role-taken-quests", "1"))
        {
            HostGame game = run.InCity();
            game.Until(() => game.Shows("NPC/NPC#0"));
            Assert.Contains("Lv1 ", game.Label("role_level_lbl"));
            game.Click("NPC/NPC#0");
            game.Until(() => game.Shows("NpcDialog/m_OKBtn"));
            game.Click("NpcDialog/m_OKBtn");
            game.Until(() => game.Label("role_level_lbl").Contains("Lv2 "));
            // O01: the Guide row of a level up to 2 brings its hint box
            game.Until(() => game.Label("GuideHintBox/Title") == "Level up!");
            Assert.Equal("A new level may open new skills.", game.Label("GuideHintBox/Content"));
            game.Click("GuideHintBox/LinkBtn");
            game.Until(() => game.Shows("MainUIPanel/SkillupUI") && !game.Shows("GuideHintBox"));
        }
    }
}

/*
 * Drives a running game client against its host server through the later growth screens. Each test
 * seeds a new role through option pairs given to HostRun, enters the city, then clicks named UI
 * paths and waits on labels, visibility or shown text until the expected state appears. Server
 * state is read, and in places written, directly through run.Server.State, so many tests check
 * what the screen shows against the role the server holds. Text ids go through HostRun.Text, so
 * expected strings follow the loaded string table rather than being typed out. Every HostRun is
 * disposed by its using block when the test ends.
 */
using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// The last growth jobs (G08-G10, G13-G16) as a new player reaches them from the city with ./start: the
/// fairies' equipment and call setting, the wings' god light, the mercenaries' skills and potential, the constellations' levels, the Pandora box, the god weapons, the magic ring's gem break.
/// </summary>
public class GrowthLastJobsTests
{
    /// <summary>
    /// Seeds 20 diamonds and 30 star power. It moves to the Bull and back to the Ram to check both
    /// page arrows, then activates the Ram's formation and levels it until its cost passes what
    /// remains.
    /// </summary>
    [Fact]
    public void AFormationIsActivatedForItsDiamondsAndItsLevelUpWantsStarPower()
    {
        // Options come in name and value pairs; each pair sets one field of the new role the run
        // creates.
        using (HostRun run = new HostRun("--new-role-diamonds", "20", "--new-role-rune-star-power", "30"))
        {
            HostGame game = run.InCity();
            game.Click("StarBtn");
            game.Until(() => game.Level == "Star" && game.Shows("StarMainUI/NextStarBtn"));
            game.Click("StarMainUI/NextStarBtn");
            game.Until(() => game.Label("StarMainUI/m_TitleName") == "The Bull");
            game.Click("StarMainUI/PreStarBtn");
            game.Until(() => game.Label("StarMainUI/m_TitleName") == "The Ram");
            // Before activation the formation's button reads text 8312. The confirmed GoBtn
            // activates it, and the button then turns to text 6081.
            game.Click("ConsUpBtn");
            game.Until(() => game.Label("ConstellationUpCell/Label_Button") == HostRun.Text(8312));
            game.Click("GoBtn");
            game.Click("ConstellationTipsCell(Clone)/OkBtn");
            game.Until(() => game.Label("ConstellationUpCell/Label_Button") == HostRun.Text(6081));
            // The active count (47658 with 1 and 1) and the level-up cost are read only after
            // activation. The cost of 30 star power is exactly the seeded amount.
            Assert.Equal(string.Format(HostRun.Text(47658), 1, 1), game.Label("ConstellationUpUI/Label_ActiveCons"));
            Assert.Equal(string.Format(HostRun.Text(47669), 30), game.Label("ConstellationUpCell/Label_Cost"));
            // Cancelling the tip first shows that it closes without spending. The next GoBtn's tip
            // previews the level change as "10 (+5)" before it is confirmed.
            game.Click("ConstellationTipsCell(Clone)/CancelBtn");
            game.Click("GoBtn");
            Assert.Equal("10 (+5)", game.Label("ConstellationTipsCell/Label_UpDescRight"));
            game.Click("ConstellationTipsCell(Clone)/OkBtn");
            // Trace: 30 star power seeded, the first level-up spends 30 and leaves 0, so the next
            // cost shown is 60.
            game.Until(() => game.Label("ConstellationUpCell/Label_Cost") == string.Format(HostRun.Text(47669), 60));
            // With 0 left against a cost of 60, this level-up is refused and the screen shows text
            // -201404.
            game.Click("GoBtn");
            game.Click("ConstellationTipsCell(Clone)/OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(-201404)));
        }
    }

    /// <summary>
    /// Seeds one god weapon and two of item 62001. Item options read id:count, with an optional
    /// third field for the slot.
    /// </summary>
    [Fact]
    public void AGodSoulIsInlaidIntoTheWeaponsOnlyHoleASecondIsRefusedAndTheFirstUnloaded()
    {
        using (HostRun run = new HostRun("--new-role-god-weapons", "1", "--new-role-items", "62001:2"))
        {
            HostGame game = run.InCity();
            game.Click("GodWeaponBtn");
            game.Until(() => game.Level == "GodWeapon" && game.Label("Weapons/Weapon/Name") == "Dawn Blade");
            game.Click("Weapons/Weapon(Clone)");
            // The bag's first cell holds the stack of two, and the resonance label still shows its
            // base text 3124 because nothing is inlaid yet.
            game.Until(() => game.Label("Page0/Cell0/Count") == "2" && game.Label("WeaponBagUI/m_gongming") == HostRun.Text(3124));
            game.Click("Page0/Cell0");
            game.Until(() => game.Shows("TooltipsButton227"));
            game.Click("TooltipsButton227");
            // After the inlay, the label formats 3125 with 0 and 10, and the cell's count goes
            // blank. One soul is left, and a stack of one shows no count.
            game.Until(() => game.Label("WeaponBagUI/m_gongming") == string.Format(HostRun.Text(3125), 0, 10));
            Assert.Equal("", game.Label("Page0/Cell0/Count"));
            // A second inlay into the same weapon meets its single hole already filled. The server
            // answers ErrorHolesFull, and the bag keeps its one soul.
            game.Click("Page0/Cell0");
            game.Until(() => game.Shows("TooltipsButton227"));
            game.Click("TooltipsButton227");
            game.Until(() => game.ShowsText(HostRun.Text(GodWeaponArea.ErrorHolesFull)));
            // the hole's soul offers its unload, which takes it back to the bag
            game.Click("Souls/Soul(Clone)");
            game.Until(() => game.Shows("TooltipsButton230"));
            game.Click("TooltipsButton230");
            // Unloading returns the soul to the bag, so the cell reads 2 again and the label its
            // base text.
            game.Until(() => game.Label("Page0/Cell0/Count") == "2" && game.Label("WeaponBagUI/m_gongming") == HostRun.Text(3124));
        }
    }

    /// <summary>
    /// Three of item 60001 are placed at slot 0, so the stack appears in the box's bag cell 0.
    /// </summary>
    [Fact]
    public void ThreeRubiesSmeltIntoAFineRubyInThePandoraBoxAndAnEmptyBoxIsRefused()
    {
        using (HostRun run = new HostRun("--new-role-god-weapons", "1", "--new-role-items", "60001:3:0"))
        {
            HostGame game = run.InCity();
            game.Click("GodWeaponBtn");
            game.Until(() => game.Level == "GodWeapon" && game.Shows("Weapons/Weapon(Clone)"));
            game.Click("Weapons/Weapon(Clone)");
            game.Until(() => game.Shows("WeaponBagUI/BoxBtn"));
            game.Click("WeaponBagUI/BoxBtn");
            game.Until(() => game.Label("MagicBoxUI/Bag/Pages/Page0/Cell0/Count") == "3");
            // the box as the server holds it (empty: its value meets the standard of none, so a smelt asks first)
            game.Do("wait 1");
            // The first compose runs with every slot empty. After the confirm box is answered, the
            // server refuses with ErrorSmeltShort.
            game.Click("MagicBoxUI/ComposeBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(PandoraArea.ErrorSmeltShort)));
            game.Click("MagicBoxUI/Bag/Pages/Page0/Cell0");
            game.Until(() => game.Shows("TooltipsButton228"));
            // TooltipsButton228 moves the whole stack of three into Slot0, which then reads 3.
            game.Click("TooltipsButton228");
            game.Until(() => game.Label("MagicBoxUI/Slot0/Count") == "3");
            game.Click("MagicBoxUI/ComposeBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            // Three rubies smelt into one result item and leave the slot empty, with no count
            // shown.
            game.Until(() => game.Label("MagicBoxUI/Result/Count") == "1" && game.Label("MagicBoxUI/Slot0/Count") == "");
        }
    }

    /// <summary>
    /// Counts the role's separate stacks of the ruby index, not their quantity. Two stacks of two
    /// give 2, and one merged stack of four gives 1. The lock on the role keeps the count from
    /// running while the server reorders the list.
    /// </summary>
    static int RubyStacks(Role role)
    {
        lock (role)
        {
            return role.Items.Count(i => i.item_data.item_index == GrowthJobsTests.Ruby);
        }
    }

    /// <summary>
    /// Places two stacks of two rubies at slots 0 and 2, shown as bag cells 0 and 2. The box is
    /// reached through the battle list's BoxBtn instead of the weapon bag.
    /// </summary>
    [Fact]
    public void TheDungeonMapsBoxButtonOpensThePandoraBoxWhoseOrderMergesTheRubiesAndWhoseWeaponButtonLeadsBack()
    {
        using (HostRun run = new HostRun("--new-role-god-weapons", "1", "--new-role-items", "60001:2:0,60001:2:2"))
        {
            HostGame game = run.InCity();
            game.Click("GodWeaponBtn");
            game.Until(() => game.Level == "GodWeapon" && game.Shows("WeaponListUI/BattleBtn"));
            game.Click("WeaponListUI/BattleBtn");
            game.Until(() => game.Shows("ThroneBattleUI(Clone)/BoxBtn"));
            game.Click("ThroneBattleUI(Clone)/BoxBtn");
            game.Until(() => game.Label("MagicBoxUI/Bag/Pages/Page0/Cell0/Count") == "2" && game.Label("MagicBoxUI/Bag/Pages/Page0/Cell2/Count") == "2");
            // The run has no other roles, so the first server role is the one the client plays. It
            // is captured before TrimBtn so the wait can watch its stacks merge.
            Role role = run.Server.State.Roles()[0];
            game.Click("MagicBoxUI/TrimBtn");
            // the server sorts under the role's lock, so the items are counted under it too
            game.Until(() => RubyStacks(role) == 1 && game.Label("MagicBoxUI/Bag/Pages/Page0/Cell0/Count") == "4"
                && game.Label("MagicBoxUI/Bag/Pages/Page0/Cell2/Count") == "");
            // GhostGemBtn leaves the box. The test waits for the box to hide and the weapon list
            // to show again.
            game.Click("MagicBoxUI/GhostGemBtn");
            game.Until(() => !game.Shows("MagicBoxUI") && game.Shows("WeaponListUI/Weapons/Weapon(Clone)"));
        }
    }

    /// <summary>
    /// Recruits with one item 60201, opens the Angel level's mercenary tabs, and reads the detail
    /// page of the mercenary being viewed.
    /// </summary>
    [Fact]
    public void TheBasePagesDetailButtonShowsTheViewedMercenarysAttributes()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            // The dump shows two recruit buttons before recruiting and one after, so the wait
            // proves the recruit went through before the screen is left.
            game.Until(() => RecruitButtons(game) == 2);
            game.Click("Grid/Cell/RecruitBtn#0");
            game.Until(() => RecruitButtons(game) == 1);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("Mercenary/Tabs/Tab1"));
            game.Click("Mercenary/Tabs/Tab1");
            game.Until(() => game.Shows("Page1/DetailBtn"));
            game.Click("Page1/DetailBtn");
            // the battle attributes the stand-in gives a recruit (none yet)
            game.Until(() => game.Label("MercenaryDetailUI/Life") == "0");
        }
    }

    /// <summary>
    /// Counts dump lines whose trimmed text is exactly "RecruitBtn". Trimming ignores the dump's
    /// indentation, and longer paths that only contain the name do not match.
    /// </summary>
    static int RecruitButtons(HostGame game)
    {
        return game.Do("dump").Split('\n').Count(l => l.Trim() == "RecruitBtn");
    }

    /// <summary>
    /// Seeds 5 potential points, enough for one skill level but not two.
    /// </summary>
    [Fact]
    public void AMercenarysSkillRisesForPotentialPointsUntilTheyRunShort()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1", "--new-role-potential-points", "5"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => RecruitButtons(game) == 2);
            game.Click("Grid/Cell/RecruitBtn#0");
            game.Until(() => RecruitButtons(game) == 1);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("Mercenary/Tabs/Tab2"));
            game.Click("Mercenary/Tabs/Tab2");
            // The cost label 4/5 is green: the next level costs 4 and the role holds 5.
            game.Until(() => game.Label("Skills/Level") == "1/1" && game.Label("Skills/Cost") == "[6fff20]4/5[-]"
                && game.Label("Skills/Cell0/SkillName") == "Shield Bash");
            game.Click("Skills/LookBtn");
            game.Until(() => game.Label("SkillDisplayUI/Display/Title") == "Shield Bash");
            game.Click("Skills/UpdateBtn");
            // Trace: 5 minus 4 leaves 1, and the next level costs 6, so the label turns red as
            // 6/1.
            game.Until(() => game.Label("Skills/Level") == "2/1" && game.Label("Skills/Cost") == "[ff0000]6/1[-]");
            // With 1 point against a cost of 6, the second upgrade is refused with
            // ErrorPotentialPoints.
            game.Click("Skills/UpdateBtn");
            game.Until(() => game.ShowsText(HostRun.Text(MercenaryArea.ErrorPotentialPoints)));
        }
    }

    /// <summary>
    /// Seeds the recruit item and one book, item 60211, for the study page to use.
    /// </summary>
    [Fact]
    public void AMercenaryLearnsABooksSkillIntoHisPlacesAndLocksIt()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1,60211:1"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => RecruitButtons(game) == 2);
            game.Click("Grid/Cell/RecruitBtn#0");
            game.Until(() => RecruitButtons(game) == 1);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("Mercenary/Tabs/Tab4"));
            game.Click("Mercenary/Tabs/Tab4");
            game.Until(() => game.Shows("Study/LearnBtn"));
            game.Click("Study/LearnBtn");
            // The learn screen lists the book the bag holds, named Tome of Moonbeam.
            game.Until(() => game.Label("MercenaryStudySkillUI/m_ItemName") == "Tome of Moonbeam");
            // the bless screen closed and opened again lists her in one cell
            game.Click("BlessUI/CloseBtn");
            game.Click("AngelMainUI/BlessBtn");
            game.Until(() => game.Label("MercenaryStudySkillUI/m_ItemName") == "Tome of Moonbeam");
            Assert.True(game.Shows("List/Grid/Cell(Clone)#0") && !game.Shows("List/Grid/Cell(Clone)#1"));
            // the book's skill (its Para1) goes into his first free place
            game.Click("MercenaryStudySkillUI/UseBtn");
            game.Until(() => game.ShowsText("Lina learns Moonbeam.") && game.Label("Study/Cell0/m_SkillName") == "[6fff21]Moonbeam[-]");
            // The book is consumed: the server bag holds none of item 60211 after its use.
            Assert.Equal(0, BagArea.CountItems(run.Server.State.Roles()[0], 60211));
            game.Click("MercenaryStudySkillUI/CloseBtn");
            game.Click("Study/Cell0");
            // Locking the learned skill turns the button to Unlock and counts 1 of 2 locks used.
            game.Click("Study/LockBtn");
            game.Until(() => game.Label("Study/m_LockLbl") == "Unlock" && game.Label("Study/m_LockNum") == "1/2");
        }
    }

    /// <summary>
    /// Seeds 5 potential points and reaches the potential screen through the trial screen instead
    /// of a tab.
    /// </summary>
    [Fact]
    public void AMercenarysPotentialRisesFromTheTrialScreenForItsPoints()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1", "--new-role-potential-points", "5"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => RecruitButtons(game) == 2);
            game.Click("Grid/Cell/RecruitBtn#0");
            game.Until(() => RecruitButtons(game) == 1);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("Mercenary/Tabs/Tab2"));
            game.Click("Mercenary/Tabs/Tab2");
            game.Until(() => game.Shows("Skills/TrialBtn"));
            game.Click("Skills/TrialBtn");
            game.Until(() => game.Shows("MercenaryTrialUI(Clone)/PotentialBtn"));
            game.Click("MercenaryTrialUI(Clone)/PotentialBtn");
            // The potential starts at 0 of 3 levels with all 5 points left, and its next level
            // would add Life+50.
            game.Until(() => game.Label("MercenaryPotentialUI/m_PotentialNum") == "0/3"
                && game.Label("MercenaryPotentialUI/m_PotentialLeft") == "5");
            Assert.Equal("Life+50", game.Label("MercenaryPotentialUI/m_PotentialAdd"));
            // One upgrade spends one point. The level goes from 0/3 to 1/3, the points from 5 to
            // 4, success text 12106 shows, and the preview moves from Life+50 to Life+100.
            game.Click("MercenaryPotentialUI(Clone)/UpdateBtn");
            game.Until(() => game.Label("MercenaryPotentialUI/m_PotentialNum") == "1/3"
                && game.Label("MercenaryPotentialUI/m_PotentialLeft") == "4" && game.ShowsText(HostRun.Text(12106)));
            Assert.Equal("Life+100", game.Label("MercenaryPotentialUI/m_PotentialAdd"));
            // Choosing Potential_4 switches the page to Physical Defence, whose own count starts
            // again at 0/3, so levels are kept for each potential.
            game.Click("MercenaryPotentialUI(Clone)/Potential_4");
            game.Until(() => game.Label("MercenaryPotentialUI/m_PotentialName") == "Physical Defence" && game.Label("MercenaryPotentialUI/m_PotentialNum") == "0/3");
        }
    }

    /// <summary>
    /// Seeds VIP level 3, which the quick duel button relies on, plus the recruit item.
    /// </summary>
    [Fact]
    public void AMercenaryTrialFightsARandomMercenaryAndItsEndUsesATrial()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1", "--new-role-vip", "3"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => RecruitButtons(game) == 2);
            game.Click("Grid/Cell/RecruitBtn#0");
            game.Until(() => RecruitButtons(game) == 1);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("Mercenary/Tabs/Tab2"));
            game.Click("Mercenary/Tabs/Tab2");
            game.Until(() => game.Shows("Skills/TrialBtn"));
            // the page's Start has read the quality trials open from (GameConfig's ninth row, by position)
            game.Do("wait 1");
            game.Click("Skills/TrialBtn");
            game.Until(() => game.Shows("MercenaryTrialUI(Clone)/MatchBtn"));
            Role role = run.Server.State.Roles()[0];
            // a VIP 3's quick duel: the client settles it by power, a trial used, no fight
            game.Click("MercenaryTrialUI(Clone)/QuickVsBtn");
            // The quick duel counts on the server: MercenaryTrials reaches 1 within a longer limit
            // of 30f, and the level is checked next to confirm no scene change happened.
            game.Until(() => role.MercenaryTrials == 1 && game.Shows("PVPSummarys(Clone)"), 30f);
            Assert.Equal("Angel", game.Level);
            // MatchBtn starts a real fight, unlike the quick duel, so the test waits for the PvP
            // scene and its mercenary object.
            game.Click("MercenaryTrialUI(Clone)/MatchBtn");
            // the async PvP scene with the two mercenaries (Mercenary_Rorm's QuoteMonsterID rows); leaving it loses
            game.Until(() => game.Level == "PvPScene" && game.Shows("Players/Mercenary"), 30f);
            // Leaving the fight returns to the hall, and the server counts a second trial, so a
            // left fight still uses one.
            game.Click("ExitBtn");
            game.Until(() => game.Level == "GameHall" && role.MercenaryTrials == 2, 30f);
        }
    }

    /// <summary>
    /// Two of item 60301 awaken the first fairy before the call settings are opened.
    /// </summary>
    [Fact]
    public void AnAwakeFairyFollowsAndIsCalledAtThePlaceChosen()
    {
        using (HostRun run = new HostRun("--new-role-items", "60301:2"))
        {
            HostGame game = run.InCity();
            game.Click("FairyBtn");
            game.Until(() => game.Shows("FairyMainUI/Grid/Cell/m_UnlockParent"));
            game.Click("Grid/Cell");
            game.Until(() => game.Shows("FairyPreviewUI/Btn"));
            game.Click("FairyPreviewUI/Btn");
            game.Until(() => game.Shows("Grid/Cell/m_EquipList") && !game.Shows("FairyPreviewUI"));
            game.Click("FairyMainUI/CallBtn");
            // Before calling, the call button reads 47017, and the cell lists the fairy's skill
            // after text 12060.
            game.Until(() => game.Label("FairyCallSettingUI/CallBtn/Label") == HostRun.Text(47017)
                && game.Label("FairyCallSettingUI/Grid/Cell/m_SkillName") == HostRun.Text(12060) + ":Moonbeam");
            game.Click("FairyCallSettingUI/CallBtn");
            // the called fairy follows the role in the city, and goes at the call-off
            game.Until(() => game.Label("FairyCallSettingUI/CallBtn/Label") == HostRun.Text(47122) && game.Shows("Fairy(Clone)"));
            // SetBtn opens the place picker. Choosing Pos2 writes 2 into the skill order label
            // after text 47131.
            game.Click("FairyCallSettingUI/SetBtn");
            game.Until(() => game.Shows("SetBtn/Pos2"));
            game.Click("SetBtn/Pos2");
            game.Until(() => game.Label("FairyCallSettingUI/Grid/Cell/m_SkillOrder") == HostRun.Text(47131) + "2");
            // the place it holds takes no tap: the picker stays open
            game.Click("FairyCallSettingUI/SetBtn");
            game.Until(() => game.Shows("SetBtn/Pos3"));
            game.Click("SetBtn/Pos2");
            game.Do("wait 1");
            // Pos3 still showing after the wait proves that tapping the held place left the picker
            // open.
            Assert.True(game.Shows("SetBtn/Pos3"));
            // A second CallBtn dismisses the fairy: the label returns to 47017, and the
            // Fairy(Clone) object leaves the city.
            game.Click("FairyCallSettingUI/CallBtn");
            game.Until(() => game.Label("FairyCallSettingUI/CallBtn/Label") == HostRun.Text(47017) && !game.Shows("Fairy(Clone)"));
        }
    }

    /// <summary>
    /// Awakens a fairy with two of item 60301, then wears the veil, item 60311, from the fairy bag.
    /// </summary>
    [Fact]
    public void AFairyWearsTheVeilItsNextLevelAsksFromTheFairyBag()
    {
        // the Moon Veil into the fairy bag (bag 9, slot 9 << 12)
        using (HostRun run = new HostRun("--new-role-items", "60301:2,60311:1:36864"))
        {
            HostGame game = run.InCity();
            game.Click("FairyBtn");
            game.Until(() => game.Shows("FairyMainUI/Grid/Cell/m_UnlockParent"));
            game.Click("Grid/Cell");
            game.Until(() => game.Shows("FairyPreviewUI/Btn"));
            game.Click("FairyPreviewUI/Btn");
            game.Until(() => game.Shows("Grid/Cell/m_EquipList") && !game.Shows("FairyPreviewUI"));
            game.Click("Grid/Cell");
            game.Until(() => game.Shows("FairyUpdateUI/Equips/E0"));
            game.Click("FairyUpdateUI/Equips/E0");
            // Before wearing, the button reads text 201, and the count label shows one veil held.
            game.Until(() => game.Label("FairyEquipUI/Info/Btn/Label") == HostRun.Text(201)
                && game.Label("FairyEquipUI/Info/m_EquipCount") == string.Format(HostRun.Text(10631), 1));
            game.Click("FairyEquipUI/Info/Btn");
            game.Until(() => !game.Shows("FairyEquipUI"));
            // Reopened after wearing, the button reads text 4 and the count is 0, so the veil
            // moved from the bag onto the fairy.
            game.Click("FairyUpdateUI/Equips/E0");
            game.Until(() => game.Label("FairyEquipUI/Info/Btn/Label") == HostRun.Text(4)
                && game.Label("FairyEquipUI/Info/m_EquipCount") == string.Format(HostRun.Text(10631), 0));
            game.Click("FairyUpdateUI/ExtraAttrBtn");
            game.Until(() => game.Label("FairyExtraAttrUI/m_ExtralTitle") == HostRun.Text(47022));
            // PowerBtn leaves for the Angel level's bless screen with the fairy bag shown.
            game.Click("FairyUpdateUI/PowerBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("BlessUI/FairyBag"));
        }
    }

    /// <summary>
    /// Seeds wing level 3 and 10 diamonds, exactly one refresh's worth as traced below.
    /// </summary>
    [Fact]
    public void ABurningGodLightIsCollectedForItsFeathersOnceADayAndARefreshRelightsThemMarkedTreble()
    {
        using (HostRun run = new HostRun("--new-role-wing-level", "3", "--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            // the light button shows once a wing map is redeemed
            run.Server.State.Roles()[0].WingBarriersPassed.Add(1);
            // The barrier is on the server role before WingBtn is clicked, so the screen already
            // sees a redeemed map when it opens.
            game.Click("WingBtn");
            // the screen's start has closed its pages but the main one
            game.Until(() => game.Level == "Wing" && game.Shows("WingMain/WingLightBtn") && !game.Shows("Camera/WingOut"));
            game.Click("WingMain/NextWingBtn");
            game.Until(() => game.Shows("Camera/Wing6"));
            game.Click("WingMain/WingLightBtn");
            // The light page shows one collection left today (7298 with 1), a second light on the
            // map, and god light at 0.
            game.Until(() => game.Label("Wing2/Times") == string.Format(HostRun.Text(7298), 1) && game.Shows("Map/WingMapVirtue#1"));
            Assert.Equal("0", game.Label("Wing2/Light"));
            game.Click("Wing2/RuleBtn");
            game.Until(() => game.Label("RuleUI/GiftUI/m_title") == "Rules" && game.Label("GiftUI/m_content").StartsWith("Each day a god light"));
            game.Click("Map/WingMapVirtue#0");
            // Collecting light #0 gives 10 god light, uses the day's collection so Times hides,
            // and removes a light, so #2 no longer exists.
            game.Until(() => game.Label("Wing2/Light") == "10" && !game.Shows("Wing2/Times") && !game.Shows("Map/WingMapVirtue#2"));
            // the refresh lights them all again for Wi_Config's LightCost diamonds: once the effect played in each
            // hidden light's place ends, the screen redraws them, marked treble
            game.Click("Wing2/RefreshBtn");
            // Trace: the refresh spends the seeded 10 diamonds, leaving 0, and sets every god
            // light back to burning.
            GameServer.Role role = run.Server.State.Roles()[0];
            game.Until(() => role.Diamond == 0 && role.GodLights != null && role.GodLights.TrueForAll(l => l.status == WingArea.LightBurning) && !game.Shows("Map/WingMapVirtue"));
            // This wait comes after the server check because the lights reappear, marked treble,
            // only once the hiding effect ends.
            game.Until(() => game.Shows("Wing2/Treble") && game.Shows("Map/WingMapVirtue#2"));
            // out to the hall and in again: the refreshed heaven shows its treble mark
            game.Click("Camera/CloseBtn");
            game.Until(() => game.Level == "GameHall" && game.Shows("WingBtn"));
            game.Click("WingBtn");
            // Reopening the wing screen and its light page shows that the treble mark comes from
            // server state, not from the earlier screen.
            game.Until(() => game.Level == "Wing" && game.Shows("WingMain/WingLightBtn"));
            game.Click("WingMain/WingLightBtn");
            game.Until(() => game.Shows("Wing2/Treble") && game.Shows("Map/WingMapVirtue#1"));
        }
    }

    /// <summary>
    /// Seeds four rubies and one item 60002, the Fine Ruby the later break uses.
    /// </summary>
    [Fact]
    public void ARubyStackIsBrokenIntoRingEssenceOnTheGemBreakPage()
    {
        using (HostRun run = new HostRun("--new-role-items", "60001:4,60002:1"))
        {
            HostGame game = run.InCity();
            game.Click("DiamondBreakBtn");
            game.Until(() => game.Label("DiamondBreakUI/BaseBag/Table/BaseRowCell/Cell0/m_ItemCountLable") == "4");
            // closed and opened again, the page still takes its gems
            game.Click("DiamondBreakBtn");
            game.Until(() => !game.Shows("DiamondBreakUI"));
            game.Click("DiamondBreakBtn");
            game.Until(() => game.Shows("DiamondBreakUI/ChangeBtn"));
            // ChangeBtn with no gem chosen only shows text 47583 and breaks nothing.
            game.Click("DiamondBreakUI/ChangeBtn");
            game.Until(() => game.ShowsText(HostRun.Text(47583)));
            game.Click("DiamondBreakUI/BaseBag/Table/BaseRowCell/Cell0#0");
            game.Until(() => game.Shows("TooltipsButton0"));
            game.Click("TooltipsButton0");
            // Ring_Gem's Anima 2 a ruby, the whole stack of four
            game.Until(() => game.Label("DiamondBreakUI/Elite") == string.Format(HostRun.Text(47566), 8));
            // Trace: 4 rubies at Anima 2 each give 8 of item 60401, and the ruby stacks go to
            // zero.
            game.Click("DiamondBreakUI/ChangeBtn");
            game.Until(() => game.ShowsText(string.Format(HostRun.Text(47564), 8)) && BagArea.CountItems(run.Server.State.Roles()[0], 60401) == 8);
            Assert.Equal(0, BagArea.CountItems(run.Server.State.Roles()[0], GrowthJobsTests.Ruby));
            // a Fine Ruby, Anima 6
            game.Click("DiamondBreakUI/BaseBag/Table/BaseRowCell/Cell0#0");
            game.Until(() => game.Shows("TooltipsButton0"));
            game.Click("TooltipsButton0");
            game.Until(() => game.Label("DiamondBreakUI/Elite") == string.Format(HostRun.Text(47566), 6));
            game.Click("DiamondBreakUI/ChangeBtn");
            // Trace: the 8 essence already held plus 6 from the Fine Ruby gives 14.
            game.Until(() => BagArea.CountItems(run.Server.State.Roles()[0], 60401) == 14);
        }
    }

    /// <summary>
    /// Seeds 100 gold, exactly one cheer at the first cost shown.
    /// </summary>
    [Fact]
    public void AMercenaryIsEncouragedForGoldAndKeepsTheRollOnceSaved()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1", "--new-role-gold", "100"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => RecruitButtons(game) == 2);
            game.Click("Grid/Cell/RecruitBtn#0");
            game.Until(() => RecruitButtons(game) == 1);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Shows("Mercenary/Tabs/Tab3"));
            game.Click("Mercenary/Tabs/Tab3");
            // Lina's EncourageNum 20 for each of the four; the fight level 0 row's 100 gold
            game.Until(() => game.Label("Cheer/m_OldAllAttr") == "0/80" && game.Label("Cheer/m_CheerCost_1") == "100");
            Assert.Equal("200", game.Label("Cheer/m_CheerCost_4"));
            // The first cheer spends all 100 gold. The roll then waits behind SaveBtn until it is
            // saved.
            game.Click("Cheer/CheerBtn");
            GameServer.Role role = run.Server.State.Roles()[0];
            game.Until(() => game.Shows("Cheer/SaveBtn") && role.Money == 0);
            game.Click("Cheer/SaveBtn");
            game.Until(() => game.Shows("Cheer/CheerBtn"));
            // The saved roll is read from the server's mercenary so the labels can be checked
            // against it. The sum of the four values is shown out of 80, and stamina out of 20.
            net_protocol.PBMercenaryEncourageValue kept = role.Mercenaries[0].mercenary.encourageValue;
            int sum = kept.stamina + kept.strength + kept.armor + kept.intelligence;
            game.Until(() => game.Label("Cheer/m_OldAllAttr") == sum + "/80" && game.Label("Cheer/m_OldAttack") == kept.stamina + "/20");
            // With 0 gold, the next cheer is refused with ErrorNoMoney.
            game.Click("Cheer/CheerBtn");
            game.Until(() => game.ShowsText(HostRun.Text(BagArea.ErrorNoMoney)));
        }
    }

    /// <summary>
    /// Seeds 100 gold, exactly one watering at the cost the tree shows.
    /// </summary>
    [Fact]
    public void TheHeavenTreeIsWateredForItsGoldAndRefusedWithoutIt()
    {
        using (HostRun run = new HostRun("--new-role-gold", "100"))
        {
            HostGame game = run.InCity();
            game.Click("FairyBtn");
            game.Until(() => game.Shows("FairyMainUI/TreeBtn"));
            game.Click("FairyMainUI/TreeBtn");
            // Level 0 shows 0 of 30 exp, and one watering costs 100, all of the seeded gold.
            game.Until(() => game.Level == "TreeOfWorld" && game.Label("Camera/ExpLbl") == "0/30" && game.Label("Camera/CostCoinLbl") == "100");
            // the skip switch turned off: the watering plays its animation
            game.Click("Camera/SkipBtn");
            game.Click("Camera/UpExpBtn");
            // libao_02(Clone) is the watering animation, shown because the skip switch was turned
            // off.
            game.Until(() => game.Shows("Camera/libao_02(Clone)"));
            // the Sapling's Exp 10 times a Tree_Pro row's Zoom (1 to 3); at 30 it goes to its next level (60 more)
            GameServer.Role role = run.Server.State.Roles()[0];
            // game.Call returns the client's role only as an object, so its money is read by
            // reflection in the wait below.
            object own = game.Call("Client", "get_ClientRole");
            // the screen checks the role's own gold before it asks: wait until the client holds the 0 too
            game.Until(() => role.Money == 0 && (long)own.GetType().GetProperty("money").GetValue(own) == 0
                && game.Label("Camera/ExpLbl") == role.TreeExp + (role.TreeLevel == 0 ? "/30" : "/60"));
            // The second watering, with 0 gold on both sides, is refused on the client with text
            // 47108.
            game.Click("Camera/UpExpBtn");
            game.Until(() => game.ShowsText(HostRun.Text(47108)));
            // EffectsBtn opens the extra-attribute screen, titled with text 47027.
            game.Click("Camera/EffectsBtn");
            game.Until(() => game.Label("FairyExtraAttrUI/m_ExtralTitle") == HostRun.Text(47027));
        }
    }

    /// <summary>
    /// Seeds level 30, 50 dragon stones, ten of item 170000 and 10 diamonds for buying the
    /// upgrade's chance.
    /// </summary>
    [Fact]
    public void TheDragonIsFedItsSoulsAndAdvancesOnceItsChanceIsBoughtUp()
    {
        using (HostRun run = new HostRun("--new-role-level", "30", "--new-role-dragon-stones", "50", "--new-role-items", "170000:10", "--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            game.Click("DragonBtn");
            game.Until(() => game.Label("DragonUI/DragonStoneNum") == "50");
            // Trace of the stones: 50 to 40, 40 to 20, 20 to 0. The first feeding costs 10 and the
            // next two 20 each, and each click waits for its value before the next.
            foreach (string left in new[] { "40", "20", "0" })
            {
                game.Click("ActiveBtn");
                game.Until(() => game.Label("DragonUI/DragonStoneNum") == left);
            }
            // After the last feeding, the upgrade button shows text 40351.
            game.Until(() => game.Label("UpgradeBtn/Label") == HostRun.Text(40351));
            game.Click("UpgradeBtn");
            // The first UpgradeBtn turns the button to 40352 and shows a 90% chance.
            game.Until(() => game.Label("UpgradeBtn/Label") == HostRun.Text(40352) && game.Label("DragonUI/UpgradeHintLbl").Contains("90%"));
            // Buying chance asks for confirmation. The OK raises the chance to 100%, so the next
            // upgrade succeeds as Gold Dragon with text 8388.
            game.Click("AddProbabilityBtn");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("DragonUI/UpgradeHintLbl").Contains("100%"));
            game.Click("UpgradeBtn");
            game.Until(() => game.Label("DragonUI/DragonName") == "Gold Dragon" && game.ShowsText(HostRun.Text(8388)));
        }
    }

    /// <summary>
    /// Seeds two sapphires (item 60011) at slot 0, VIP 3 and 10 diamonds to make up the smelt's
    /// shortfall.
    /// </summary>
    [Fact]
    public void DiamondsAddedMakeUpTheValueTwoSapphiresLackForASmelt()
    {
        using (HostRun run = new HostRun("--new-role-god-weapons", "1", "--new-role-items", "60011:2:0", "--new-role-vip", "3", "--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            game.Click("GodWeaponBtn");
            game.Until(() => game.Level == "GodWeapon" && game.Shows("Weapons/Weapon(Clone)"));
            game.Click("Weapons/Weapon(Clone)");
            game.Until(() => game.Shows("WeaponBagUI/BoxBtn"));
            game.Click("WeaponBagUI/BoxBtn");
            game.Until(() => game.Label("MagicBoxUI/Bag/Pages/Page0/Cell0/Count") == "2");
            game.Do("wait 1");
            game.Click("MagicBoxUI/Bag/Pages/Page0/Cell0");
            game.Until(() => game.Shows("TooltipsButton228"));
            game.Click("TooltipsButton228");
            // With both sapphires in Slot0, the add button offers 10 diamonds (7193 with 10), all
            // that was seeded.
            game.Until(() => game.Label("MagicBoxUI/Slot0/Count") == "2" && game.Label("MagicBoxUI/Lbl_AddBtn") == string.Format(HostRun.Text(7193), 10));
            game.Click("MagicBoxUI/AddInputBtn");
            // AddInputBtn puts the 10 diamonds in, and the green count shows them accepted.
            game.Until(() => game.Label("MagicBoxUI/Lbl_AddCount") == string.Format(HostRun.Text(7194), "[6fff21]10[-]"));
            // No MessageBox is answered here, and the compose still yields one item and empties
            // the slot.
            game.Click("MagicBoxUI/ComposeBtn");
            game.Until(() => game.Label("MagicBoxUI/Result/Count") == "1" && game.Label("MagicBoxUI/Slot0/Count") == "");
        }
    }

    /// <summary>
    /// Awakens the fairy and places eight Moon Dews in the fairy bag, at the same slot encoding as
    /// the veil test.
    /// </summary>
    [Fact]
    public void TheVeilIsCraftedFromMoonDewAndTheFairyRisesALevelWithItsSevenPiecesOn()
    {
        // eight Moon Dews into the fairy bag (bag 9): two for the veil, six for the other places
        using (HostRun run = new HostRun("--new-role-items", "60301:2,60301:8:36864"))
        {
            HostGame game = run.InCity();
            game.Click("FairyBtn");
            game.Until(() => game.Shows("FairyMainUI/Grid/Cell/m_UnlockParent"));
            game.Click("Grid/Cell");
            game.Until(() => game.Shows("FairyPreviewUI/Btn"));
            game.Click("FairyPreviewUI/Btn");
            game.Until(() => game.Shows("Grid/Cell/m_EquipList") && !game.Shows("FairyPreviewUI"));
            game.Click("Grid/Cell");
            game.Until(() => game.Shows("FairyUpdateUI/Equips/E0"));
            game.Click("FairyUpdateUI/Equips/E0");
            game.Until(() => game.Label("FairyEquipUI/Info/Btn/Label") == HostRun.Text(47114));
            game.Click("FairyEquipUI/Info/Btn");
            // Part0 reads 8/2 in green: eight Moon Dews held against two needed.
            game.Until(() => game.Label("Combine/Part0/Count") == "[6fff21]8/2[-]");
            game.Click("Combine/CombineBtn");
            // The craft turns the button from 47114 to 201, the wear label, without closing the
            // equip screen.
            game.Until(() => game.Label("FairyEquipUI/Info/Btn/Label") == HostRun.Text(201));
            // Wears the pieces in places 0 to 6. Place 0's screen is still open from the craft, so
            // only later places are clicked open, and each wear waits for the screen to close.
            for (int pos = 0; pos < 7; pos++)
            {
                if (pos > 0)
                {
                    game.Click("FairyUpdateUI/Equips/E" + pos);
                    game.Until(() => game.Label("FairyEquipUI/Info/Btn/Label") == HostRun.Text(201));
                }
                game.Click("FairyEquipUI/Info/Btn");
                game.Until(() => !game.Shows("FairyEquipUI"));
            }
            // With all seven pieces worn, the update raises the fairy's name to end in +1.
            game.Click("FairyUpdateUI/UpdateBtn");
            game.Until(() => game.Label("FairyUpdateUI/m_FairyName").EndsWith("+1"));
        }
    }

    /// <summary>
    /// Seeds four of relic 90101 and two of 90102, enough for exactly two combines.
    /// </summary>
    [Fact]
    public void TwoAcesUpgradeIntoTheNextCard()
    {
        using (HostRun run = new HostRun("--new-role-poker-relics", "90101:4,90102:2"))
        {
            HostGame game = run.InCity();
            game.Click("PokerBtn");
            game.Until(() => game.Level == "Poker" && game.Label("PokerMainUI/PokerNameLbl") == "Ace of Flames");
            // Combines twice at Poker4, waiting for the count to read 1 and then 2 before each
            // next click.
            foreach (string count in new[] { "1", "2" })
            {
                game.Click("Wheel/Poker4");
                game.Until(() => game.Shows("PokerCombineUI/CombineBtn"));
                game.Click("PokerCombineUI/CombineBtn");
                game.Until(() => game.Label("PokerMainUI/PokerNumLbl") == count);
            }
            game.Click("PokerMainUI/UpGradeBtn");
            game.Until(() => game.Label("PokerUpGradeUI/CountHave") == "2");
            game.Click("PokerUpGradeUI/UpGradeBtn");
            // the upgrade's animation ends: the success notice and the redraw (the next card's count)
            game.Until(() => game.ShowsText("升级成功") && game.Label("PokerUpGradeUI/LevelNext") == "1");
            // The upgrade uses both cards, so CountHave is 0 and the server holds one card 90002.
            Assert.Equal("0", game.Label("PokerUpGradeUI/CountHave"));
            Assert.Equal(1, run.Server.State.Roles()[0].Pokers[90002]);
        }
    }

    /// <summary>
    /// The two ruby stacks use 8192 (2 &lt;&lt; 12) and 8194 (2 &lt;&lt; 12 plus 2): bag 2, slots 0
    /// and 2, under the encoding the fairy tests use.
    /// </summary>
    [Fact]
    public void AllOpenSlotsTakeGemsAtOnceAndGiveThemBackAtOnce()
    {
        using (HostRun run = new HostRun("--new-role-items", "60101:1,60001:2:8192,60001:2:8194", "--new-role-diamonds", "100"))
        {
            HostGame game = run.InCity();
            game.Click("GemBtn");
            game.Until(() => game.Shows("GemStoneUI/Role/Slot0/Lock"));
            game.Click("Role/Slot0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            // Opening the locked Slot0 asks first. After the OK, the slot shows its lay-in hint.
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Shows("Role/Slot0/ZLayInHint"));
            game.Click("Role/Slot0");
            game.Until(() => game.Label("GemBagUI/BaseBag/BaseRowCell/Cell0/m_ItemCountLable") == "2");
            // Rearranging merges the two stacks of 2 into one of 4 in cell 0.
            game.Click("GemBagUI/RearrangeBtn");
            game.Until(() => game.Label("GemBagUI/BaseBag/BaseRowCell/Cell0/m_ItemCountLable") == "4");
            // a gem laid in closes the bag, as one laid by its tooltip does
            game.Click("GemBagUI/EmbedAllBtn");
            game.Until(() => !game.Shows("GemBagUI"));
            // The server's gem record for -1 holds the ruby in part 0, slot 0.
            Assert.Equal(GrowthJobsTests.Ruby, GemArea.GemsOf(run.Server.State.Roles()[0], -1).gem_part[0].gem_slot[0].gem_id);
            game.Click("Role/UnloadAllBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            // The wait lets the unload finish before the bag opens again. Its count back at 4
            // shows every gem returned.
            game.Do("wait 1");
            game.Click("Role/Slot0");
            game.Until(() => game.Label("GemBagUI/BaseBag/BaseRowCell/Cell0/m_ItemCountLable") == "4");
        }
    }

    /// <summary>
    /// Awakens a fairy with two of item 60301 and checks that the tree's temple lists the role as
    /// its first waker.
    /// </summary>
    [Fact]
    public void TheFairyTempleNamesTheRoleThatWokeAFairyFirst()
    {
        using (HostRun run = new HostRun("--new-role-items", "60301:2"))
        {
            HostGame game = run.InCity();
            game.Click("FairyBtn");
            game.Until(() => game.Shows("FairyMainUI/Grid/Cell/m_UnlockParent"));
            game.Click("Grid/Cell");
            game.Until(() => game.Shows("FairyPreviewUI/Btn"));
            game.Click("FairyPreviewUI/Btn");
            game.Until(() => game.Shows("Grid/Cell/m_EquipList") && !game.Shows("FairyPreviewUI"));
            game.Click("FairyMainUI/TreeBtn");
            game.Until(() => game.Level == "TreeOfWorld" && game.Shows("Camera/TempleBtn"));
            game.Click("Camera/TempleBtn");
            string name = run.Server.State.Roles()[0].Name;
            // The name comes from the server role, and the date is compared with today's local
            // date as yyyy-MM-dd.
            game.Until(() => game.Label("FairyTemple/Grid/Cell0/Have/Name") == name
                && game.Label("FairyTemple/Grid/Cell0/Have/Date") == System.DateTime.Now.ToString("yyyy-MM-dd"));
        }
    }

    /// <summary>
    /// Wing level 3 opens the map page, and winning the first evil map's battle redeems it.
    /// </summary>
    [Fact]
    public void AWonBattleOfTheHellMapRedeemsTheMap()
    {
        using (HostRun run = new HostRun("--new-role-wing-level", "3"))
        {
            HostGame game = run.InCity();
            game.Click("WingBtn");
            game.Until(() => game.Level == "Wing" && game.Shows("WingMain/MapBtn") && !game.Shows("Camera/WingOut"));
            game.Click("WingMain/MapBtn");
            game.Until(() => game.Shows("WingOut/Pages/Page0/WingMapEvil(Clone)"));
            game.Click("WingOut/Pages/Page0/WingMapEvil(Clone)");
            game.Until(() => game.Label("Wing5/Lbl_Title") == "Ash Gate");
            // its rewards are made in their row alone, no copy left at the scene's root
            Assert.DoesNotContain("\nItemPrefab(Clone)", game.Do("dump"));
            game.Click("Wing5/EnterBtn");
            // Waits until the fight can start: the attack stick shows and the Ready overlay is
            // gone.
            game.Until(() => game.Level == "PvPScene" && game.Shows("Attackstick") && !game.Shows("Camera2D/Ready"), 30f);
            // Keeps attacking until the stick hides as the fight ends, within a limit of 30.
            game.Attack(() => !game.Shows("Attackstick"), 30);
            game.Until(() => game.Label("SummaryUI/Win/Panel/BattleKillNumLabel") == "2");
            game.Click("SummaryUI/Win/Panel");
            game.Until(() => game.Shows("SummaryUI/Win/Panel/ConfirmButton"));
            game.Do("wait 1");
            game.Click("SummaryUI/Win/Panel/ConfirmButton");
            // Confirming returns to the wing scene, which now titles the redeemed page Heaven of
            // Dawn, within a longer limit of 40f.
            game.Until(() => game.Level == "Wing" && game.Label("WingOut/Pages/Page0/Lbl_Title") == "Heaven of Dawn", 40f);
        }
    }

    /// <summary>
    /// Seeds three of relic 90101, one of 90102 and one other role that can be robbed.
    /// </summary>
    [Fact]
    public void ARelicTheRoleLacksListsTheRolesHoldingItAndAFightLeftTakesNone()
    {
        using (HostRun run = new HostRun("--new-role-poker-relics", "90101:3,90102:1", "--other-roles", "1"))
        {
            HostGame game = run.InCity();
            // The other role is taken as the first arena ranking entry, whose name the rob list
            // and the log must show.
            Role other = run.Server.State.ArenaRanking[0];
            game.Click("PokerBtn");
            game.Until(() => game.Level == "Poker" && game.Label("PokerMainUI/PokerNameLbl") == "Ace of Flames");
            game.Click("Wheel/Poker4");
            game.Until(() => game.Shows("PokerCombineUI/CombineBtn"));
            game.Click("PokerCombineUI/CombineBtn");
            game.Until(() => game.Label("PokerMainUI/PokerNumLbl") == "1");
            // the Flame Corner is spent: its cell asks who holds one
            game.Click("Wheel/Poker4");
            game.Until(() => game.Shows("PokerCombineUI/Relics/Relic3"));
            game.Click("PokerCombineUI/Relics/Relic3");
            game.Until(() => game.Label("PokerRobUI/Roles/Role0/RoleName") == other.Name);
            // The remaining count label shows 1 fight left.
            Assert.Equal("[ffd700]1[-]", game.Label("PokerRobUI/RemainLbl"));
            // AddCountBtn is refused, shown as text 49.
            game.Click("PokerRobUI/AddCountBtn");
            game.Until(() => game.ShowsText(HostRun.Text(49)));
            game.Click("PokerRobUI/Roles/Role0/RobBtn");
            game.Until(() => game.Level == "PvPScene", 30f);
            game.Click("ExitBtn");
            // After leaving, the other role has one rob log entry and still its one 90102, so the
            // left fight took nothing.
            game.Until(() => game.Level == "Poker" && other.PokerRobLog.Count == 1, 30f);
            Assert.Equal(1, other.PokerRelics[90102]);
            // the seizure log shows the fight left
            game.Click("PokerMainUI/InfoBtn");
            game.Until(() => game.Label("PokerRobInfoUI/CellParent/RobInfoCell/RoleNameLbl") == other.Name);
        }
    }

    /// <summary>
    /// Seeds 300 gold, exactly the price of the shop's first rune.
    /// </summary>
    [Fact]
    public void TheRuneScenesShopButtonListsTheRuneShop()
    {
        using (HostRun run = new HostRun("--new-role-gold", "300"))
        {
            HostGame game = run.InCity();
            game.Click("RuneBtn");
            game.Until(() => game.Level == "RuneScene" && game.Shows("Camera/ShopBtn"));
            game.Click("Camera/ShopBtn");
            // The shop's first item is Rune of Fire, priced at 300, all of the seeded gold.
            game.Until(() => game.Label("RuneShop/ShopUI/Pages/Page0/ShopItemCell/Name") == "[6fff21]Rune of Fire[-]");
            Assert.Equal("300", game.Label("Page0/ShopItemCell/Price"));
            game.Click("RuneShop/ShopUI/Pages/Page0/ShopItemCell(Clone)");
            game.Click("TooltipsButton231");
            // TooltipsButton231 buys the rune, and the server bag then holds one FireRune.
            game.Until(() => BagArea.CountItems(run.Server.State.Roles()[0], GrowthJobsTests.FireRune) == 1);
        }
    }

    [Fact]
    public void AVirtueARedeemedMapOpensIsUpgradedForGodFeathersAndGold()
    {
        // Seeds wing level 3, 300 gold and 20 diamonds for the diamond upgrade.
        using (HostRun run = new HostRun("--new-role-wing-level", "3", "--new-role-gold", "300", "--new-role-diamonds", "20"))
        {
            HostGame game = run.InCity();
            GameServer.Role role = run.Server.State.Roles()[0];
            // The redeemed barrier and 10 god feathers are written into the server role before
            // WingBtn, so the virtue cell appears when the screen opens.
            role.WingBarriersPassed.Add(1);
            role.GodFeathers = 10;
            game.Click("WingBtn");
            game.Until(() => game.Level == "Wing" && game.Shows("WingMain/VirtueListParent/WingVirtueCell(Clone)"));
            Assert.Equal("[6fff21]Patience[-]", game.Label("WingVirtueCell/Lbl_lb"));
            game.Click("WingMain/VirtueListParent/WingVirtueCell(Clone)");
            game.Until(() => game.Label("Wing4/Lbl_WingName") == "Patience I");
            game.Click("Wing4/UpgradeBtn");
            game.Until(() => game.Label("Wing4/Lbl_WingName") == "Patience II");
            Assert.Equal(0, role.GodFeathers);
            // the diamond upgrade asks first (Patience II's Xcost diamonds and Ycost gold): half a chance at no points
            game.Click("Wing4/DymondBtn");
            game.Click("MessageBox/m_OkBtn");
            // After the confirmed diamond upgrade, all 20 diamonds and all 300 gold are spent.
            game.Until(() => role.Diamond == 0 && role.Money == 0);
        }
    }
    [Fact]
    public void G07_ASneakFindsAnotherRolesSoulFieldAndLeavingItsFightGoesBackToTheField()
    {
        using (HostRun run = new HostRun("--other-roles", "1"))
        {
            // The grey wisp is queued in NewRoleItems before InCity, so the role created for the
            // client holds it in ghost bag slot 0.
            run.Server.State.NewRoleItems.Add(new[] { GrowthJobsTests.GreyWisp, 1, InventoryFormula.MakeSlot(GhostArea.GhostBag, 0) });
            HostGame game = run.InCity();
            // The other role is found as the one whose name differs from the name label shown in
            // the city.
            GameServer.Role other = run.Server.State.Roles().Find(r => r.Name != game.Label("role_name_lbl"));
            // door 1: its first hole open and empty, its second holding the soul
            other.SoulHolesOpen.Add(3);
            other.SoulHolesOpen.Add(4);
            other.SoulHoleSouls[4] = GrowthJobsTests.GreyWisp;
            game.Click("GhostBtn");
            game.Until(() => game.Shows("Camera/SoulCollectBtn"));
            game.Click("Camera/SoulCollectBtn");
            game.Until(() => game.Level == "SoulCollect" && game.Shows("SoulSneak/Label_AgainSearch"), 30f);
            game.Click("SoulSneak/Label_AgainSearch");
            game.Until(() => game.Label("SoulSneak/Label_Name") == string.Format(HostRun.Text(47425), other.Name));
            Assert.True(game.Shows("SoulSneak/Door1") && !game.Shows("SoulSneak/Door0"));
            game.Click("SoulSneak/SneakBtn");
            game.Until(() => game.Level == "PvPScene", 30f);
            // The fight shows the other role's level and name, and text 6001 must not be showing,
            // both within a limit of 30f.
            game.Until(() => game.ShowsText("Lv" + other.Level + " " + other.Name) && !game.ShowsText(HostRun.Text(6001)), 30f);
            // leaving the fight loses it and goes back to the field
            game.Click("ExitBtn");
            // The wait also requires every server role to have no SoulFoe and an InScene of 0, so
            // leaving cleared the fight's state on both sides.
            game.Until(() => game.Level == "SoulCollect" && game.Shows("SoulSneak/Label_AgainSearch") && run.Server.State.Roles().TrueForAll(r => r.SoulFoe == null && r.InScene == 0), 30f);
        }
    }
}

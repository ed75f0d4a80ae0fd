using System.Collections.Generic;
using System.Linq;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The growth jobs (G: gems, dragon, fairies, mercenaries, souls, cards, wings) as a new player
/// reaches them with ./start, and the rules under them (gem merge, soul slots, runes) through the
/// client's handlers and the server stand-in's answers.
/// </summary>
public class GrowthJobsTests
{
    public const int Ruby = 60001;
    public const int GemDrill = 60101;
    public const int BransContract = 60202;
    public const int MoonDew = 60301;
    public const int StarShard = 60302;
    public const int GreyWisp = 70001;
    public const int TamingStone = 70101;
    public const int FireRune = 80001;
    public const int StarRune = 80002;
    public const int Ram = 1;

    static int GemSlot(int bagSlot)
    {
        return InventoryFormula.MakeSlot((int)CContainer.Index.GEM, bagSlot);
    }

    static int GemsHeld(int index)
    {
        return Client.Inventory.GetGemBag().GetItemCountByItemId(index);
    }

    [Fact]
    public void AGemSlotOpensForItsDrillAndThenBringsTheGemBagInWithItsRubies()
    {
        using (HostRun run = new HostRun("--new-role-items", GemDrill + ":1," + Ruby + ":4", "--new-role-diamonds", "100"))
        {
            HostGame game = run.InCity();
            game.Click("GemBtn");
            game.Until(() => game.Shows("GemStoneUI/Role/Slot0/Lock"));
            Assert.False(game.Shows("Role/Slot0/ZLayInHint"));
            game.Click("Role/Slot0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Shows("Role/Slot0/ZLayInHint"));
            Assert.False(game.Shows("Role/Slot1/ZLayInHint"));
            // the helm's part cell shows its shut slots; the weapon's brings the opened one back
            game.Click("Role/Parts/Grid/Cell#1");
            game.Until(() => game.ShowsText("Helm") && !game.Shows("Role/Slot0/ZLayInHint"));
            game.Click("Role/Parts/Grid/Cell#0");
            game.Until(() => game.Shows("Role/Slot0/ZLayInHint"));
            // the next slot wants two drills: the gain hint tells what is short
            game.Click("Role/Slot1");
            game.Until(() => game.Label("ItemGetHint/Common/Text") == "[ffffff]Gem Drill[-] " + HostRun.Text(40344));
            Assert.Equal("Daily quests", game.Label("ItemGetHint/Ways/Cell/Desc"));
            game.Click("ItemGetHint/CloseBtn");
            game.Click("Role/Slot0");
            game.Until(() => game.Label("GemBagUI/BaseBag/BaseRowCell/Cell0/m_ItemCountLable") == "4");
            // the gem's tooltip inlays it in the slot and closes the bag; the laid gem's unloads it
            game.Click("GemBagUI/BaseBag/BaseRowCell/Cell0#0");
            game.Until(() => game.Shows("TooltipsButton0"));
            game.Click("TooltipsButton0");
            game.Until(() => !game.Shows("GemBagUI"));
            game.Click("Role/Slot0");
            game.Until(() => game.Shows("TooltipsButton212"));
            game.Click("TooltipsButton212");
            game.Do("wait 1");
            game.Click("Role/Slot0");
            game.Until(() => game.Label("GemBagUI/BaseBag/BaseRowCell/Cell0/m_ItemCountLable") == "4");
            // the bag's 40 slots end in the fourteenth row: its second cell opens for diamonds, and then takes no more asking
            game.Click("GemBagUI/BaseBag/BaseRowCell/Cell1#13");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            Assert.Contains("10", game.Label("MessageBox/m_LabelMessage"));
            game.Click("MessageBox/m_OkBtn");
            game.Do("wait 10");
            game.Click("GemBagUI/BaseBag/BaseRowCell/Cell1#13");
            game.Do("wait 10");
            Assert.False(game.Shows("MessageBox/m_OkBtn"));
            game.Click("GemBagUI/BaseBag/BaseRowCell/Cell2#13");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
        }
    }

    [Fact]
    public void TheGemScreensExchangeTabTradesARubyForASapphire()
    {
        using (HostRun run = new HostRun("--new-role-gold", "1000", "--new-role-items", Ruby + ":4"))
        {
            HostGame game = run.InCity();
            game.Click("GemBtn");
            game.Until(() => game.Shows("GemStoneUI/Tab3"));
            game.Click("Role/ExchangeBtn");
            game.Until(() => game.Shows("RedEquipGemExchangeUI/BuyBtn0"));
            game.Click("GemStoneUI/Tab3");
            game.Until(() => game.Shows("GemChangeFunctionUI/ChangeBtn"));
            game.Click("GemChangeFunctionUI/ChangeBtn");
            game.Until(() => game.ShowsText(HostRun.Text(-202010)));
            game.Do("wait 1");
            game.Click("Change/BaseBag/BaseRowCell/Cell0#0");
            game.Until(() => game.Label("GemChangeFunctionUI/Cost") == "100");
            game.Click("GemChangeFunctionUI/ChangeBtn");
            // the sapphire goes to the gem bag; only the ruby's kind is offered for exchange here
            game.Until(() => game.Label("Change/BaseBag/BaseRowCell/Cell0/m_ItemCountLable") == "3");
            // the one-key button trades the three left at once, once asked
            game.Click("GemChangeFunctionUI/OneKeyChangeBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => BagArea.CountItems(run.Server.State.Roles()[0], Ruby) == 0 && run.Server.State.Roles()[0].Money == 600);
        }
    }

    [Fact]
    public void TheComposeTabMergesThreeRubiesIntoAFineRuby()
    {
        using (HostRun run = new HostRun("--new-role-items", Ruby + ":4", "--new-role-diamonds", "100"))
        {
            HostGame game = run.InCity();
            game.Click("GemBtn");
            game.Until(() => game.Shows("GemStoneUI/Tab2"));
            game.Click("GemStoneUI/Tab2");
            game.Until(() => (game.Label("Compose/EquipCombineRightPage/Pages/Page/mPreNumLbl") ?? "").Contains("4/3"));
            game.Click("EquipCombineRightPage/CombineBtn");
            game.Until(() => game.Label("Compose/EquipCombineRightPage/Pages/Page/mPreNumLbl").Contains("1/3"));
            // two rubies short: the code offers to buy them at the Shop row's 10 diamonds each, the server refuses
            game.Click("EquipCombineRightPage/CombineBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            Assert.StartsWith("You need 20 more diamonds to buy ", game.Label("MessageBox/m_LabelMessage"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(GemArea.ErrorMergeShort)));
            // the compose page's shop button: the diamond shop
            game.Click("EquipCombineRightPage/m_GemShopBtn");
            game.Until(() => game.Shows("ShopUI/Pages/Page0/ShopItemCell(Clone)/Name"));
        }
    }

    [Fact]
    public void TheEquipmentPagesResonanceButtonRaisesTheRolesGemResonanceForGold()
    {
        using (HostRun run = new HostRun("--new-role-gold", "300"))
        {
            HostGame game = run.InCity();
            game.Click("PersonBtn");
            game.Until(() => game.Shows("RoleEquipPage/GemResonanceBtn"));
            game.Click("RoleEquipPage/GemResonanceBtn");
            game.Until(() => (game.Label("QuestionTips/Content") ?? "").StartsWith("Wake gem resonance Lv.1 for 100 gold? Power +50."));
            game.Click("QuestionTips/MsgBtn");
            game.Until(() => game.Label("RoleEquipPage/GemResonanceBtn/Level") == "+1");
            game.Click("RoleEquipPage/GemResonanceBtn");
            game.Until(() => (game.Label("QuestionTips/Content") ?? "").StartsWith("Raise gem resonance from Lv.1 to Lv.2 for 200 gold? Power +70."));
            game.Click("QuestionTips/MsgBtn");
            game.Until(() => game.Label("RoleEquipPage/GemResonanceBtn/Level") == "+2");
            // the third level's 300 gold is short
            game.Click("RoleEquipPage/GemResonanceBtn");
            game.Until(() => game.Shows("QuestionTips/MsgBtn"));
            game.Click("QuestionTips/MsgBtn");
            game.Until(() => game.ShowsText(HostRun.Text(BagArea.ErrorNoMoney)));
        }
    }

    [Fact]
    public void AShutSlotTakesNoGemAndOpensOnlyForItsDrill()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { Ruby, 4, GemSlot(0) }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(RefuseShutSlot), run.ServerListUrl, run.Device);
        }
    }

    static void RefuseShutSlot(string url, string device)
    {
        Player.EnterNewRole(url, device);
        Singleton<Client>.Instance.DoSomeThingAfterEnterData();
        Player.Pump(() => Client.GemStoneMgr.GetRightGem(GemEquipType.Role) != null);
        List<string> shown = BagJobsTests.Shown();
        CClientSendMessage.SendGemMakeSlot(-1, EquipSlot.WEAPON, 0);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(GemArea.ErrorOpenShort)));
        CClientSendMessage.SendGemEmbed(-1, EquipSlot.WEAPON, 0, Client.Inventory.GetGemBag().LookItem(0).m_lItemID);
        Player.Pump(() => shown.Contains(CDataMgr.GetText(GemArea.ErrorSlotClosed)));
        Assert.Equal(4, GemsHeld(Ruby));
    }

    static int Count(HostGame game, string name)
    {
        return game.Do("dump").Split('\n').Count(l => l.Trim() == name);
    }

    [Fact]
    public void TheDragonButtonShowsTheOrbsAndAnOrbOpensForItsStones()
    {
        using (HostRun run = new HostRun("--new-role-dragon-stones", "35"))
        {
            HostGame game = run.InCity();
            game.Click("DragonBtn");
            game.Until(() => game.Label("DragonUI/DragonStoneNum") == "35");
            Assert.Equal("Red Dragon", game.Label("DragonUI/DragonName"));
            Assert.Equal("150", game.Label("DragonUI/RolePowerLbl"));
            game.Click("ActiveBtn");
            game.Until(() => game.Label("DragonUI/DragonStoneNum") == "25" && game.Label("DragonUI/DragonStoneCostLbl").Contains("20"));
            // the left list: the opened orb's Attack (the server's effect change)
            game.Until(() => game.Label("LeftDot/EffectNameLbl") == "Attack" && game.Label("LeftDot/BaseEffectLbl") == "10");
            // the next orb's tap brings its text tip, whose button opens it
            game.Click("UIDragonCellPrefab(Clone)#2");
            game.Until(() => game.Label("TextTips/Lines/Text") == "Defence[6fff21]  +20[-]");
            game.Click("TextTips(Clone)/Lines/Btns/Btn");
            game.Until(() => game.Label("DragonUI/DragonStoneNum") == "5");
        }
    }

    [Fact]
    public void AnOrbAboveTheRolesLevelStaysShut()
    {
        using (HostRun run = new HostRun("--new-role-dragon-stones", "100"))
        {
            HostGame game = run.InCity();
            game.Click("DragonBtn");
            game.Until(() => game.Label("DragonUI/DragonStoneNum") == "100");
            game.Click("ActiveBtn");
            game.Until(() => game.Label("DragonUI/DragonStoneNum") == "90");
            game.Click("ActiveBtn");
            game.Until(() => game.Label("DragonUI/DragonStoneNum") == "70");
            // the third orb opens at level 30: the dragon manager stops it before it is asked for
            game.Click("ActiveBtn");
            game.Until(() => game.ShowsText(HostRun.Text(8017)));
            Assert.Equal("70", game.Label("DragonUI/DragonStoneNum"));
        }
    }

    [Fact]
    public void AFairyWakesForItsDewAndRisesAStarForAShard()
    {
        using (HostRun run = new HostRun("--new-role-items", MoonDew + ":2," + StarShard + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("FairyBtn");
            game.Until(() => game.Shows("FairyMainUI/Grid/Cell/m_UnlockParent"));
            game.Click("Grid/Cell");
            game.Until(() => game.Label("FairyPreviewUI/Btn/Label") == HostRun.Text(47118));
            game.Click("FairyPreviewUI/Btn");
            game.Until(() => game.Shows("Grid/Cell/m_EquipList") && !game.Shows("FairyPreviewUI"));
            game.Click("Grid/Cell");
            game.Until(() => game.Shows("FairyUpdateUI/UpgradeButton"));
            game.Click("UpgradeButton");
            game.Until(() => game.Shows("FairyUpgradeUI/UpStarBtn"));
            game.Click("UpStarBtn");
            game.Until(() => !game.Shows("FairyUpgradeUI"));
            Assert.Contains("0/?", game.Label("FairyUpdateUI/m_UpStarCostLbl"));
        }
    }

    [Fact]
    public void AMercenaryJoinsForHisContractOnceAndNotWithoutIt()
    {
        using (HostRun run = new HostRun("--new-role-items", BransContract + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => game.ShowsText("Bran") && Count(game, "RecruitBtn") == 2);
            game.Click("Grid/Cell/Texes0");
            game.Until(() => game.Label("TextTips/Lines/Text") == "Backstab");
            game.Click("Grid/Cell/RecruitBtn");
            game.Until(() => Count(game, "RecruitBtn") == 1);
            // the one button left is Lina's, whose contract the role lacks
            game.Click("Grid/Cell/RecruitBtn");
            game.Until(() => game.ShowsText(HostRun.Text(MercenaryArea.ErrorRecruitCost)));
        }
    }

    [Fact]
    public void ASoulIsSentToFightFromItsDetailTamedForItsStonesAndFedTwoOthers()
    {
        using (HostRun run = new HostRun("--new-role-items", TamingStone + ":2", "--new-role-gold", "100"))
        {
            run.Server.State.NewRoleItems.Add(new[] { GreyWisp, 1, SoulSlot(0) });
            run.Server.State.NewRoleItems.Add(new[] { GreyWisp, 1, SoulSlot(1) });
            run.Server.State.NewRoleItems.Add(new[] { GreyWisp, 1, SoulSlot(2) });
            HostGame game = run.InCity();
            game.Click("GhostBtn");
            game.Until(() => game.Level == "Ghost" && game.Label("GhostUI/OnFightNumLbl") == "0/1");
            // the bag fills its rows a frame after its start
            game.Do("wait 1");
            game.Click("GhostBag/GhostBagRowCell/Cell0#0");
            // the detail opens in the ghost screen's info panel
            game.Until(() => game.Shows("Camera/info/GhostDetailUI/EquipBtn"));
            game.Click("GhostDetailUI/EquipBtn");
            game.Until(() => game.Label("GhostUI/OnFightNumLbl") == "1/1");
            // the soul on show is tamed for its quality's two stones (Soul_Star) into its next star's soul (the info panel's two stars)
            game.Click("Camera/TameBtn");
            game.Until(() => game.Label("GhostTameUI/TameCellCount") == "[6fff21]2/2[-]");
            game.Click("GhostTameUI/TameBtn");
            game.Until(() => game.Label("GhostTameUI/TameCellCount") == "[ff0000]?/?[-]" && game.Shows("Camera/info/Stars/Stars1"));
            Assert.Equal("[1eff00]Wisp Blade+[-]", game.Label("GhostTameUI/Final_SkillName"));
            Role role = run.Server.State.Roles()[0];
            Assert.Equal(0, BagArea.CountItems(role, TamingStone));
            game.Click("GhostTameUI/RuleBtn");
            game.Until(() => game.Shows("Rule/List/GhostTameRuleCell#1"));
            // the two souls that do not fight, picked, merge into it for their Expfusion: level 2 with 20 of 200 (Soul_Level)
            game.Click("Camera/MergeBtn");
            game.Until(() => game.Shows("GhostMergeUI/SelBtn"));
            game.Click("GhostMergeUI/SelBtn");
            game.Until(() => game.Shows("GhostSelectUI/List/Cell/m_NameLabel"));
            game.Click("GhostSelectUI/List/Cell#0");
            game.Click("GhostSelectUI/List/Cell#1");
            game.Until(() => game.Label("GhostMergeUI/m_CostGold") == "100" && game.Label("GhostMergeUI/m_FetchExps") == "120");
            game.Click("GhostMergeUI/MergeBtn");
            game.Until(() => game.Label("GhostMergeUI/m_ExpBarLabel") == "20/200");
            Assert.Equal(0, role.Money);
        }
    }

    [Fact]
    public void ASoulOnShowSwapsItsStarWithAPickedSoulForDiamonds()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "10"))
        {
            run.Server.State.NewRoleItems.Add(new[] { GreyWisp, 1, SoulSlot(0) });
            run.Server.State.NewRoleItems.Add(new[] { GreyWisp + 1, 1, SoulSlot(1) });
            HostGame game = run.InCity();
            game.Click("GhostBtn");
            game.Until(() => game.Level == "Ghost" && game.Label("GhostUI/OnFightNumLbl") == "0/1");
            game.Do("wait 1");
            game.Click("GhostBag/GhostBagRowCell/Cell0#0");
            game.Until(() => game.Shows("GhostDetailUI/HeritageBtn"));
            game.Click("GhostDetailUI/HeritageBtn");
            game.Until(() => game.Shows("GhostHeritageUI/SelectedBtn"));
            game.Click("GhostHeritageUI/SelectedBtn");
            game.Until(() => game.Shows("GhostSelectUI/List/Cell/m_NameLabel"));
            game.Click("GhostSelectUI/List/Cell#0");
            game.Until(() => game.Label("GhostHeritageUI/m_GhostLevel") == "1");
            game.Click("GhostHeritageUI/HeritageBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            // the two souls swap, and so their stars, for Soul_Config's ChangeCord diamonds
            Role role = run.Server.State.Roles()[0];
            game.Until(() => role.Diamond == 0 && BagArea.ItemAt(role, SoulSlot(0)).item_data.item_index == GreyWisp + 1);
            Assert.Equal(GreyWisp, BagArea.ItemAt(role, SoulSlot(1)).item_data.item_index);
        }
    }

    static int SoulSlot(int bagSlot)
    {
        return InventoryFormula.MakeSlot(GhostArea.GhostBag, bagSlot);
    }

    [Fact]
    public void ARuneOfTheBagIsLaidIntoTheRamTakenOutAgainWashedLockedAndSparedByTheQuickSell()
    {
        using (HostRun run = new HostRun("--new-role-items", FireRune + ":2," + StarRune + ":1", "--new-role-vip", "4", "--new-role-diamonds", "40", "--new-role-gold", "200"))
        {
            HostGame game = run.InCity();
            game.Click("StarBtn");
            game.Until(() => game.Level == "Star" && game.Shows("StarMainUI/BagBtn"));
            game.Click("StarMainUI/BagBtn");
            game.Until(() => game.Label("ConstellationUI/Pages/Page/ConstellationNameLbl") == "The Ram");
            game.Do("wait 1");
            game.Click("BagParent/Bag/Table/RuneBagRowCell/Cell0#0");
            game.Until(() => game.ShowsText(HostRun.Text(46008)));
            game.Click("TooltipsButton0");
            game.Until(() => game.Shows("Pages/Page/Hole0/RuneForShortName"));
            game.Click("Pages/Page/Hole0");
            game.Until(() => game.ShowsText(HostRun.Text(44010)));
            game.Click("TooltipsButton2");
            game.Until(() => !game.Shows("Pages/Page/Hole0/RuneForShortName"));
            // the Rune of Stars' tooltip opens its wash: the first line locked, a (free) wash rolls the others in their RuneEffect range
            game.Click("BagParent/Bag/Table/RuneBagRowCell/Cell2#0");
            game.Until(() => game.Shows("TooltipsButton1"));
            game.Click("TooltipsButton1");
            game.Until(() => game.Shows("XiLian/Attr0/LockBtn") && game.Label("XiLian/lbl_Remind") == string.Format(HostRun.Text(8011), 3));
            game.Click("XiLian/Attr0/LockBtn");
            game.Until(() => game.Shows("XiLian/Attr0/UnLockBtn"));
            Role role = run.Server.State.Roles()[0];
            List<PBRuneAttr> attrs = role.Items.Find(i => i.item_data.item_index == StarRune).item_data.rune_slots[0].rune_attrs;
            int kept = attrs[0].value;
            game.Click("XiLian/Btns/XiLianBtn");
            game.Until(() => role.RuneRefreshes == 1 && game.Label("XiLian/Attr2/lbl_Desc").Split(' ')[1] == "+" + attrs[2].value);
            Assert.True(attrs[0].locked == 2 && attrs[0].value == kept && attrs[1].value >= 10 && attrs[1].value <= 30);
            // VIP 4 (Signbaptize) turns the advanced wash on: never free, runecord's advanced row
            game.Click("XiLian/Btns/SuperBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("XiLian/lbl_Remind") == string.Format(HostRun.Text(3091), 40, 200));
            game.Click("XiLian/Btns/XiLianBtn");
            game.Until(() => role.Diamond == 0 && role.Money == 0);
            Assert.Equal(1, role.RuneRefreshes);
            game.Click("XiLian/Btns/LayInBtn");
            game.Until(() => game.Shows("Pages/Page/Hole0/RuneForShortName") && !game.Shows("XiLian/Btns/LayInBtn"));
            // tapped while the lock box is checked, the bag's first rune locks; the quick sell (asked twice) spares it
            game.Click("ConstellationUI/ToLockBtn");
            game.Click("BagParent/Bag/Table/RuneBagRowCell/Cell0#0");
            game.Until(() => game.Shows("RuneBagRowCell/Cell0/LockForRune"));
            game.Click("ConstellationUI/OneKeySellBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(45003)));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText(string.Format(HostRun.Text(46007), 50)));
            Assert.Single(role.Items, i => i.item_data.item_index == FireRune);
            Assert.Equal(50, role.Money);
        }
    }

    [Fact]
    public void ARuneOfFiresShutLineAndTheRuneBagsFirstLockedCellOpenForDiamonds()
    {
        using (HostRun run = new HostRun("--new-role-items", FireRune + ":1", "--new-role-diamonds", "50"))
        {
            HostGame game = run.InCity();
            game.Click("StarBtn");
            game.Until(() => game.Level == "Star" && game.Shows("StarMainUI/BagBtn"));
            game.Click("StarMainUI/BagBtn");
            game.Until(() => game.Label("ConstellationUI/Pages/Page/ConstellationNameLbl") == "The Ram");
            game.Do("wait 1");
            // the rune's one RuneEffect row is open, the next of the wash panel's lines opens for GameConfig 164's 10 diamonds
            game.Click("BagParent/Bag/Table/RuneBagRowCell/Cell0#0");
            game.Until(() => game.Shows("TooltipsButton1"));
            game.Click("TooltipsButton1");
            game.Until(() => game.Label("XiLian/Attr1/lbl_Desc") == HostRun.Text(8013) && game.Shows("XiLian/Attr1/ActiveBtn"));
            Assert.False(game.Shows("XiLian/Attr2/ActiveBtn"));
            game.Click("XiLian/Attr1/ActiveBtn");
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == "Open this line for 10 diamonds?");
            game.Click("MessageBox/m_OkBtn");
            Role role = run.Server.State.Roles()[0];
            game.Until(() => role.Diamond == 40 && game.Label("XiLian/Attr1/lbl_Desc").StartsWith("Attack +") && game.Shows("XiLian/Attr2/ActiveBtn"));
            game.Click("XiLian/Btns/LayInBtn");
            game.Until(() => game.Shows("Pages/Page/Hole0/RuneForShortName"));
            // the bag's 30 slots fill ten rows: the eleventh's first cell opens slot 30 for BagCost's 10 diamonds
            game.Click("BagParent/Bag/Table/RuneBagRowCell/Cell0#10");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => role.RuneBagOpens == 1 && role.Diamond == 30 && !game.Shows("MessageBox/m_OkBtn"));
            game.Do("wait 1");
            game.Click("BagParent/Bag/Table/RuneBagRowCell/Cell0#10");
            game.Do("wait 1");
            Assert.False(game.Shows("MessageBox/m_OkBtn"));
            game.Click("BagParent/Bag/Table/RuneBagRowCell/Cell1#10");
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == "You need 20 more diamonds to open a bag slot.");
        }
    }

    [Fact]
    public void TheRamsRedRuneWakesOverItsStarRunesAndTakesPicksLocksAWashAndALevel()
    {
        using (HostRun run = new HostRun("--new-role-items", StarRune + ":6", "--new-role-diamonds", "100", "--new-role-rune-star-power", "150"))
        {
            HostGame game = run.InCity();
            game.Click("StarBtn");
            game.Until(() => game.Level == "Star" && game.Shows("StarMainUI/BagBtn"));
            game.Click("StarMainUI/BagBtn");
            game.Until(() => game.Label("ConstellationUI/Pages/Page/ConstellationNameLbl") == "The Ram");
            game.Do("wait 1");
            game.Click("Pages/Page/RedRuneBtn");
            game.Until(() => game.ShowsText(HostRun.Text(47295)));
            for (int i = 0; i < 2; i++)
            {
                game.Click("BagParent/Bag/Table/RuneBagRowCell/Cell" + i + "#0");
                game.Until(() => game.Shows("TooltipsButton0"));
                game.Click("TooltipsButton0");
                game.Until(() => game.Shows("Pages/Page/Hole" + i + "/RuneForShortName"));
            }
            // G03 inherit: the first laid rune's tooltip opens the inherit panel, the bag's first rune centred (the bag
            // holds four, more than the panel's cells after its empty first); the second's cell chooses it, and for GameConfig 163's 10 diamonds the two swap their lines
            Role role = run.Server.State.Roles()[0];
            List<PBRuneAttr> bagLines = role.Items.Where(i => i.item_data.item_index == StarRune).OrderBy(i => i.item_slot).ElementAt(1).item_data.rune_slots[0].rune_attrs;
            string lines = string.Join(",", bagLines.Select(a => a.value));
            game.Click("Pages/Page/Hole0");
            game.Until(() => game.Shows("TooltipsButton0"));
            game.Click("TooltipsButton0");
            game.Until(() => game.Label("Heritage/Bag/SelectLbl") == "Rune of Stars");
            game.Click("Heritage/Bag/Cell2");
            game.Click("Heritage/HeritageBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => role.Diamond == 90 && string.Join(",", role.Runes[Ram].Find(r => r.slot == 0).rune_attrs.Select(a => a.value)) == lines);
            game.Click("Heritage/CloseBtn");
            game.Click("Pages/Page/RedRuneBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("Pages/Page/RedRuneBtn/Label") == "Heart of the Ram");
            game.Click("Pages/Page/RedRuneBtn");
            game.Until(() => game.Label("RedRuneUI/mStarPowerLbl") == "[6fff21]150/0[-]");
            // each empty row lists the Redrune pairs offered that no row holds; a pair's tap picks it
            for (int i = 0; i < 3; i++)
            {
                game.Click("Attrs/AttrCell#" + i);
                game.Until(() => Count(game, "Line(Clone)") == 4 - i);
                game.Click("Attrs/AttrCell/Lines/Line#0");
                game.Until(() => Count(game, "Line(Clone)") == 0 && Count(game, "mLockBtn") == i + 1);
            }
            Assert.Equal("[a335ee]Defence+50[-]", game.Label("RedRuneUI/Attrs/AttrCell/mSecondAttrLbl"));
            Assert.Equal("[a335ee]Heart of the Ram Lv.1[-]", game.Label("RedRuneUI/mRedRuneName"));
            // the first pair locked, a wash costs runecord's 20 diamonds and rolls the two others only
            game.Click("Attrs/AttrCell/mLockBtn#0");
            game.Until(() => game.Label("RedRuneUI/mWashDiamondCostLbl") == "20");
            game.Click("RedRuneUI/WashBtn");
            game.Until(() => role.Diamond == 70);
            Assert.True(role.RedRunes[Ram].red_rune_attrs[0].group == 1 && role.RedRunes[Ram].red_rune_attrs[0].isLocked);
            game.Click("RedRuneUI/LevelUpBtn");
            game.Until(() => game.Label("RedRuneUI/mRedRuneName") == "[a335ee]Heart of the Ram Lv.2[-]" && game.Label("RedRuneUI/mStarPowerLbl") == "[6fff21]50/0[-]");
            Assert.Equal("[a335ee]Defence+80[-]", game.Label("RedRuneUI/Attrs/AttrCell/mSecondAttrLbl"));
        }
    }

    [Fact]
    public void AConstellationTakesNoMoreRunesThanItHasHoles()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { FireRune, 1, RuneSlot(0) }, new[] { FireRune, 1, RuneSlot(1) }, new[] { FireRune, 1, RuneSlot(2) }))
        {
            run.Run(typeof(GrowthJobsTests), nameof(EmbedThreeRunes), run.ServerListUrl, run.Device);
        }
    }

    static void EmbedThreeRunes(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<PBRuneSlot> ram = OpenRunes();
        List<string> shown = BagJobsTests.Shown();
        for (int i = 0; i < 3; i++)
        {
            CClientSendMessage.SendRuneEmbed(Client.Inventory.GetRuneBag().LookItem(i).m_lItemID, Ram, -1);
        }
        Player.Pump(() => shown.Contains(CDataMgr.GetText(RuneArea.ErrorNoHole)));
        Assert.Equal(2, ram.Count);
        Assert.NotNull(Client.Inventory.GetRuneBag().LookItem(2));
    }

    /// <summary>
    /// The constellations as the rune page asks for them, the first one selected; its holes.
    /// </summary>
    static List<PBRuneSlot> OpenRunes()
    {
        CClientSendMessage.SendConstellationGetIn();
        Player.Pump(() => Client.RuneMgr.HaveGetThisCons(Ram));
        Assert.False(Client.RuneMgr.HaveGetThisCons(2));
        Client.RuneMgr.CurSelectCons = Ram;
        return Client.RuneMgr.RuneDataMap[Ram];
    }

    static int RuneSlot(int bagSlot)
    {
        return InventoryFormula.MakeSlot(RuneArea.RuneBag, bagSlot);
    }

    [Fact]
    public void TheFormationListClosedAndOpenedAgainHoldsOneCellAFormation()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("StarBtn");
            game.Until(() => game.Level == "Star" && game.Shows("ConsUpBtn"));
            game.Click("ConsUpBtn");
            game.Until(() => game.Label("ConstellationUpCell/Label_Name") == "The Ram");
            game.Click("ConsUpBtn");
            game.Do("wait 1");
            game.Click("ConsUpBtn");
            game.Until(() => game.Label("ConstellationUpCell/Label_Name") == "The Ram");
            Assert.Single(game.Do("dump").Split('\n'), l => l.Trim() == "ConstellationUpCell(Clone)");
        }
    }

    [Fact]
    public void ACardIsCombinedFromItsRelicsOnceAndNotAgainWithoutThem()
    {
        using (HostRun run = new HostRun("--new-role-poker-relics", "90101:3,90102:1"))
        {
            HostGame game = run.InCity();
            game.Click("PokerBtn");
            game.Until(() => game.Level == "Poker" && game.Label("PokerMainUI/PokerNameLbl") == "Ace of Flames");
            Assert.Equal("0", game.Label("PokerMainUI/PokerNumLbl"));
            game.Click("Wheel/Poker4");
            game.Until(() => game.Shows("PokerCombineUI/CombineBtn"));
            game.Click("PokerCombineUI/CombineBtn");
            game.Until(() => game.Label("PokerMainUI/PokerNumLbl") == "1");
            Assert.Equal("1", game.Label("PokerMainUI/PokerRelicNumLbl"));
            game.Click("PokerMainUI/GroupBtn");
            game.Until(() => game.Label("PokerGroupRightPage/Progress") == "1/2");
            game.Click("PokerGroupUI/CloseBtn");
            game.Click("Wheel/Poker4");
            game.Until(() => game.Shows("PokerCombineUI/CombineBtn"));
            game.Click("PokerCombineUI/CombineBtn");
            game.Until(() => game.ShowsText("残片不足"));
            Assert.Equal("1", game.Label("PokerMainUI/PokerNumLbl"));
        }
    }

    [Fact]
    public void TheWingPickerHidesTheWingAndShowsAReachedOne()
    {
        using (HostRun run = new HostRun("--new-role-wing-level", "3"))
        {
            HostGame game = run.InCity();
            game.Click("WingBtn");
            game.Until(() => game.Level == "Wing" && game.Shows("WingMain/WingSelectBtn"));
            game.Click("WingSelectBtn");
            game.Until(() => game.Shows("WingSelect/List/Cell/ShowFalg"));
            game.Click("WingSelect/HideBtn");
            game.Until(() => !game.Shows("WingSelect"));
            // the closed picker's rows go at the end of a frame
            game.Do("wait 1");
            game.Click("WingSelectBtn");
            game.Until(() => game.Shows("WingSelect/List/Cell/Lbl_Wing"));
            Assert.False(game.Shows("WingSelect/List/Cell/ShowFalg"));
            game.Click("WingSelect/ShowBtn");
            game.Until(() => game.ShowsText(HostRun.Text(7302)));
            // the last row is the third wing, which the role has reached
            game.Click("WingSelect/List/Cell");
            game.Click("WingSelect/ShowBtn");
            game.Until(() => !game.Shows("WingSelect"));
            game.Do("wait 1");
            game.Click("WingSelectBtn");
            game.Until(() => game.Shows("WingSelect/List/Cell/ShowFalg"));
            // the town shows the wing shown
            game.Click("Camera/CloseBtn");
            game.Until(() => game.Level == "GameHall" && game.Shows("CityPlayerWing"));
        }
    }

    [Fact]
    public void ARedeemedVirtuesBlessFillsItsGodPointsOnceForDiamonds()
    {
        using (HostRun run = new HostRun("--new-role-wing-level", "3", "--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            run.Server.State.Roles()[0].WingBarriersPassed.Add(1);
            game.Click("WingBtn");
            game.Until(() => game.Level == "Wing" && game.Shows("WingMain/VirtueListParent/WingVirtueCell(Clone)"));
            game.Click("WingMain/VirtueListParent/WingVirtueCell(Clone)");
            game.Until(() => game.Label("Wing4/Lbl_UpgradeNum") == "God points:0/100" && game.Shows("Wing4/BlessBtn"));
            game.Click("Wing4/BlessBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("Wing4/Lbl_UpgradeNum") == "God points:100/100");
            Assert.False(game.Shows("Wing4/BlessBtn"));
            Assert.Equal(0, run.Server.State.Roles()[0].Diamond);
        }
    }

    [Fact]
    public void AHiredMercenarysQualityRisesForHisBadge()
    {
        using (HostRun run = new HostRun("--new-role-items", "60201:1,60203:1", "--new-role-gold", "100"))
        {
            HostGame game = run.InCity();
            game.Click("MercenaryBtn");
            game.Until(() => game.ShowsText("Lina") && Count(game, "RecruitBtn") == 2);
            game.Click("Grid/Cell/RecruitBtn#0");
            game.Until(() => Count(game, "RecruitBtn") == 1);
            game.Click("MercenaryUIBtn");
            game.Until(() => game.Level == "Angel" && game.Label("Update/ExpBar/Exp") == "0/20");
            game.Click("Update/CommonBtn");
            game.Until(() => game.Label("Update/ExpBar/Exp") == "10/20" && game.ShowsText("Quality +10"));
            Assert.True(game.Label("Update/m_NextAttr") == "Life+20" && game.Label("Update/m_NewLife") == "+50" && game.Label("Update/m_OldAddRateLbl") == HostRun.Text(46317) + " 10%");
            game.Click("Update/UnLockBtn");
            game.Until(() => game.Label("TextTips/Lines/Text") == "War Cry");
        }
    }
}

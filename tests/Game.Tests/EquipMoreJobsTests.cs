using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The further equipment jobs (F08 orange compose and its luck, F12 red-gem exchange, F13 crystal break-down and embedding, F11 choosing an equipment set) through their screens'
/// controllers, the server stand-in's answers and the client's handlers.
/// </summary>
public class EquipMoreJobsTests
{
    public const int DuskBlade = 30010;
    public const int DuskPlan = 50010;
    public const int LuckCharm = 50011;
    public const int DuskArms = 101;
    public const int BloodGem = 60061;
    public const int CrimsonBlade = 30011;
    public const int FireCrystal = 71001;
    public const int CrackedCrystal = 71002;
    static readonly int Weapon = InventoryFormula.MakeSlot((int)EInventoryIndicies.EII_Equip, EquipSlot.WEAPON);

    static T[] Parts<T>(GameObject screen, int count) where T : Component
    {
        T[] parts = new T[count];
        for (int i = 0; i < count; i++)
        {
            parts[i] = screen.transform.Find(typeof(T).Name + i).gameObject.AddComponent<T>();
        }
        return parts;
    }

    static GameObject Placeholder(string name)
    {
        return (GameObject)Object.Instantiate(Resources.Load("Prefab/UI/Orange/" + name));
    }

    static void Confirm()
    {
        Object.FindObjectOfType<UIMessageBoxController>().SendMessage("OnClickOK");
    }

    [Fact]
    public void OrangeComposeTurnsTheBasePieceIntoTheTargetAfterASwallowRaisedItsLuck()
    {
        using (GameRun run = BagJobsTests.RunWith(new[] { BagJobsTests.IronSword, 1, Weapon }, new[] { BagJobsTests.IronSword, 1 },
            new[] { DuskPlan, 1 }, new[] { EquipJobsTests.StarDust, 3 }, new[] { EquipJobsTests.StarRune, 1 }, new[] { EquipJobsTests.GreatStarRune, 1 }, new[] { LuckCharm, 1 }))
        {
            run.Run(typeof(EquipMoreJobsTests), nameof(ComposeOrange), run.ServerListUrl, run.Device);
        }
    }

    static void ComposeOrange(string url, string device)
    {
        Player.EnterNewRole(url, device);
        ((GameObject)Object.Instantiate(Resources.Load("UI Root"))).AddComponent<UIRoot>();
        List<string> shown = BagJobsTests.Shown();
        GameObject go = Placeholder("OrangeCombineUI");
        go.SetActive(false);
        OrangeCombineRightUIController screen = go.AddComponent<OrangeCombineRightUIController>();
        screen.MaterialName = Parts<UILabel>(go, 3);
        screen.MaterialNum = Parts<UILabel>(go, 3);
        screen.MaterialCell = Parts<OrangeMaterialCell>(go, 3);
        screen.LuckBarValueSprite = Parts<UISprite>(go, 3);
        go.SetActive(true);
        Client.DoPutOrangeCombineMaterial(DuskArms, new OrangeCombineManager());
        Assert.Equal("Star Dust", screen.MaterialName[0].text);
        Client.DoPutOrangeFormulal(Client.Inventory.GetMainBag().GetItemListByItemId(DuskPlan)[0]);
        Assert.Contains("3/3", screen.MaterialNum[0].text);

        screen.SendMessage("OnEatEquipForLuck");
        Player.Frames(1);
        OrangeEatEquipUIController eat = Object.FindObjectOfType<OrangeEatEquipUIController>();
        OrangeEquipEatCell cell = Object.FindObjectOfType<OrangeEquipEatCell>();
        Assert.Equal("Luck +30", cell.LuckNumLbl.text);
        cell.SendMessage("OnEatEquipBtn");
        Confirm();
        Player.Pump(() => screen.LuckBarValueLbl.text == "30/100");
        Assert.Contains("Luck +30", shown);
        Assert.Equal("30/100", eat.LuckLbl.text);
        Assert.Equal(0, Client.Inventory.GetMainBag().GetItemCountByItemId(LuckCharm));

        screen.SendMessage("OnCombineBtn");
        CItem worn = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        Player.Pump(() => worn.GetID() == DuskBlade);
        Player.Frames(1);
        Assert.Equal(0, Client.Inventory.GetMainBag().GetItemCountByItemId(EquipJobsTests.StarDust));
        Assert.Equal(0, Client.Inventory.GetMainBag().GetItemCountByItemId(DuskPlan));
        Assert.Same(worn, screen.EquipPreviewCell.GetItem());
        screen.SendMessage("OnCombineBtn");
        Assert.Contains("Put in a plan first.", shown);
        CClientSendMessage.SendOrangeComposeItem(DuskBlade, BagJobsTests.InBag(0).m_lItemID, 0);
        Player.Pump(() => shown.Contains("Not enough materials to compose it."));
        Assert.Equal(BagJobsTests.IronSword, BagJobsTests.InBag(0).GetID());
    }

    [Fact]
    public void AWornRedPieceShowsTheRedChangeWhoseExchangeTakesTheCostAndPutsTheGemInTheGemBag()
    {
        using (HostRun run = new HostRun("--new-role-items", CrimsonBlade + ":1:" + Weapon + "," + EquipJobsTests.StarDust + ":3"))
        {
            HostGame game = run.InCity();
            game.Click("PersonBtn");
            game.Until(() => game.Shows("RoleEquipPage/RedChangeBtn"));
            game.Click("RoleEquipPage/RedChangeBtn");
            game.Until(() => game.Label("Gem0/Cell/Count") == "0" && (game.Label("Costs/Cost0/Count") ?? "").Contains("3/2"));
            game.Click("BuyBtn0");
            game.Until(() => game.Label("Gem0/Cell/Count") == "1" && game.Label("Costs/Cost0/Count").Contains("1/2") && game.ShowsText("You got a red gem."));
            game.Click("BuyBtn0");
            game.Until(() => game.Label("TishiCentre/Tips") == "Not enough materials to exchange for the gem.");
            Assert.Single(run.Server.State.Roles()[0].Items, i => i.item_data.item_index == BloodGem);
        }
    }

    [Fact]
    public void RefiningInTheCrystalSceneStepsTheProgressOnForGoldUntilTheGoldRunsShort()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = EquipJobsTests.InCity(run, 50);
            game.Click("CrystalBtn");
            game.Until(() => game.Level == "Crystal" && game.Shows("HardeningTap"));
            game.Click("HardeningTap");
            game.Until(() => game.Label("Hardening/goldCost") == "20");
            game.Do("wait 1");
            game.Click("HardeningBtn");
            game.Until(() => game.Shows("Hardening/Step1") && game.Label("Hardening/goldCost") == "30");
            Assert.True(game.ShowsText("Enchant power +5"));
            game.Click("HardeningBtn");
            game.Until(() => game.Shows("Hardening/Step2") && game.Label("Hardening/goldCost") == "40");
            game.Click("HardeningBtn");
            game.Do("wait 3");
            Assert.False(game.Shows("Hardening/Step3"));
            game.Click("CrystalUI/BackBtn");
            game.Until(() => game.Level == "GameHall" && game.Label("m_MoneyWidget/Lbl_Gold") == "0");
        }
    }

    [Fact]
    public void ACallUpPutsTheRefiningAtTheTopForDiamondsAndIsRefusedWhenTheyRunShort()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleDiamond = 10;
            HostGame game = EquipJobsTests.InCity(run, 100);
            game.Click("CrystalBtn");
            game.Until(() => game.Level == "Crystal" && game.Shows("HardeningTap"));
            game.Click("HardeningTap");
            game.Until(() => game.Label("Hardening/goldCost") == "20");
            game.Do("wait 1");
            game.Click("Hardening/CallUpBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            Assert.Equal("Call the progress up to the top for 10 diamonds?", game.Label("MessageBox/m_LabelMessage"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Shows("Hardening/Step5") && game.Label("Hardening/goldCost") == "80");
            game.Click("HardeningBtn");
            game.Until(() => !game.Shows("Hardening/Step2") && game.Label("Hardening/goldCost") == "30");
            game.Click("Hardening/CallUpBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Do("wait 2");
            Assert.False(game.Shows("Hardening/Step2"));
            Assert.Equal("30", game.Label("Hardening/goldCost"));
        }
    }

    [Fact]
    public void BreakingDownACrystalFromTheCrystalBagAddsItsPowerAndACrackedOneIsRefused()
    {
        using (HostRun run = new HostRun("--new-role-items", FireCrystal + ":1," + CrackedCrystal + ":1", "--new-role-diamonds", "10"))
        {
            HostGame game = run.InCity();
            game.Click("CrystalBtn");
            game.Until(() => game.Level == "Crystal" && game.Shows("Bag/CrystalBagUI/Page0/Cell0"));
            game.Do("wait 1");
            Assert.Equal("0", game.Label("Crystal/enchantPowerNum"));
            game.Click("Page0/Cell0");
            game.Until(() => game.Shows("TooltipsButton235"));
            game.Click("TooltipsButton235");
            game.Until(() => game.Label("Crystal/enchantPowerNum") == "25");
            game.Click("Page0/Cell1");
            game.Until(() => game.Shows("TooltipsButton235"));
            game.Click("TooltipsButton235");
            game.Until(() => game.Label("TishiCentre/Tips") == "It cannot be broken down.");
            Assert.Single(run.Server.State.Roles()[0].Items, i => i.item_data.item_index == CrackedCrystal);
            // the bag's 40 slots: the ninth cell of the third page is locked and opens for BagCost diamonds
            game.Click("Page2/Cell8");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            object role = game.Call("Client", "get_ClientRole");
            game.Until(() => (int)role.GetType().GetProperty("stone_bag_size").GetValue(role) == 41 && run.Server.State.Roles()[0].Diamond == 0);
        }
    }

    [Fact]
    public void EmbeddingACrystalPutsItIntoTheWornPieceOfItsPartAndACrackedOneIsRefused()
    {
        using (HostRun run = new HostRun("--new-role-items", BagJobsTests.IronSword + ":1:" + Weapon + "," + CrackedCrystal + ":1," + FireCrystal + ":1"))
        {
            HostGame game = run.InCity();
            game.Click("CrystalBtn");
            game.Until(() => game.Level == "Crystal" && game.Shows("Bag/CrystalBagUI/Page0/Cell0"));
            game.Do("wait 1");
            game.Click("Page0/Cell0");
            game.Until(() => game.Shows("TooltipsButton234"));
            game.Click("TooltipsButton234");
            game.Until(() => game.Label("TishiCentre/Tips") == "It cannot be embedded.");
            game.Click("Page0/Cell1");
            game.Until(() => game.Shows("TooltipsButton234"));
            game.Click("TooltipsButton234");
            game.Until(() => run.Server.State.Roles()[0].Items.TrueForAll(i => i.item_data.item_index != FireCrystal)
                && run.Server.State.Roles()[0].Items.Exists(i => i.item_slot == Weapon && i.item_data.data.Contains("stone=" + FireCrystal + ",1,0")));
        }
    }

    [Fact]
    public void ASetWhoseWornPiecesFitItIsTurnedOnFromTheSetsScreen()
    {
        using (HostRun run = new HostRun())
        {
            // a Rune Blade (quality 3, use level 1, a prefix of level 0) fits the one-piece Iron set of class 1
            run.Server.State.NewRoleItems.Add(new[] { EquipJobsTests.RuneBlade, 1, Weapon, 0 });
            HostGame game = run.InCity(0);
            game.Click("PersonBtn");
            game.Until(() => game.Shows("RoleEquipPage/GroupBtn"));
            game.Click("RoleEquipPage/GroupBtn");
            game.Until(() => game.Label("EquipGroupUI/Pages/Cell0/Desc") == "[6fff21]Iron set(1/1)[-]" && game.Shows("Pages/Cell0/CheckBox"));
            game.Click("Pages/Cell0/CheckBox");
            object role = game.Call("Client", "get_ClientRole");
            game.Until(() => (int)role.GetType().GetProperty("equipGroupId").GetValue(role) == 1);
            Assert.True(game.Shows("Pages/Cell0/CheckBox/On"));
        }
    }
}

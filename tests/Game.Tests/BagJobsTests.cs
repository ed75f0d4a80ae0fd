using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The bag's jobs (E01 use, sell, discard, sort, more slots; E02 the tooltip; E04 open a chest)
/// as a new player reaches them with ./start: the hall's BagBtn, a cell of the bag, its tooltip's
/// buttons. The helpers below serve the other areas' older tests.
/// </summary>
public class BagJobsTests
{
    public const int Potion = 10001;
    public const int OldKey = 10002;
    public const int IronSword = 30001;
    public const int SteelSword = 30002;
    public const int WeaponChest = 50001;
    public const int StarRune = 10003;

    /// <summary>
    /// A run whose new role starts with these items: { index, quantity } or { index, quantity,
    /// combined slot }.
    /// </summary>
    internal static GameRun RunWith(params int[][] items)
    {
        GameRun run = new GameRun();
        run.Server.State.NewRoleItems.AddRange(items);
        return run;
    }

    /// <summary>
    /// What the player sees in the chat's system lines and the centre tips, from now on.
    /// </summary>
    internal static List<string> Shown()
    {
        List<string> shown = new List<string>();
        Singleton<Client>.Instance.Chat += (channel, text, color) => shown.Add(text);
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => shown.Add(text);
        return shown;
    }

    internal static CItem InBag(int bagSlot)
    {
        return Client.Inventory.GetMainBag().LookItem(bagSlot);
    }

    /// <summary>
    /// The bag cell of a slot: rows of three, made in order.
    /// </summary>
    static string Cell(int slot)
    {
        return "BaseRowCell/Cell" + slot % 3 + "#" + slot / 3;
    }

    static HostGame InBagScreen(HostRun run)
    {
        HostGame game = run.InCity();
        game.Click("BagBtn");
        game.Until(() => game.Shows(Cell(0)));
        return game;
    }

    [Fact]
    public void AnItemsTooltipSellsItForGoldDiscardsAnotherAndOffersNeitherForAKey()
    {
        using (HostRun run = new HostRun("--new-role-items", Potion + ":3," + OldKey + ":1," + StarRune + ":1"))
        {
            HostGame game = InBagScreen(run);
            Assert.Equal("3", game.Label("BaseRowCell/Cell0/Count"));
            Assert.Equal("[FFF8E3]3/40[-]", game.Label("BagUI/Count"));
            game.Click(Cell(0));
            game.Until(() => game.Shows("ToolTips/Move/TooltipsButton202"));
            Assert.True(game.ShowsText("Healing Potion") && game.ShowsText("Sells for 5 gold"));
            game.Click("TooltipsButton202");
            game.Until(() => game.Label("m_MoneyWidget/Lbl_Gold") == "15");
            Assert.Equal("", game.Label("BaseRowCell/Cell0/Count"));

            // the key's row of the item table says it is neither sold nor discarded
            game.Click(Cell(1));
            game.Until(() => game.ShowsText("Old Key"));
            Assert.False(game.Shows("TooltipsButton202") || game.Shows("TooltipsButton200"));

            game.Click(Cell(2));
            game.Until(() => game.Shows("TooltipsButton200"));
            game.Click("TooltipsButton200");
            game.Until(() => game.Label("BagUI/Count") == "[FFF8E3]1/40[-]");
            Assert.Equal(OldKey, run.Server.State.Roles()[0].Items[0].item_data.item_index);

            // the hall's bag button hides the bag and shows it again: the one bag it had
            game.Click("BagBtn");
            game.Until(() => !game.Shows("BagUI"));
            game.Click("BagBtn");
            game.Until(() => game.Shows("BagUI/MainBag"));
            Assert.False(game.Shows("BagUI/MainBag#1"));
        }
    }

    [Fact]
    public void WearingAPieceFromItsTooltipPutsItOnInTheCharacterPanel()
    {
        using (HostRun run = new HostRun("--new-role-items", SteelSword + ":1"))
        {
            HostGame game = InBagScreen(run);
            game.Click(Cell(0));
            game.Until(() => game.ShowsText("Steel Sword") && game.Label("TooltipsButton0/Label") == "Wear");
            game.Click("TooltipsButton0");
            game.Until(() => game.Shows("RoleUI/RoleEquipPage/Equip0"));
            Role role = run.Server.State.Roles()[0];
            game.Until(() => role.Items.Exists(i => i.item_data.item_index == SteelSword && BagArea.BagOf(i.item_slot) == BagArea.EquipBag));
        }
    }

    [Fact]
    public void SortingTheBagMergesStacksAndLaysItemsInIndexOrder()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleItems.AddRange(new[] { new[] { OldKey, 1, 0 }, new[] { Potion, 3, 2 }, new[] { Potion, 5, 4 } });
            HostGame game = InBagScreen(run);
            Assert.Equal("3", game.Label("BaseRowCell/Cell2/Count"));
            game.Click("RearrangeBtn");
            game.Until(() => game.Label("BaseRowCell/Cell0/Count") == "8");
            Assert.Equal(2, run.Server.State.Roles()[0].Items.Count);
            game.Click(Cell(1));
            game.Until(() => game.ShowsText("Old Key"));
        }
    }

    [Fact]
    public void ALockedCellOpensASlotForDiamondsUntilTheyFallShort()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "15"))
        {
            HostGame game = InBagScreen(run);
            game.Click(Cell(40));
            game.Until(() => game.Label("BagUI/Count") == "[FFF8E3]0/41[-]");

            game.Click(Cell(41));
            game.Until(() => game.Shows("m_OkBtn"));
            string dump = game.Do("dump");
            Assert.Contains("m_LabelMessage \"" + HostRun.Text(40200) + "20 ", dump);
            Assert.Contains("\n" + HostRun.Text(40201) + "\"", dump);
            Assert.Equal(41, run.Server.State.Roles()[0].BagSize);
        }
    }

    [Fact]
    public void OpeningAChestGivesWhatItHoldsAndSaysSo()
    {
        using (HostRun run = new HostRun("--new-role-items", WeaponChest + ":2"))
        {
            HostGame game = InBagScreen(run);
            game.Click(Cell(0));
            game.Until(() => game.Shows("TooltipsButton203"));
            game.Click("TooltipsButton203");
            game.Until(() => game.Label("BagUI/Count") == "[FFF8E3]2/40[-]");
            Assert.Contains("Steel Sword", game.Label("TishiCentre/Tips"));
            Assert.StartsWith(HostRun.Text(7035), game.Label("TishiCentre/Tips"));
        }
    }
}

using System.Linq;
using Xunit;

/// <summary>
/// The city jobs as a player does them with ./start: the hall's HUD, the other players in the
/// city, the leaderboards and the stamina purchase.
/// </summary>
public class CityJobsTests
{
    static int CityPlayers(HostGame game)
    {
        return game.Do("dump").Split('\n').Count(l => l.Trim() == "CityPlayer(Clone)");
    }

    /// <summary>
    /// The city's hero, where it stands.
    /// </summary>
    static dynamic Hero(HostGame game)
    {
        return ((dynamic)game.Call("UnityEngine.GameObject", "Find", "GameHall")).GetComponent("CityControl").LocalPlayer.GObject.transform.position;
    }

    /// <summary>
    /// A tap on the ground (out of the UI and off the NPCs' boxes) walks the role to that spot; a tap on the
    /// gate walks there and enters the map it leads to.
    /// </summary>
    [Fact]
    public void ATapOnTheGroundWalksTheRoleThereAndTheGateLeadsToTheNextMap()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            Assert.Equal(0f, (float)Hero(game).x);
            game.Click("Near/Ground");
            game.Until(() => Hero(game).x > 0f && Hero(game).x < 600f);
            game.Until(() => Hero(game).x == 600f && Hero(game).y == 200f);
            game.Click("Trigger/Trigger");
            game.Do("wait 1");
            Assert.True(Hero(game).x > 600f && Hero(game).x < 900f);
            game.Until(() => (int)game.GameType("Client").GetField("CurrentMapID").GetValue(null) == 2 && game.Level == "GameHall"
                && game.Shows("Trigger/Trigger") && !game.Shows("NPC/NPC"), 30f);
        }
    }

    [Fact]
    public void TheHudShowsTheRolesNameLevelMoneyAndStamina()
    {
        using (HostRun run = new HostRun("--new-role-level", "12", "--new-role-gold", "5000", "--new-role-diamonds", "300"))
        {
            HostGame game = run.InCity();
            Assert.Contains("Lv12", game.Label("role_level_lbl"));
            Assert.Equal("5000", game.Label("m_MoneyWidget/Lbl_Gold"));
            Assert.Equal("300", game.Label("m_RedDymondWidget/Lbl_Gold"));
            Assert.Equal("100/200", game.Label("m_LabelStamina"));
            Assert.Equal("0 / 14400", game.Label("BottomExp/ExpLbl"));
            // the role's combat power: life 1000 at 0.1 and attack 50 at 1 (GameAbi)
            Assert.Equal("150", game.Label("power_lbl"));
        }
    }

    [Fact]
    public void OtherPlayersStandInTheCityAndTheOptionsHideThem()
    {
        using (HostRun run = new HostRun("--other-roles", "2"))
        {
            HostGame game = run.InCity();
            game.Until(() => CityPlayers(game) == 3);
            game.Click("OptionsBtn");
            game.Click("Main/SystemBtn");
            game.Click("System/HidePlayers");
            game.Until(() => CityPlayers(game) == 1);
            game.Click("System/HidePlayers");
            game.Until(() => CityPlayers(game) == 3);
        }
    }

    /// <summary>
    /// The level board ranks the players; the "off" box takes the player off it.
    /// </summary>
    [Fact]
    public void TheLevelBoardRanksThePlayersAndOneWhoHidesHimselfLeavesIt()
    {
        using (HostRun run = new HostRun("--other-roles", "2", "--new-role-level", "5"))
        {
            HostGame game = run.InCity();
            game.Click("RankBtn");
            game.Until(() => Rows(game, "NameLable").Length == 3);
            Assert.Equal(new[] { "30", "23", "5" }, Rows(game, "ValueLabe1"));
            Assert.Contains(HostRun.Text(7029) + ": [fff8e7]3[-]", game.Do("dump"));
            Assert.False(game.Shows("PveRankUI/BottomBtn"));

            game.Click("PveRankUI/CheckOff");
            game.Until(() => game.Shows("PveRankUI/CheckOn"));
            game.Click("RankBtn");
            game.Click("RankBtn");
            game.Until(() => game.ShowsText(HostRun.Text(7029) + ": [fff8e7]" + HostRun.Text(7030) + "[-]"));
            Assert.Equal(2, Rows(game, "NameLable").Length);
            // off the top ten the boxes give way to the button to the rows around the player
            Assert.Equal(HostRun.Text(7027), game.Label("PveRankUI/BottomBtn/Label"));

            // another tab: the prestige board, which the stand-in keeps empty
            game.Click("PveRankUI/CreditBtn");
            game.Until(() => game.Label("PveRankUI/RankTopNUmLabel") == HostRun.Text(6005) && Rows(game, "NameLable").Length == 0);
            // the attribute and mercenary boards name what they rank by
            foreach (string[] tab in new[] { new[] { "AttackBtn", "attack" }, new[] { "RecoveryBtn", "recovery" }, new[] { "LifeBtn", "life" }, new[] { "MercenaryBtn", "mercenary power" } })
            {
                game.Click("PveRankUI/" + tab[0]);
                game.Until(() => game.Label("PveRankUI/RankBottomTimeLabel") == "Ranked by " + tab[1] + " (updated daily)");
            }
            // the flower board: the roles given flowers
            run.Server.State.GrantFlower(run.Server.State.Roles()[2], run.Server.State.Roles()[0], 3);
            game.Click("PveRankUI/FlowerBtn");
            game.Until(() => game.Label("PveRankUI/RankTopNUmLabel") == "Flowers" && Rows(game, "ValueLabe1").SequenceEqual(new[] { "3" }));
        }
    }

    /// <summary>
    /// The texts of the board's rows at the label of that name.
    /// </summary>
    static string[] Rows(HostGame game, string label)
    {
        return game.Do("dump").Split('\n').Select(l => l.Trim())
            .Where(l => l.StartsWith(label + " \"")).Select(l => l.Substring(label.Length + 2).TrimEnd('"')).Where(t => t != "").ToArray();
    }

    /// <summary>
    /// VIP 1 buys stamina once a day: the box names the price, the buy adds to the counter and
    /// takes the diamonds, and the box that follows says no more can be bought.
    /// </summary>
    [Fact]
    public void TheStaminaBuyButtonBuysAsManyTimesAsTheVipLevelAllows()
    {
        using (HostRun run = new HostRun("--new-role-vip", "1", "--new-role-diamonds", "500"))
        {
            HostGame game = run.InCity();
            game.Click("BuyStaminaBtn");
            game.Until(() => game.Do("dump").Contains("m_LabelMessage \"" + string.Format(HostRun.Text(313), 20)));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("m_LabelStamina") == "150/200" && game.Label("m_RedDymondWidget/Lbl_Gold") == "480");
            game.Until(() => game.ShowsText(HostRun.Text(49)));
        }
    }

    /// <summary>
    /// B04: a tap on the city's NPC walks the role to it, then opens its dialog with its name and words; the
    /// quest panel's go button of a quest taken there finds the way back, where the dialog opens again.
    /// </summary>
    [Fact]
    public void TappingAnNpcOrAQuestsGoButtonWalksThereAndOpensTheDialog()
    {
        using (HostRun run = new HostRun("--new-role-quests", "1", "--new-role-level", "2"))
        {
            HostGame game = run.InCity();
            game.Until(() => game.Shows("NPC/NPC#0"));
            float elder = (float)((dynamic)game.Call("Host.GameHost", "Find", "NPC/NPC#0")).transform.position.x;
            game.Click("NPC/NPC#0");
            game.Do("wait 0.2");
            Assert.False(game.Shows("NpcDialog/m_AcceptBtn"));
            game.Until(() => game.Shows("NpcDialog/m_AcceptBtn") && game.Label("NpcDialog/Name") == "Elder");
            Assert.Equal(elder, (float)Hero(game).x);
            game.Click("NpcDialog/m_AcceptBtn");
            // the smith's dialog offers his shop, though the elder's hid that button
            game.Click("NPC/NPC#1");
            game.Until(() => game.Label("NpcDialog/Name") == "Smith");
            Assert.True(game.Shows("NpcDialog/m_OKBtn"));
            game.Click("Near/Ground");
            game.Until(() => Hero(game).x == 600f);
            game.Click("QuestBtn");
            game.Click("Tabs/AcceptedTab");
            game.Click("QuestItem/GoBtn");
            game.Until(() => Hero(game).x == elder && game.Label("NpcDialog/Dialog").StartsWith("Well done, "));
        }
    }
    /// <summary>
    /// B05: in the gang home a tap on another member's row opens the small menu; its details button shows
    /// that role's name, level and the piece it wears.
    /// </summary>
    [Fact]
    public void AGangMembersMenuShowsHisDetailsAndWornEquipmentAndHisChatSaysHeIsOffline()
    {
        using (HostRun run = new HostRun("--other-roles", "1", "--other-gangs", "1"))
        {
            GameServer.Gang band = run.Server.State.Gangs[0];
            GameServer.Role leader = band.Members[0].Role;
            leader.Items.Add(GameServer.BagArea.NewItem(leader, BagJobsTests.SteelSword, 1, GameServer.BagArea.Slot(GameServer.BagArea.EquipBag, 0), string.Empty));
            HostGame game = run.InCity();
            game.Click("GangBtn");
            game.Until(() => game.Shows("Table/GangItem"), 30f);
            game.Click("Table/GangItem");
            game.Click("GangEnter/BtnJoin");
            game.Until(() => game.Label("GangMain/lblName") == band.Name && game.ShowsText(leader.Name), 30f);
            game.Click("MemberCell");
            game.Until(() => game.Shows("MemberMenu/DetailBtn"));
            game.Click("MemberMenu/DetailBtn");
            game.Until(() => game.Label("PlayerEquipUI/Name") == leader.Name && game.Label("PlayerEquipUI/Level") == string.Format(HostRun.Text(1005), leader.Level)
                && !game.Shows("MemberMenu/DetailBtn"));
            Assert.Equal(GameServer.SceneArea.Attr(leader).combat_power.ToString(), game.Label("PlayerEquipUI/Power"));
            game.Click("PlayerEquipUI/Equip0");
            game.Until(() => game.ShowsText("Steel Sword"));
            // the menu's chat: the leader is not online
            game.Click("MemberCell");
            game.Until(() => game.Shows("MemberMenu/ChatBtn"));
            game.Click("MemberMenu/ChatBtn");
            game.Until(() => game.ShowsText(HostRun.Text(-10316)) && !game.Shows("MemberMenu/ChatBtn"));
        }
    }

    /// <summary>
    /// B07: the hall of fame asks for the champions' statues as it opens and shows the first season's
    /// (--statues 2) on its page; the city on map 1 raises their statues with the same names.
    /// </summary>
    [Fact]
    public void TheHallOfFameShowsTheChampionsAndTheCityTheirStatues()
    {
        using (HostRun run = new HostRun("--other-roles", "2", "--statues", "2"))
        {
            HostGame game = run.InCity();
            game.Click("FamousBtn");
            game.Until(() => game.Shows("Page0/FamousAreaCell(Clone)#1") && game.Shows("PvstrideShowHero(Clone)#1"));
            Assert.StartsWith(string.Format(HostRun.Text(3240), 1, ""), game.Label("Page0/SeasonInfo"));
            Assert.Equal(string.Format(HostRun.Text(3241), "East"), game.Label("FamousAreaCell/Area"));
            Assert.Equal("Stand-in One", game.Label("FamousAreaCell/Server"));
            string name = game.Label("FamousAreaCell/Name");
            Assert.NotEmpty(name);
            Assert.Equal(name, game.Label("PvstrideShowHero/Head/Name"));
            // one season, one page: no page to turn to
            Assert.False(game.Shows("FamousUI/NextBtn"));
            game.Click("FamousBtn");
            game.Until(() => !game.Shows("MainUIPanel/FamousUI"));
        }
    }

    /// <summary>
    /// B09: the GM's bulletin shows in the hall's pretty centre notice (src holds no GMNotification listener).
    /// </summary>
    [Fact]
    public void TheGmsBulletinShowsInTheHall()
    {
        using (HostRun run = new HostRun("--gm-bulletin", "The gates close at nine."))
        {
            HostGame game = run.InCity();
            game.Until(() => game.ShowsText("The gates close at nine."));
        }
    }

    /// <summary>
    /// B09: with F02's strengthen cooldown forbidding, the cup on the hall's StrEquipBtn shows its tips (the time
    /// left), whose button buys it off for diamonds.
    /// </summary>
    [Fact]
    public void TheCooldownsCupShowsItsTipsWhoseButtonBuysItOff()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleDiamond = 10;
            HostGame game = EquipJobsTests.InCity(run, 100, new[] { BagJobsTests.IronSword, 1, InventoryFormula.MakeSlot((int)EInventoryIndicies.EII_Equip, EquipSlot.WEAPON) }, new[] { EquipJobsTests.StarRune, 1 });
            game.Click("StrEquipBtn");
            game.Until(() => game.Shows("StrBtn"));
            game.Click("StrBtn");
            game.Until(() => EquipJobsTests.Text(game, "Result/result_attr").Contains("Stage 1, step 2"));
            game.Click("StrBtn");
            game.Until(() => EquipJobsTests.Text(game, "StrBtn/lable") == "Clear cooldown");
            game.Click("StrEquipBtn");
            game.Click("StrEquipBtn/SystemCD");
            game.Until(() => System.Text.RegularExpressions.Regex.IsMatch(game.Label("SystemCDTips/Move/Time") ?? "", @"^0[12]:\d\d$"));
            game.Click("SystemCDTips/Move/UnfreezeBtn");
            game.Until(() => game.Label("m_RedDymondWidget/Lbl_Gold") != "10");
            Assert.Matches("^[78]$", game.Label("m_RedDymondWidget/Lbl_Gold"));
        }
    }

    /// <summary>
    /// B09: a gang founded is broadcast (S2C_SPLURGE) to every role online, and the client shows it in the centre
    /// notice (Client.DoSplurge, Texts 6201).
    /// </summary>
    [Fact]
    public void TheGangAPlayerFoundsIsBroadcastInTheCentreNotice()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("GangBtn");
            game.Until(() => game.Shows("GangEnter/BtnCreate"), 30f);
            game.Click("GangEnter/BtnCreate");
            game.Type("CreateGangUI/Inputtext", "Lions");
            game.Click("CreateGangUI/BtnCreate");
            game.Until(() => run.Server.State.Gangs.Count == 1);
            string founder = run.Server.State.Gangs[0].Members[0].Role.Name;
            game.Until(() => game.ShowsText(founder + " founded the gang Lions."));
        }
    }
}

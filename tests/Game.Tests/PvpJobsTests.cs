/*
 * Drives the game client end to end against a hosted server. Each test starts a HostRun whose
 * command-line options shape the new role, reaches a screen with HostGame clicks, and waits with
 * Until for labels, shown objects or scene names. Between clicks the tests read and change
 * run.Server.State directly, to set up counts, phases and rooms and to check what the client's
 * requests did on the server. Any server-side change a reply depends on is made before the click
 * that sends the request. EnterActivity and HitTheBoss are the shared steps.
 */
using System;
using System.Reflection;
using GameServer;
using Xunit;

/// <summary>
/// The PvP jobs (K01-K08) as a player reaches them with ./start: the hall's activity calendar,
/// the activity's cell and its enter button, then the PvP scene's own buttons.
/// </summary>
public class PvpJobsTests
{
    /// <summary>
    /// A role of level 40 in the city; the calendar open at the activity's cell, entered.
    /// </summary>
    public static HostGame EnterActivity(HostRun run, string cell)
    {
        HostGame game = run.InCity();
        game.Click("ActiveBtn");
        // The cell is waited for before the first click, since the calendar is not drawn at once;
        // the enter button is then clicked without a wait.
        game.Until(() => game.Shows("ActivityUI/BtnList/" + cell));
        game.Click("ActivityUI/BtnList/" + cell);
        game.Click("ActivityUI/m_EnterBtn");
        return game;
    }

    [Fact]
    public void TheArenaShowsTheRoleItsPlaceAndTheCopiesRankedJustAboveItAndFightsOne()
    {
        // Four other roles and the new one make five ranked roles; the new one is last, at index
        // 4, which the rank label shows as 5.
        using (HostRun run = new HostRun("--new-role-level", "40", "--other-roles", "4"))
        {
            HostGame game = EnterActivity(run, "Activity_Item_Cell_2");
            // Waiting on Role2's name means the opponents have arrived; the slots count upward
            // from the role, with Role0 holding index 3 (rank 4), the copy just above, and Role2
            // holding index 1 (rank 2).
            game.Until(() => game.Label("PvpAsync/Role2/m_NameLabel") == run.Server.State.ArenaRanking[1].Name);
            // The label keeps its colour markup, so the expected text carries the tags too.
            Assert.Equal("[fff8e7]Rank: [-][fff8e7]5[-]", game.Label("PvpAsync/m_RankLabel"));
            Assert.Equal(run.Server.State.ArenaRanking[3].Name, game.Label("PvpAsync/Role0/m_NameLabel"));
            Assert.Equal("Fights left today: " + PvpArea.ArenaFights, game.Label("PvpAsync/m_PKCountLabel"));

            game.Click("PvpAsync/Role0");
            // Only the PvPScene level and the opponent's level and name, taken from
            // ArenaRanking[3], together show that the copy in Role0 is the one being fought; the
            // longer limit given to Until allows for the scene load.
            game.Until(() => game.Level == "PvPScene" && game.ShowsText("Lv." + run.Server.State.ArenaRanking[3].Level + " " + run.Server.State.ArenaRanking[3].Name), 30f);
        }
    }

    [Fact]
    public void AnArenaFightIsRefusedWhenTheDaysFightsAreSpent()
    {
        // Two other roles make three ranked roles: the new one at index 2, with Role0 showing
        // index 1 just above it.
        using (HostRun run = new HostRun("--new-role-level", "40", "--other-roles", "2"))
        {
            HostGame game = EnterActivity(run, "Activity_Item_Cell_2");
            game.Until(() => game.Label("PvpAsync/Role0/m_NameLabel") == run.Server.State.ArenaRanking[1].Name);
            Role me = run.Server.State.ArenaRanking[2];
            Assert.Equal(game.Label("PvpAsync/m_NameLabel"), me.Name);
            // The fight count is set to the daily limit on the server before the click, so the
            // request that click sends is refused.
            me.ArenaFought = PvpArea.ArenaFights;
            game.Click("PvpAsync/Role0");
            game.Until(() => game.ShowsText("No arena fights are left today."));
            Assert.Equal("PVPUI", game.Level);
            // The client stays on PVPUI, and ArenaOpponent staying null shows the refusal came
            // before any opponent was stored.
            Assert.Null(me.ArenaOpponent);
        }
    }

    [Fact]
    public void AnArenaFightLeftIsRecordedLostAndAVipBuysAFightMore()
    {
        // VIP level 1 and 100 diamonds are what the extra fight bought further down needs.
        using (HostRun run = new HostRun("--new-role-level", "40", "--other-roles", "2", "--new-role-vip", "1", "--new-role-diamonds", "100"))
        {
            HostGame game = EnterActivity(run, "Activity_Item_Cell_2");
            game.Until(() => game.Label("PvpAsync/Role0/m_NameLabel") == run.Server.State.ArenaRanking[1].Name);
            Role me = run.Server.State.ArenaRanking[2];
            // One fight short of the limit, so this fight is the last allowed; ExitBtn leaves it
            // at once, and it is recorded as lost to ArenaRanking[1].
            me.ArenaFought = PvpArea.ArenaFights - 1;
            game.Click("PvpAsync/Role0");
            game.Until(() => game.Level == "PvPScene", 30f);
            game.Click("ExitBtn");
            game.Until(() => game.Shows("PvpAsync/Info0/Label"), 30f);
            Assert.Equal("You lost to " + run.Server.State.ArenaRanking[1].Name + ".", game.Label("PvpAsync/Info0/Label"));
            // The lost fight spends the last one: ArenaFights - 1 + 1 = ArenaFights fought, shown
            // as 0 left.
            Assert.Equal("Fights left today: 0", game.Label("PvpAsync/m_PKCountLabel"));
            // the fights fought, the arena's daily award's condition
            object client = game.GameType("Client").GetProperty("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy).GetValue(null);
            // Client and DataCountEnum are the game's own types, reached through GameType;
            // FlattenHierarchy lets the lookup find a static Instance declared on a base class,
            // and AwardArea.CountArenaFights is turned into the game's enum so
            // QueryDataCountByEnum returns the fights fought, ArenaFights after the loss.
            Assert.Equal(PvpArea.ArenaFights, client.GetType().GetMethod("QueryDataCountByEnum").Invoke(client, new[] { Enum.ToObject(game.GameType("DataCountEnum"), AwardArea.CountArenaFights) }));

            game.Click("PvpAsync/VipAddNumBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("PvpAsync/m_PKCountLabel") == "Fights left today: 1");
            // The bought fight cost 20 of the 100 diamonds the role started with.
            Assert.Equal(80, me.Diamond);
            // the Vip row of level 1 buys one a day
            game.Click("PvpAsync/VipAddNumBtn");
            // The refusal is seen only as its text on screen; no server field is checked.
            game.Until(() => game.ShowsText(HostRun.Text(900040)));
        }
    }

    [Fact]
    public void TheAwardCentreShowsTheArenaAwardOfTheRolesPlace()
    {
        // Eleven other roles rank ahead of the new one, whose level is left to the default.
        using (HostRun run = new HostRun("--other-roles", "11"))
        {
            HostGame game = run.InCity();
            game.Click("AwardBtn");
            game.Until(() => game.Shows("AwardUI/leftBtnList/Award_Item_2"));
            game.Click("AwardUI/leftBtnList/Award_Item_2");
            // twelfth: the award of the eleventh place and below, claimed once a fight is fought
            game.Until(() => game.Label("ArenaAwardUI/itemlist/ArenaAwardCell/desc") == "Eleventh and below");
            // The button's label is compared with the text HostRun.Text gives for its id, not with
            // a literal.
            Assert.Equal(HostRun.Text(3029), game.Label("ArenaAwardUI/itemlist/ArenaAwardCell/btnLabel"));
        }
    }

    [Fact]
    public void APlayerOpensARoomSitsInItMovesSeatCannotStartItAloneAndLeavesIt()
    {
        using (HostRun run = new HostRun("--new-role-level", "40"))
        {
            HostGame game = EnterActivity(run, "Activity_Item_Cell_3");
            game.Until(() => game.Shows("PvpHall/CreateBtn"));
            game.Click("PvpHall/CreateBtn");
            game.Click("PvpCreate/OneBtn");
            game.Click("PvpCreate/OkBtn");
            // The room count and the room label are waited for together, so the server's room and
            // the client's room name, built from that room's Id, agree.
            game.Until(() => run.Server.State.Rooms.Count == 1 && game.Label("PvpRoom/m_RoomName") == "Room " + run.Server.State.Rooms[0].Id);
            string me = game.Label("PvpRoom/Seat(Clone)/m_LabelName");
            // The creator holds the only occupied seat, so its name is the hall's role name.
            Assert.Equal(game.Label("PvpHall/m_RoleName"), me);

            // a tap on the free seat moves there
            game.Click("PvpRoom/Seat(Clone)#1");
            // The server moves the lone player to seat index 1, and the occupied seat the client
            // draws still carries the same name.
            game.Until(() => run.Server.State.Rooms[0].Players[0].Seat == 1 && game.Label("PvpRoom/Seat(Clone)/m_LabelName") == me);

            // the master starts only a full room
            game.Click("PvpRoom/ReadyBtn");
            game.Until(() => game.ShowsText(HostRun.Text(4035)));
            game.Do("wait 1");
            game.Click("PvpBack/CloseBtn");
            // Closing a room its only member is in removes it from the server, which the count of
            // 0 checks.
            game.Until(() => run.Server.State.Rooms.Count == 0 && game.Shows("PvpHall/CreateBtn"));

            // the practice rooms: the hall lists them apart, a room made there is one of them; its
            // seats show the room fights' win rate
            Role mine = ActivityJobsTests.Me(run);
            // Two wins and one loss give 2/3 = 0.666..., shown as 66%, so the rate is cut off, not
            // rounded to 67; the counts are set before the room is made so its seat shows them.
            mine.PvpInfo.win_count = 2;
            mine.PvpInfo.lose_count = 1;
            game.Click("PvpHall/PvpPracticeBtn");
            // The practice button hides once the hall shows the practice listing.
            game.Until(() => !game.Shows("PvpHall/PvpPracticeBtn"));
            game.Click("PvpHall/CreateBtn");
            game.Click("PvpCreate/OneBtn");
            game.Click("PvpCreate/OkBtn");
            game.Until(() => run.Server.State.Rooms.Count == 1 && game.Shows("PvpRoom/ReadyBtn"));
            // RoomType is 1 for the room made from the practice listing, against 0 for the
            // ordinary room built by hand in a later test.
            Assert.Equal(1, run.Server.State.Rooms[0].RoomType);
            game.Until(() => game.Label("PvpRoom/Seat/m_LabelWinPercent") == "Win rate:[fff8e7]66%[-]");

            // the hall's way to the matched mode (K03)
            game.Click("PvpBack/CloseBtn");
            game.Until(() => run.Server.State.Rooms.Count == 0 && game.Shows("PvpHall/ZSZZBtn"));
            game.Click("PvpHall/ZSZZBtn");
            // The matched-mode panel replaces the hall: its match button shows while the hall's
            // create button is gone.
            game.Until(() => game.Shows("PvpZSZZ/MatchBtn/NormalSprite") && !game.Shows("PvpHall/CreateBtn"));
        }
    }

    [Fact]
    public void TheMasterKicksAPlayerOutOfTheRoomAndStartsTheFightWithAReadyOne()
    {
        // One other role, ranked first at index 0, and the wait on its name show it joins the room
        // the player opens.
        using (HostRun run = new HostRun("--new-role-level", "40", "--other-roles", "1"))
        {
            Role other = run.Server.State.ArenaRanking[0];
            HostGame game = EnterActivity(run, "Activity_Item_Cell_3");
            game.Until(() => game.Shows("PvpHall/CreateBtn"));
            game.Click("PvpHall/CreateBtn");
            game.Click("PvpCreate/OneBtn");
            game.Click("PvpCreate/OkBtn");
            game.Until(() => game.ShowsText(other.Name));
            // Tapping the seat the other holds removes it: its name leaves the screen and the
            // server keeps one player.
            game.Click("PvpRoom/Seat(Clone)#1");
            game.Until(() => !game.ShowsText(other.Name) && run.Server.State.Rooms[0].Players.Count == 1);

            // a room opened again: the player takes the seat ready, and the master starts
            game.Click("PvpBack/CloseBtn");
            game.Until(() => run.Server.State.Rooms.Count == 0 && game.Shows("PvpHall/CreateBtn"));
            game.Click("PvpHall/CreateBtn");
            game.Click("PvpCreate/OneBtn");
            game.Click("PvpCreate/OkBtn");
            game.Until(() => game.ShowsText(other.Name));
            // the seated player's avatar: his menu, whose details show his name and level
            game.Click("PvpRoom/Seat/m_SpriteRole#1");
            game.Until(() => game.Shows("Menu(Clone)/DetailBtn"));
            game.Click("Menu(Clone)/DetailBtn");
            game.Until(() => game.Label("PlayerEquipUI/Name") == other.Name && game.Label("PlayerEquipUI/Level") == "Lv" + other.Level);
            // RoomFightSeconds is cut to 3 before Ready is pressed, so the fight's clock runs out
            // within the waits below.
            run.Server.State.RoomFightSeconds = 3;
            game.Click("PvpRoom/ReadyBtn");
            // Both the scene and the server are waited for: the room's Loading clears on the
            // server once the fight has begun.
            game.Until(() => game.Level == "PvPScene" && run.Server.State.Rooms[0].Loading == null, 30f);
            // The other's level tag and its ladder title, Bronze level 1, which is the tier of a
            // role with 0 points, as the ladder test shows.
            game.Until(() => game.ShowsText("Lv" + other.Level + " " + other.Name) && game.ShowsText("Bronze, level 1 " + other.Name));
            // the time is up: the client's summary of the life left ends the fight
            // (as much as the other's: neither side wins, each loses one)
            game.Until(() => game.Shows("PVPSummarys(Clone)/LoseWindow"), 30f);
            // Exactly two roles, the player and the other, end with one loss and no win, the even
            // result described above.
            Assert.Equal(2, run.Server.State.Roles().FindAll(r => r.PvpInfo.lose_count == 1 && r.PvpInfo.win_count == 0).Count);
        }
    }

    [Fact]
    public void APlayerFindsAnotherPlayersRoomListedJoinsItFastAndGetsReady()
    {
        using (HostRun run = new HostRun("--new-role-level", "40"))
        {
            // The room is built straight in server state: its Id takes the next LastRoomId, the
            // other role sits at seat 0, and Size 2 leaves one seat free.
            Role other = run.Server.State.CreateOtherRole("Ardan", 40);
            PvpRoom room = new PvpRoom() { Id = ++run.Server.State.LastRoomId, Name = other.Name, RoomType = 0, Size = 2 };
            room.Players.Add(new PvpRoomSeat(other, 0));
            run.Server.State.Rooms.Add(room);
            HostGame game = EnterActivity(run, "Activity_Item_Cell_3");
            game.Until(() => game.Shows("PvpHall/Grid/RoomItem"));
            // The fast-enter button joins the only listed room.
            game.Click("PvpHall/FastEnterBtn");
            game.Until(() => game.Label("PvpRoom/m_RoomName") == "Room " + room.Id);
            Assert.Equal("Ardan", game.Label("PvpRoom/Seat/m_LabelName"));
            // After the join the room holds two players, the other at seat 0 and the new role
            // after it.
            Assert.Equal(2, room.Players.Count);

            game.Click("PvpRoom/ReadyBtn");
            // Ready toggles on the server: the first click sets Players[1].Ready and the label to
            // text 5, the second clears it and shows text 4016.
            game.Until(() => room.Players[1].Ready && game.Label("PvpRoom/m_PvpReady") == HostRun.Text(5));
            game.Click("PvpRoom/ReadyBtn");
            game.Until(() => !room.Players[1].Ready && game.Label("PvpRoom/m_PvpReady") == HostRun.Text(4016));
        }
    }

    [Fact]
    public void APlayerQueuesForTheMatchedModeAndLeavesTheQueue()
    {
        using (HostRun run = new HostRun("--new-role-level", "40"))
        {
            HostGame game = EnterActivity(run, "Activity_Item_Cell_4");
            game.Until(() => game.Shows("PvpZSZZ/MatchBtn/NormalSprite"));
            // its rule tip, which OK takes away
            game.Click("PvpZSZZ/RuleBtn");
            game.Click("PVP_ZSZZRuleTip/OkBtn");
            // OK closes the tip without leaving the matched-mode panel.
            game.Until(() => !game.Shows("PVP_ZSZZRuleTip"));
            game.Click("PvpZSZZ/MatchBtn");
            game.Until(() => game.Shows("PvpZSZZ/m_MatchingTip"));
            // the back button leaves the queue for the room hall, whose button comes back
            game.Click("PvpZSZZ/BackBtn");
            game.Until(() => game.Shows("PvpHall/CreateBtn") && !game.Shows("PvpZSZZ"));
            // The back button clears the role's Queue on the server to PvpQueue.None.
            Assert.Equal(PvpQueue.None, run.Server.State.Roles()[0].Queue);
            game.Click("PvpHall/ZSZZBtn");
            game.Click("PvpZSZZ/MatchBtn");
            game.Until(() => game.Shows("PvpZSZZ/m_MatchingTip"));
            // The second queue is left through the close button; only the matching tip going away
            // is checked, not the server's queue.
            game.Click("PvpBack/CloseBtn");
            game.Until(() => !game.Shows("PvpZSZZ/m_MatchingTip"));
        }
    }

    [Fact]
    public void HonorBuysAnItemOfTheHonorShopAndAHeldProofRestocksIt()
    {
        // The role starts with one item 10002, counted as the one proof held.
        using (HostRun run = new HostRun("--new-role-level", "40", "--new-role-items", "10002:1"))
        {
            // NewRoleHonor is set before the role reaches the shop, so the shop reads 30 honor.
            run.Server.State.NewRoleHonor = 30;
            HostGame game = EnterActivity(run, "Activity_Item_Cell_3");
            game.Until(() => game.Shows("PvpHall/ShopBtn"));
            game.Click("PvpHall/ShopBtn");
            game.Until(() => game.Label("HonorShopUI/Item0/costLbl") == "20");
            Assert.Equal("Honor: 30", game.Label("HonorShopUI/m_HonorCountLbl"));
            Assert.Equal("Proofs held: 1", game.Label("HonorShopUI/m_ProofLbl"));

            game.Click("HonorShopUI/Item0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("HonorShopUI/Item0/costLbl") == "[909090]Sold out[-]");
            // 30 - 20 = 10 honor is left after the buy.
            Assert.Equal("Honor: 10", game.Label("HonorShopUI/m_HonorCountLbl"));

            // a restock before its time spends the held proof
            game.Click("HonorShopUI/FlushBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            // The restock makes the item buyable again at 20, and the proof count drops from 1 to
            // 0.
            game.Until(() => game.Label("HonorShopUI/Item0/costLbl") == "20");
            Assert.Equal("Proofs held: 0", game.Label("HonorShopUI/m_ProofLbl"));

            // short of honor, honor has no quick buy: the tip says where it is won
            game.Click("HonorShopUI/Item0");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.ShowsText("Honor is won in the arena and the PvP fights."));
        }
    }

    [Fact]
    public void TheLaddersMainScreenShowsATierAPageAndTheRolesPoints()
    {
        using (HostRun run = new HostRun("--new-role-level", "40"))
        {
            HostGame game = EnterActivity(run, "Activity_Item_Cell_5");
            game.Until(() => game.Shows("PvpLadder/LadderBtn"));
            game.Click("PvpLadder/LadderBtn");
            // it opens on the role's tier (0 points: Bronze), the first
            game.Until(() => game.Label("Pages/Cell0/Tip/Title") == "Privileges of Bronze" && game.Label("LadderMainUI/Name") == "Bronze, level 1"
                && game.Label("LadderMainUI/Point") == "Points: 0/999" && !game.Shows("LadderMainUI/PreBtn"));
            // Next moves one tier up to Silver and brings the previous button back; previous
            // returns to the first tier, where it hides again.
            game.Click("LadderMainUI/NextBtn");
            game.Until(() => game.ShowsText("Privileges of Silver") && game.Shows("LadderMainUI/PreBtn"));
            game.Click("LadderMainUI/PreBtn");
            game.Until(() => !game.Shows("LadderMainUI/PreBtn") && game.Shows("LadderMainUI/NextBtn"));
            // The privilege icon's tip states the tier's ladder bonus.
            game.Click("Privilege/hook/commonIconPrefab");
            game.Until(() => game.Label("TextTips/Lines/Text") == "Attack +1% in the ladder");
            game.Click("LadderMainUI/CloseBtn");
            game.Click("PvpLadder/LadderBtn");
            game.Click("LadderMainUI/LadderBtn");
            // The screen's own ladder button leaves it, checked at once without Until: its Name
            // label is no longer shown.
            Assert.False(game.Shows("LadderMainUI/Name"));
            game.Click("PvpLadder/CloseBtn");
            // Closing the ladder returns to the GameHall level.
            game.Until(() => game.Level == "GameHall" && game.Shows("ActiveBtn"), 30f);
        }
    }

    [Fact]
    public void TheFightsDamageStatisticsShowBothSidesRowsByKind()
    {
        // No options: the fight needs no level, VIP or items.
        using (HostRun run = new HostRun())
        {
            // the boss challenge's fight (D11), where the role's blows land and the boss bites back
            HostGame game = EnterActivity(run, "Activity_Item_Cell_17");
            game.Until(() => game.Level == "ChallengeBoss" && game.Shows("BeginBtn"), 30f);
            game.Click("BeginBtn");
            game.Until(() => game.Level == "PvPScene" && game.Shows("Attackstick"), 30f);
            // With a stop condition that is always false, the count 6 alone bounds the attacking,
            // so blows land both ways.
            game.Attack(() => false, 6);
            // the role's record by kind, and the boss's, which the code takes in this fight (PveOne_Type 18)
            game.Click("DetailBtn");
            // Both headers show the same text; the first row of each side is above 0, while row 7
            // of the enemy stays 0.
            game.Until(() => game.Label("BattleDetail/SelfBase") == HostRun.Text(47258) && game.Label("BattleDetail/EnemyBase") == HostRun.Text(47258)
                && int.Parse(game.Label("BattleDetail/My0/Value")) > 0 && int.Parse(game.Label("BattleDetail/Enemy0/Value")) > 0
                && game.Label("BattleDetail/Enemy7/Value") == "0");
            game.Click("BattleDetail/CloseBtn");
            game.Until(() => !game.Shows("BattleDetail"));
        }
    }

    [Fact]
    public void APlayerSignsUpForTheSevenBattleFightsAQuickBattleAndBuysAnEntry()
    {
        // VIP level 1 and 100 diamonds buy the entry at the end; item 30005 is the bag's piece for
        // the strengthen button.
        using (HostRun run = new HostRun("--new-role-level", "40", "--new-role-vip", "1", "--new-role-diamonds", "100", "--new-role-items", "30005:1"))
        {
            HostGame game = EnterActivity(run, "Activity_Item_Cell_7");
            // The free count starts full, SevenFreeEntries of SevenFreeEntries.
            game.Until(() => game.Label("FightControl/Label_FreeNum") == "Free entries: " + PvpArea.SevenFreeEntries + "/" + PvpArea.SevenFreeEntries);
            Assert.EndsWith(" : 150", game.Label("FightControl/Label_FightValue"));
            game.Click("FightControl/EnterOrCancelBtn");
            // Signing up turns the button's label into a running timer starting 00:00:, and the
            // server puts the role in the Seven queue.
            game.Until(() => game.Label("FightControl/Label_EnterOrCancel").StartsWith("00:00:"));
            Role me = run.Server.State.Roles()[0];
            Assert.Equal(PvpQueue.Seven, me.Queue);
            game.Click("FightControl/EnterOrCancelBtn");
            game.Until(() => me.Queue == PvpQueue.None);

            // a quick battle spends the last free entry; once over, its award is the level's win honor
            run.Server.State.SevenQuickSeconds = 0;
            // SevenQuickSeconds 0 lets the quick battle end at once; SevenSpent one short leaves
            // one free entry, which it spends: 3 - 1 + 1 = 3 spent, shown as 0/3.
            me.SevenSpent = PvpArea.SevenFreeEntries - 1;
            Assert.Equal(HostRun.Text(47455), game.Label("FightControl/QuickBattleBtn/Label"));
            game.Click("FightControl/QuickBattleBtn");
            game.Until(() => game.Label("FightControl/QuickBattleBtn/Label") == HostRun.Text(7074), 30f);
            Assert.Equal("Free entries: 0/3", game.Label("FightControl/Label_FreeNum"));
            game.Click("FightControl/QuickBattleBtn");
            game.Until(() => game.Label("FightControl/QuickBattleBtn/Label") == HostRun.Text(47455));
            // The level's win honor, 100, is checked on the server.
            Assert.Equal(100, me.Honor);

            // none left: the VIP buys one (GameConfig 251's 50 diamonds)
            game.Click("FightControl/QuickBattleBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("FightControl/Label_FreeNum") == "Free entries: 1/3");
            // 100 - 50 = 50 diamonds left, and the bought entry shows as 1/3.
            Assert.Equal(50, me.Diamond);

            // the strengthen button: the equipment screen on its refactor page (the bag holds a piece for it)
            game.Click("StrengthenBtn");
            game.Until(() => game.Shows("EquipMainUI/RefactorPage"));
        }
    }

    [Fact]
    public void APlayerBuysAWorldWarScoreFightSignsUpForAMatchOnlyWhileItsPhaseRunsCancelsAndLeaves()
    {
        using (HostRun run = new HostRun("--new-role-level", "40", "--new-role-vip", "1", "--new-role-diamonds", "100"))
        {
            HostGame game = EnterActivity(run, "Activity_Item_Cell_6");
            // This activity loads its own scene, PvPStrideServer, opening on the score screen.
            game.Until(() => game.Level == "PvPStrideServer" && game.Shows("PvsIntegralUI/BeginBtn"), 30f);
            Assert.Equal("0", game.Label("PvsIntegralUI/Lbl_TotleIntegralNum"));
            Assert.Equal("Lv 40", game.Label("RoleInfoUI/LblLevel"));

            // a VIP buys a score fight more (the PV_buytime row of the first buy)
            Assert.Equal("Score fights left today: " + WorldWarArea.ScoreGames, game.Label("PvsIntegralUI/Lbl_PkCount"));
            game.Click("PvsIntegralUI/AddBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("PvsIntegralUI/Lbl_PkCount") == "Score fights left today: " + (WorldWarArea.ScoreGames + 1));
            // The bought score fight cost 20 of the 100 diamonds.
            Assert.Equal(80, run.Server.State.Roles()[0].Diamond);

            // the score phase ends before the button is pressed; the next one takes the sign-up
            run.Server.State.WorldWarPhase = WorldWarArea.PhaseClosed;
            game.Click("PvsIntegralUI/BeginBtn");
            // With the phase closed the press is refused: after a second no PvsRoom has opened.
            game.Do("wait 1");
            Assert.False(game.Shows("PvsRoom"));
            run.Server.State.WorldWarPhase = WorldWarArea.PhaseScore;
            game.Click("PvsIntegralUI/BeginBtn");
            // Back in the score phase the same press opens the room and hides the score screen.
            game.Until(() => game.Shows("PvsRoom") && !game.Shows("PvsIntegralUI"));
            // the room seats the role (its name, streak and score) across an unknown opponent
            Assert.Equal(run.Server.State.Roles()[0].Name, game.Label("PvsRoom/PvsRoomSeat/Lbl_Name"));
            // the close button cancels the match in the room
            game.Click("CloseBtn");
            game.Until(() => !game.Shows("PvsRoom") && game.Shows("PvsIntegralUI/BeginBtn"));

            // with another player, a match fights its copy at once; the fight left is lost
            Role me = run.Server.State.Roles()[0];
            // One more role is made in the player's city with the same passed scenes.
            run.Server.State.MakeOtherRoles(1, me.CityId, me.PassedScenes);
            Role other = run.Server.State.Roles().Find(r => r != me);
            // Its score of 20 is what the ranking below shows on its only row.
            other.WorldWarScore = 20;
            game.Click("PvsIntegralUI/BeginBtn");
            game.Until(() => game.Level == "PvPScene" && game.Shows("ExitBtn"), 30f);
            game.Click("ExitBtn");
            game.Until(() => game.Level == "PvPStrideServer" && game.Shows("PvsIntegralUI/Msg0/Label"), 30f);
            Assert.Equal("Against [ff9b00]Stand-in One[-] [ff9b00]" + other.Name + "[-]: [ff0000]Lost[-]. Score [ff0000]0[-]", game.Label("PvsIntegralUI/Msg0/Label"));
            // The count is back to ScoreGames: the bought extra fight was spent on this lost one,
            // ScoreGames + 1 - 1.
            Assert.Equal("Score fights left today: " + WorldWarArea.ScoreGames, game.Label("PvsIntegralUI/Lbl_PkCount"));

            // the ranking: the other player's score tops it, the role has no place
            game.Click("PvsIntegralUI/RankBtn");
            game.Until(() => game.Shows("ScoreRankUI/Rows/Row"));
            Assert.Equal(other.Name, game.Label("ScoreRankUI/Rows/Row/Name"));
            Assert.Equal("20", game.Label("ScoreRankUI/Rows/Row/Score"));
            // The order label joins two text entries with a space.
            Assert.Equal(HostRun.Text(7029) + " " + HostRun.Text(7030), game.Label("ScoreRankUI/Order"));
            game.Click("ScoreRankUI/DisplayBtn");
            // DisplayBtn hides the rows.
            game.Until(() => !game.Shows("ScoreRankUI/Rows/Row"));
            game.Click("CloseBtn");
            // Close leaves the activity's scene for the GameHall level.
            game.Until(() => game.Level == "GameHall", 30f);
        }
    }

    [Fact]
    public void TheTeamRoomsMasterClosesAnEmptySeatForTheWholeRoomAndOpensItAgain()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("ActiveBtn");
            game.Until(() => game.Shows("ActivityUI/BtnList/Activity_Item_Cell_15"));
            game.Click("ActivityUI/BtnList/Activity_Item_Cell_15");
            game.Click("ActivityUI/m_EnterBtn");
            // The tower scene, its tower_7 object and the message box's OK lead to the room scene.
            game.Until(() => game.Level == "TowerScene" && game.Shows("tower_7"));
            game.Click("tower_7");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Level == "RoomScene" && game.Shows("Room/Hall/CreateBtn"));
            game.Click("Room/Hall/CreateBtn");
            // the master's seat is drawn once the client has the room
            game.Until(() => run.Server.State.Roooms.Count == 1 && game.Label("Seats/Seat0/UIName") != "");
            // The server's room, whose Closed set holds the indexes of closed seats.
            Rooom room = run.Server.State.Roooms[0];

            // the room the server sends back keeps the seat closed
            game.Click("Seats/Seat1");
            // The server adds seat 1 to Closed; after a second the client still marks the seat
            // closed, so the room sent back keeps it.
            game.Until(() => room.Closed.Contains(1));
            game.Do("wait 1");
            Assert.True(game.Shows("Seats/Seat1/UIClose"));
            game.Click("Seats/Seat1");
            // A second tap reopens it: Closed is empty on the server and the mark is gone.
            game.Until(() => room.Closed.Count == 0 && !game.Shows("Seats/Seat1/UIClose"));
        }
    }

    [Fact]
    public void TheWorldBossFightsBlowsCountOnItsRankPanelTillItIsSlain()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.WorldBoss = 1;
            // The boss and its call time, the current Unix seconds, are set on the server before
            // the calendar is opened.
            run.Server.State.WorldBossCallTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            HostGame game = EnterActivity(run, "Activity_Item_Cell_0");
            game.Until(() => game.Label("WorldBossUI/boss0/m_lblSceneName") == "Frost Giant(0/3)");
            game.Do("wait 1");
            game.Click("WorldBossUI/m_BtnFight");
            // The fight begins once the ready countdown is gone and the rank panel's first row
            // reads 0 damage.
            game.Until(() => game.Level == "PvPScene" && !game.Shows("Camera2D/Ready") && game.Label("RankNode/node/Rank0/rankDamage") == "0", 30f);
            HitTheBoss(game);
            Role me = run.Server.State.Roles()[0];
            // The Self row is waited for until it equals the server's BossDamage.
            game.Until(() => game.Label("RankNode/node/Self/rankDamage") == me.BossDamage.ToString());
            Assert.Equal(9001, me.BossHit);
            game.Click("RankNode/node/ShrinkBtn");
            // its life (1500) spent, the boss is slain: the summary shows, and the fight is over
            for (int i = 0; i < 60 && !game.Shows("GangBossSummaryUI"); i++)
            {
                // At most 60 taps, 0.6 seconds apart (36 seconds of waiting), ending once the
                // summary is up; no tap is made while the attack button is hidden.
                if (game.Shows("Attackstick")) game.Click("Attackstick");
                game.Do("wait 0.6");
            }
            // WorldBossLeft on the server reads 0 once the boss is slain.
            game.Until(() => game.Label("GangBossSummaryUI/Title") == "Victory" && BossArea.WorldBossLeft(run.Server.State) == 0);
            Assert.True(me.BossDamage >= 1500);
        }
    }

    [Fact]
    public void TheFieldBossFightsBlowsAreRankedOnItsLineTillItIsKilled()
    {
        using (HostRun run = new HostRun("--new-role-level", "20"))
        {
            HostGame game = EnterActivity(run, "Activity_Item_Cell_8");
            game.Until(() => game.Label("ChangeLineUI/ItemListContainer/LineItemTemplate/LineName") == "Line 1");
            // the last line, line 2
            game.Click("ChangeLineUI/ItemListContainer/LineItemTemplate");
            game.Click("ChangeLineUI/OkBtn");
            // the boss up, the fight begins after its wait (GameConfig 230)
            game.Until(() => game.Level == "PvPScene" && game.Shows("FieldBossRankList"), 30f);
            game.Do("wait 3");
            // Attacks stop once the role tops the rank list, index 1, or after 40.
            game.Attack(() => game.Label("FieldBossRankList/Self/rankIndex") == "1", 40);
            Role me = run.Server.State.FieldBossRooms[2][0];
            game.Until(() => game.Label("FieldBossRankList/Self/rankDamage") == me.FieldBossDamage.ToString() && game.Label("FieldBossRankList/Rank0/rankName") == me.Name);
            // its life (1500) spent, the boss dies: the result names its killer, the way home
            for (int i = 0; i < 60 && !game.Shows("SummaryUI/FieldBoss"); i++)
            {
                if (game.Shows("Attackstick")) game.Click("Attackstick");
                game.Do("wait 0.6");
            }
            // Killer names the role, who dealt the blows on that line.
            game.Until(() => game.Label("SummaryUI/FieldBoss/Panel/Killer") == me.Name, 30f);
            game.Click("SummaryUI/FieldBoss/Panel/ExitBtn");
            // The exit button returns to the GameHall level.
            game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 30f);
        }
    }

    [Fact]
    public void TheFieldBossKillsTheRoleWhichRelivesAfterItsWait()
    {
        using (HostRun run = new HostRun("--new-role-level", "20"))
        {
            HostGame game = EnterActivity(run, "Activity_Item_Cell_8");
            game.Until(() => game.Label("ChangeLineUI/ItemListContainer/LineItemTemplate/LineName") == "Line 1");
            game.Click("ChangeLineUI/ItemListContainer/LineItemTemplate");
            game.Click("ChangeLineUI/OkBtn");
            // the boss strikes till the role falls: the relive window counts its wait down, then it is gone
            game.Until(() => game.Shows("UIFieldBossRelive/ReliveBtn") && game.Label("UIFieldBossRelive/Cost") == "10", 120f);
            // The window closes on its own after the wait, without the relive button, and the
            // attack button returns.
            game.Until(() => !game.Shows("UIFieldBossRelive") && game.Shows("Attackstick"), 60f);
        }
    }

    /// <summary>
    /// In a boss fight: the attack button tapped till the boss takes blows, which the rank panel
    /// counts as the role's damage, first.
    /// </summary>
    public static void HitTheBoss(HostGame game)
    {
        // The two-second wait comes before any attack; the attacking stops when the role's own row
        // ranks first.
        game.Do("wait 2");
        game.Attack(() => game.Label("RankNode/node/Self/rankIndex") == "1");
        // Ranking first alone is not enough: the top row must also show damage above 0.
        game.Until(() => game.Label("RankNode/node/Self/rankIndex") == "1" && int.Parse(game.Label("RankNode/node/Rank0/rankDamage")) > 0);
    }
}

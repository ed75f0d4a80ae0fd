using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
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
        game.Until(() => game.Shows("ActivityUI/BtnList/" + cell));
        game.Click("ActivityUI/BtnList/" + cell);
        game.Click("ActivityUI/m_EnterBtn");
        return game;
    }

    [Fact]
    public void TheArenaShowsTheRoleItsPlaceAndTheCopiesRankedJustAboveItAndFightsOne()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleLevel = 40;
            foreach (string name in new string[] { "Ard", "Bel", "Cor", "Dal" })
            {
                run.Server.State.ArenaRanking.Add(run.Server.State.CreateOtherRole(name, 10));
            }
            HostGame game = EnterActivity(run, "Activity_Item_Cell_2");
            game.Until(() => game.Label("PvpAsync/Role2/m_NameLabel") == "Bel");
            Assert.Equal("[fff8e7]Rank: [-][fff8e7]5[-]", game.Label("PvpAsync/m_RankLabel"));
            Assert.Equal("Dal", game.Label("PvpAsync/Role0/m_NameLabel"));
            Assert.Equal("Fights left today: " + PvpArea.ArenaFights, game.Label("PvpAsync/m_PKCountLabel"));

            game.Click("PvpAsync/Role0");
            game.Until(() => game.Level == "PvPScene", 30f);
        }
    }

    [Fact]
    public void APlayerOpensARoomSitsInItCannotStartItAloneAndLeavesIt()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleLevel = 40;
            HostGame game = EnterActivity(run, "Activity_Item_Cell_3");
            game.Until(() => game.Shows("PvpHall/CreateBtn"));
            game.Click("PvpHall/CreateBtn");
            game.Click("PvpCreate/OneBtn");
            game.Click("PvpCreate/OkBtn");
            game.Until(() => run.Server.State.Rooms.Count == 1 && game.Label("PvpRoom/m_RoomName") == "Room " + run.Server.State.Rooms[0].Id);
            string me = game.Label("PvpRoom/Seat(Clone)/m_LabelName");
            Assert.Equal(game.Label("PvpHall/m_RoleName"), me);

            // the master starts only a full room
            game.Click("PvpRoom/ReadyBtn");
            game.Do("wait 1");
            Assert.Equal("PVPUI", game.Level);
            game.Click("PvpBack/CloseBtn");
            game.Until(() => run.Server.State.Rooms.Count == 0 && game.Shows("PvpHall/CreateBtn"));
        }
    }

    [Fact]
    public void APlayerQueuesForTheMatchedModeAndLeavesTheQueue()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleLevel = 40;
            HostGame game = EnterActivity(run, "Activity_Item_Cell_4");
            game.Until(() => game.Shows("PvpZSZZ/MatchBtn/NormalSprite"));
            game.Click("PvpZSZZ/MatchBtn");
            game.Until(() => game.Shows("PvpZSZZ/m_MatchingTip"));
            game.Click("PvpBack/CloseBtn");
            game.Until(() => !game.Shows("PvpZSZZ/m_MatchingTip"));
        }
    }

    [Fact]
    public void HonorBuysAnItemOfTheHonorShopAndAHeldProofRestocksIt()
    {
        using (HostRun run = new HostRun())
        {
            run.Server.State.NewRoleLevel = 40;
            run.Server.State.NewRoleHonor = 30;
            run.Server.State.NewRoleItems.Add(new int[] { 10002, 1 });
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
            Assert.Equal("Honor: 10", game.Label("HonorShopUI/m_HonorCountLbl"));

            // a restock before its time spends the held proof
            game.Click("HonorShopUI/FlushBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("HonorShopUI/Item0/costLbl") == "20");
            Assert.Equal("Proofs held: 0", game.Label("HonorShopUI/m_ProofLbl"));
        }
    }

    [Fact]
    public void APlayerSignsUpForTheSevenBattleOnceAndLeavesItsQueue()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(PvpJobsTests), nameof(SevenQueue), run.ServerListUrl, run.Device);
        }
    }

    static void SevenQueue(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = new List<string>();
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => tips.Add(text);
        GameObject screen = (GameObject)Object.Instantiate(Resources.Load("PVPSevenUI"));
        screen.SetActive(false);
        PVPSevenControl seven = screen.AddComponent<PVPSevenControl>();
        seven.FightControl = ((GameObject)Object.Instantiate(Resources.Load("FightSeven"))).AddComponent<FightSevenControl>();
        screen.SetActive(true);
        Player.Pump(() => Client.PvpSevenMgr.SevenQuickData != null);
        Assert.Equal(PvpArea.SevenFreeEntries, seven.FightControl.FreeCount);

        seven.SendMessage("OnEnter");
        Player.Pump(() => Client.PvpSevenMgr.SevenPKState == ENUM_SEVENPK_STATE.Ready);
        Assert.StartsWith("00:00:", seven.FightControl.Label_EnterOrCancel.text);
        CClientSendMessage.SendSevenPKReadyMessage();
        Player.Pump(() => tips.Contains(CDataMgr.GetText(PvpArea.ErrorInQueue)));
        seven.SendMessage("OnEnter");
        Player.Pump(() => Client.PvpSevenMgr.SevenPKState == ENUM_SEVENPK_STATE.None);
    }

    [Fact]
    public void APlayerSignsUpForAWorldWarScoreMatchOnlyWhileItRunsAndViewsAnotherPlayer()
    {
        using (GameRun run = new GameRun())
        {
            Role brom = run.Server.State.CreateRole(run.Server.State.CreateDeviceAccount(0), "Brom", 2, 0, 1, new int[0]);
            run.Run(typeof(PvpJobsTests), nameof(WorldWar), run.ServerListUrl, run.Device, run.Server.State, brom.RoleId);
        }
    }

    static void WorldWar(string url, string device, ServerState state, long bromId)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = new List<string>();
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => tips.Add(text);
        List<string> shown = new List<string>();
        Singleton<Client>.Instance.UINodeShow += (node, open) => { shown.Add(node); return null; };
        // what the hall asks once the role's data is in
        CClientSendMessage.SendGetPvsOpenState();
        Player.Pump(() => Singleton<Client>.Instance.IsPvsOpen);

        // the notice's open button, then the war's screen as its scene holds it
        GameObject notice = new GameObject("Notice");
        notice.AddComponent<PvStrideNotify>().bOpen = true;
        notice.SendMessage("OnClick");
        Player.Pump(() => Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_IntegralBattle);
        GameObject screen = (GameObject)Object.Instantiate(Resources.Load("PvPStrideServer"));
        screen.SetActive(false);
        PvPStrideServerController war = screen.AddComponent<PvPStrideServerController>();
        PvsIntegralUIController score = war.PvsIntegralUI.AddComponent<PvsIntegralUIController>();
        score.Lbls = new UILabel[0];
        score.Ibtn = new GameObject[0];
        screen.SetActive(true);
        Player.Frames(1);
        Assert.True(war.PvsIntegralUI.activeSelf);
        Assert.Equal("0", score.Lbl_TotleIntegralNum.text);

        // the score phase ends before the button is pressed; the next one takes the sign-up
        state.WorldWarPhase = WorldWarArea.PhaseClosed;
        score.SendMessage("OnBeginBtn");
        Player.Pump(() => tips.Contains(CDataMgr.GetText(WorldWarArea.ErrorWorldWarPhase)));
        Assert.False(Client.PvStrideMgr.bAtPvsRoom);
        state.WorldWarPhase = WorldWarArea.PhaseScore;
        score.SendMessage("OnBeginBtn");
        Player.Pump(() => Client.PvStrideMgr.bAtPvsRoom);
        Assert.True(war.PvsRoom.activeSelf);
        Assert.False(war.PvsIntegralUI.activeSelf);

        // a fight row's info button
        GameObject row = new GameObject("Row");
        row.AddComponent<PvsFriendInfoBtn>().ID = bromId;
        row.SendMessage("OnClick");
        Player.Pump(() => shown.Contains("PlayerEquipUI"));
    }
}

using System.Collections.Generic;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The PvP jobs (K01, K02, K03) as the PvP panels send them, against the server stand-in.
/// </summary>
public class PvpJobsTests
{
    [Fact]
    public void TheArenaShowsTheRoleItsPlaceAndTheCopiesRankedJustAboveIt()
    {
        using (GameRun run = new GameRun())
        {
            foreach (string name in new string[] { "Ard", "Bel", "Cor", "Dal" })
            {
                run.Server.State.ArenaRanking.Add(run.Server.State.CreateOtherRole(name, 10));
            }
            run.Run(typeof(PvpJobsTests), nameof(OpenTheArena), run.ServerListUrl, run.Device);
            Assert.Equal(5, run.Server.State.ArenaRanking.Count);
        }
    }

    static void OpenTheArena(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<PBArenaPlayer> shown = null;
        List<PBArenaRecord> records = null;
        Client.Pvp.ArenaOpened += (players) => shown = players;
        Client.Pvp.ArenaRecord += (list) => records = list;
        Assert.Equal(PvpArea.ArenaFights, Client.Pvp.ArenaCount);

        // as the arena panel asks on its first Awake and on each OnEnable
        CClientSendMessage.SendArenaRecord();
        CClientSendMessage.SendArenaOpen();
        Player.Pump(() => shown != null && records != null);
        Assert.Empty(Client.Pvp.Records);
        Assert.Equal(4, shown.Count);
        PBArenaPlayer me = shown.Find(p => p.player.role_id == Client.ClientRole.role_id);
        Assert.Equal(5, me.order);
        Assert.Equal(new string[] { "Bel", "Cor", "Dal" }, shown.FindAll(p => p != me).ConvertAll(p => p.player.name).ToArray());
    }

    [Fact]
    public void APlayerQueuesForTheMatchedModeOnceAndLeavesTheQueue()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(PvpJobsTests), nameof(QueueAndLeave), run.ServerListUrl, run.Device);
        }
    }

    static void QueueAndLeave(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = new List<string>();
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => tips.Add(text);
        int entered = 0;
        int left = 0;
        Client.Pvp.ZSZZEnterMatch += () => entered++;
        Client.Pvp.ZSZZQuitMatch += () => left++;

        // the match button's send while its activity runs, then the close button's
        CClientSendMessage.SendZSZZEnterMatch();
        Player.Pump(() => entered == 1);
        CClientSendMessage.SendZSZZEnterMatch();
        Player.Pump(() => tips.Contains(CDataMgr.GetText(-102001)));
        CClientSendMessage.SendZSZZQuitMatch();
        Player.Pump(() => left == 1);
        Assert.Equal(1, entered);
    }

    [Fact]
    public void APlayerOpensARoomFindsItListedGetsReadyAndLeavesIt()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(PvpJobsTests), nameof(OpenReadyLeave), run.ServerListUrl, run.Device);
            Assert.Empty(run.Server.State.Rooms);
        }
    }

    static void OpenReadyLeave(string url, string device)
    {
        Player.EnterNewRole(url, device);
        List<string> tips = new List<string>();
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => tips.Add(text);
        int created = 0;
        List<PBRoomPlayer> seated = null;
        List<PBPvpRoom> listed = null;
        long readied = 0;
        long outed = 0;
        Client.Pvp.RoomCreated += (id) => created = id;
        Client.Pvp.RoomPlayers += (players) => seated = players;
        Client.Pvp.RoomList += (index, rooms, type) => listed = rooms;
        Client.Pvp.PlayerReadyed += (ready, roleId) => readied = roleId;
        Client.Pvp.RoomOuted += (roleId, masterId) => outed = roleId;

        // the create panel's send for a 1v1 room open to every level, then the hall's list
        CClientSendMessage.SendPvpOpenRoom(Client.ClientRole.name, 1001, 1, 0, 0, PVP_RoomType.TP_Pvp);
        Player.Pump(() => created > 0 && seated != null);
        Assert.Equal(1, seated[0].isMaster);
        Assert.Equal(Client.ClientRole.role_id, seated[0].player.role_id);
        CClientSendMessage.SendPvpRoomList(0, PVP_RoomType.TP_Pvp);
        Player.Pump(() => listed != null);
        Assert.Equal(created, listed[0].id);
        Assert.Equal(2, listed[0].size);

        CClientSendMessage.SendPvpOpenRoom(Client.ClientRole.name, 1001, 1, 0, 0, PVP_RoomType.TP_Pvp);
        Player.Pump(() => tips.Contains(CDataMgr.GetText(-102003)));
        CClientSendMessage.SendPvpPlayerReady();
        Player.Pump(() => readied == Client.ClientRole.role_id);
        CClientSendMessage.SendPvpOutRoom();
        Player.Pump(() => outed == Client.ClientRole.role_id);
    }

    [Fact]
    public void HonorBuysAnItemOfTheHonorShopAndAHeldProofRestocksIt()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.NewRoleItems.Add(new int[] { 10002, 1 });
            run.Run(typeof(PvpJobsTests), nameof(HonorShop), run.ServerListUrl, run.Device, run.Server.State);
        }
    }

    static void HonorShop(string url, string device, ServerState state)
    {
        Player.EnterNewRole(url, device);
        state.FindRoleById(Client.ClientRole.role_id).Honor = 30;
        CClientSendMessage.SendEnter(Client.ClientRole.role_id);
        Player.Pump(() => Client.ClientRole.honor == 30);

        ((GameObject)Object.Instantiate(Resources.Load("UI Root"))).AddComponent<UIRoot>();
        PVPHonorShop shop = ((GameObject)Object.Instantiate(Resources.Load("PVPHonorShop"))).AddComponent<PVPHonorShop>();
        HonorShopCell cell = ((GameObject)Object.Instantiate(Resources.Load("HonorShopCell"))).AddComponent<HonorShopCell>();
        cell.transform.parent = shop.transform;
        shop.items = new HonorShopCell[] { cell };
        Player.Pump(() => cell.costLbl.text == "20");
        Assert.Equal("Honor: 30", shop.m_HonorCountLbl.text);
        Assert.Equal("Proofs held: 1", shop.m_ProofLbl.text);

        cell.SendMessage("OnClick");
        Player.Frames(1);
        Object.FindObjectOfType<UIMessageBoxController>().SendMessage("OnClickOK");
        Player.Pump(() => cell.costLbl.text == "[909090]Sold out[-]");
        Assert.Equal("Honor: 10", shop.m_HonorCountLbl.text);
        Assert.Equal(1, Client.Inventory.GetMainBag().GetItemCountByItemId(10001));

        // a refresh before its time spends the held proof
        shop.SendMessage("FlushShop");
        Player.Frames(1);
        Object.FindObjectOfType<UIMessageBoxController>().SendMessage("OnClickOK");
        Player.Pump(() => cell.costLbl.text == "20");
        Assert.Equal("Proofs held: 0", shop.m_ProofLbl.text);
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

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using GameServer;
using Xunit;

// Each run is a whole client and a server at 30 frames a second: half the cores at once keeps their waits in time.
[assembly: CollectionBehavior(MaxParallelThreads = 4)]

/// <summary>
/// A test of the start, skipped while the start's classes are still left out of the build.
/// </summary>
public class StartFactAttribute : FactAttribute
{
    public StartFactAttribute()
    {
        if (Type.GetType("ClientInitController, Game") == null)
        {
            Skip = "the start's classes are not built yet (src/NotYetBuilt.props)";
        }
    }
}

[CollectionDefinition("Start", DisableParallelization = true)]
public class StartCollection : ICollectionFixture<StartTests.Server>
{
}

/// <summary>
/// The start as a player goes through it: the host's own code drives the game against the server
/// stand-in in this process. Each run of the game is a program start of its own (the game and the
/// host loaded afresh, as a new process would), on a device folder of its own.
/// </summary>
[Collection("Start")]
public class StartTests
{
    /// <summary>
    /// One server stand-in for the runs of the start.
    /// </summary>
    public class Server : HostRun
    {
        public Server() : base(new string[0])
        {
        }
    }

    readonly HostRun m_Server;

    public StartTests(Server server)
    {
        m_Server = server;
    }

    HostGame LogIn(string device)
    {
        HostGame game = m_Server.Game(device);
        game.LogIn();
        return game;
    }

    [StartFact]
    public void LoginScreenShowsTheServerFromTheStandInsList()
    {
        using (HostGame game = m_Server.Game(HostRun.NewDevice()))
        {
            game.Until(() => (game.Label("LoginUI/serverlist") ?? "").Contains("Stand-in One"));
        }
    }

    [StartFact]
    public void EnterLogsInWithANewDeviceAccountAndOpensRoleCreation()
    {
        using (HostGame game = LogIn(HostRun.NewDevice()))
        {
            Assert.NotNull(m_Server.Server.State.Auth(game.Pref("arther_user"), game.Pref("arther_pwd")));
            game.Until(() => game.Shows("CreateRoleUI/CreateBtn"));
            Assert.False(game.Shows("ChooseRoleUI"));
        }
    }

    [StartFact]
    public void CreateRoleMakesTheRoleOfThePickedProfessionWithTheRandomName()
    {
        using (HostGame game = LogIn(HostRun.NewDevice()))
        {
            string name = game.CreateRole(2);
            string profession = game.Label("CreateRoleUI/profession_name_label");
            string attribute = game.Label("attr_label1");
            Account account = m_Server.Server.State.Auth(game.Pref("arther_user"), game.Pref("arther_pwd"));
            game.Until(() => m_Server.Server.State.RolesOf(account).Count == 1);
            GameServer.Role role = m_Server.Server.State.RolesOf(account)[0];
            Assert.Equal(name, role.Name);
            Assert.Equal(HostRun.Line("data/Data/Texts.txt", (1030 + role.Occupation).ToString(), '\t').Split('\t')[0], profession);
            // the profession's attributes (entry 0 skipped, then name,value): the second one's name
            Assert.Equal(HostRun.Text(1016 + role.Occupation).Split(';')[2].Split(',')[0], attribute);
        }
    }

    [StartFact]
    public void StartGameGoesThroughTheLoadingScreenToTheCityWithTheRolesNameAndLevel()
    {
        string device = HostRun.NewDevice();
        string name;
        using (HostGame game = LogIn(device))
        {
            name = game.CreateRole(0);
            game.Until(() => game.Level == "GameHall");
        }

        // The program started again on the same device: the role is chosen and started.
        using (HostGame game = LogIn(device))
        {
            game.Until(() => game.Shows("ChooseRoleUI/StartBtn"));
            game.Click("ChooseRoleUI/mRoleList0");
            game.Click("ChooseRoleUI/StartBtn");
            game.Until(() => (game.Label("RoleInfo_TopLeft/m_RoleInfoWidget/role_name_lbl") ?? "").Contains(name), 40f);
            Assert.Contains("LoadingScene", game.Levels);
            Assert.Equal("GameHall", game.Level);
            Assert.Contains("Lv1", game.Label("RoleInfo_TopLeft/m_RoleInfoWidget/role_level_lbl"));
        }
    }

    [StartFact]
    public void AStartWithoutTheServerGetsTheCodesOwnMessageAndRetryGoesOn()
    {
        m_Server.Server.Stop();
        HostGame game = m_Server.Game(HostRun.NewDevice());
        try
        {
            string message = HostRun.Line("StreamingAssets/InnerText.txt", "UpdateError", '=');
            game.Until(() => game.Label("MessageBox/m_LabelMessage") == message, 15f);
        }
        finally
        {
            m_Server.Start();
        }
        game.Click("MessageBox/m_OkBtn");
        game.Until(() => (game.Label("serverlist") ?? "").Contains("Stand-in One"));
        game.Dispose();
    }
}

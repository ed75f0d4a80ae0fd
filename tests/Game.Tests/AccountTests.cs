using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using GEM_NET_LIB;
using net_protocol;
using ProtoBuf;
using Xunit;

/// <summary>
/// The account jobs as a player does them with ./start: the login screen's account button, the
/// options' account page with its forms, the log out and a login from elsewhere.
/// </summary>
public class AccountTests
{
    [Fact]
    public void TheLoginScreensAccountButtonLogsInWithANameAndPassword()
    {
        using (HostRun run = new HostRun())
        {
            Account account = run.Server.State.CreateUser("player02", HashSecurity.Encrypt("player02 secret2"), 1);
            HostGame game = run.Game(HostRun.NewDevice());
            game.Until(() => (game.Label("serverlist") ?? "").Contains("Stand-in One") && game.Pref("arther_user") != "");
            game.Do("wait 1");
            game.Click("SureBtn");
            game.Click("OldLogin");
            game.Until(() => game.Shows("LoginInputPrefab/OkBtn"));
            game.Click("LoginInputPrefab/OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(47)));

            game.Type("UserNameInput", "player02");
            game.Type("PasswordInput", "secret3");
            game.Click("LoginInputPrefab/OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(LoginHandler.ErrorAuthFailed)));
            // the failed login opens the panel afresh
            game.Type("UserNameInput", "player02");
            game.Type("PasswordInput", "secret2");
            game.Click("LoginInputPrefab/OkBtn");
            game.Until(() => !game.Shows("LoginInputPrefab"));
            game.Click("enterBtn");
            game.CreateRole(2);
            UntilServer(game, () => run.Server.State.RolesOf(account).Count == 1);
        }
    }

    /// <summary>
    /// A02: under a channel's build setting its SDK signs in at the start (its user id and token are
    /// the auth); the options' community button opens its user center, whose account switch goes
    /// back to the login screen, where the SDK signs in again.
    /// </summary>
    [Fact]
    public void AChannelsSdkSignsInAndItsUserCenterSwitchesAccount()
    {
        using (HostRun run = new HostRun())
        {
            string config = Path.Combine(run.Checkout, "assets", "StreamingAssets", "platformConfig.xml");
            // one element a line, as PlatformAnalyse reads them
            File.WriteAllText(config, File.ReadAllText(config).Replace("<IsDefaultAuth>true</IsDefaultAuth>", string.Join("\n",
                "<IsDefaultAuth>false</IsDefaultAuth>", "<LoginFunciton>CallU3dLogin</LoginFunciton>", "<lkIosConfig>{\"gameId\":\"1\"}</lkIosConfig>",
                "<IsShowCommunityBtnInOption>true</IsShowCommunityBtnInOption>", "<CommunityBtnAction>U3dUserCenter</CommunityBtnAction>")));
            HostGame game = run.InCity();
            string sdkUser = (string)game.Call("UnityEngine.SystemInfo", "get_deviceUniqueIdentifier");
            Assert.Equal(sdkUser, game.Pref("arther_user"));
            Assert.Single(run.Server.State.RolesOf(run.Server.State.Auth(sdkUser, "")));
            game.Click("OptionsBtn");
            game.Click("Main/Btn91");
            game.Until(() => game.Level == "LoginUI" && game.Shows("enterBtn"));
            game.Do("wait 2");
            game.Click("enterBtn");
            game.Until(() => game.Shows("ChooseRoleUI/StartBtn"));
        }
    }

    /// <summary>
    /// The account page's bind button opens the form: registering makes an account, the quick
    /// login gives the device its guest passport, binding names it; then its password is changed.
    /// </summary>
    [Fact]
    public void TheAccountPageRegistersBindsTheGuestPassportAndChangesItsPassword()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("OptionsBtn");
            game.Click("Main/AccountBtn");
            game.Click("Acount/m_BindBtn");
            game.Until(() => game.Shows("AccountUI/Form/RegisterBtn"));
            game.Do("wait 1");
            Fill(game, "player01", "secret1");
            game.Type("Form/pwd_again", "secret2");
            game.Click("Form/RegisterBtn");
            game.Until(() => game.ShowsText(HostRun.Text(51)));
            game.Type("Form/pwd_again", "secret1");
            game.Click("Form/RegisterBtn");
            UntilServer(game, () => run.Server.State.Auth("player01", HashSecurity.Encrypt("player01 secret1")) != null);
            game.Until(() => game.Pref("arther_user") == "player01");
            // the page's bind button, for an account of a name chosen, reads the account's name again
            game.Click("Acount/m_BindBtn");
            game.Until(() => game.Label("Acount/lblBendName") == "player01");

            game.Click("Form/QuickLoginBtn");
            game.Until(() => game.Pref("arther_user") != "player01");
            Fill(game, "player03", "secret3");
            game.Click("Form/BindBtn");
            game.Until(() => game.ShowsText(HostRun.Text(41)) && !game.Shows("AccountUI") && game.Pref("arther_user") == "player03");

            game.Click("Acount/PasswordBtn");
            game.Until(() => game.Shows("PasswordUI/OkBtn"));
            game.Type("oldPwd", "secret3");
            game.Type("newPwd", "secret4");
            game.Type("newPwdAgain", "secret4");
            game.Click("PasswordUI/OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(3056)) && !game.Shows("PasswordUI"));
            Assert.NotNull(run.Server.State.Auth("player03", HashSecurity.Encrypt("player03 secret4")));
            Assert.Null(run.Server.State.Auth("player03", HashSecurity.Encrypt("player03 secret3")));
            // the role played on through the new logins
            Assert.NotNull(run.Server.State.SessionOf(run.Server.State.Roles()[0]));
        }
    }

    /// <summary>
    /// Runs the game until the server's state, which its own thread changes, is as wanted.
    /// </summary>
    public static void UntilServer(HostGame game, Func<bool> done)
    {
        for (int i = 0; i < 200 && !done(); i++)
        {
            game.Do("wait 0.1");
            Thread.Sleep(20);
        }
        Assert.True(done());
    }

    static void Fill(HostGame game, string account, string password)
    {
        game.Type("Form/account", account);
        game.Type("Form/pwd", password);
        game.Type("Form/pwd_again", password);
    }

    [Fact]
    public void LoggingOutFromTheOptionsGoesBackToTheLoginScreen()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("OptionsBtn");
            game.Click("Main/LogoutBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Level == "LoginUI" && game.Shows("enterBtn"));
        }
    }

    /// <summary>
    /// Of two servers on this machine, the second chosen from the list is the one logged in to:
    /// the role made there belongs to it.
    /// </summary>
    [Fact]
    public void TheServerChosenFromTheListIsTheOneLoggedInTo()
    {
        using (HostRun run = new HostRun("--servers", "2"))
        {
            HostGame game = run.Game(HostRun.NewDevice());
            game.Until(() => (game.Label("serverlist") ?? "").Contains("Stand-in One 1") && game.Pref("arther_user") != "");
            game.Do("wait 1");
            game.Click("SureBtn");
            game.Click("serverlist");
            game.Until(() => game.Shows("Left/m_MoveNode/Node"));
            game.Click("Left/m_MoveNode/Node");
            game.Until(() => game.Shows("Right/m_NormalNode/Node"));
            game.Click("Right/m_NormalNode/Node");
            game.Until(() => (game.Label("serverlist") ?? "").Contains("Stand-in One 2") && game.Shows("enterBtn"));
            game.Do("wait 2");
            game.Click("enterBtn");
            game.CreateRole(2);
            game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 40f);
            Account account = run.Server.State.Auth(game.Pref("arther_user"), game.Pref("arther_pwd"));
            Assert.Equal(2, Assert.Single(run.Server.State.RolesOf(account)).ServerId);
        }
    }

    /// <summary>
    /// An account with two roles: back at the login screen, enter lists both; the one chosen is
    /// deleted after its two confirmations, and the other enters the city.
    /// </summary>
    [Fact]
    public void OfAnAccountsTwoRolesOneIsDeletedAndTheOtherEnters()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            string name = game.Label("role_name_lbl");
            Account account = run.Server.State.Auth(game.Pref("arther_user"), game.Pref("arther_pwd"));
            run.Server.State.CreateRole(account, "Second", 1, 0, 1, new[] { 1, 2 });
            game.Click("OptionsBtn");
            game.Click("Main/LogoutBtn");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Level == "LoginUI" && game.Shows("enterBtn"));
            game.Do("wait 2");
            game.Click("enterBtn");
            game.Until(() => game.Shows("ChooseRoleUI/StartBtn"));
            game.Do("wait 1");
            Assert.Equal("Lv 1", game.Label("mRoleList1/lv"));
            game.Click("mRoleList1");
            game.Click("ChooseRoleUI/DeleteBtn");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            game.Do("wait 1");
            // the second confirmation deletes on its right-hand button
            game.Click("MessageBox/m_CancelBtn");
            UntilServer(game, () => run.Server.State.RolesOf(account).Count == 1);
            // the list is drawn afresh: the deleted role's slot is empty
            game.Until(() => !game.Shows("mRoleList1/lv"));
            game.Click("mRoleList0");
            game.Click("ChooseRoleUI/StartBtn");
            game.Until(() => game.Level == "GameHall" && game.Label("role_name_lbl") == name, 40f);
        }
    }

    /// <summary>
    /// A06: the rename card used from the bag opens the rename screen; a name taken is refused, the
    /// new one is the role's, and the game goes back to the login screen.
    /// </summary>
    [Fact]
    public void ARenameCardUsedFromTheBagRenamesTheRole()
    {
        using (HostRun run = new HostRun("--new-role-items", "10101:1"))
        {
            run.Server.State.CreateRole(run.Server.State.CreateDeviceAccount(0), "Bob", 2, 0, 1, new int[0]);
            HostGame game = run.InCity();
            game.Click("BagBtn");
            game.Until(() => game.Shows("BaseRowCell/Cell0#0"));
            game.Click("BaseRowCell/Cell0#0");
            game.Until(() => game.Shows("TooltipsButton204"));
            game.Click("TooltipsButton204");
            game.Until(() => game.Shows("ChangeNameUI/OkBtn"));
            // a name taken: the server's refusal, and the card is kept for another
            game.Type("ChangeNameUI/Input", "Bob");
            game.Click("ChangeNameUI/OkBtn");
            game.Until(() => game.ShowsText(HostRun.Text(LoginHandler.ErrorRoleNameTaken)));
            game.Type("ChangeNameUI/Input", "Zed");
            game.Click("ChangeNameUI/OkBtn");
            game.Until(() => game.Level == "LoginUI" && game.Shows("enterBtn"));
            Assert.Contains(run.Server.State.Roles(), r => r.Name == "Zed");
        }
    }

    [Fact]
    public void ChangingRoleFromTheOptionsGoesToTheLoginAndChooseRoleScreensAndExitQuits()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            game.Click("OptionsBtn");
            game.Click("Main/ChangeRoleBtn");
            game.Until(() => game.Level == "LoginUI" && game.Shows("enterBtn"));
            game.Do("wait 2");
            game.Click("enterBtn");
            game.Until(() => game.Shows("ChooseRoleUI/StartBtn"));
            game.Do("wait 1");
            game.Click("mRoleList0");
            // the role slides in and the screen's blocker lifts
            game.Until(() => !game.Shows("ChooseRoleUI/m_BlockCollider"));
            game.Click("ChooseRoleUI/StartBtn");
            game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 40f);
            // the options' exit: logs out and quits
            game.Click("OptionsBtn");
            game.Click("Main/BtnExitGame");
            game.Until(() => game.Shows("MessageBox/m_OkBtn"));
            game.Click("MessageBox/m_OkBtn");
            UntilServer(game, () => (bool)game.Call("UnityEngine.EngineHost", "get_QuitRequested") && run.Server.State.SessionOf(run.Server.State.Roles()[0]) == null);
        }
    }

    [Fact]
    public void LoggingInElsewhereShowsTheDisconnectPrompt()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            LogInFrom(run.Server, game.Pref("arther_user"), game.Pref("arther_pwd"));
            game.Until(() => game.Shows("MainUIPanel/disconnect/disconnect"));
        }
    }

    /// <summary>
    /// A08: the server's shutdown countdown shows in the hall's centre notice; its forced disconnect
    /// drops the connection without the prompt (the client drops it itself, which tells no listener).
    /// </summary>
    [Fact]
    public void TheServersShutdownNoticeShowsInTheHall()
    {
        using (HostRun run = new HostRun("--shutdown-in", "8"))
        {
            HostGame game = run.InCity();
            string notice = "\"" + HostRun.Text(9029).Split('{')[0];
            game.Until(() => game.Do("dump").Contains(notice));
            object network = game.Call("Client", "get_NetWork");
            game.Until(() => !(bool)network.GetType().GetMethod("IsConnected").Invoke(network, null));
            game.Do("wait 1");
            Assert.False(game.Shows("MainUIPanel/disconnect/disconnect"));
        }
    }

    [Fact]
    public void TheServerGoingAwayShowsTheDisconnectPrompt()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            run.Server.Stop();
            game.Until(() => game.Label("MainUIPanel/disconnect/disconnect/Tip") == HostRun.Line("StreamingAssets/InnerText.txt", "ConnectError1", '='));
            game.Click("disconnect/OkBtn");
            game.Until(() => game.Level == "LoginUI");
        }
    }

    /// <summary>
    /// B09: the notice in force shows on the login screen's board; once closed the login goes on.
    /// </summary>
    [Fact]
    public void TheNoticeShowsOnTheLoginScreenUntilClosed()
    {
        using (HostRun run = new HostRun("--notice", "Double drops this weekend."))
        {
            HostGame game = run.Game(HostRun.NewDevice());
            game.Until(() => game.Label("GameNotice/Board/Label") == "Double drops this weekend.");
            game.Click("GameNotice/CloseBtn");
            game.LogIn();
            game.Until(() => game.Shows("CreateRoleUI/CreateBtn") && !game.Shows("GameNotice"));
        }
    }

    /// <summary>
    /// Another device's auth with the account, on a connection of its own; returns once the
    /// server has answered it.
    /// </summary>
    static void LogInFrom(StandInServer server, string user, string password)
    {
        using (TcpClient other = new TcpClient(ServerSettings.Host, server.Settings.GamePort))
        {
            C2SAuth auth = new C2SAuth();
            auth.user_name = user;
            auth.password = password;
            MemoryStream body = new MemoryStream();
            Serializer.Serialize(body, auth);
            byte[] frame = new CNetMessageWriter().MakeStream(NetOpcodes_C2SEnum.C2S_AUTH, body);
            other.GetStream().Write(frame, 0, frame.Length);
            List<int> answers = new List<int>();
            CNetMessageReader reader = new CNetMessageReader(new Answers(answers));
            byte[] buff = new byte[4096];
            while (!answers.Contains(NetOpcodes_S2CEnum.S2C_AUTH_SUCCESS))
            {
                reader.DidReadData(buff, other.GetStream().Read(buff, 0, buff.Length));
            }
        }
    }

    class Answers : IReaderHandleMessage
    {
        readonly List<int> m_Ids;

        public Answers(List<int> ids)
        {
            m_Ids = ids;
        }

        public void HandleMessage(int msgID, int data_type, MemoryStream data)
        {
            m_Ids.Add(msgID);
        }
    }
}

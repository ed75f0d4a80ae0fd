using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using GameServer;
using GEM_NET_LIB;
using net_protocol;
using ProtoBuf;
using UnityEngine;
using Xunit;

/// <summary>
/// The account jobs of the login screen's panels and the game's options, each through the panel's
/// own method as its button calls it, against the server stand-in.
/// </summary>
public class AccountTests
{
    [Fact]
    public void RegisteringAnAccountLogsInWithItAndATakenNameGetsItsMessage()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(AccountTests), nameof(Register), run.ServerListUrl, run.Device);
            Assert.NotNull(run.Server.State.Auth("player01", HashSecurity.Encrypt("player01 secret1")));
        }
    }

    static void Register(string url, string device)
    {
        Player.LogIn(url, device);
        List<string> tips = Player.Tips();
        int logins = 0;
        Singleton<Client>.Instance.LoginSuccess += () => logins++;
        AccountUIController panel = Player.Panel<AccountUIController>("Prefab/UI/AccountUI");
        Player.Frames(1);
        Fill(panel, "player01", "secret1");

        panel.SendMessage("OnDoAccount");
        Player.Pump(() => logins == 1);
        Assert.Equal("player01", Singleton<CClientConfig>.Instance.UserName);
        Assert.Equal("player01", PlayerPrefs.GetString("arther_user"));

        panel.SendMessage("OnDoAccount");
        Player.Pump(() => tips.Count == 1);
        Assert.Equal(CDataMgr.GetText(LoginHandler.ErrorAccountNameTaken), tips[0]);
        Assert.NotEmpty(tips[0]);
    }

    [Fact]
    public void AccountLoginSendsTheHashedPasswordAndAWrongOneGetsItsMessage()
    {
        using (GameRun run = new GameRun())
        {
            run.Server.State.CreateUser("player02", HashSecurity.Encrypt("player02 secret2"), 1);
            run.Run(typeof(AccountTests), nameof(AccountLogin), run.ServerListUrl, run.Device);
        }
    }

    static void AccountLogin(string url, string device)
    {
        Player.LogIn(url, device);
        List<string> tips = Player.Tips();
        int logins = 0;
        Singleton<Client>.Instance.LoginSuccess += () => logins++;
        LoginPageUI page = Player.Panel<LoginPageUI>("Prefab/UI/LoginInputPrefab");
        Player.Frames(1);

        page.UserNameInput.text = "player02";
        page.PasswordInput.text = "secret3";
        page.SendMessage("OnLoginOK");
        Player.Pump(() => tips.Count == 1);
        Assert.Equal(CDataMgr.GetText(LoginHandler.ErrorAuthFailed), tips[0]);
        Assert.NotEmpty(tips[0]);

        page.PasswordInput.text = "secret2";
        page.SendMessage("OnLoginOK");
        Player.Pump(() => logins == 1);
        Assert.Equal("player02", Singleton<CClientConfig>.Instance.UserName);
    }

    [Fact]
    public void TheGuestPassportIsBoundToANameAndItsPasswordChanged()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(AccountTests), nameof(GuestBindAndPassword), run.ServerListUrl, run.Device);
            Assert.NotNull(run.Server.State.Auth("player03", HashSecurity.Encrypt("player03 secret4")));
            Assert.Null(run.Server.State.Auth("player03", HashSecurity.Encrypt("player03 secret3")));
        }
    }

    /// <summary>
    /// The quick login gives the device its one guest account; binding names it, and the
    /// password panel changes its password, each with the panel's message.
    /// </summary>
    static void GuestBindAndPassword(string url, string device)
    {
        Player.LogIn(url, device);
        string deviceAccount = Singleton<CClientConfig>.Instance.UserName;
        List<string> tips = Player.Tips();
        int logins = 0;
        Singleton<Client>.Instance.LoginSuccess += () => logins++;
        AccountUIController panel = Player.Panel<AccountUIController>("Prefab/UI/AccountUI");
        Player.Frames(1);

        panel.SendMessage("OnQuickLogin");
        Player.Pump(() => logins == 1);
        string guest = Singleton<CClientConfig>.Instance.UserName;
        Assert.NotEqual(deviceAccount, guest);
        panel.SendMessage("OnQuickLogin");
        Player.Pump(() => logins == 2);
        Assert.Equal(guest, Singleton<CClientConfig>.Instance.UserName);
        Assert.Equal(0, Singleton<CClientConfig>.Instance.UserBind);

        Fill(panel, "player03", "secret3");
        panel.SendMessage("OnBindAccount");
        Player.Pump(() => tips.Count == 1);
        Assert.Equal(CDataMgr.GetText(EClientText.E_CT_41), tips[0]);
        Assert.Equal("player03", Singleton<CClientConfig>.Instance.UserName);
        Assert.Equal(1, PlayerPrefs.GetInt("arther_bind"));

        ModifyPwdUI password = Player.Panel<ModifyPwdUI>("Prefab/UI/PasswordUI");
        Player.Frames(1);
        password.oldPwd.text = "secret3";
        password.newPwd.text = "secret4";
        password.newPwdAgain.text = "secret4";
        password.SendMessage("OnModifyPwd");
        Player.Pump(() => tips.Count == 2);
        Assert.Equal(CDataMgr.GetText(EClientText.E_CT_3056), tips[1]);
        Assert.Equal(HashSecurity.Encrypt("player03 secret4"), PlayerPrefs.GetString("arther_pwd"));
    }

    [Fact]
    public void LoggingInElsewhereClosesTheGameHere()
    {
        using (GameRun run = new GameRun())
        {
            Action<string, string> elsewhere = (user, password) => LogInFrom(run.Server, user, password);
            run.Run(typeof(AccountTests), nameof(KickedByALoginElsewhere), run.ServerListUrl, run.Device, elsewhere);
        }
    }

    static void KickedByALoginElsewhere(string url, string device, Action<string, string> elsewhere)
    {
        Player.EnterNewRole(url, device);
        int told = 0;
        Singleton<Client>.Instance.LoginInOtherPlace += () => told++;

        elsewhere(Singleton<CClientConfig>.Instance.UserName, Singleton<CClientConfig>.Instance.PassWord);
        Player.Pump(() => told == 1 && !Client.NetWork.IsConnected());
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

    [Fact]
    public void LoggingOutFromTheOptionsLeavesTheGameForTheLoginScreen()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(AccountTests), nameof(LogOut), run.ServerListUrl, run.Device);
        }
    }

    static void LogOut(string url, string device)
    {
        Player.EnterNewRole(url, device);
        Player.Panel<UIRoot>("UI Root");
        int logouts = 0;
        Singleton<Client>.Instance.Logout += () => logouts++;
        OptionsMainUIController options = Player.Panel<OptionsMainUIController>("Prefab/UI/OptionsUI");
        Player.Frames(1);

        options.SendMessage("GoLogin");
        Player.Frames(1);
        UIMessageBoxController box = UnityEngine.Object.FindObjectOfType<UIMessageBoxController>();
        Assert.Equal(string.Format(CDataMgr.GetText(EClientText.E_CT_319), 2), box.m_LabelMessage.text);
        box.SendMessage("OnClickOK");
        Player.Pump(() => logouts == 1);
        Assert.Equal(EClientState.E_CS_Login, Singleton<Client>.Instance.CurrentState);
        Assert.False(Singleton<Client>.Instance.SecurityMgr.bEnterResp);
    }

    static void Fill(AccountUIController panel, string account, string password)
    {
        panel.account.text = account;
        panel.pwd.text = password;
        panel.pwd_again.text = password;
    }
}

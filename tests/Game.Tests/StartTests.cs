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
    /// The server stand-in on free ports, and a view of the checkout for the host whose
    /// gameDefine.txt names them (the rest of it linked to the checkout's own files), so runs of
    /// the tests and ./start don't meet on the fixed ports.
    /// </summary>
    public class Server : IDisposable
    {
        public StandInServer Stand;
        public readonly string Checkout = Path.Combine(Path.GetTempPath(), "StartTests", "checkout" + Guid.NewGuid().ToString("N"));
        ServerSettings m_Settings;

        public Server()
        {
            string streaming = Path.Combine(Checkout, "assets", "StreamingAssets");
            Directory.CreateDirectory(streaming);
            foreach (string dir in new[] { "assets/Resources", "assets/data", "assets/bundles", "host" })
            {
                Directory.CreateSymbolicLink(Path.Combine(Checkout, dir), Path.Combine(Root, dir));
            }
            foreach (string file in Directory.GetFiles(Path.Combine(Root, "assets", "StreamingAssets")))
            {
                File.Copy(file, Path.Combine(streaming, Path.GetFileName(file)));
            }
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string define = Path.Combine(streaming, "gameDefine.txt");
            File.WriteAllText(define, File.ReadAllText(define).Replace(":18080/", ":" + port + "/"));
            m_Settings = ServerSettings.Load(new[] { "--define", define, "--game-port", "0", "--name", "Stand-in One", "--new-role-scenes", "1,2" });
            Start();
        }

        public void Start()
        {
            Stand = new StandInServer(m_Settings);
            Stand.Start(true);
        }

        public void Dispose()
        {
            Stand.Stop();
            try { Directory.Delete(Checkout, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// One run of the program: Host.GameHost and all it loads, on the device folder.
    /// </summary>
    class Game : IDisposable
    {
        static int s_Runs;
        readonly AssemblyLoadContext m_Context;
        public readonly List<string> Levels = new List<string>();

        class Context : AssemblyLoadContext
        {
            static readonly string Bin = Path.GetDirectoryName(typeof(StartTests).Assembly.Location);

            public Context() : base("game" + ++s_Runs)
            {
            }

            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(Bin, name.Name + ".dll");
                return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }

        public Game(string checkout, string device)
        {
            m_Context = new Context();
            m_Context.LoadFromAssemblyName(new AssemblyName("Host"));
            Call("Host.GameHost", "Start", checkout, device);
        }

        public object Call(string type, string method, params object[] args)
        {
            Type t = m_Context.Assemblies.Select(a => a.GetType(type)).First(x => x != null);
            return t.GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);
        }

        public string Do(string command)
        {
            return (string)Call("Host.GameHost", "Execute", command);
        }

        public string Level
        {
            get { return (string)Call("UnityEngine.Application", "get_loadedLevelName"); }
        }

        public string Pref(string key)
        {
            return (string)Call("UnityEngine.PlayerPrefs", "GetString", key);
        }

        /// <summary>
        /// Runs frames until done, failing with the screen when it does not come.
        /// </summary>
        public void Until(Func<bool> done, float seconds = 20f)
        {
            for (float t = 0f; t < seconds && !done(); t += 1f / 30f)
            {
                Call("Host.GameHost", "Frame");
                if (Levels.Count == 0 || Levels[Levels.Count - 1] != Level) Levels.Add(Level);
            }
            Assert.True(done(), Do("dump"));
        }

        /// <summary>
        /// The first text shown at or under the active object at the path, from the screen's dump.
        /// </summary>
        public string Label(string path)
        {
            string[] want = path.Split('/');
            List<string> at = new List<string>();
            foreach (string line in Do("dump").Split('\n'))
            {
                string name = line.TrimStart(' ');
                int depth = (line.Length - name.Length) / 2;
                int quote = name.IndexOf(" \"");
                at.RemoveRange(depth, at.Count - depth);
                at.Add((quote < 0 ? name : name.Substring(0, quote)).Replace("(Clone)", ""));
                int found = at.FindLastIndex(n => n == want[want.Length - 1]);
                if (quote >= 0 && found >= want.Length - 1 && at.Skip(found + 1 - want.Length).Take(want.Length).SequenceEqual(want))
                    return name.Substring(quote + 2, name.Length - quote - 3);
            }
            return null;
        }

        public bool Shows(string path)
        {
            return Call("Host.GameHost", "Find", path) != null;
        }

        public void Click(string path)
        {
            Assert.Equal("", Do("click " + path));
        }

        public void Dispose()
        {
            Do("quit");
        }
    }

    static readonly string Root = FindRoot();
    readonly Server m_Server;

    public StartTests(Server server)
    {
        m_Server = server;
    }

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "assets", "StreamingAssets"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    static string NewDevice()
    {
        return Path.Combine(Path.GetTempPath(), "StartTests", Guid.NewGuid().ToString("N"));
    }

    static string Line(string file, string key, char separator)
    {
        return File.ReadAllLines(Path.Combine(Root, "assets", file)).Select(l => l.Split(separator, 2))
            .First(p => p[0].Trim() == key)[1].Trim();
    }

    Game LogIn(string device)
    {
        Game game = new Game(m_Server.Checkout, device);
        game.Until(() => (game.Label("serverlist") ?? "").Contains("Stand-in One") && game.Pref("arther_user") != "");
        game.Do("wait 1");
        if (game.Shows("SureBtn"))
        {
            game.Click("SureBtn");
        }
        game.Click("enterBtn");
        return game;
    }

    static string CreateRole(Game game, int button)
    {
        game.Until(() => game.Shows("CreateRoleUI/CreateBtn"));
        game.Do("wait 1");
        game.Click("CreateRoleUI/mRoleList" + button);
        string prompt = game.Label("CreateRoleUI/input_data");
        game.Click("CreateRoleUI/RandomName");
        game.Until(() => game.Label("CreateRoleUI/input_data") != prompt && game.Shows("CreateRoleUI/RandomName"));
        string name = game.Label("CreateRoleUI/input_data");
        game.Click("CreateRoleUI/CreateBtn");
        return name;
    }

    [StartFact]
    public void LoginScreenShowsTheServerFromTheStandInsList()
    {
        using (Game game = new Game(m_Server.Checkout, NewDevice()))
        {
            game.Until(() => (game.Label("LoginUI/serverlist") ?? "").Contains("Stand-in One"));
        }
    }

    [StartFact]
    public void EnterLogsInWithANewDeviceAccountAndOpensRoleCreation()
    {
        using (Game game = LogIn(NewDevice()))
        {
            Assert.NotNull(m_Server.Stand.State.Auth(game.Pref("arther_user"), game.Pref("arther_pwd")));
            game.Until(() => game.Shows("CreateRoleUI/CreateBtn"));
            Assert.False(game.Shows("ChooseRoleUI"));
        }
    }

    [StartFact]
    public void CreateRoleMakesTheRoleOfThePickedProfessionWithTheRandomName()
    {
        using (Game game = LogIn(NewDevice()))
        {
            string name = CreateRole(game, 2);
            string profession = game.Label("CreateRoleUI/profession_name_label");
            Account account = m_Server.Stand.State.Auth(game.Pref("arther_user"), game.Pref("arther_pwd"));
            game.Until(() => m_Server.Stand.State.RolesOf(account).Count == 1);
            GameServer.Role role = m_Server.Stand.State.RolesOf(account)[0];
            Assert.Equal(name, role.Name);
            Assert.Equal(Line("data/Data/Texts.txt", (1030 + role.Occupation).ToString(), '\t').Split('\t')[0], profession);
        }
    }

    [StartFact]
    public void StartGameGoesThroughTheLoadingScreenToTheCityWithTheRolesNameAndLevel()
    {
        string device = NewDevice();
        string name;
        using (Game game = LogIn(device))
        {
            name = CreateRole(game, 0);
            game.Until(() => game.Level == "GameHall");
        }

        // The program started again on the same device: the role is chosen and started.
        using (Game game = LogIn(device))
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
        m_Server.Stand.Stop();
        Game game = new Game(m_Server.Checkout, NewDevice());
        try
        {
            string message = Line("StreamingAssets/InnerText.txt", "UpdateError", '=');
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

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Threading;
using GameServer;
using net_protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// One run of the program for a test: a server stand-in of its own on free ports (in the test's
/// context), and the game, the engine stand-in and the test assembly loaded afresh in a context of
/// their own, as a new process would have them. Run calls a static method of a test class there.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly StandInServer Server;
    public readonly string Device = Path.Combine(Path.GetTempPath(), "GameRun", Guid.NewGuid().ToString("N"));
    readonly ProgramContext m_Context = new ProgramContext();

    public GameRun(params string[] serverArgs)
    {
        ServerSettings settings = ServerSettings.Load(serverArgs);
        settings.GamePort = 0;
        // A port found free may be taken by a parallel run before the listener binds it: try another.
        for (int tries = 1; ; tries++)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            settings.HttpPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Server = new StandInServer(settings);
            try
            {
                Server.Start(true);
                return;
            }
            catch (HttpListenerException) when (tries < 5)
            {
                Server.Stop();
            }
        }
    }

    public string ServerListUrl
    {
        get { return "http://" + ServerSettings.Host + ":" + Server.Settings.HttpPort + Server.Settings.ServerListPath; }
    }

    /// <summary>
    /// Runs type.method(args) as the program's context loads it; its exceptions (failed asserts)
    /// come out as they were thrown.
    /// </summary>
    public object Run(Type type, string method, params object[] args)
    {
        MethodInfo run = m_Context.LoadFromAssemblyPath(type.Assembly.Location).GetType(type.FullName)
            .GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
        try
        {
            return run.Invoke(null, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }

    public void Dispose()
    {
        Server.Stop();
        m_Context.Unload();
        try { Directory.Delete(Device, true); } catch (IOException) { }
    }

    class ProgramContext : AssemblyLoadContext
    {
        static readonly string Bin = Path.GetDirectoryName(typeof(GameRun).Assembly.Location);

        public ProgramContext() : base("program", true)
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(Bin, name.Name + ".dll");
            return name.Name != "GameServer" && !name.Name.StartsWith("xunit") && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }
    }
}

/// <summary>
/// The client's side of a run, called inside the program's context: what the LoginUI scene and the
/// start put in place, then the client's own classes as the start joins them.
/// </summary>
public static class Player
{
    public static string AssetsRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "assets", "StreamingAssets")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return Path.Combine(dir, "assets");
    }

    /// <summary>
    /// The device's folders, the music object, the bundle manager, the channel's settings and the
    /// data the start unpacks.
    /// </summary>
    public static Client StartProgram(string device)
    {
        EngineHost.SetPaths(AssetsRoot(), device);
        new GameObject("BackMusic").AddComponent<BackMusic>();
        Client client = Singleton<Client>.Instance;
        client.BundleManager = new GameObject("BundleManagerObj").AddComponent<BundleManager>();
        UnityEngine.Object.DontDestroyOnLoad(client.BundleManager.gameObject);
        PluginTool.persistentDataPath = Application.persistentDataPath;
        Directory.CreateDirectory(PluginTool.persistentDataPath);
        File.Copy(Path.Combine(AssetsRoot(), "StreamingAssets", "gameDefine.txt"), Path.Combine(PluginTool.persistentDataPath, "gameDefine.txt"));
        new GameDefine(File.ReadAllText(Path.Combine(PluginTool.persistentDataPath, "gameDefine.txt")));
        client.BundleManager.DoInit();
        new PlatformAnalyse().Analyse(File.ReadAllBytes(Path.Combine(AssetsRoot(), "StreamingAssets", "platformConfig.xml")));
        string cache = Path.Combine(device, "cache");
        AssetPacker.Pack(AssetsRoot(), cache);
        Seven7z.DeCompressLzmaFile(Path.Combine(cache, "data.as"), Path.Combine(cache, "data.as.as"), false);
        Singleton<DataLoader>.Instance.InitData(AssetBundle.CreateFromFile(Path.Combine(cache, "data.as.as")));
        return client;
    }

    /// <summary>
    /// Reads the server list, connects its server, and once the session is made loads the data and
    /// makes a device account as the start does; returns when logged in.
    /// </summary>
    public static Client LogIn(string serverListUrl, string device)
    {
        Client client = StartProgram(device);
        client.ServerlistResult = new ServerlistAnalyse();
        Assert.True(client.ServerlistResult.Analyse(new HttpClient().GetByteArrayAsync(serverListUrl).Result));
        client.gameversion = client.ServerlistResult.gameversion;
        BundleManager.HttpBaseUrl = client.ServerlistResult.updatepath;
        string[] ipPort = ((SubServerNode)client.ServerlistResult.serverList[0]).serverIp.Split(':');
        CIpConfig.Ip = ipPort[0];
        CIpConfig.Port = Convert.ToUInt16(ipPort[1]);
        client.Init();
        bool loggedIn = false;
        client.ConnectServerOk += () =>
        {
            client.InitData();
            Assert.True(Singleton<CreatePassport>.Instance.Create());
        };
        client.LoginSuccess += () => loggedIn = true;
        Client.NetWork.Connect(CIpConfig.Ip, CIpConfig.Port);
        Pump(() => loggedIn);
        return client;
    }

    /// <summary>
    /// Logs in, creates a role of this profession as the create-role screen sends it, and enters
    /// the game with it; returns when the enter data is handled.
    /// </summary>
    public static Client EnterNewRole(string serverListUrl, string device, int occupation = 1)
    {
        Client client = LogIn(serverListUrl, device);
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROLE_SUMMARY);
        Pump(() => Client.RoleList != null);
        int before = Client.RoleList.Count;
        CClientSendMessage.SendCreateRole(occupation, 1);
        Pump(() => Client.RoleList.Count > before);
        PBRoleSummary role = Client.RoleList[Client.RoleList.Count - 1];
        CClientSendMessage.SendEnter(role.role_id);
        Pump(() => Client.ClientRole != null && Client.ClientRole.role_id == role.role_id);
        return client;
    }

    /// <summary>
    /// Runs the program's frames (the engine's loop and Client.Update, as the scenes pump it) until
    /// done, failing when it doesn't come within the seconds of real time.
    /// </summary>
    public static void Pump(Func<bool> done, float seconds = 30f)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end)
        {
            Frames(1);
            Thread.Sleep(5);
        }
        Assert.True(done());
    }

    /// <summary>
    /// The texts shown as centre tips from now on.
    /// </summary>
    public static List<string> Tips()
    {
        List<string> tips = new List<string>();
        Singleton<Client>.Instance.TishiCentreDisplay += (id, text, color) => tips.Add(text);
        return tips;
    }

    /// <summary>
    /// A screen as its prefab makes it (blank where no file holds the prefab), with its controller.
    /// </summary>
    public static T Panel<T>(string prefab) where T : Component
    {
        return ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab))).AddComponent<T>();
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Singleton<Client>.Instance.Update();
            EngineHost.Step(1f / 30f);
        }
    }
}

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
using GEM_NET_LIB;
using net_protocol;
using ProtoBuf;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    static string AssetsRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "assets", "StreamingAssets")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return Path.Combine(dir, "assets");
    }

    /// <summary>
    /// A program start of its own: the game and the engine stand-in loaded afresh, apart from
    /// what other tests of this process hold, as a new process would have them.
    /// </summary>
    class ProgramContext : AssemblyLoadContext
    {
        static readonly string Bin = Path.GetDirectoryName(typeof(NetworkTests).Assembly.Location);

        public ProgramContext() : base("network", true)
        {
        }

        /// <summary>
        /// Runs a static method of this class as loaded in the context.
        /// </summary>
        public object Run(string method, params object[] args)
        {
            MethodInfo run = LoadFromAssemblyPath(typeof(NetworkTests).Assembly.Location)
                .GetType("NetworkTests").GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static);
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

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(Bin, name.Name + ".dll");
            return name.Name != "GameServer" && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }
    }

    [Fact(Skip = "the enter handler reads tables not shipped yet: Trade20, Angel, ConvoyBirth, ConvoyWay, EverydayActivity, and Soul_City's row of city 1")]
    public void ANewDeviceConnectsLogsInCreatesARoleAndEntersTheGame()
    {
        ServerSettings settings = new ServerSettings();
        settings.GamePort = 0;
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        settings.HttpPort = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        StandInServer server = new StandInServer(settings);
        server.Start(true);
        string device = Path.Combine(Path.GetTempPath(), "NetworkTests", Guid.NewGuid().ToString("N"));
        ProgramContext context = new ProgramContext();
        try
        {
            string[] account = (string[])context.Run("NewDeviceEntersTheGame", "http://" + ServerSettings.Host + ":" + settings.HttpPort + settings.ServerListPath, device);
            Account stored = server.State.Auth(account[0], account[1]);
            Assert.NotNull(stored);
            Assert.Equal(account[2], stored.Roles[0].Name);
        }
        finally
        {
            server.Stop();
            context.Unload();
            Directory.Delete(device, true);
        }
    }

    /// <summary>
    /// The client's part, run in the program's own context: what the start makes on the device
    /// (the file the arena check names, the data bundle), then the client's classes as the start
    /// joins them (the server list read and its server connected, the data and the auth once the
    /// session is made, the role summary once logged in, create and enter as the role screens
    /// send them). Gives the account and the role's name.
    /// </summary>
    static string[] NewDeviceEntersTheGame(string serverListUrl, string device)
    {
        Client client = StartProgram(device);
        PluginTool.persistentDataPath = Application.persistentDataPath;
        Directory.CreateDirectory(PluginTool.persistentDataPath);
        File.Copy(Path.Combine(AssetsRoot(), "StreamingAssets", "gameDefine.txt"), Path.Combine(PluginTool.persistentDataPath, "gameDefine.txt"));
        string cache = Path.Combine(device, "cache");
        AssetPacker.Pack(AssetsRoot(), cache);
        Seven7z.DeCompressLzmaFile(Path.Combine(cache, "data.as"), Path.Combine(cache, "data.as.as"), false);
        Singleton<DataLoader>.Instance.InitData(AssetBundle.CreateFromFile(Path.Combine(cache, "data.as.as")));
        client.ServerlistResult = new ServerlistAnalyse();
        Assert.True(client.ServerlistResult.Analyse(new HttpClient().GetByteArrayAsync(serverListUrl).Result));
        client.gameversion = client.ServerlistResult.gameversion;
        string[] ipPort = ((SubServerNode)client.ServerlistResult.serverList[0]).serverIp.Split(':');
        CIpConfig.Ip = ipPort[0];
        CIpConfig.Port = Convert.ToUInt16(ipPort[1]);
        client.Init();
        client.ConnectServerOk += () =>
        {
            client.InitData();
            Assert.True(Singleton<CreatePassport>.Instance.Create());
        };
        client.LoginSuccess += () => Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_ROLE_SUMMARY);
        Client.NetWork.DisConnect();
        Client.NetWork.Connect(CIpConfig.Ip, CIpConfig.Port);

        Pump(() => Client.RoleList != null);
        Assert.Empty(Client.RoleList);

        CClientSendMessage.SendCreateRole(1, 1);
        Pump(() => Client.RoleList.Count == 1);
        PBRoleSummary role = Client.RoleList[0];

        CClientSendMessage.SendEnter(role.role_id);
        Pump(() => Client.ClientRole != null && Client.ClientRole.role_id == role.role_id);
        Assert.Equal(role.role_name, Client.ClientRole.name);
        Assert.Equal(1, Client.ClientRole.occupation);
        Assert.Equal(role.role_id, Singleton<CClientConfig>.Instance.LastRoleID);
        Client.NetWork.DisConnect();
        return new string[] { Singleton<CClientConfig>.Instance.UserName, Singleton<CClientConfig>.Instance.PassWord, role.role_name };
    }

    /// <summary>
    /// What the LoginUI scene and the start put in place before the client is used: the
    /// device's folders, the music object and the bundle manager.
    /// </summary>
    static Client StartProgram(string device)
    {
        EngineHost.SetPaths(AssetsRoot(), device);
        new GameObject("BackMusic").AddComponent<BackMusic>();
        Client client = Singleton<Client>.Instance;
        client.BundleManager = new GameObject("BundleManagerObj").AddComponent<BundleManager>();
        return client;
    }

    [Fact]
    public void ALostLinkReachesTheStateListenerAndAClosedOneStaysQuiet()
    {
        ServerSettings settings = new ServerSettings();
        settings.GamePort = 0;
        StandInServer server = new StandInServer(settings);
        server.Start(false);
        string device = Path.Combine(Path.GetTempPath(), "NetworkTests", Guid.NewGuid().ToString("N"));
        ProgramContext context = new ProgramContext();
        try
        {
            context.Run("LinkLostOnLogin", settings.GamePort, device, (Action)server.Stop);
        }
        finally
        {
            context.Unload();
            Directory.Delete(device, true);
        }
    }

    /// <summary>
    /// On the login screen a lost link releases the server button (the screen then offers to
    /// connect again); closing the link on purpose raises nothing.
    /// </summary>
    static void LinkLostOnLogin(int port, string device, Action dropServer)
    {
        Client client = StartProgram(device);
        client.Init();
        int released = 0;
        client.ReleaseServerBtn += () => released++;

        Client.NetWork.Connect(ServerSettings.Host, (ushort)port);
        Pump(() => client.Info.SessionID != 0);
        Client.NetWork.DisConnect();
        for (int i = 0; i < 20; i++)
        {
            client.Update();
        }
        Assert.Equal(0, released);
        Assert.False(Client.NetWork.IsConnected());

        Client.NetWork.Connect(ServerSettings.Host, (ushort)port);
        Pump(() => Client.NetWork.IsConnected());
        dropServer();
        Pump(() => released == 1);
        Assert.False(Client.NetWork.IsConnected());
    }

    /// <summary>
    /// The frames the program runs while it waits: Client.Update pumps the network.
    /// </summary>
    static void Pump(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Singleton<Client>.Instance.Update();
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    private class Frames : IReaderHandleMessage
    {
        public List<int> Ids = new List<int>();
        public List<int> Types = new List<int>();
        public List<byte[]> Bodies = new List<byte[]>();

        public void HandleMessage(int msgID, int data_type, MemoryStream data)
        {
            Ids.Add(msgID);
            Types.Add(data_type);
            // The struct handlers read the body from the stream's buffer.
            Bodies.Add(data.GetBuffer().AsSpan(0, (int)data.Length).ToArray());
        }
    }

    [Fact]
    public void ReaderRebuildsEachFrameHoweverTheSocketSplitsThem()
    {
        CNetMessageWriter writer = new CNetMessageWriter();
        MemoryStream proto = new CNetSendMsgBuilder().Serialize(new PBString { str_value = "hi" });
        byte[] protoBody = proto.ToArray();
        List<byte> wire = new List<byte>();
        wire.AddRange(writer.MakeStream(NetOpcodes_S2CEnum.S2C_ARENA_INFO, proto));
        wire.AddRange(writer.MakeDataStream(NetOpcodes_S2CEnum.S2C_BUFFERS, new byte[] { 1, 2, 3 }));
        wire.AddRange(writer.MakeStream(NetOpcodes_S2CEnum.S2C_PING_TIME, new MemoryStream()));
        byte[] all = wire.ToArray();

        for (int split = 1; split < all.Length; split++)
        {
            Frames frames = new Frames();
            CNetMessageReader reader = new CNetMessageReader(frames);
            // A receive buffer is longer than what it holds: only size bytes count.
            byte[] chunk = new byte[all.Length + 16];
            Array.Copy(all, chunk, split);
            reader.DidReadData(chunk, split);
            Array.Copy(all, split, chunk, 0, all.Length - split);
            reader.DidReadData(chunk, all.Length - split);

            Assert.Equal(new[] { NetOpcodes_S2CEnum.S2C_ARENA_INFO, NetOpcodes_S2CEnum.S2C_BUFFERS, NetOpcodes_S2CEnum.S2C_PING_TIME }, frames.Ids);
            Assert.Equal(new[] { CNetMessageWriter.DATA_TYPE_PROTOBUF, CNetMessageWriter.DATA_TYPE_BYTES, CNetMessageWriter.DATA_TYPE_PROTOBUF }, frames.Types);
            Assert.Equal(protoBody, frames.Bodies[0]);
            Assert.Equal(new byte[] { 1, 2, 3 }, frames.Bodies[1]);
            Assert.Empty(frames.Bodies[2]);
        }
        Assert.Equal("hi", Serializer.Deserialize<PBString>(new MemoryStream(protoBody)).str_value);
    }

    [Fact]
    public void VersionsCompareByNumberAndOnlyANewerProgramAsksForAnUpdate()
    {
        GameVersion server = GameVersion.AnalyseVersion("1.2.10");
        GameVersion local = GameVersion.AnalyseVersion("1.2.9\n");

        // Resources newer by their third number: downloaded, no new program.
        Assert.True(server > local);
        Assert.False(server.IsClientVersionLarger(local));
        Assert.True(GameVersion.AnalyseVersion("1.3.0").IsClientVersionLarger(server));
        Assert.True(GameVersion.AnalyseVersion("1.2.9") == local);
        Assert.Equal("1.2.9", local.ToString());
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using GEM_NET_LIB;
using net_protocol;
using ProtoBuf;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void ANewDeviceConnectsLogsInCreatesARoleAndEntersTheGame()
    {
        using (GameRun run = new GameRun())
        {
            string[] account = (string[])run.Run(typeof(NetworkTests), nameof(NewDeviceEntersTheGame), run.ServerListUrl, run.Device);
            Account stored = run.Server.State.Auth(account[0], account[1]);
            Assert.NotNull(stored);
            Assert.Equal(account[2], stored.Roles[0].Name);
        }
    }

    /// <summary>
    /// The client's part: the start's path through the server list, the device passport and the
    /// auth, then create and enter as the role screens send them; the enter asks for the role's
    /// skills. Gives the account and the role's name.
    /// </summary>
    static string[] NewDeviceEntersTheGame(string serverListUrl, string device)
    {
        int skillUpdates = 0;
        Singleton<Client>.Instance.SkillDataUpdate += (id) => skillUpdates++;
        Player.EnterNewRole(serverListUrl, device);
        Assert.Equal(1, Client.ClientRole.occupation);
        Assert.Equal(Client.ClientRole.role_id, Singleton<CClientConfig>.Instance.LastRoleID);
        Player.Pump(() => skillUpdates > 0);
        Client.NetWork.DisConnect();
        return new string[] { Singleton<CClientConfig>.Instance.UserName, Singleton<CClientConfig>.Instance.PassWord, Client.ClientRole.name };
    }

    [Fact]
    public void ALostLinkReachesTheStateListenerAndAClosedOneStaysQuiet()
    {
        using (GameRun run = new GameRun())
        {
            run.Run(typeof(NetworkTests), nameof(LinkLostOnLogin), run.Server.Settings.GamePort, run.Device, (Action)run.Server.Stop);
        }
    }

    /// <summary>
    /// On the login screen a lost link releases the server button (the screen then offers to
    /// connect again); closing the link on purpose raises nothing.
    /// </summary>
    static void LinkLostOnLogin(int port, string device, Action dropServer)
    {
        Client client = Player.StartProgram(device);
        client.Init();
        int released = 0;
        client.ReleaseServerBtn += () => released++;

        Client.NetWork.Connect(ServerSettings.Host, (ushort)port);
        Player.Pump(() => client.Info.SessionID != 0);
        Client.NetWork.DisConnect();
        Player.Frames(20);
        Assert.Equal(0, released);
        Assert.False(Client.NetWork.IsConnected());

        Client.NetWork.Connect(ServerSettings.Host, (ushort)port);
        Player.Pump(() => Client.NetWork.IsConnected());
        dropServer();
        Player.Pump(() => released == 1);
        Assert.False(Client.NetWork.IsConnected());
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

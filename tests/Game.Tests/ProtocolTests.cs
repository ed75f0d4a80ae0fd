/*
 * Round-trips an activity-enter request: the send builder serializes it into a stream, which is
 * rewound and read back with protobuf-net.
 */
using System.IO;
using net_protocol;
using ProtoBuf;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void SendBuilderWritesAMessageThatReadsBack()
    {
        var builder = new CNetSendMsgBuilder();
        MemoryStream stream = builder.Serialize(new C2SActivityEnterScene { activity_id = 7, scene_id = 0 });

        stream.Position = 0;
        C2SActivityEnterScene back = Serializer.Deserialize<C2SActivityEnterScene>(stream);

        Assert.Equal(7, back.activity_id);
        // A scene_id of 0 is protobuf's default, so it reads back as 0 whether or not it was
        // written.
        Assert.Equal(0, back.scene_id);
    }
}

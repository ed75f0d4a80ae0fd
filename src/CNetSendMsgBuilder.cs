/*
 * Serializes an object with protobuf-net into one reused MemoryStream, so each call overwrites the
 * previous result.
 */
using System.IO;
using ProtoBuf;

//网络消息发送器 只作编解码之用
public class CNetSendMsgBuilder
{
    private MemoryStream m_streamBuff = new MemoryStream();

    public MemoryStream Serialize<T>(T instance)
    {
        m_streamBuff.SetLength(0);
        Serializer.Serialize<T>(m_streamBuff, instance);

        return m_streamBuff;
    }
}

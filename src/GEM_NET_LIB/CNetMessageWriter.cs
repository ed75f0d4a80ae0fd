using System;
using System.Buffers.Binary;
using System.IO;

namespace GEM_NET_LIB
{
	/// <summary>
	/// Makes one frame: [u32 length of what follows][i32 msgID][i32 dataType][body], little-endian.
	/// The body is copied at once, so the caller may reuse its stream or array afterwards.
	/// </summary>
	public class CNetMessageWriter : INetMessageWriter
	{
		//--- body is a protobuf message
		public const int DATA_TYPE_PROTOBUF = 0;
		//--- body is raw bytes (Us* structs)
		public const int DATA_TYPE_BYTES = 1;

		/// <summary>
		/// Takes the whole stream, whatever its position.
		/// </summary>
		public byte[] MakeStream(int msgID, MemoryStream data)
		{
			if (data == null)
			{
				return MakeFrame(msgID, DATA_TYPE_PROTOBUF, null, 0, 0);
			}
			ArraySegment<byte> seg;
			if (data.TryGetBuffer(out seg))
			{
				return MakeFrame(msgID, DATA_TYPE_PROTOBUF, seg.Array, seg.Offset, (int)data.Length);
			}
			byte[] bytes = data.ToArray();
			return MakeFrame(msgID, DATA_TYPE_PROTOBUF, bytes, 0, bytes.Length);
		}

		public byte[] MakeDataStream(int msgID, byte[] data)
		{
			return MakeFrame(msgID, DATA_TYPE_BYTES, data, 0, data == null ? 0 : data.Length);
		}

		public void Reset()
		{
		}

		private static byte[] MakeFrame(int msgID, int dataType, byte[] body, int offset, int count)
		{
			byte[] frame = new byte[CNetMessageReader.HEAD_SIZE + count];
			BinaryPrimitives.WriteUInt32LittleEndian(new Span<byte>(frame, 0, 4), (uint)(CNetMessageReader.HEAD_SIZE - 4 + count));
			BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(frame, 4, 4), msgID);
			BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(frame, 8, 4), dataType);
			if (count > 0)
			{
				Buffer.BlockCopy(body, offset, frame, CNetMessageReader.HEAD_SIZE, count);
			}
			return frame;
		}
	}
}

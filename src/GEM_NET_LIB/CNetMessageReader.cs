using System;
using System.Buffers.Binary;
using System.IO;

namespace GEM_NET_LIB
{
	/// <summary>
	/// Reassembles frames from socket chunks. A frame is [u32 length of what follows][i32 msgID]
	/// [i32 dataType][body], little-endian; each whole frame goes to the handler with a stream that
	/// holds exactly its body, at position 0, with a visible buffer.
	/// </summary>
	public class CNetMessageReader : INetMessageReader
	{
		public const int HEAD_SIZE = 12;

		private IReaderHandleMessage m_Handler;
		private byte[] m_Buff = new byte[4096];
		private int m_nLength = 0;

		public CNetMessageReader(IReaderHandleMessage handler)
		{
			m_Handler = handler;
		}

		public void DidReadData(byte[] data, int size)
		{
			if (m_nLength + size > m_Buff.Length)
			{
				Array.Resize(ref m_Buff, Math.Max(m_Buff.Length * 2, m_nLength + size));
			}
			Buffer.BlockCopy(data, 0, m_Buff, m_nLength, size);
			m_nLength += size;

			int offset = 0;
			while (m_nLength - offset >= 4)
			{
				uint frameLen = BinaryPrimitives.ReadUInt32LittleEndian(new ReadOnlySpan<byte>(m_Buff, offset, 4));
				if (frameLen < HEAD_SIZE - 4 || frameLen > int.MaxValue - HEAD_SIZE)
				{
					throw new InvalidDataException("bad frame length " + frameLen);
				}
				if (m_nLength - offset - 4 < frameLen)
				{
					break;
				}
				int msgID = BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(m_Buff, offset + 4, 4));
				int dataType = BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(m_Buff, offset + 8, 4));
				int bodyLen = (int)frameLen - (HEAD_SIZE - 4);

				MemoryStream body = new MemoryStream(bodyLen);
				body.Write(m_Buff, offset + HEAD_SIZE, bodyLen);
				body.Position = 0;
				offset += 4 + (int)frameLen;

				m_Handler.HandleMessage(msgID, dataType, body);
			}

			if (offset > 0)
			{
				Buffer.BlockCopy(m_Buff, offset, m_Buff, 0, m_nLength - offset);
				m_nLength -= offset;
			}
		}

		public void Reset()
		{
			m_nLength = 0;
		}
	}
}

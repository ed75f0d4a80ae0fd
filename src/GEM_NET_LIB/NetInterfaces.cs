/*
 * Contracts for the network layer: a reader takes raw byte chunks with a size, a writer builds
 * byte arrays from a message ID plus a stream or bytes, and a handler receives messages by ID.
 */
using System.IO;

namespace GEM_NET_LIB
{
	public enum EClientNetWorkState
	{
		E_CNWS_NOT_UNABLE = 0,
		E_CNWS_NORMAL = 1,
		E_CNWS_ON_CONNECTED_FAILED = 2,
		E_CNWS_ON_DISCONNECTED = 3,
	}

	public interface INetMessageReader
	{
		void DidReadData(byte[] data, int size);
		void Reset();
	}

	public interface INetMessageWriter
	{
		byte[] MakeStream(int msgID, MemoryStream data);
		byte[] MakeDataStream(int msgID, byte[] data);
		void Reset();
	}

	public interface IReaderHandleMessage
	{
		void HandleMessage(int msgID, int data_type, MemoryStream data);
	}

	public delegate void dNetWorkStateCallBack(EClientNetWorkState a_eState, string ip, ushort port);
}

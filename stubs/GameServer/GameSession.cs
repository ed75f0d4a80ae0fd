// A plain stand-in for the game's servers: one client's connection.
using System;
using System.IO;
using System.Net.Sockets;
using GEM_NET_LIB;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// Reads the client's frames with the client's own reader and answers with its writer. What
    /// the client has done on this connection (its account, its role, the name it was offered)
    /// is kept here.
    /// </summary>
    public class GameSession : IReaderHandleMessage
    {
        private Socket m_Socket;
        private CNetMessageReader m_Reader;
        private CNetMessageWriter m_Writer = new CNetMessageWriter();
        private LoginHandler m_Handler;
        private object m_SendLock = new object();

        public long SessionId;
        public Account Account;
        public Role Role;
        public string OfferedName;

        public GameSession(Socket socket, long sessionId, LoginHandler handler)
        {
            m_Socket = socket;
            m_Socket.NoDelay = true;
            SessionId = sessionId;
            m_Handler = handler;
            m_Reader = new CNetMessageReader(this);
        }

        public void Run()
        {
            byte[] buff = new byte[64 * 1024];
            try
            {
                Console.WriteLine("game: session " + SessionId + " from " + m_Socket.RemoteEndPoint);
                m_Handler.OnConnected(this);
                while (true)
                {
                    int count = m_Socket.Receive(buff);
                    if (count <= 0)
                    {
                        break;
                    }
                    m_Reader.DidReadData(buff, count);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("game: session " + SessionId + ": " + e.Message);
            }
            m_Handler.OnClosed(this);
            Close();
            Console.WriteLine("game: session " + SessionId + " closed");
        }

        public void Close()
        {
            m_Socket.Close();
        }

        void IReaderHandleMessage.HandleMessage(int msgID, int data_type, MemoryStream data)
        {
            m_Handler.Handle(this, msgID, data);
        }

        public void Send<T>(int msgID, T msg)
        {
            MemoryStream stream = new MemoryStream();
            Serializer.Serialize<T>(stream, msg);
            Write(m_Writer.MakeStream(msgID, stream));
        }

        public void SendBytes(int msgID, byte[] data)
        {
            Write(m_Writer.MakeDataStream(msgID, data));
        }

        public void SendEmpty(int msgID)
        {
            Write(m_Writer.MakeStream(msgID, null));
        }

        private void Write(byte[] frame)
        {
            lock (m_SendLock)
            {
                m_Socket.Send(frame);
            }
        }
    }
}

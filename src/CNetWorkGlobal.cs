/*
 * Keeps one TCP link to the server. Connect starts a background thread that connects, then feeds
 * each chunk it reads to the reader, and the reader calls back HandleMessage to queue each whole
 * message. Connect failures and lost links go into the same queue as state values, so Update on
 * the main thread sees messages and state changes in the order they arrived. m_RecvLock guards the
 * queue, the reader and the link id; m_SendLock keeps frame building and socket writes of
 * different callers apart. Every Close advances the link id, so a thread still running for an
 * older link throws away what it reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using GEM_NET_LIB;
using UnityEngine;

/// <summary>
/// The game's link to its server. A reader thread connects, reads and queues whole messages and
/// state changes; Update hands them on the main thread to the registered message client and state
/// listener, in the order they came. A successful connect raises no state; a failed connect and a
/// lost link do. DisConnect and Close are quiet.
/// </summary>
public class CNetWorkGlobal : IReaderHandleMessage
{
    /// <summary>
    /// One Receive call passes at most this many bytes to the reader, so a longer message reaches
    /// it over several calls.
    /// </summary>
    private const int RECV_BUFF_SIZE = 64 * 1024;

    /// <summary>
    /// Socket of the current link, or null when there is none. Connect sets it; Close clears it,
    /// and so does the reader thread when its own link fails or ends.
    /// </summary>
    private Socket m_Socket = null;
    /// <summary>
    /// The reader gets this object as its handler, so whole messages come back through
    /// HandleMessage. It is only fed and reset under m_RecvLock.
    /// </summary>
    private INetMessageReader m_Reader;
    /// <summary>
    /// Used only under m_SendLock, for framing and for Reset.
    /// </summary>
    private INetMessageWriter m_Writer;
    private CNetSendMsgBuilder m_SendBuilder = new CNetSendMsgBuilder();
    /// <summary>
    /// One empty body, reused by every SendNetEmptyMessage call.
    /// </summary>
    private MemoryStream m_EmptyStream = new MemoryStream();
    private ILogicHandleMessage m_HandleMessageClient = null;
    private dNetWorkStateCallBack m_NetWorkStateCallBack = null;
    //--- CNetRecvMsg or EClientNetWorkState
    private Queue<object> m_RecvQueue = new Queue<object>();
    /// <summary>
    /// Guards m_RecvQueue, m_Reader, m_nLinkID and every assignment of m_Socket and m_bConnected.
    /// </summary>
    private object m_RecvLock = new object();
    private object m_SendLock = new object();
    /// <summary>
    /// Address of the latest Connect. Update passes it to the state listener when it dispatches a
    /// state, not when the state is queued.
    /// </summary>
    private string m_strIp = string.Empty;
    private ushort m_nPort = 0;
    /// <summary>
    /// True from a successful connect of the current link until Close, or until that link is lost.
    /// Every send returns false while it is false.
    /// </summary>
    private bool m_bConnected = false;
    private bool m_bNoDelay = true;
    //--- each Connect and Close starts a new link; a reader thread of an older one drops its results
    private int m_nLinkID = 0;

    /// <summary>
    /// Reader and writer last as long as this object; Connect and DisConnect only reset them.
    /// </summary>
    public CNetWorkGlobal()
    {
        m_Reader = new CNetMessageReader(this);
        m_Writer = new CNetMessageWriter();
    }

    public void RegisterHandleMessageClient(ILogicHandleMessage client)
    {
        m_HandleMessageClient = client;
    }

    public void RegisterNetWorkStateLister(dNetWorkStateCallBack callBack)
    {
        m_NetWorkStateCallBack = callBack;
    }

    /// <summary>
    /// Returns at once. The outcome shows later, either as IsConnected turning true or as a queued
    /// failure state. Any earlier link is dropped first, together with its undelivered messages.
    /// </summary>
    public void Connect(string ip, ushort port)
    {
        DisConnect();

        Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
        socket.NoDelay = m_bNoDelay;
        int linkID;
        lock (m_RecvLock)
        {
            // Read under the lock right after DisConnect's Close advanced it, so this thread holds
            // the id of this very link.
            linkID = m_nLinkID;
            m_strIp = ip;
            m_nPort = port;
            m_Socket = socket;
        }

        // The socket, id and address are captured rather than read from fields, because a later
        // Connect may replace the fields before the thread uses them.
        Thread thread = new Thread(() => RecvThread(socket, linkID, ip, port));
        // A background thread blocked in Connect or Receive does not keep the process alive.
        thread.IsBackground = true;
        thread.Name = "CNetWorkGlobal " + ip + ":" + port;
        thread.Start();
    }

    /// <summary>
    /// Unlike Close, this also throws away queued messages and states, the reader's partial data
    /// and the writer's state.
    /// </summary>
    public void DisConnect()
    {
        Close();
        lock (m_RecvLock)
        {
            m_RecvQueue.Clear();
            m_Reader.Reset();
        }
        lock (m_SendLock)
        {
            m_Writer.Reset();
        }
    }

    /// <summary>
    /// Advancing the id comes first, so the old link's thread finds its id stale once its blocked
    /// call fails, and it queues neither data nor a disconnect state. The socket is taken out under
    /// the lock, but shut down and closed outside it.
    /// </summary>
    public void Close()
    {
        Socket socket;
        lock (m_RecvLock)
        {
            m_nLinkID++;
            m_bConnected = false;
            socket = m_Socket;
            m_Socket = null;
        }
        if (socket != null)
        {
            // Shutdown throws for a socket that never connected; that is ignored, and the socket
            // is closed anyway.
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            socket.Close();
        }
    }

    public bool IsConnected()
    {
        return m_bConnected;
    }

    /// <summary>
    /// Kept for later sockets and also applied to the current one. A failure on a socket that has
    /// just been closed is ignored.
    /// </summary>
    public void SetSocketSendNoDeley(bool noDelay)
    {
        m_bNoDelay = noDelay;
        Socket socket = m_Socket;
        if (socket != null)
        {
            try
            {
                socket.NoDelay = noDelay;
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Serializes data with m_SendBuilder and frames it under msgID. Returns false when there is no
    /// link or the write fails; nothing is queued for later.
    /// </summary>
    public bool SendNetMessage<T>(int msgID, T data)
    {
        if (!m_bConnected)
        {
            return false;
        }
        byte[] frame;
        lock (m_SendLock)
        {
            frame = m_Writer.MakeStream(msgID, m_SendBuilder.Serialize<T>(data));
        }
        return Send(frame);
    }

    /// <summary>
    /// The body is the S2C id, then the bytes: the server passes it on as that message.
    /// </summary>
    public bool SendNetMessage(int c2sMsgID, int s2cMsgID, byte[] data)
    {
        if (!m_bConnected)
        {
            return false;
        }
        // A null or empty data gives a body of just the 4-byte id.
        int count = data == null ? 0 : data.Length;
        // Example: s2cMsgID 7 with 3 data bytes gives a 7-byte body, made of the id in the
        // machine's byte order and then the 3 bytes from offset 4.
        byte[] body = new byte[4 + count];
        BitConverter.GetBytes(s2cMsgID).CopyTo(body, 0);
        if (count > 0)
        {
            Buffer.BlockCopy(data, 0, body, 4, count);
        }
        byte[] frame;
        lock (m_SendLock)
        {
            frame = m_Writer.MakeDataStream(c2sMsgID, body);
        }
        return Send(frame);
    }

    public bool SendNetEmptyMessage(int msgID)
    {
        if (!m_bConnected)
        {
            return false;
        }
        byte[] frame;
        lock (m_SendLock)
        {
            frame = m_Writer.MakeStream(msgID, m_EmptyStream);
        }
        return Send(frame);
    }

    /// <summary>
    /// Frames data as it stands with MakeDataStream: no serialization and no id prefix.
    /// </summary>
    public bool SendUnsafeNetMessage(int msgID, byte[] data)
    {
        if (!m_bConnected)
        {
            return false;
        }
        byte[] frame;
        lock (m_SendLock)
        {
            frame = m_Writer.MakeDataStream(msgID, data);
        }
        return Send(frame);
    }

    /// <summary>
    /// Runs on the main thread. Nothing is handed on before a message client is registered; a
    /// handler that throws leaves the rest queued for the next call.
    /// </summary>
    public void Update()
    {
        // With no message client, state changes also stay queued.
        if (m_HandleMessageClient == null)
        {
            return;
        }
        while (true)
        {
            object item;
            // Only the dequeue holds the lock. Handlers run unlocked, so the reader thread can
            // keep queueing, and a handler can call Connect or DisConnect without deadlock.
            lock (m_RecvLock)
            {
                if (m_RecvQueue.Count == 0)
                {
                    return;
                }
                item = m_RecvQueue.Dequeue();
            }

            // Anything that is not a CNetRecvMsg is a state value from the reader thread. It is
            // dropped when no state listener is registered.
            CNetRecvMsg msg = item as CNetRecvMsg;
            if (msg != null)
            {
                m_HandleMessageClient.ClientHandleMessage(msg);
            }
            else if (m_NetWorkStateCallBack != null)
            {
                m_NetWorkStateCallBack((EClientNetWorkState)item, m_strIp, m_nPort);
            }
        }
    }

    /// <summary>
    /// Called by the reader on the reader thread, with m_RecvLock held.
    /// </summary>
    void IReaderHandleMessage.HandleMessage(int msgID, int data_type, MemoryStream data)
    {
        // Stores the reader's stream by reference.
        CNetRecvMsg msg = new CNetRecvMsg();
        msg.m_nMsgID = msgID;
        msg.m_DataMsg = data;
        // There is no link-id check here. The reader thread checks the id under the same lock
        // before it feeds the reader.
        m_RecvQueue.Enqueue(msg);
    }

    /// <summary>
    /// Loops because Socket.Send can write fewer bytes than asked. Any exception, including one
    /// from a socket closed meanwhile, is logged and returns false; it neither closes the link nor
    /// queues a state.
    /// </summary>
    private bool Send(byte[] frame)
    {
        // Read once, so a Close on another thread cannot null the field between the check and the
        // writes.
        Socket socket = m_Socket;
        if (socket == null)
        {
            return false;
        }
        try
        {
            lock (m_SendLock)
            {
                int sent = 0;
                while (sent < frame.Length)
                {
                    sent += socket.Send(frame, sent, frame.Length - sent, SocketFlags.None);
                }
            }
            return true;
        }
        catch (Exception e)
        {
            Debug.Log("CNetWorkGlobal send failed: " + e.Message);
            return false;
        }
    }

    private void RecvThread(Socket socket, int linkID, string ip, ushort port)
    {
        try
        {
            socket.Connect(ip, port);
        }
        catch (Exception e)
        {
            Debug.Log("CNetWorkGlobal connect " + ip + ":" + port + " failed: " + e.Message);
            // A failure is reported only if this link is still current; after Close or a newer
            // Connect it stays silent.
            lock (m_RecvLock)
            {
                if (linkID == m_nLinkID)
                {
                    m_Socket = null;
                    m_RecvQueue.Enqueue(EClientNetWorkState.E_CNWS_ON_CONNECTED_FAILED);
                }
            }
            socket.Close();
            return;
        }

        // Checked again after the blocking connect, because Close may have run meanwhile; if so,
        // this socket is no longer m_Socket and is closed here.
        lock (m_RecvLock)
        {
            if (linkID != m_nLinkID)
            {
                socket.Close();
                return;
            }
            m_bConnected = true;
        }

        byte[] buff = new byte[RECV_BUFF_SIZE];
        try
        {
            while (true)
            {
                int count = socket.Receive(buff);
                // Zero bytes means the server closed its side.
                if (count <= 0)
                {
                    break;
                }
                // The id is checked under the same lock that feeds the reader, so once Close has
                // advanced the id, no data from this link reaches the reader.
                lock (m_RecvLock)
                {
                    if (linkID != m_nLinkID)
                    {
                        return;
                    }
                    m_Reader.DidReadData(buff, count);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("CNetWorkGlobal link " + ip + ":" + port + " lost: " + e.Message);
        }

        // Reached after a clean close or a read error. Only for a link that is still current does
        // it clear the reader's partial data and queue one disconnect state.
        lock (m_RecvLock)
        {
            if (linkID == m_nLinkID)
            {
                m_bConnected = false;
                m_Socket = null;
                m_Reader.Reset();
                m_RecvQueue.Enqueue(EClientNetWorkState.E_CNWS_ON_DISCONNECTED);
            }
        }
        socket.Close();
    }
}

// A plain stand-in for the game's servers: the game port.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Accepts the clients' connections; each gets a GameSession on its own thread.
    /// </summary>
    public class GameService
    {
        private ServerSettings m_Settings;
        private ServerState m_State;
        private TcpListener m_Listener;
        private List<GameSession> m_Sessions = new List<GameSession>();
        private LoginHandler m_Handler;
        private bool m_Stopped;

        public GameService(ServerSettings settings, ServerState state)
        {
            m_Settings = settings;
            m_State = state;
            m_Handler = new LoginHandler(settings, state);
        }

        /// <summary>
        /// A game port of 0 takes a free one; GamePort then holds it.
        /// </summary>
        public void Start()
        {
            m_Listener = new TcpListener(IPAddress.Parse(ServerSettings.Host), m_Settings.GamePort);
            m_Listener.Start();
            m_Settings.GamePort = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            m_Listener.Stop();
            lock (m_Sessions)
            {
                m_Stopped = true;
                foreach (GameSession session in m_Sessions)
                {
                    session.Close();
                }
                m_Sessions.Clear();
            }
        }

        private void Accept()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = m_Listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                GameSession session = new GameSession(socket, m_State.NewSessionId(), m_Handler);
                lock (m_Sessions)
                {
                    // a connection taken just as the server stopped is closed with the rest
                    if (m_Stopped)
                    {
                        session.Close();
                        return;
                    }
                    m_Sessions.Add(session);
                }
                Thread thread = new Thread(() =>
                {
                    session.Run();
                    lock (m_Sessions)
                    {
                        m_Sessions.Remove(session);
                    }
                });
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}

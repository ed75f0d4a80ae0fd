// A plain stand-in for the game's servers: the HTTP files and the game port together.
namespace GameServer
{
    public class StandInServer
    {
        public ServerSettings Settings;
        public ServerState State = new ServerState();
        private GameService m_Game;
        private HttpFileService m_Http;

        public StandInServer(ServerSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// The game port first, so the server list names the port really taken.
        /// </summary>
        public void Start(bool withHttp)
        {
            m_Game = new GameService(Settings, State);
            m_Game.Start();
            if (withHttp)
            {
                m_Http = new HttpFileService(Settings, State);
                m_Http.Start();
            }
        }

        public void Stop()
        {
            if (m_Http != null)
            {
                m_Http.Stop();
            }
            m_Game.Stop();
        }
    }
}

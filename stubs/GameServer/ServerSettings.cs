// A plain stand-in for the game's servers: its settings.
using System;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// Read from the client's own gameDefine.txt (assets/StreamingAssets), the one setting file the
    /// client and this server share: the server-list URL there gives the HTTP port and path, and its
    /// version is the one the list announces. The game port is the server's own choice, announced
    /// in the list. Command-line options override: --define FILE, --http-port N, --game-port N,
    /// --name TEXT; and set what a new role starts with: --city ID, --new-role-scenes ID,ID.
    /// </summary>
    public class ServerSettings
    {
        public const string Host = "127.0.0.1";

        public int HttpPort = 18080;
        public int GamePort = 18081;
        public string ServerListPath = "/serverlist";
        public string Version = "0.0.0";
        public string ServerName = "Local";
        //--- the client's assets folder, the one holding the setting file
        public string AssetsRoot = "assets";
        //--- files under the client's persistentDataPath that the arena-info check may name
        public string[] ArenaFiles = new string[] { "/gameDefine.txt" };
        //--- the city a new role stands in (a row of the City table)
        public int CityId = 1;
        //--- the scenes a new role has passed (rows of the GameScene table)
        public int[] NewRolePassedScenes = new int[0];

        public static ServerSettings Load(string[] args)
        {
            ServerSettings settings = new ServerSettings();
            string definePath = Option(args, "--define") ?? FindDefine();
            if (definePath != null && File.Exists(definePath))
            {
                settings.ReadDefine(File.ReadAllText(definePath));
                settings.AssetsRoot = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(definePath)));
            }
            string value = Option(args, "--http-port");
            if (value != null)
            {
                settings.HttpPort = int.Parse(value);
            }
            value = Option(args, "--game-port");
            if (value != null)
            {
                settings.GamePort = int.Parse(value);
            }
            value = Option(args, "--name");
            if (value != null)
            {
                settings.ServerName = value;
            }
            value = Option(args, "--city");
            if (value != null)
            {
                settings.CityId = int.Parse(value);
            }
            value = Option(args, "--new-role-scenes");
            if (value != null)
            {
                settings.NewRolePassedScenes = Array.ConvertAll(value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), int.Parse);
            }
            return settings;
        }

        /// <summary>
        /// Parsed by the client's own GemConfig, as GameDefine reads it.
        /// </summary>
        public void ReadDefine(string text)
        {
            GemConfig config = new GemConfig();
            config.Load(text);
            if (!config.Analyze())
            {
                return;
            }
            Version = config.GetString("version", Version);
            string[] code = config.GetString("pingtaicode", string.Empty).Split(':');
            string url = code.Length >= 2 ? config.GetString("outside_serverlist_url_" + code[1], string.Empty) : string.Empty;
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                HttpPort = uri.Port;
                ServerListPath = uri.AbsolutePath;
            }
        }

        private static string Option(string[] args, string name)
        {
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == name)
                {
                    return args[i + 1];
                }
            }
            return null;
        }

        /// <summary>
        /// assets/StreamingAssets/gameDefine.txt in the working folder or one above it.
        /// </summary>
        private static string FindDefine()
        {
            string dir = Directory.GetCurrentDirectory();
            for (int i = 0; i < 4 && dir != null; i++)
            {
                string path = Path.Combine(dir, "assets", "StreamingAssets", "gameDefine.txt");
                if (File.Exists(path))
                {
                    return path;
                }
                dir = Path.GetDirectoryName(dir);
            }
            return null;
        }
    }
}

// A plain stand-in for the game's servers: its settings.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// Read from the client's own gameDefine.txt (assets/StreamingAssets), the one setting file the
    /// client and this server share: the server-list URL there gives the HTTP port and path, and its
    /// version is the one the list announces. The game port is the server's own choice, announced
    /// in the list. Command-line options override (the last of a repeated one counts): --define FILE,
    /// --http-port N, --game-port N, --name TEXT; --servers N lists N servers, server i on game port
    /// GamePort + i - 1 and named "NAME i", a role belonging to the one it was made on. What a new
    /// role starts with: --city ID, --new-role-scenes ID,ID, --new-role-level N, --new-role-gold N,
    /// --new-role-diamonds N, --new-role-vip N, --new-role-month-card N (days left, today one), --new-role-items ID:COUNT[:SLOT[:STRENGTHEN]],... (into the bag of their kind, or that slot),
    /// --new-role-quests ID,ID (finished), --new-role-taken-quests ID,ID (taken), --new-role-wing-level N, --new-role-dragon-stones N,
    /// --new-role-rune-star-power N, --new-role-godpower-pieces N, --new-role-potential-points N,
    /// --new-role-poker-relics ID:COUNT,ID:COUNT, --new-role-god-weapons ID,ID (open), --new-role-soul-fragments N,
    /// --new-role-titles ID,ID (earned). --other-roles N
    /// makes N roles of other players, standing in the city, on the first server; with --other-gangs N the
    /// first N of them lead a gang each, with --other-rooms N the first N hold an open room each, in turn a team
    /// tower's and a castle's (--territory-battle-in N: they bid for the cities, whose battle
    /// opens N seconds after the start; --territory-ready-in N: the bidding closes, ready for battle, N seconds
    /// after the start), with --statues N the first N stand as the first season's champions (the city's
    /// statues). --shutdown-in N: a role entering the game is told each second that
    /// the server shuts down in N, N-1, ... seconds, then the server puts it off (a forced disconnect).
    /// --gm-pop-ui TYPE:TEXT: the GM's push (S2C_POP_GM_UI) to a role once it is in the hall (its first
    /// C2S_TIME_DIAMOND_SHOW): type 36 a GM mail of TEXT, another type the call to customer service.
    /// --gm-bulletin TEXT: the GM's bulletin (S2C_BULLETIN) of TEXT to a role, at that moment too.
    /// --notice TEXT: the notice document's notice, from a day before the start to a day after.
    /// --gift-codes CODE:ID:COUNT,...: the gift codes the server list offers, each the item ID (COUNT of it) once an account.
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
        public int NewRoleLevel = 1;
        public long NewRoleGold;
        public int NewRoleDiamonds;
        public int NewRoleVip;
        public int NewRoleMonthCard;
        public int NewRoleWingLevel;
        public int NewRoleDragonStones;
        public int NewRoleRuneStarPower;
        public int NewRoleGodPowerPieces;
        public int NewRolePotentialPoints;
        public int NewRoleSoulFragments;
        //--- { item index, quantity }
        public List<int[]> NewRoleItems = new List<int[]>();
        public List<int[]> NewRolePokerRelics = new List<int[]>();
        public int[] NewRoleQuests = new int[0];
        public int[] NewRoleTakenQuests = new int[0];
        public int[] NewRoleGodWeapons = new int[0];
        public int[] NewRoleTitles = new int[0];
        public int OtherRoles;
        public int ShutdownIn;
        public string GmPopUi;
        public string GmBulletin;
        public string Notice;
        //--- { code, item index, quantity }
        public List<string[]> GiftCodes = new List<string[]>();
        public int OtherGangs;
        public int OtherRooms;
        public int Statues;
        public int TerritoryBattleIn;
        public int TerritoryReadyIn;
        //--- the servers listed, and which of them this one is (from 1)
        public int Servers = 1;
        public int ServerId = 1;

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
                settings.NewRolePassedScenes = Ids(value);
            }
            settings.NewRoleLevel = IntOption(args, "--new-role-level", settings.NewRoleLevel);
            settings.NewRoleGold = IntOption(args, "--new-role-gold", 0);
            settings.NewRoleDiamonds = IntOption(args, "--new-role-diamonds", 0);
            settings.NewRoleVip = IntOption(args, "--new-role-vip", 0);
            settings.NewRoleMonthCard = IntOption(args, "--new-role-month-card", 0);
            settings.NewRoleWingLevel = IntOption(args, "--new-role-wing-level", 0);
            settings.NewRoleDragonStones = IntOption(args, "--new-role-dragon-stones", 0);
            settings.NewRoleRuneStarPower = IntOption(args, "--new-role-rune-star-power", 0);
            settings.NewRoleGodPowerPieces = IntOption(args, "--new-role-godpower-pieces", 0);
            settings.NewRolePotentialPoints = IntOption(args, "--new-role-potential-points", 0);
            settings.NewRoleSoulFragments = IntOption(args, "--new-role-soul-fragments", 0);
            settings.NewRoleItems = Pairs(Option(args, "--new-role-items"));
            settings.NewRolePokerRelics = Pairs(Option(args, "--new-role-poker-relics"));
            settings.NewRoleGodWeapons = Ids(Option(args, "--new-role-god-weapons") ?? "");
            settings.NewRoleTitles = Ids(Option(args, "--new-role-titles") ?? "");
            value = Option(args, "--new-role-quests");
            if (value != null)
            {
                settings.NewRoleQuests = Ids(value);
            }
            settings.NewRoleTakenQuests = Ids(Option(args, "--new-role-taken-quests") ?? "");
            settings.OtherRoles = IntOption(args, "--other-roles", 0);
            settings.ShutdownIn = IntOption(args, "--shutdown-in", 0);
            settings.GmPopUi = Option(args, "--gm-pop-ui");
            settings.GmBulletin = Option(args, "--gm-bulletin");
            settings.Notice = Option(args, "--notice");
            foreach (string code in (Option(args, "--gift-codes") ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                settings.GiftCodes.Add(code.Split(':'));
            }
            settings.OtherGangs = IntOption(args, "--other-gangs", 0);
            settings.OtherRooms = IntOption(args, "--other-rooms", 0);
            settings.Statues = IntOption(args, "--statues", 0);
            settings.TerritoryBattleIn = IntOption(args, "--territory-battle-in", 0);
            settings.TerritoryReadyIn = IntOption(args, "--territory-ready-in", 0);
            settings.Servers = Math.Max(1, IntOption(args, "--servers", 1));
            return settings;
        }

        /// <summary>
        /// The settings of server id of the list: its own game port (0 stays 0, a free one) and name.
        /// </summary>
        public ServerSettings ForServer(int id)
        {
            ServerSettings server = (ServerSettings)MemberwiseClone();
            server.ServerId = id;
            server.GamePort = GamePort == 0 ? 0 : GamePort + id - ServerId;
            return server;
        }

        /// <summary>
        /// The name the server list shows: with more than one server, numbered.
        /// </summary>
        public string ListedName
        {
            get { return Servers > 1 ? ServerName + " " + ServerId : ServerName; }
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
            string value = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == name)
                {
                    value = args[i + 1];
                }
            }
            return value;
        }

        //--- ID:COUNT,ID:COUNT as { id, count } pairs (a count left out is 1)
        private static List<int[]> Pairs(string value)
        {
            List<int[]> pairs = new List<int[]>();
            foreach (string pair in (value ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(':');
                pairs.Add(parts.Length > 1 ? Array.ConvertAll(parts, int.Parse) : new int[] { int.Parse(parts[0]), 1 });
            }
            return pairs;
        }

        private static int IntOption(string[] args, string name, int otherwise)
        {
            string value = Option(args, name);
            return value != null ? int.Parse(value) : otherwise;
        }

        private static int[] Ids(string value)
        {
            return Array.ConvertAll(value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), int.Parse);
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

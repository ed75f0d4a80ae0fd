using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using GameServer;
using Xunit;

/// <summary>
/// The program as ./start runs it, for a job's test: a server stand-in with the given options on
/// free ports, a view of the checkout whose gameDefine.txt names them (the rest linked to the
/// checkout's own files), and the host, which reads Scenes.txt and plays the touch screen.
/// </summary>
public class HostRun : IDisposable
{
    public static readonly string Root = FindRoot();
    public readonly string Checkout = Path.Combine(Path.GetTempPath(), "HostRun", "checkout" + Guid.NewGuid().ToString("N"));
    public StandInServer Server;
    readonly ServerSettings m_Settings;
    HostGame m_Game;

    public HostRun(params string[] serverArgs)
    {
        string streaming = Path.Combine(Checkout, "assets", "StreamingAssets");
        Directory.CreateDirectory(streaming);
        foreach (string dir in new[] { "assets/Resources", "assets/data", "assets/bundles", "host" })
        {
            Directory.CreateSymbolicLink(Path.Combine(Checkout, dir), Path.Combine(Root, dir));
        }
        foreach (string file in Directory.GetFiles(Path.Combine(Root, "assets", "StreamingAssets")))
        {
            File.Copy(file, Path.Combine(streaming, Path.GetFileName(file)));
        }
        string define = Path.Combine(streaming, "gameDefine.txt");
        // A port found free may be taken by a parallel run before the listener binds it: try another.
        for (int tries = 1; ; tries++)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            File.WriteAllText(define, File.ReadAllText(Path.Combine(Root, "assets", "StreamingAssets", "gameDefine.txt")).Replace(":18080/", ":" + port + "/"));
            m_Settings = ServerSettings.Load(new[] { "--define", define, "--game-port", "0", "--name", "Stand-in One", "--new-role-scenes", "1,2" }.Concat(serverArgs).ToArray());
            try
            {
                Start();
                return;
            }
            catch (HttpListenerException) when (tries < 5)
            {
                Server.Stop();
            }
        }
    }

    public void Start()
    {
        Server = new StandInServer(m_Settings);
        Server.Start(true);
    }

    /// <summary>
    /// A new start of the program on this device (the last one ended).
    /// </summary>
    public HostGame Game(string device)
    {
        if (m_Game != null) m_Game.Dispose();
        return m_Game = new HostGame(Checkout, device);
    }

    /// <summary>
    /// A new player as the README's example goes: the notice accepted, enter, a role of the
    /// profession button made with a random name and entered; returns in the city with the HUD.
    /// </summary>
    public HostGame InCity(int profession = 2)
    {
        HostGame game = Game(NewDevice());
        game.LogIn();
        game.CreateRole(profession);
        game.Until(() => game.Level == "GameHall" && game.Shows("role_name_lbl"), 40f);
        game.Do("wait 1");
        return game;
    }

    public static string NewDevice()
    {
        return Path.Combine(Path.GetTempPath(), "HostRun", Guid.NewGuid().ToString("N"));
    }

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "assets", "StreamingAssets"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>
    /// A line of a shipped text file ("data/Data/Texts.txt" by id, "StreamingAssets/InnerText.txt" by key).
    /// </summary>
    public static string Line(string file, string key, char separator)
    {
        return File.ReadAllLines(Path.Combine(Root, "assets", file)).Select(l => l.Split(separator, 2))
            .First(p => p[0].Trim() == key)[1].Trim();
    }

    public static string Text(int id)
    {
        return Line("data/Data/Texts.txt", id.ToString(), '\t').Split('\t')[0];
    }

    public void Dispose()
    {
        if (m_Game != null) m_Game.Dispose();
        Server.Stop();
        try { Directory.Delete(Checkout, true); } catch (IOException) { }
    }
}

/// <summary>
/// One run of the program: Host.GameHost and all it loads, in a context of its own as a new
/// process would have them, on the device folder; the host's commands drive it.
/// </summary>
public sealed class HostGame : IDisposable
{
    static int s_Runs;
    readonly AssemblyLoadContext m_Context;
    bool m_Ended;
    public readonly List<string> Levels = new List<string>();

    class Context : AssemblyLoadContext
    {
        static readonly string Bin = Path.GetDirectoryName(typeof(HostGame).Assembly.Location);

        public Context() : base("game" + ++s_Runs, true)
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(Bin, name.Name + ".dll");
            return File.Exists(path) && !name.Name.StartsWith("xunit") ? LoadFromAssemblyPath(path) : null;
        }
    }

    public HostGame(string checkout, string device)
    {
        m_Context = new Context();
        m_Context.LoadFromAssemblyName(new AssemblyName("Host"));
        Call("Host.GameHost", "Start", checkout, device);
    }

    /// <summary>
    /// The program's type of that name, as this run loaded it.
    /// </summary>
    public Type GameType(string type)
    {
        return m_Context.Assemblies.Select(a => a.GetType(type)).First(x => x != null);
    }

    public object Call(string type, string method, params object[] args)
    {
        return GameType(type).GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);
    }

    public string Do(string command)
    {
        return (string)Call("Host.GameHost", "Execute", command);
    }

    public string Level
    {
        get { return (string)Call("UnityEngine.Application", "get_loadedLevelName"); }
    }

    public string Pref(string key)
    {
        return (string)Call("UnityEngine.PlayerPrefs", "GetString", key);
    }

    /// <summary>
    /// Runs frames until done, failing with the screen when it does not come.
    /// </summary>
    public void Until(Func<bool> done, float seconds = 20f)
    {
        for (float t = 0f; t < seconds && !done(); t += Host.GameHost.FrameTime)
        {
            Call("Host.GameHost", "Frame");
            if (Levels.Count == 0 || Levels[Levels.Count - 1] != Level) Levels.Add(Level);
        }
        Assert.True(done(), Do("dump"));
    }

    /// <summary>
    /// Taps the fight's attack button, 0.6 seconds apart, until done or after the given taps.
    /// </summary>
    public void Attack(Func<bool> done, int taps = 20)
    {
        for (int i = 0; i < taps && !done(); i++)
        {
            Click("Attackstick");
            Do("wait 0.6");
        }
    }

    /// <summary>
    /// The first text shown at or under the active object at the path, from the screen's dump.
    /// </summary>
    public string Label(string path)
    {
        string[] want = path.Split('/');
        List<string> at = new List<string>();
        foreach (string line in Do("dump").Split('\n'))
        {
            string name = line.TrimStart(' ');
            int depth = (line.Length - name.Length) / 2;
            int quote = name.IndexOf(" \"");
            at.RemoveRange(depth, at.Count - depth);
            at.Add((quote < 0 ? name : name.Substring(0, quote)).Replace("(Clone)", ""));
            int found = at.FindLastIndex(n => n == want[want.Length - 1]);
            if (quote >= 0 && found >= want.Length - 1 && at.Skip(found + 1 - want.Length).Take(want.Length).SequenceEqual(want))
                return name.Substring(quote + 2, name.Length - quote - 3);
        }
        return null;
    }

    public bool Shows(string path)
    {
        return Call("Host.GameHost", "Find", path) != null;
    }

    /// <summary>
    /// Whether the screen shows this text in some label.
    /// </summary>
    public bool ShowsText(string text)
    {
        return Do("dump").Contains("\"" + text + "\"");
    }

    public void Click(string path)
    {
        Assert.Equal("", Do("click " + path));
    }

    public void Type(string path, string text)
    {
        Assert.Equal("", Do("type " + path + " " + text));
    }

    /// <summary>
    /// From the first screen to the role screens: the notice accepted once, then enter.
    /// </summary>
    public void LogIn()
    {
        Until(() => (Label("serverlist") ?? "").Contains("Stand-in One") && Pref("arther_user") != "");
        Do("wait 1");
        if (Shows("SureBtn"))
        {
            Click("SureBtn");
        }
        Click("enterBtn");
    }

    /// <summary>
    /// Creates a role of the profession button with a random name; returns the name.
    /// </summary>
    public string CreateRole(int button)
    {
        Until(() => Shows("CreateRoleUI/CreateBtn"));
        Do("wait 1");
        Click("CreateRoleUI/mRoleList" + button);
        string prompt = Label("CreateRoleUI/input_data");
        Click("CreateRoleUI/RandomName");
        Until(() => Label("CreateRoleUI/input_data") != prompt && Shows("CreateRoleUI/RandomName"));
        string name = Label("CreateRoleUI/input_data");
        Click("CreateRoleUI/CreateBtn");
        return name;
    }

    public void Dispose()
    {
        if (!m_Ended)
        {
            m_Ended = true;
            Do("quit");
            m_Context.Unload();
        }
    }
}

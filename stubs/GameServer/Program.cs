// A plain stand-in for the game's servers: the console program.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            ServerSettings settings = ServerSettings.Load(args);
            StandInServer server = new StandInServer(settings);
            server.Start(true);
            string games = string.Join(", ", server.Servers.ConvertAll(s => s.ListedName + " " + ServerSettings.Host + ":" + s.GamePort));
            Console.WriteLine("GameServer (stand-in): http://" + ServerSettings.Host + ":" + settings.HttpPort + settings.ServerListPath
                + ", game " + games + ", version " + settings.Version);

            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                quit.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => quit.Set();
            quit.WaitOne();
            server.Stop();
            return 0;
        }
    }
}

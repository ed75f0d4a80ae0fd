// The host: the program that does Unity's part for the game's scripts.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// Host [--script FILE]: the game runs at 30 frames a second; commands come from stdin
        /// as they are typed, or from FILE, after which the host ends.
        /// </summary>
        public static int Main(string[] args)
        {
            string script = args.Length == 2 && args[0] == "--script" ? args[1] : null;
            if (args.Length > 0 && script == null)
            {
                Console.Error.WriteLine("usage: Host [--script FILE]");
                return 2;
            }
            // A fresh device each run: the server stand-in keeps its accounts only while it runs.
            string root = GameHost.FindRoot();
            string writable = Path.Combine(root, "run", "game");
            if (Directory.Exists(writable)) Directory.Delete(writable, true);
            GameHost.Start(root, writable);

            if (script != null)
            {
                foreach (string line in File.ReadAllLines(script))
                {
                    if (EngineHost.QuitRequested) break;
                    Console.Write(GameHost.Execute(line));
                }
                return 0;
            }

            BlockingCollection<string> typed = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) typed.Add(line);
                typed.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            Console.WriteLine("commands: click PATH, press PATH SECONDS, drag PATH PATH, type PATH TEXT, dump, wait SECONDS, quit");
            while (!EngineHost.QuitRequested && !typed.IsCompleted)
            {
                string line;
                while (!EngineHost.QuitRequested && typed.TryTake(out line))
                {
                    Console.Write(GameHost.Execute(line));
                }
                GameHost.Frame();
            }
            return 0;
        }
    }
}

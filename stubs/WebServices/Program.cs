// A plain stand-in for the game's outside web services: the console program. It serves the URLs
// the client's gameDefine.txt names (--define FILE, else assets/StreamingAssets/gameDefine.txt)
// on this machine until it is stopped.
using System;
using System.IO;
using System.Threading;

namespace WebServices
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int at = Array.IndexOf(args, "--define");
            string define = at >= 0 && at + 1 < args.Length ? args[at + 1] : Path.Combine("assets", "StreamingAssets", "gameDefine.txt");
            GemConfig config = new GemConfig();
            config.Load(File.ReadAllText(define));
            config.Analyze();
            GmQuestionService gm = new GmQuestionService();
            gm.Start(config.GetString("GmRealationUrl", string.Empty));
            Console.WriteLine("WebServices (stand-in): GM questions " + gm.Url);
            InviteCodeService invite = new InviteCodeService();
            invite.Start(config.GetString("QueryCodeURL", string.Empty));
            Console.WriteLine("WebServices (stand-in): invite codes " + invite.Url);

            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                quit.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => quit.Set();
            quit.WaitOne();
            gm.Stop();
            invite.Stop();
            return 0;
        }
    }
}

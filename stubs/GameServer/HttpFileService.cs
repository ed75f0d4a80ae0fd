// A plain stand-in for the game's servers: the HTTP downloads of the client's start.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using net_protocol;

namespace GameServer
{
    /// <summary>
    /// Serves the server list (in the form ServerlistAnalyse reads, naming the servers' game
    /// ports), the notice document, the update info, the update folder's apk list and bundles, and
    /// the pay config (the Pay table's packs) and the gift codes' use. Anything else is 404.
    /// </summary>
    public class HttpFileService
    {
        private ServerSettings m_Settings;
        private DateTime m_Started = DateTime.Now;
        private List<ServerSettings> m_Servers;
        private ServerState m_State;
        private HttpListener m_Listener;
        private Thread m_Thread;

        public HttpFileService(List<ServerSettings> servers, ServerState state)
        {
            m_Settings = servers[0];
            m_Servers = servers;
            m_State = state;
        }

        public string BaseUrl
        {
            get { return "http://" + ServerSettings.Host + ":" + m_Settings.HttpPort; }
        }

        public void Start()
        {
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add(BaseUrl + "/");
            m_Listener.Start();
            m_Thread = new Thread(Serve);
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        public void Stop()
        {
            if (m_Listener != null)
            {
                m_Listener.Close();
            }
        }

        private void Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("http: " + e.Message);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string body = null;
            byte[] bytes = null;
            string type = "text/plain; charset=utf-8";
            if (path == m_Settings.ServerListPath)
            {
                body = ServerList();
                type = "text/xml; charset=utf-8";
            }
            else if (path == "/notice")
            {
                body = Notice();
                type = "text/xml; charset=utf-8";
            }
            else if (path == "/updateinfo")
            {
                body = "Version " + m_Settings.Version;
            }
            else if (path == "/update/apklist.txt")
            {
                body = string.Empty;
            }
            else if (path.StartsWith(BundlePath))
            {
                bytes = Bundle(path.Substring(BundlePath.Length));
                type = "application/octet-stream";
            }
            else if (path == "/payconfig")
            {
                body = PayConfig();
                type = "text/xml; charset=utf-8";
            }
            else if (path == "/activecode")
            {
                body = ActiveCode(context.Request.QueryString["user"], context.Request.QueryString["code"]);
            }
            bool found = body != null || bytes != null;
            Console.WriteLine("http: GET " + path + (found ? " 200" : " 404"));

            HttpListenerResponse response = context.Response;
            bytes = bytes ?? Encoding.UTF8.GetBytes(body ?? "not found");
            response.StatusCode = found ? 200 : 404;
            response.ContentType = type;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        /// <summary>
        /// The servers, each new while it holds no role and hot once it does; the first is the one
        /// recommended. One range holds them all.
        /// </summary>
        private string ServerList()
        {
            string name = SecurityElement.Escape(m_Settings.ServerName);
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<serverlist>\n");
            sb.AppendFormat("  <gameversion>{0}</gameversion>\n", m_Settings.Version);
            sb.AppendFormat("  <updatepath>{0}/update/</updatepath>\n", BaseUrl);
            sb.AppendFormat("  <updateinfo>{0}/updateinfo</updateinfo>\n", BaseUrl);
            sb.AppendFormat("  <noticeurl>{0}/notice</noticeurl>\n", BaseUrl);
            sb.AppendFormat("  <activecodeopen>{0}</activecodeopen>\n", m_Settings.GiftCodes.Count > 0 ? 1 : 0);
            List<Role> roles = m_State.Roles();
            foreach (ServerSettings server in m_Servers)
            {
                sb.AppendFormat("  <server num=\"{0}\" id=\"{0}\" name=\"{1}\" ip=\"{2}:{3}\" new=\"{4}\" recom=\"{5}\"/>\n",
                    server.ServerId, SecurityElement.Escape(server.ListedName), ServerSettings.Host, server.GamePort,
                    roles.Exists(r => r.ServerId == server.ServerId) ? 2 : 0, server.ServerId == 1 ? 0 : 1);
            }
            sb.AppendFormat("  <subserver name=\"{0}\" start=\"0\" end=\"{1}\"/>\n", name, m_Servers.Count);
            sb.Append("</serverlist>\n");
            return sb.ToString();
        }

        private const string BundlePath = "/update/android/assetbundles/";

        /// <summary>
        /// The bundle's file under assets/bundles when there is one. Art that has no file gets a
        /// blank one: a bundle (a zip of named assets) holding one empty asset under the bundle's
        /// name, which loads as a blank object of its kind; a sound, which is no bundle, is an
        /// empty file.
        /// </summary>
        private byte[] Bundle(string file)
        {
            string name = Uri.UnescapeDataString(file);
            string path = Path.Combine(m_Settings.AssetsRoot, "bundles", name);
            if (File.Exists(path))
            {
                return File.ReadAllBytes(path);
            }
            if (!name.EndsWith(".as"))
            {
                return new byte[0];
            }
            string asset = name.Substring(0, name.Length - ".as".Length);
            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                archive.CreateEntry(asset + Path.GetExtension(asset));
            }
            return zip.ToArray();
        }

        /// <summary>
        /// A gift code used by the account of this name: "1" once its gift is held for each of the
        /// account's roles (a compensation of notice 4, the gifts page's), "-1" for a code unknown
        /// or used by the account before, or an unknown account.
        /// </summary>
        private string ActiveCode(string user, string code)
        {
            int index = m_Settings.GiftCodes.FindIndex(c => c[0] == code);
            Account account = m_State.FindAccount(user ?? "");
            if (index < 0 || account == null)
            {
                return "-1";
            }
            lock (account)
            {
                if (account.GiftCodesUsed.Contains(code))
                {
                    return "-1";
                }
                account.GiftCodesUsed.Add(code);
            }
            string[] gift = m_Settings.GiftCodes[index];
            foreach (Role role in m_State.RolesOf(account))
            {
                lock (role)
                {
                    role.Compensations.Add(new S2CActivityItemQueryResult() { activity_id = 12040001 + index, item_code = "i-3-" + gift[1], item_num = int.Parse(gift[2]) });
                }
            }
            return "1";
        }

        /// <summary>
        /// The packs on sale, one item a row of the shipped Pay table (type 1 diamonds, 2 the month card).
        /// </summary>
        private string PayConfig()
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<payconfig>\n");
            Tables pay = Tables.Get("Pay");
            foreach (int id in pay.Ids)
            {
                xml.AppendFormat("<item id=\"{0}\" type=\"{1}\" icon=\"{2}\" price=\"{3}\" number=\"{4}\" pid=\"\"/>\n", id, pay.Int(id, "Type"), SecurityElement.Escape(pay.Str(id, "Icon")), pay.Int(id, "Price"), pay.Int(id, "Number"));
            }
            return xml.Append("</payconfig>\n").ToString();
        }

        /// <summary>
        /// No maintenance; the notice of the settings, if any, in force from a day before the start to
        /// a day after (without one the client connects at once).
        /// </summary>
        private string Notice()
        {
            string notice = string.Empty;
            if (m_Settings.Notice != null)
            {
                notice = string.Format("  <notice begin=\"{0:yyyy-MM-dd HH:mm:ss}\" end=\"{1:yyyy-MM-dd HH:mm:ss}\" content=\"{2}\"/>\n",
                    m_Started.AddDays(-1), m_Started.AddDays(1), SecurityElement.Escape(m_Settings.Notice));
            }
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<serverlist>\n" + notice + "</serverlist>\n";
        }
    }

    public partial class Account
    {
        //--- the gift codes the account has used
        public List<string> GiftCodesUsed = new List<string>();
    }

    public partial class ServerState
    {
        /// <summary>
        /// The account of this name, or null.
        /// </summary>
        public Account FindAccount(string userName)
        {
            lock (m_Lock)
            {
                return m_Accounts.Find(a => a.UserName == userName);
            }
        }
    }
}

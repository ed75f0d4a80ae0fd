// A plain stand-in for the game's outside web services: the friend invite codes.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace WebServices
{
    /// <summary>
    /// The invite-code web service FriendShareUIController talks to (gameDefine's QueryCodeURL,
    /// GenerateCodeURL, InviteCodeURL, all under one folder): query answers the user's code, its
    /// expiry and how many used it; generate makes the user's code (valid 7 days) or answers the one
    /// it has; use takes another user's code once. Each is signed with the MD5 of its fields as the
    /// client hashes them. Answers are the JSON the client reads, "code" 0 on success, else: 101 no
    /// code yet, 202 no such code, 203 one's own code, 208 a code used already, 209 expired, 301 a
    /// wrong signature. Codes live in memory and end with the process.
    /// </summary>
    public class InviteCodeService : WebService
    {
        public class Code
        {
            public string User;
            public string Text;
            public DateTime Expire;
            public List<string> UsedBy = new List<string>();
        }

        const string Salt = "SIGN_SALT_PLACEHOLDER";
        public readonly Dictionary<string, Code> Codes = new Dictionary<string, Code>();
        public readonly HashSet<string> Users = new HashSet<string>();

        /// <summary>
        /// Serves the folder of the URL given (e.g. QueryCodeURL's).
        /// </summary>
        public void Start(string url)
        {
            Listen(url.Substring(0, url.LastIndexOf('/')));
        }

        protected override string Answer(string page, NameValueCollection q)
        {
            lock (Codes)
            {
                if (page.EndsWith("/query"))
                {
                    return !Signed(q, q["user"] + q["game"] + q["server"]) ? Answer(301) : Answer(Find(q["user"]));
                }
                if (page.EndsWith("/generate"))
                {
                    return !Signed(q, q["user"] + 1 + q["game"] + q["server"]) ? Answer(301) : Answer(Find(q["user"]) ?? Generate(q["user"]));
                }
                if (page.EndsWith("/use"))
                {
                    return !Signed(q, q["user"] + q["code"] + q["game"] + q["server"]) ? Answer(301) : Answer(Use(q["user"], q["code"]));
                }
            }
            return null;
        }

        static bool Signed(NameValueCollection q, string fields)
        {
            return q["user"] != null && HashSecurity.Encrypt(fields + Salt) == q["sign"];
        }

        private Code Find(string user)
        {
            foreach (Code code in Codes.Values)
            {
                if (code.User == user)
                {
                    return code;
                }
            }
            return null;
        }

        public Code Generate(string user)
        {
            Code code = new Code();
            code.User = user;
            code.Text = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            code.Expire = DateTime.UtcNow.AddDays(7);
            Codes[code.Text] = code;
            return code;
        }

        private int Use(string user, string text)
        {
            Code code;
            if (!Codes.TryGetValue(text.Trim().ToUpperInvariant(), out code))
            {
                return 202;
            }
            if (code.User == user)
            {
                return 203;
            }
            if (Users.Contains(user))
            {
                return 208;
            }
            if (code.Expire < DateTime.UtcNow)
            {
                return 209;
            }
            Users.Add(user);
            code.UsedBy.Add(user);
            return 0;
        }

        static string Answer(int result)
        {
            return "{\"code\":\"" + result + "\"}";
        }

        static string Answer(Code code)
        {
            if (code == null)
            {
                return Answer(101);
            }
            return "{\"code\":\"0\",\"inviteCode\":\"" + code.Text + "\",\"expireTime\":\"" + code.Expire.ToString("yyyy-MM-dd")
                + "\",\"inviteCodeNumber\":\"" + code.UsedBy.Count + "\",\"inviteTotalNumber\":\"" + code.UsedBy.Count + "\"}";
        }
    }
}

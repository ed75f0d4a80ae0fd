// A plain stand-in for the game's servers: one account, kept in memory.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        public long UserId;
        public string UserName;
        public string Password;
        public int UserType;
        public int Bind;
        public List<Role> Roles = new List<Role>();
    }
}

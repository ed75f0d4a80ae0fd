// A plain stand-in for the game's servers: one role, kept in memory.
using System.Collections.Generic;
using net_protocol;

namespace GameServer
{
    public partial class Role
    {
        public long RoleId;
        public long UserId;
        public string Name;
        public int Occupation;
        public int Level = 1;
        public int Stamina = 100;
        public int BagSize = 40;
        public int CreateTime;
        public int GatewayBorn;
        public int CityId;
        public List<int> PassedScenes = new List<int>();
        //--- the skills learned, with their level and slot
        public List<Skill> Skills = new List<Skill>();
    }
}

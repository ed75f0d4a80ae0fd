// A plain stand-in for the game's servers: the HTTP files and the game ports together.
using System.Collections.Generic;

namespace GameServer
{
    public class StandInServer
    {
        public ServerSettings Settings;
        public ServerState State = new ServerState();
        //--- the servers the list names, each a game port of its own; the first is Settings
        public List<ServerSettings> Servers = new List<ServerSettings>();
        private List<GameService> m_Games = new List<GameService>();
        private HttpFileService m_Http;

        /// <summary>
        /// What a new role starts with goes into the state, and the other players' roles are made.
        /// </summary>
        public StandInServer(ServerSettings settings)
        {
            Settings = settings;
            State.NewRoleLevel = settings.NewRoleLevel;
            State.NewRoleMoney = settings.NewRoleGold;
            State.NewRoleDiamond = settings.NewRoleDiamonds;
            State.NewRoleSoulMoney = settings.NewRoleSoulFragments;
            State.NewRoleVip = settings.NewRoleVip;
            State.NewRoleMonthCard = settings.NewRoleMonthCard;
            State.NewRoleWingLevel = settings.NewRoleWingLevel;
            State.NewRoleDragonStone = settings.NewRoleDragonStones;
            State.NewRoleRuneStarPower = settings.NewRoleRuneStarPower;
            State.NewRoleGodPowerPieces = settings.NewRoleGodPowerPieces;
            State.NewRolePotentialPoints = settings.NewRolePotentialPoints;
            State.NewRolePokerRelics.AddRange(settings.NewRolePokerRelics);
            State.NewRoleQuests.AddRange(settings.NewRoleQuests);
            State.NewRoleTakenQuests = settings.NewRoleTakenQuests;
            State.NewRoleGodWeapons = settings.NewRoleGodWeapons;
            State.NewRoleTitles = settings.NewRoleTitles;
            foreach (int[] item in settings.NewRoleItems)
            {
                int stack = BagArea.FixStack(Tables.Item.Int(item[0], "StackSum"));
                for (int left = item[1]; left > 0; left -= stack)
                {
                    // a stack of the count, its slot and strengthen level as given
                    int[] part = (int[])item.Clone();
                    part[1] = System.Math.Min(left, stack);
                    State.NewRoleItems.Add(part);
                }
            }
            State.MakeOtherRoles(settings.OtherRoles, settings.CityId, settings.NewRolePassedScenes);
            State.MakeOtherGangs(settings.OtherGangs);
            State.MakeOtherRooms(settings.OtherRooms);
            State.MakeChampions(settings.Statues);
            State.TerritoryBattleIn(settings.TerritoryBattleIn);
            State.TerritoryReadyIn(settings.TerritoryReadyIn);
            for (int id = 1; id <= settings.Servers; id++)
            {
                Servers.Add(id == settings.ServerId ? settings : settings.ForServer(id));
            }
        }

        /// <summary>
        /// The game ports first, so the server list names the ports really taken.
        /// </summary>
        public void Start(bool withHttp)
        {
            foreach (ServerSettings server in Servers)
            {
                GameService game = new GameService(server, State);
                m_Games.Add(game);
                game.Start();
            }
            if (withHttp)
            {
                m_Http = new HttpFileService(Servers, State);
                m_Http.Start();
            }
        }

        public void Stop()
        {
            if (m_Http != null)
            {
                m_Http.Stop();
            }
            foreach (GameService game in m_Games)
            {
                game.Stop();
            }
        }
    }
}

// A plain stand-in for the game's servers: the job change (activating and switching classes).
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        //--- the classes activated (the role's own counts from the start) and when a switch is free again
        public List<int> Occupations = new List<int>();
        public DateTime TransferFree;
    }

    /// <summary>
    /// The n-th class activated needs the level and VIP of the transfer_activate row whose Activate
    /// is n; a class of transfer_new costs its Num_1 in diamonds, the others are free. A switch to an
    /// activated class costs transfer_deploy's Expend in diamonds and starts a cooldown of a day.
    /// </summary>
    public class TransferArea : RequestArea
    {
        public const int ErrorNoClass = -104010;
        public const int ErrorCondition = -104011;
        public const int ErrorNotActive = -104012;
        public const int ErrorCooldown = -104013;

        public const int Cooldown = 24 * 3600;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_TRANSFER_GO_INTO] = (s, b) => Info(s);
            routes[NetOpcodes_C2SEnum.C2S_TRANSFER_ACTIVATE] = (s, b) => Activate(s, Serializer.Deserialize<PBInt>(b).int_value);
            routes[NetOpcodes_C2SEnum.C2S_TRANSFER_ACTION] = (s, b) => Switch(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        static List<int> Occupations(Role role)
        {
            if (!role.Occupations.Contains(role.Occupation))
            {
                role.Occupations.Add(role.Occupation);
            }
            return role.Occupations;
        }

        static int FreezeTimes(Role role)
        {
            return Math.Max(0, (int)(role.TransferFree - DateTime.UtcNow).TotalSeconds);
        }

        void Info(GameSession session)
        {
            if (session.Role == null)
            {
                return;
            }
            S2CTransferGoInto resp = new S2CTransferGoInto();
            resp.occupations.AddRange(Occupations(session.Role));
            resp.freezeTimes = FreezeTimes(session.Role);
            session.Send(NetOpcodes_S2CEnum.S2C_TRANSFER_INFO, resp);
        }

        void Activate(GameSession session, int occupation)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            List<int> occupations = Occupations(role);
            if (occupation < 0 || occupation >= Tables.Get("Players").Ids.Count || occupations.Contains(occupation))
            {
                Error(session, ErrorNoClass);
                return;
            }
            Tables activate = Tables.Get("transfer_activate");
            int row = activate.Find("Activate", occupations.Count + 1);
            if (row == -1 || role.Level < activate.Int(row, "Need_level") || role.VipLevel < activate.Int(row, "Need_vip"))
            {
                Error(session, ErrorCondition);
                return;
            }
            Tables news = Tables.Get("transfer_new");
            int newRow = news.Find("Job_1", occupation);
            if (newRow != -1 && !BagArea.PayDiamond(session, news.Int(newRow, "Num_1")))
            {
                return;
            }
            occupations.Add(occupation);
            session.Send(NetOpcodes_S2CEnum.S2C_TRANSFER_ACTIVE, new PBInt() { int_value = occupation });
        }

        void Switch(GameSession session, int occupation)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            if (!Occupations(role).Contains(occupation) || occupation == role.Occupation)
            {
                Error(session, ErrorNotActive);
                return;
            }
            if (FreezeTimes(role) > 0)
            {
                Error(session, ErrorCooldown);
                return;
            }
            if (!BagArea.PayDiamond(session, Tables.Get("transfer_deploy").Int(1, "Expend")))
            {
                return;
            }
            role.Occupation = occupation;
            role.TransferFree = DateTime.UtcNow.AddSeconds(Cooldown);
            session.Send(NetOpcodes_S2CEnum.S2C_TRANSFER_ACTION, new PBInt() { int_value = Cooldown });
        }
    }
}

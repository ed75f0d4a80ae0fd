// A plain stand-in for the game's servers: the card flips of a won stage's result.
using System;
using System.Collections.Generic;
using System.IO;
using net_protocol;
using ProtoBuf;

namespace GameServer
{
    public partial class Role
    {
        //--- the cards the last won stage dealt, those flipped, and the flips paid for
        public List<PBAward> Cards;
        public List<int> CardsFlipped = new List<int>();
        public int CardsPaid;
    }

    /// <summary>
    /// A won stage with a money award deals the role CardCount cards: its money award once, twice
    /// and three times over. The result's card panel is shown them all before they are turned and
    /// shuffled; a flipped card gives what it was dealt. The first flip is free (FreeFlips); the
    /// n-th paid one costs the CardCost row CardCostId's Num_n diamonds.
    /// </summary>
    public class CardArea : RequestArea
    {
        public const int CardCount = 3;
        public const int FreeFlips = 1;
        public const int CardCostId = 1;

        public override void Register(Dictionary<int, Action<GameSession, MemoryStream>> routes)
        {
            routes[NetOpcodes_C2SEnum.C2S_CARD_AWARD_LIST] = (s, b) => List(s);
            routes[NetOpcodes_C2SEnum.C2S_CARD_AWARD] = (s, b) => Flip(s, Serializer.Deserialize<PBInt>(b).int_value);
        }

        public static void Deal(Role role, PBAward money)
        {
            role.Cards = null;
            role.CardsFlipped.Clear();
            role.CardsPaid = 0;
            if (money == null)
            {
                return;
            }
            role.Cards = new List<PBAward>();
            for (int i = 1; i <= CardCount; i++)
            {
                role.Cards.Add(new PBAward() { type = money.type, param1 = money.param1 * i });
            }
        }

        static int FreeLeft(Role role)
        {
            return Math.Max(0, FreeFlips - role.CardsFlipped.Count + role.CardsPaid);
        }

        void List(GameSession session)
        {
            Role role = session.Role;
            if (role == null || role.Cards == null)
            {
                return;
            }
            S2CCardAwardShow resp = new S2CCardAwardShow();
            resp.awards.AddRange(role.Cards);
            resp.cost_id = CardCostId;
            resp.free_times = FreeLeft(role);
            resp.used_count = role.CardsPaid;
            session.Send(NetOpcodes_S2CEnum.S2C_OPEN_CARD_GET_ALL_AWARD, resp);
        }

        void Flip(GameSession session, int index)
        {
            Role role = session.Role;
            if (role == null || role.Cards == null || index < 0 || index >= role.Cards.Count || role.CardsFlipped.Contains(index))
            {
                return;
            }
            if (FreeLeft(role) == 0)
            {
                if (!BagArea.PayDiamond(session, Tables.Get("CardCost").Int(CardCostId, "Num_" + (role.CardsPaid + 1))))
                {
                    return;
                }
                role.CardsPaid++;
            }
            role.CardsFlipped.Add(index);
            PBAward award = role.Cards[index];
            BagArea.SetMoney(session, role.Money + award.param1);
            S2CCardAward resp = new S2CCardAward();
            resp.award = award;
            resp.index = index;
            resp.free_times = FreeLeft(role);
            resp.used_count = role.CardsPaid;
            session.Send(NetOpcodes_S2CEnum.S2C_OPEN_CARD_GET_AWARD, resp);
        }
    }
}

/// <summary>
/// Poker card types of the two jokers, after the 52 suit cards.
/// </summary>
public enum EPokerType
{
    BlackJoker = 53,
    RedJoker = 54,
}

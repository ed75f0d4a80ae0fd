/*
 * Fills one auction ranking row by writing the rank index, bid amount and gang name into its three
 * labels as plain text.
 */
using UnityEngine;

public class AuctionRanking : MonoBehaviour
{
    public UILabel ID;
    public UILabel auction;
    public UILabel gang_name;

    public void SetRankData(int idx, int money, string gangName)
    {
        ID.text = idx.ToString();
        auction.text = money.ToString();
        gang_name.text = gangName;

    }
}

/*
 * Opens the auction panel on click only when the role's level reaches the level read from game
 * config index 84; otherwise it shows a tip and hides this button.
 */
using UnityEngine;
using net_protocol;

/// <summary>
/// 拍卖行ui控制
/// </summary>
public class AuctionUIController:MonoBehaviour
{
    public GameObject AuctionUI;


    void OnClick()
    {
        int auctionLevel = CDataMgr.GetGameConfigByIndex(84);
        
        if (auctionLevel > Client.ClientRole.level)
        {
            Client.DoTishiCentreSimple(-201253,1);
            this.gameObject.SetActive(false);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(AuctionUI);
        }
    }
}

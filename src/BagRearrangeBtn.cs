/*
 * When clicked while enabled, asks for a main-bag rearrange only if the inventory needs one.
 */
using UnityEngine;

public class BagRearrangeBtn : MonoBehaviour {
	void OnClick()
	{   
	    if(enabled)
		    if(Client.Inventory.NeedRearrange(BagUIController.UIBagEnum))
			    CClientSendMessage.SendInventoryRearrange(BagUIController.UIBagEnum);
	}
}

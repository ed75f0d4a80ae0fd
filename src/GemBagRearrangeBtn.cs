/*
 * On click, asks the server to rearrange the gem bag, but only when the client reports that the
 * bag needs it.
 */
using UnityEngine;

public class GemBagRearrangeBtn : MonoBehaviour {
	void Start () {

	}
	
	void Update () {
	
	}

    void OnClick()
    {
        if (this.enabled)
        {
            if (Client.Inventory.NeedRearrange(GemBagUIController.UIBagEnum))
            {
                CClientSendMessage.SendInventoryRearrange(GemBagUIController.UIBagEnum);
            }
        }
    }
}

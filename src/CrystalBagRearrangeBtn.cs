/*
 * On click, sends an inventory-rearrange message for the crystal bag, but only while enabled and
 * when the inventory reports one is needed.
 */
using UnityEngine;

public class CrystalBagRearrangeBtn : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }

    void OnClick()
    {
        if (enabled && Client.Inventory.NeedRearrange(CrystalBagUIController.UIBagEnum))
            CClientSendMessage.SendInventoryRearrange(CrystalBagUIController.UIBagEnum);
    }
};

/*
 * On Awake, gives BagUI a bag controller configured with this component's function IDs and bag ID.
 */
using System.Collections.Generic;

using UnityEngine;

public class MercenaryBagUI : MonoBehaviour
{
    public GameObject BagUI;
    public List<int> functionList;
    public int bagID;
    void Awake()
    {
        MercenaryBagUIController bag = BagUI.AddComponent<MercenaryBagUIController>();
        bag.AddBagPrefab(functionList, bagID);
    }
    void OnClose()
    {
        DestroyImmediate(this.gameObject);
    }
}

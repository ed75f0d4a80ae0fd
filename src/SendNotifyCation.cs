/*
 * Opens market button index through Client on enable and hides it on disable.
 */
using UnityEngine;

public class SendNotifyCation : MonoBehaviour
{
    public int index;

    void OnEnable()
    {
        Client.DoOpenMarketBtn(index);
    }
    void OnDisable()
    {
        Client.DoHideMarketBtn(index);
    }
}

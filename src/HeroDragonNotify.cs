/*
 * Opens the UI named "Dragon" through Client whenever this object is clicked.
 */
using UnityEngine;

public class HeroDragonNotify : MonoBehaviour
{

    void OnClick()
    {
        Client.DoOpenUI(null,"Dragon");
    }
}

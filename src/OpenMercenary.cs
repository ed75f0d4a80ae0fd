/*
 * On click, flags the mercenary view and loads the Angel level once; disabling the component
 * blocks repeat clicks.
 */
using UnityEngine;

/// <summary>
/// Do open mercenary ui.
/// </summary>
public class OpenMercenary : MonoBehaviour
{
    void OnClick()
    {
        if (enabled)
        {
            enabled = false;
            Client.AngelMgr.OpenMercenary = true;
            Client.Instance.AsyncLoadLevel("Angel", EClientState.E_CS_Angel);
        }
    }
}

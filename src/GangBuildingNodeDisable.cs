/*
 * Keeps a node hidden unless DoEnable ran first: OnEnable deactivates the object whenever its flag
 * is false.
 */
using UnityEngine;

public class GangBuildingNodeDisable : MonoBehaviour
{
    private bool _enable;

    public void DoDisable()
    {
        this._enable = false;
    }

    public void DoEnable()
    {
        this._enable = true;
    }

    private void OnEnable()
    {
        if (!this._enable)
        {
            base.gameObject.active = false;
        }
    }
}

/*
 * Subclasses UIButtonScale, adding an OnDisable handler that does nothing.
 */
using UnityEngine;

public class BarrierScale : UIButtonScale
{
    void OnDisable()
    {

    }
}

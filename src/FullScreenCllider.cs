/*
 * Sets the box collider's width and height to the screen size once, keeping its depth, then
 * removes itself.
 */
using UnityEngine;

public class FullScreenCllider : MonoBehaviour
{

    void LateUpdate()
    {
        BoxCollider clollider = collider as BoxCollider;
        Vector3 s = clollider.size;
        s.x = Screen.width;
        s.y = Screen.height;
        clollider.size = s;
        Destroy(this);
    }
}

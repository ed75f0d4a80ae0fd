/*
 * Stretches this object's scale, and its box collider if it has one, to the screen's pixel size on
 * the first LateUpdate, then removes this component so it runs only once.
 */
using UnityEngine;

public class FullScreenBackMask : MonoBehaviour
{
    void LateUpdate()
    {
        Vector3 s = new Vector3();
        s.x = Screen.width;
        s.y = Screen.height;
        if (collider != null)
        {
            BoxCollider boosCollider = collider as BoxCollider;
            boosCollider.size = new Vector3(s.x, s.y, 1);
        }
        gameObject.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
        Destroy(this);
    }
}

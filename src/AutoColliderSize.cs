using UnityEngine;

/// <summary>
/// This script adjusts the size of the box collider to the screen resolution once, then removes itself.
/// </summary>

public class AutoColliderSize : MonoBehaviour
{
    public Camera cam;
    public Transform root;
    BoxCollider m_Box;

    void Awake()
    {
        cam = UIRoot.mSelf.mCamera;
        root = UIRoot.mSelf.transform;
    }

    /// <summary>
    /// This runs in LateUpdate so layout is finished before it measures. It destroys itself after
    /// one pass.
    /// </summary>
    void LateUpdate()
    {
        m_Box = collider as BoxCollider;
        Vector3 s = m_Box.size;
        Vector3 originalSize = s;
        s.x *= root.localScale.x;
        s.y *= root.localScale.y;
        s = cam.WorldToScreenPoint(s);
        // Scales from a 960x640 reference resolution. If the projected point lies at the screen
        // centre, the divisor is zero.
        s.x = originalSize.x * originalSize.x / 960 * Screen.width / (s.x - Screen.width * 0.5f);
        s.y = originalSize.y * originalSize.y / 640 * Screen.height / (s.y - Screen.height * 0.5f);
        m_Box.size = s;
        Destroy(this);
    }
}

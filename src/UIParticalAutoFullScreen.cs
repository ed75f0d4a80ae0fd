using UnityEngine;

/// <summary>
/// Stretches a particle effect made for the 960 x 640 layout over the whole screen.
/// </summary>
public class UIParticalAutoFullScreen : MonoBehaviour
{
    void Start()
    {
        Vector3 scale = transform.localScale;
        scale.x *= Screen.width / 960f;
        scale.y *= Screen.height / 640f;
        transform.localScale = scale;
    }
}

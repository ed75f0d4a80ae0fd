using UnityEngine;


/// <summary>
/// Resizes a sibling UITexture once at start and does nothing without one.
/// </summary>
public class MakePixelPerfect : MonoBehaviour
{
    void Start()
    {
        UITexture t = GetComponent<UITexture>();
        if (t != null)
        {
            t.MakePixelPerfect();
        }
    }
}

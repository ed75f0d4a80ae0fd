/*
 * Each frame, copies DebugColor onto this object's EasyMotion2D.SpriteRenderer if one is attached,
 * so colour edits show up while running.
 */
using UnityEngine;

[AddComponentMenu("Debug/ColorDebug")]
public class ColorDebug : MonoBehaviour
{
    public Color DebugColor = Color.white;

    void Update()
    {
        EasyMotion2D.SpriteRenderer sr = GetComponent<EasyMotion2D.SpriteRenderer>();
        if (sr != null)
        {
            sr.color = DebugColor;
        }
    }
}

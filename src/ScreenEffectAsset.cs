/*
 * Data asset holding an alpha curve, an optional texture and a fallback color.
 */
using UnityEngine;

public class ScreenEffectAsset : ScriptableObject
{
    public AnimationCurve	m_Curve;
    public Texture			m_Texture = null;
    public Color			m_Color = Color.white;
}

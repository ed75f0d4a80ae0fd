/*
 * Data asset holding a shake type, a curve and a scale factor.
 */
using UnityEngine;

public class ScreenShakeAsset : ScriptableObject
{
    public enum ShakeType
    {
        E_ST_RL,
        E_ST_UD,
        E_ST_FN,
    }
    public ShakeType m_ShakeType;
    public AnimationCurve m_Curve;
    public float m_fScale = 1.0f;
}

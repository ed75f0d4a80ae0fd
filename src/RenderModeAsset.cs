/*
 * Asset holding two sprite render mode settings, additive and alpha-blend.
 */
using UnityEngine;

public class RenderModeAsset : ScriptableObject
{
    public EasyMotion2D.SpriteRenderModeSetting m_Additive;
    public EasyMotion2D.SpriteRenderModeSetting m_AlphaBlend;
}

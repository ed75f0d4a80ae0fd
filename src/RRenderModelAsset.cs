using UnityEngine;

/// <summary>
/// The shared render mode settings (additive and alpha blended), loaded once from
/// RenderModeSetting/RenderMode.
/// </summary>
public static class RRenderModelAsset
{
    private static RenderModeAsset m_RenderMode;

    public static RenderModeAsset RenderMode
    {
        get
        {
            if (m_RenderMode == null)
            {
                m_RenderMode = Resources.Load("RenderModeSetting/RenderMode", typeof(RenderModeAsset)) as RenderModeAsset;
            }
            return m_RenderMode;
        }
    }
}

/*
 * Loads a ScreenEffectAsset from Resources by name and runs it. While ticking, the asset's curve
 * drives m_Color's alpha until the last key's time. Ticking then stops, any texture this class
 * created is destroyed, and the trigger is invoked once. Load must find an asset before Apply has
 * any effect.
 */
using UnityEngine;

public class ScreenEffect : MonoBehaviour 
{
    public ScreenEffectAsset m_Asset;
    private Texture m_Texture;
    private float m_fCurrentTime;
    private float m_fLength;
    private string m_strFileName;
    private Color m_Color = Color.white;
    private bool m_bTicking;
    private ScreenEffectTrigger m_Trigger;
    public void Load(string name) {
        // Asking for the same name again skips the reload.
        if (m_strFileName == name) return;
        m_Asset = Resources.Load(name) as ScreenEffectAsset;
        m_strFileName = name;
    }

    public void Apply(string name, ScreenEffectTrigger trigger) {
        Load(name);
        Apply(trigger);
    }

    public void Apply(ScreenEffectTrigger trigger) {
        if (m_Asset != null) {
            m_fCurrentTime = 0;
            // The effect lasts until the last curve key, so the curve needs at least one key.
            m_fLength = m_Asset.m_Curve.keys[m_Asset.m_Curve.length-1].time;
            m_bTicking = true;
            m_Trigger = trigger;
            
            m_Texture = m_Asset.m_Texture;
            if (m_Texture == null)
            {
                // Used when the asset has no texture: builds a 1x1 texture from the asset's color.
                Texture2D texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                texture.SetPixel(0, 1, m_Asset.m_Color);
                texture.Apply();
                m_Texture = texture;
            }
        }
    }

    void Update() {
        if (m_Asset != null && m_bTicking) {
            m_fCurrentTime += Time.deltaTime;
            if (m_fCurrentTime < m_fLength) {
                m_Color.a = m_Asset.m_Curve.Evaluate(m_fCurrentTime);
            }
            else {
                m_bTicking = false;
                // Only a texture created by Apply is destroyed. The asset's own texture is left
                // alone.
                if (m_Asset.m_Texture == null && m_Texture != null)
                {
                    GameObject.Destroy(m_Texture);
                }
                if(m_Trigger != null)
                {
                    m_Trigger.Invoke();
                    // Cleared so the trigger fires once per Apply.
                    m_Trigger = null;
                }
            }
        }
    }
}

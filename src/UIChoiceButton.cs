/*
 * Switches a background sprite between two named sprites through an IsActive flag.
 */
using UnityEngine;

public class UIChoiceButton : MonoBehaviour {

    private bool m_isActive = false;

    public UISprite background = null;

    public string Active = null;
    public string unActive = null;

    /// <summary>
    /// Write-only. Setting it swaps the sprite immediately, even when the value is unchanged.
    /// </summary>
    public bool IsActive 
    {
        set
        {
            m_isActive = value;
            if (m_isActive)
                background.spriteName = Active;
            else background.spriteName = unActive;
        }
    }
}

/*
 * Reads the screen size once in Awake and draws it as a label on every GUI pass.
 */
using UnityEngine;

public class CurrentScreenDebug : MonoBehaviour
{
    string currentScreenSize = string.Empty;
    
    void Awake()
    {
        float width = Screen.width;
        float height = Screen.height;
        // The text is built only once, so later resolution changes are not shown.
        currentScreenSize = "width : " + width.ToString() + "  height: " + height.ToString();
    }
    
    void OnGUI()
    {
        GUILayout.Label(currentScreenSize);
    }
}

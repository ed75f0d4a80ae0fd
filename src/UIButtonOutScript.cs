using UnityEngine;

/// <summary>
/// On a click, calls functionName on the script given (a script of another object).
/// </summary>
public class UIButtonOutScript : MonoBehaviour
{
    public MonoBehaviour script;
    public string functionName;

    void OnClick()
    {
        if (enabled && script != null && !string.IsNullOrEmpty(functionName))
        {
            script.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
        }
    }
}

using UnityEngine;

/// <summary>
/// On a click, calls functionName on target (this object when none is set), passing user_data.
/// </summary>
public class UIButtonDataMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public object user_data;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName))
        {
            return;
        }
        GameObject go = target != null ? target : gameObject;
        go.SendMessage(functionName, user_data, SendMessageOptions.DontRequireReceiver);
    }
}

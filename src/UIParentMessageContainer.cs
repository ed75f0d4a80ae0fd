using UnityEngine;

/// <summary>
/// Holds objects of a screen (an avatar, a camera, a detail page) for the pages under it to find;
/// each time it is shown it hands itself to the screen under it (OnMessageFromParent).
/// </summary>
public class UIParentMessageContainer : MonoBehaviour
{
    public GameObject[] RefObject;

    void OnEnable()
    {
        BroadcastMessage("OnMessageFromParent", gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

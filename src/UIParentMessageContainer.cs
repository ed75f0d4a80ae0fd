using UnityEngine;

/// <summary>
/// Holds objects of a screen (an avatar, a camera, a detail page) for the pages under it to find.
/// </summary>
public class UIParentMessageContainer : MonoBehaviour
{
    public GameObject[] RefObject;
}

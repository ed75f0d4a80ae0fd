using UnityEngine;

/// <summary>
/// Hides the parent together with this object, so a screen closed by hiding itself also hides
/// the dummy that holds it.
/// </summary>
public class UIHideParent : MonoBehaviour
{
    void OnDisable()
    {
        if (transform.parent != null)
        {
            transform.parent.gameObject.SetActive(false);
        }
    }
}

/*
 * Keeps this object in WidgetStack's list only while it is enabled.
 */
using UnityEngine;

public class RegistCloseButton : MonoBehaviour
{
    void OnEnable()
    {
        WidgetStack.mStack.Add(gameObject);
    }
    
    void OnDisable()
    {
        WidgetStack.mStack.Remove(gameObject);
    }
}

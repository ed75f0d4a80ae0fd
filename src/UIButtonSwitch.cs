/*
 * Swaps a normal and a pressed widget while the button is held.
 */
using UnityEngine;

public class UIButtonSwitch : MonoBehaviour
{
    public UIWidget normal;
    public UIWidget down;

    void OnEnable()
    {
        // Only the pressed widget is hidden on enable; the normal widget keeps its state.
        down.gameObject.SetActive(false);
    }

    void OnPress(bool isPressd)
    {
        normal.gameObject.SetActive(!isPressd);
        down.gameObject.SetActive(isPressd);
    }
}

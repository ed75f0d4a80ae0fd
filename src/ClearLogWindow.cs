/*
 * Clears the assigned UITextList when this object is clicked.
 */
using UnityEngine;

public class ClearLogWindow : MonoBehaviour {
    public UITextList TextList;

    void OnClick()
    {
        TextList.Clear();
    }
}

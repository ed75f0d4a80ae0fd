/*
 * Opens a message box. It loads the StoreHouseBox prefab from Resources, adds an instance under
 * parentGO and moves it to z = -5, then passes the text and the button callback to its
 * StoreHouseBoxController. The two Show overloads differ only in that the second also sets a
 * title.
 */
using UnityEngine;

public class StoreHouseBox  {

    public delegate void OnBtnPressed();

    public void Show(string message1, string message2, bool colorGreen, GameObject parentGO, OnBtnPressed press)
    {
        GameObject original_obj = Resources.Load("Prefab/UI/StoreHouseBox", typeof(GameObject)) as GameObject;
        GameObject child = NGUITools.AddChild(parentGO, original_obj);

        Vector3 pos = child.transform.localPosition;
        // Only z changes; the x and y that AddChild gave the child are kept.
        pos.z = -5;
        child.transform.localPosition = pos;

        StoreHouseBoxController content = child.GetComponent<StoreHouseBoxController>();
        content.SetMessage(message1, message2, colorGreen);
        // The controller invokes this callback when OK is clicked, before destroying the box.
        content.pressed = press;
    }

    public void Show(string title, string message1, string message2, bool colorGreen, GameObject parentGO, OnBtnPressed press)
    {
        GameObject original_obj = Resources.Load("Prefab/UI/StoreHouseBox", typeof(GameObject)) as GameObject;
        GameObject child = NGUITools.AddChild(parentGO, original_obj);

        Vector3 pos = child.transform.localPosition;
        pos.z = -5;
        child.transform.localPosition = pos;

        StoreHouseBoxController content = child.GetComponent<StoreHouseBoxController>();
        content.SetMessage(message1, message2, colorGreen);
        content.SetTitle(title);
        content.pressed = press;
    }
}

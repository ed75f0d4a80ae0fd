/*
 * Sends OnClick to the most recently pushed widget in a shared static stack when Escape or the
 * back key is pressed, unless a guide click is showing; loading a level empties the stack.
 */
using System.Collections.Generic;

using UnityEngine;

public class WidgetStack
{

    public static List<GameObject> mStack = new List<GameObject>();

}

public class PhoneButtonEvent : MonoBehaviour {

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Client.GuideMgr.isShowGuideClick)
            {
                return ;
            }

            if (WidgetStack.mStack.Count > 0)
            {
                GameObject widget = WidgetStack.mStack[WidgetStack.mStack.Count - 1];
                widget.SendMessage("OnClick");

            }
 
        }
    }



    void OnLevelWasLoaded()
    {
        WidgetStack.mStack.Clear();
    }
}

/*
 * Opens the break panel: loads its prefab, adds it as a sibling of this button and calls
 * AngelBreakUI.Init to fill it.
 */
using UnityEngine;

public class AngelBreakBtn : MonoBehaviour {
    GameObject BreakObj;
    string path = "Prefab/UI/AngelBreakUI";

    void OnClick()
    {
        if (BreakObj == null)
        {
            BreakObj = Resources.Load(path, typeof(GameObject)) as GameObject;
        }

        // A new panel is added on every click; only the loaded prefab is cached between clicks.
        GameObject chlidObj = NGUITools.AddChild(gameObject.transform.parent.gameObject, BreakObj);

        if(chlidObj != null)
        {
            chlidObj.transform.localPosition = new Vector3(0,0,-20);
            AngelBreakUI script = chlidObj.GetComponent<AngelBreakUI>();
            if (script == null)
                return;

            script.Init();
        }
    }
}

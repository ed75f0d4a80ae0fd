/*
 * Shows a guide hint popup. Each shorter Show overload forwards to the full one, which removes an
 * existing box found by its tag, instantiates the prefab under the given parent, places it, fills
 * it through UIGuideHintBox and fades it in.
 */
using UnityEngine;

public class GuideHintBox  {
    public static readonly int DefaultUIDepth = -10;
    public GuideHintBox() { }

    public void Show(string message, string title, string iconname, string linkbtnname, int data,GameObject parentGO, GameObject cbgo)
    {
        Show(message, title, iconname, linkbtnname, data, parentGO,  null, DefaultUIDepth);
    }

    public void Show(string message, string title, string iconname,string linkbtnname, GameObject parentGO)
    {
        Show(message, title, iconname, linkbtnname, 0, parentGO, null, DefaultUIDepth);
    }

    public void Show(string message, string title, string iconname, string linkbtnname, GameObject parentGO, GameObject cbgo)
    {
        Show(message, title, iconname, linkbtnname, 0, parentGO, cbgo, DefaultUIDepth);
    }

    public void Show(string message, string title,string iconname,string linkbtnname,int data,GameObject parentGO,GameObject cbgo,int MBUIDepth)
    {
        // Removing the box found by tag first means repeated calls replace the shown box instead
        // of stacking new ones on top.
        UniqueBox();
        var UIReq = (GameObject)Resources.Load("Prefab/UI/GuideHintBox", typeof(GameObject));
        var go = NGUITools.AddChild(parentGO, UIReq);
        var pos = go.transform.localPosition;
        // MBUIDepth goes into local z, and the shorter overloads pass DefaultUIDepth (-10). The
        // height is always fixed at -167, whatever the prefab's own position is.
        pos.z = MBUIDepth;
        pos.y = -167f;
        go.transform.localPosition = pos;
        UIGuideHintBox m_UIGuideHintBox = go.GetComponent<UIGuideHintBox>();


        m_UIGuideHintBox.PutData2UI(title, message, iconname, linkbtnname, data);
        UIFade m_UIFade = go.GetComponent<UIFade>();
        m_UIFade.ShowUI();
    }

    private void UniqueBox()
    {
        GameObject findbox = GameObject.FindWithTag("GuideHintBox");
        if (findbox != null)
        {
            GameObject.Destroy(findbox);
        }
    }
}

/*
 * Loads the EnterHeroSceneBox prefab, adds a copy under the given parent and fills it with a
 * formatted message that names the scene. Both Show overloads do the same steps. They link the
 * prefab's SimpleUIController to the UIViewController on MainUIPanel, clone the prefab, push the
 * clone to local z -30 and hand the text to UIEnterHeroScene. The three-argument overload also
 * stores an OnPressed callback on that component.
 */
using UnityEngine;

public class EnterHeroSceneBox{

  public EnterHeroSceneBox()
    {
        
    }

	void Start () {
	}

    public void Show(string scenename, GameObject parentGO)
    {
        
        UnityEngine.Object o = Resources.Load("Prefab/UI/EnterHeroSceneBox", typeof(GameObject));
        GameObject preGO = (GameObject)o;
        SimpleUIController preCtrl=preGO.GetComponent<SimpleUIController>();
        // This is set on the loaded prefab before AddChild clones it. GameObject.Find returns null
        // when no active MainUIPanel exists, and GetComponent would then throw.
        preCtrl.ui_core_controller=GameObject.Find("MainUIPanel").GetComponent<UIViewController>();
        GameObject addGO = NGUITools.AddChild(parentGO, preGO);
        Vector3 pos = addGO.transform.localPosition;
        pos.z = -30;
        addGO.transform.localPosition = pos;
        UIEnterHeroScene ctrl = addGO.GetComponent<UIEnterHeroScene>();
        string textstring= string.Format(CDataMgr.GetText(6308), scenename);
        ctrl.PutData2UI(textstring);
    }

    public void Show(string scenename, GameObject parentGO,OnPressed press)
    {

        UnityEngine.Object o = Resources.Load("Prefab/UI/EnterHeroSceneBox", typeof(GameObject));
        GameObject preGO = (GameObject)o;
        SimpleUIController preCtrl = preGO.GetComponent<SimpleUIController>();
        preCtrl.ui_core_controller = GameObject.Find("MainUIPanel").GetComponent<UIViewController>();
        GameObject addGO = NGUITools.AddChild(parentGO, preGO);
        Vector3 pos = addGO.transform.localPosition;
        pos.z = -30;
        addGO.transform.localPosition = pos;
        UIEnterHeroScene ctrl = addGO.GetComponent<UIEnterHeroScene>();
        string textstring = string.Format(CDataMgr.GetText(6308), scenename);
        ctrl.PutData2UI(textstring);
        ctrl.pressed = press;
    }

    /// <summary>
    /// A callback with no arguments and no result, which the three-argument Show stores in
    /// UIEnterHeroScene.pressed.
    /// </summary>
    public delegate void OnPressed();

}

/*
 * Instantiates the UI prefab found through UIPrefabDummy from mUIPrefabPath as a child of
 * mContainer when the object awakes.
 */
using UnityEngine;

public class LoginAwardMainUI : MonoBehaviour
{
    public GameObject mContainer;
    public string mUIPrefabPath;

	// Use this for initialization
	void Awake () 
    {
        InitUI();
	}

    private void InitUI()
    {
        GameObject mainWindow = NGUITools.AddChild(mContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath(mUIPrefabPath)) as GameObject);
    }
}

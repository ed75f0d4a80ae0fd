using UnityEngine;

public class GvGSecenController : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        string path = "NewUI/NewUIPrefabs/GangGvG15/GangGvGUI";

        GameObject us = Resources.Load(path, typeof(GameObject)) as GameObject;
        GameObject obj = NGUITools.AddChild(gameObject, us);
        obj.transform.localPosition = new Vector3(0f, -33.8f, 0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Ticks the shared client once per frame while this scene's controller is active.
		Singleton<Client>.Instance.Update();
	}
}

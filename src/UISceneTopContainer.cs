/*
 * When enabled, sets y to the 2D scene camera's y plus half its screenHeight, minus 80; x and z
 * stay unchanged.
 */
using UnityEngine;

public class UISceneTopContainer : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        Vector3 v = transform.position;
        v.y = SceneControl.mSelf.SceneCamera2D.transform.position.y + SceneControl.mSelf.SceneCamera2D.screenHeight/2 - 80;
        transform.position = v;
	}
}

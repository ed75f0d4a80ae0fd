using UnityEngine;

/// <summary>
/// Handlers for click and press exist but do nothing.
/// </summary>
public class AngelItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void OnClick()
	{
	}
	
	void OnPress()
	{
	
	}
}

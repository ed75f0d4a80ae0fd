/*
 * Resets the bless UI's mouse state when something is dropped here.
 */
using UnityEngine;

public class AngelDargDrop : MonoBehaviour {

	public AngelBlessUI BlessUI;
	
	void OnDrop()
	{
		BlessUI.ResetMouse();
	}
}

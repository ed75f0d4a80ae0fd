/*
 * Hides this object on enable unless the guide manager has opened a button with its name.
 */
using UnityEngine;

public class ButtonOpen : MonoBehaviour {
	void OnEnable()
	{
		if(!Client.GuideMgr.ButtonOpened(this.name))
		{
			this.gameObject.SetActive(false);
		}
	}
	
	void OnDisable()
	{
		
	}
}

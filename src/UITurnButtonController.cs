/*
 * Passes a click to the page controller as OnTurnToPage with pageBtnID, and first calls
 * Client.DoMercenaryAvatar when the controller's parent is named LeftAnchor.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/UITurnButtonController")]
public class UITurnButtonController : MonoBehaviour
{
	public int pageBtnID;
	public UIPageController ctrl;
	
	void OnClick()
	{
		if (enabled && ctrl) 
		{
			if(ctrl.gameObject.transform.parent.name == "LeftAnchor")
				Client.DoMercenaryAvatar(pageBtnID);
			ctrl.SendMessage("OnTurnToPage",pageBtnID,SendMessageOptions.DontRequireReceiver);
		}
	}
}

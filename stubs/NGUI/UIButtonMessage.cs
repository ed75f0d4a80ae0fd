// A small replacement of the NGUI toolkit, written from its callers.
using UnityEngine;

/// <summary>
/// On a click, calls functionName on target (this object when none is set), passing this object.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick ()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

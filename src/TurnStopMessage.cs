/*
 * Relays OnTurnStop and its argument to functionName on target, and does nothing when either is
 * unset.
 */
using UnityEngine;

public class TurnStopMessage : MonoBehaviour {

	public GameObject target;
	public string functionName;
	
	void OnTurnStop(object obj)
	{
		if(target != null && !string.IsNullOrEmpty(functionName))
		{
			target.SendMessage(functionName, obj, SendMessageOptions.DontRequireReceiver);
		}
 	}
}

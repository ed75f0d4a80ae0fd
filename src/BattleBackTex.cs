/*
 * Forwards this object's click to Target as an OnClick message, which no receiver has to handle.
 */
using UnityEngine;

public class BattleBackTex : MonoBehaviour
{
	public GameObject Target;
	private void OnClick()
	{
		if (Target != null)
		{
			Target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}

/*
 * On click, shows a centred tip with text entry 3102.
 */
using UnityEngine;

public class PaladinClickTips : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	void OnClick()
	{
		Client.DoTishiCentre(0, Client.GetText(3102), 1);
	}	
}

/*
 * Spawns a click particle beside the button when pressed, attached to the button's parent.
 * Enabling the object clears the pressed flag, so the next press spawns again.
 */
using UnityEngine;


public class BigConstellationBtn : MonoBehaviour 
{
	private GameObject particle;
	private bool isPlay;
	public Vector3 ParticleScale = new Vector3(2,2,2);

	void OnEnable()
	{
		OnPress (false);
	}

	void OnPress(bool pressed)
	{
		// Only a change of state acts: a repeated press spawns nothing new, and release just
		// clears the flag.
		if(isPlay != pressed)
		{
			isPlay = pressed;
			if(isPlay)
			{
				GameObject par = NGUITools.AddParticleByName("dianji01", gameObject.transform.parent.gameObject);
				par.transform.localPosition = transform.localPosition;
				par.transform.localScale = ParticleScale;
                par.AddComponent("DestroyWhenMove");
				par.AddComponent<AutoDestroy>();
				par.GetComponent<AutoDestroy>().isParticle = true;
			}
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

public class LightEffect : MonoBehaviour {

	void OnDisable()
	{
		// Disabling the effect removes it outright, so an interrupted light effect never lingers
		// hidden.
		Destroy (gameObject);
	}

	public delegate void OnPlayEffectEnd();

	public static void PlayEffect(GameObject parent,float time,OnPlayEffectEnd handle)
	{
		GameObject effect = Resources.Load ("Prefab/UI/Wing/LightEffext")as GameObject;
		// Callers hide parent until the effect ends, so it plays beside parent, in its place: under
		// the hidden parent its coroutine would never start.
		GameObject item = NGUITools.AddChild (parent.transform.parent.gameObject,effect);
		item.transform.localPosition = parent.transform.localPosition;
		List<string> list = new List<string>();
		// Frames treble_03 to treble_19, seventeen sprites, zero-padded to two digits.
		for(int i=3;i<20;i++)
		{
			list.Add(string.Format("treble_{0:d2}",i));
		}

		BoultAnimation anim = item.GetComponent<BoultAnimation>();
		anim.ClearSpriteList ();
		for(int i=0;i<list.Count;i++)
		{
			anim.ScaleX = 1.5f;
			anim.ScaleY = 1.5f;
			anim.SetSpriteName(list[i]);
		}
		anim.mFPS = 10;
		// The callback destroys the effect before calling handle, so handle must not be null.
		anim.PlayOneMoment (time, -1, ()=>{
			Destroy(item);
			handle();
		});
	}
}

/*
 * When enabled, sends OnSetBG to each listener. Each listener receives this GameObject and the
 * configured width and height in a CListenBgOpen. Listeners without that handler are skipped,
 * because the message uses DontRequireReceiver.
 */
using UnityEngine;

public class CListenBgOpen{
	public GameObject bg;
	public int width;
	public int height;
	public CListenBgOpen(GameObject bg, int width, int height){
		this.bg = bg;
		this.width = width;
		this.height = height;
	}
}

public class BackgroudController : MonoBehaviour {

	/// <summary>
	/// The listener bg objects
	/// </summary>
	public GameObject[] listener;
	public int width;
	public int height;
	void OnEnable () {
		for(int i = 0; i < this.listener.Length; i++){
			this.listener[i].SendMessage("OnSetBG", new CListenBgOpen(this.gameObject, width, height), SendMessageOptions.DontRequireReceiver);
		}
	}
}

/*
 * Relays server-list choices and the result of the my-server request to subscribers through four
 * events, each raised by its Do method. With no subscriber, a Do call does nothing. CloseUI runs
 * the click callback, if one is set, and then destroys the whole GameObject.
 */
using UnityEngine;
using System.Collections;

public class ServerListController : MonoBehaviour
{
	public delegate void OnChooseMyServer();
	public delegate void OnChooseRecommondServer();
	public delegate void OnChooseSubServer(ServerNode node);
	public delegate void OnRequestFinish(ArrayList list,int lastLogin);
	public event OnChooseMyServer ChooseMyServer;
	public event OnChooseRecommondServer ChooseRecommendServer;
	public event OnChooseSubServer ChooseSubServer;
	public event OnRequestFinish RequestFinish;
	public Button.OnClick click;

	public void DoChooseMyServer ()
	{
		if (ChooseMyServer != null) {
			ChooseMyServer ();
		}
	}

	public void DoChooseRecommendServer ()
	{
		if (ChooseRecommendServer != null) {
			ChooseRecommendServer ();
		}
	}

	public void DoChooseSubServer (ServerNode node)
	{
		if (ChooseSubServer != null) {
			ChooseSubServer (node);
		}
	}

	public void DoRequestFinish (ArrayList list, int lastLogin)
	{
		if (RequestFinish != null) {
			RequestFinish (list, lastLogin);
		}
	}
	
	private void CloseUI ()
	{
		if (click != null) {
			click ();
		}
		// Unity delays the destroy until after the current update, so the callback still runs on a
		// live object.
		Destroy (gameObject);
	}
}

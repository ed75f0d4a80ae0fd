/*
 * Login tips dialog: confirming stores ReadTips = 1 in PlayerPrefs and closes it, and declining
 * quits the application.
 */
using UnityEngine;

public class LoginTipsMainui : MonoBehaviour {

	void OnNoClick()
	{
		OnClose();
	}

	void OnSureClick()
	{
		PlayerPrefs.DeleteKey("ReadTips");
		PlayerPrefs.SetInt("ReadTips", 1);
		GameObject.Destroy(this.gameObject);
	}

	void OnClose()
	{
		Application.Quit();
	}

	void OnApplicationQuit()
	{
		Application.Quit();
	}
}

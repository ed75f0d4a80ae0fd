/*
 * Each time it is enabled, deactivates itself when ServerlistResult.GetCustom(ID) returns true.
 */
using UnityEngine;

public class UIHideCustomizationBtn : MonoBehaviour {

    public int ID;

	void OnEnable () 
    {
        bool hide = Singleton<Client>.Instance.ServerlistResult.GetCustom(ID);
        if (hide)
            gameObject.SetActive(false);
	}
}

/*
 * Clicking sets the next scene and starts loading it asynchronously in the E_CS_PVEMulity client
 * state.
 */
using UnityEngine;

public class Active : MonoBehaviour {
	
	void OnClick () {

        Client.NextScene = "PVEMore";
        Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_PVEMulity);
	
	}
}

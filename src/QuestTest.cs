using UnityEngine;

public class QuestTest : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        // Client.NextScene is set before the load call, which reads it as the target scene.
        Client.NextScene = "PVEMore";
        Singleton<Client>.Instance.AsyncLoadLevel(Client.NextScene, EClientState.E_CS_PVEMulity);
    
    }
    
}

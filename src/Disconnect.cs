/*
 * Drives the shared Client's per-frame Update and, while enabled, reacts to NetDisconnect by
 * opening the disconnect UI and unloading unused assets.
 */
using UnityEngine;

/// <summary>
/// 监听网络断线的MonoBehaviour
/// </summary>
public class Disconnect : MonoBehaviour 
{
	void Update ()
	{
		Singleton<Client>.Instance.Update();		
	}
	
	void OnEnable()
	{
		Singleton<Client>.Instance.NetDisconnect += CloseOnDisconnect;
	}
	
	/// <summary>
	/// Unsubscribing stops callbacks reaching a disabled component.
	/// </summary>
	void OnDisable()
	{
		Singleton<Client>.Instance.NetDisconnect -= CloseOnDisconnect;		
	}

    private void CloseOnDisconnect()
    {
        Client.DoOpenUI(null, "disconnect");
        Resources.UnloadUnusedAssets();
    }
	
}

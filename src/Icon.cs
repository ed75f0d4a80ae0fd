/*
 * Shows an icon texture over an optional background and can tint both gray. Clicks are forwarded
 * to a configurable receiver method together with user_data. The loaded material is released on
 * destroy.
 */
using UnityEngine;

public class Icon : MonoBehaviour { 

    /// <summary>
    /// Icon的背景图
    /// </summary>
    public UISprite Background;

    /// <summary>
    /// Icon的前景图
    /// </summary>
    public UITexture IconTex;
	
	public GameObject event_receiver;
	public object user_data;	
	public string call_back = "OnIconClick";
	
	private Color ink_default = Color.white;
	private Color ink_dark = Color.gray;

    public void Init(string path, int depth, bool dark = false)
    {
        IconTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, IconTex);
        IconTex.depth = depth;
		
		if(dark)
		{
			// The dark tint is applied only when requested; a later Init without dark leaves any
			// earlier tint in place.
			IconTex.color = ink_dark;
			if(null != Background)
				Background.color = ink_dark;
		}
    }
	
	void OnClick()
	{
		// Sent with DontRequireReceiver, so a receiver without that method ignores the click.
		if(null != event_receiver)
			event_receiver.SendMessage(call_back, user_data, SendMessageOptions.DontRequireReceiver);		
	}
	
	public void UnInit()
	{
		if(null != IconTex)
			IconTex.ReleaseSyncLoadMaterial();
	}
	
	void OnDestroy()
	{
		UnInit();
	}
}

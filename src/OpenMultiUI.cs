/*
 * A click handler that toggles, opens and closes sets of UI objects at once, optionally wrapped in
 * a transition screen effect. OnClick either runs OnResp directly or plays the transition-in
 * effect and runs OnResp as that effect's trigger. OnResp then plays the transition-out effect.
 * OnClickWithData keeps a payload, which is forwarded by SendMessage to the objects being opened
 * and cleared afterwards.
 */
using UnityEngine;

[AddComponentMenu("UI Custom/OpenMultiUI")]
public class OpenMultiUI : MonoBehaviour
{
    public GameObject[] m_Reverses;
    public GameObject[] m_Actives;
	public GameObject[] m_UnActives;
	
	public bool m_bTransform = false;
	public ScreenEffect m_ScreenEffect = null;
	public ScreenEffectAsset m_TransIn = null;
	public ScreenEffectAsset m_TransOut = null;

    public string m_strMethodName;
    private object m_Data = null;
    
    void OnClick() 
    {
        if (m_bTransform == false)
            OnResp();
        else
		{
			if (m_ScreenEffect != null)
			{
				m_ScreenEffect.m_Asset = m_TransIn;
				m_ScreenEffect.Apply(new ScreenEffectTrigger(OnResp));
			}
		}
	}

    void OnClickWithData(object data)
    {
        m_Data = data;
        OnClick();
    }

    void OnResp()
    {
        foreach (GameObject obj in m_Reverses)
        {
            // OnClose is sent before deactivating, so the target receives it while still active.
            if (obj.activeInHierarchy && obj.activeSelf)
            {
                obj.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
            }

            if (obj.activeInHierarchy && obj.activeSelf)
            {
                obj.SetActive(false);
            }
            else
            {
                obj.SetActive(true);
            }
        }

        foreach (GameObject obj in m_Actives)
        {
            // Only objects that were not already visible are activated and get the data message.
            // An object that is already open is left untouched.
            if (!obj.activeSelf || !obj.activeInHierarchy)
            {
                obj.SetActive(true);
                if (m_Data != null && !string.IsNullOrEmpty(m_strMethodName))
                {
                    obj.SendMessage(m_strMethodName, m_Data, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
		
		foreach (GameObject obj in m_UnActives)
        {
            if (obj.activeInHierarchy && obj.activeSelf)
            {
                obj.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
				obj.SetActive(false);
			}
		}
		
		if (m_bTransform == true)
		{
			m_ScreenEffect.m_Asset = m_TransOut;
			m_ScreenEffect.Apply(null);
		}

        m_Data = null;
    }
	
	void Awake() 
	{
		// Disables the component at start. Clicks arrive as message methods rather than through
		// per-frame updates.
		this.enabled = false;
    }
}

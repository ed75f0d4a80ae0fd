/*
 * On click, toggles one UI object, sending it OnClose first when it is currently open.
 */
using UnityEngine;

[AddComponentMenu("UI Custom/OpenUICommon")]
public class OpenUICommon : MonoBehaviour 
{
    public GameObject m_UI;

    void OnClick()
    {
        if (m_UI.activeSelf && m_UI.activeInHierarchy)
        {
            m_UI.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
        }
        // Uses activeInHierarchy, so an object hidden only by its parent is set active.
        m_UI.SetActive(!m_UI.activeInHierarchy);
    }
	
	void Awake()
	{
		this.enabled = false;
	}
}

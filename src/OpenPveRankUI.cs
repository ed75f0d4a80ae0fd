/*
 * Toggles the target UI object on each click, sending it OnClose first when it is about to hide.
 */
using UnityEngine;

public class OpenPveRankUI : MonoBehaviour
{
    public GameObject m_UI;

    void OnClick()
    {
        if(m_UI.active)
        {
            m_UI.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver); 
        }
      
        m_UI.SetActive(!m_UI.active);
    }

    void Awake()
    {
        this.enabled = false;
    }
}

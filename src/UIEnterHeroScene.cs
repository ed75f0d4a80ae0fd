/*
 * Scene-entry dialog showing a scene name. It destroys itself when the client raises
 * CloseNPCDialog, or after OK runs the optional pressed callback.
 */
using UnityEngine;

public class UIEnterHeroScene : MonoBehaviour {

    public UILabel m_SceneName;

    public EnterHeroSceneBox.OnPressed pressed = null;

    // Use this for initialization
    void Awake () 
    {
        Singleton<Client>.Instance.CloseNPCDialog += new Client.OnCloseNpcDialogWhenNewOpen(OnCloseDialog);
	}
	
	void OnDestroy () 
    {
        // Removing a freshly created delegate still works, because delegate equality compares
        // target and method.
        Singleton<Client>.Instance.CloseNPCDialog -= new Client.OnCloseNpcDialogWhenNewOpen(OnCloseDialog);
	}

    private void OnCloseDialog()
    {
        GameObject.Destroy(this.gameObject);
    }

    public void PutData2UI(string scenename)
    {
        m_SceneName.text = scenename;
    }


    void OnOKClicked()
    {
        if (pressed != null)
        {
            pressed();
        }
        GameObject.Destroy(this.gameObject);
    }
}

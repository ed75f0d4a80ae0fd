/*
 * Sends the player back to the login scene, either after a confirm box or whenever Client raises
 * its Logout event.
 */
using UnityEngine;

public class GoLoginForUI : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
    {
        // Subscribing here and unsubscribing in OnDestroy keeps the Client singleton from calling
        // into a destroyed component.
        Singleton<Client>.Instance.Logout += OnLoadLogout;
	}

    void OnDestroy()
    {
        Singleton<Client>.Instance.Logout -= OnLoadLogout;
    }

    void GoLogin()
    {
        MessageBox mb = new MessageBox();
        // The text template is formatted with 2, and confirming the box runs Exit.
        mb.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_319), 2),
                                        this.gameObject,
                                        delegate()
                                        {
                                            Exit();
                                        },
                                        null);
    }

    void OnLoadLogout()
    {
        Singleton<Client>.Instance.AsyncLoadLevel("LoginUI", EClientState.E_CS_Login);
    }

	void Exit()
	{
        // Outside the hall the login scene loads at once. In the hall only a logout message is
        // sent, and this component loads the login scene there only through OnLoadLogout.
        if (Singleton<Client>.Instance.CurrentState != EClientState.E_CS_Hall)
        {
            Singleton<Client>.Instance.AsyncLoadLevel("LoginUI", EClientState.E_CS_Login);
        }
        else
        {
            CClientSendMessage.SendLogout();
        }
	}	
}

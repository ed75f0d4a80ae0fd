/*
 * Sets the invite label's localized text on wake; clicking does nothing.
 */
using UnityEngine;

public class PVPInvite : MonoBehaviour
{
    public UILabel m_InviteLabel;

	void Awake ()
	{
        m_InviteLabel.text = CDataMgr.GetText(EClientText.E_CT_4017);
	}

    void OnClick()
    { 
 
    }
}

/*
 * Drives the ten-ride automatic button: a click disables both ride buttons and sends functionName
 * to the target, and the client's AutoBtnOpen event later sets both buttons' enabled state
 * together. On enable, the button hides itself when the VIP state does not allow it, and otherwise
 * shows the configured ride count in its label.
 */
using UnityEngine;

using net_protocol;

public class AutoRideTenClick : MonoBehaviour
{
	public UIImageButton m_AutoRideBtn;
	public UIImageButton m_AutoRideTenBtn;

	public GameObject target;
	public string functionName;

    void Awake()
    {
        Singleton<Client>.Instance.AutoBtnOpen += new Client.OnAutoBtnOpen(AutoBtnState);
    }
	// Use this for initialization
    void OnEnable()
    {
		if(!Client.VipMgr.Vip.CanAutoRideTen)
		{
			this.gameObject.SetActive(false);
			return;
		}

		UILabel label = m_AutoRideTenBtn.GetComponentInChildren<UILabel>();
		label.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3072),CPlayerConfig.StoreHouseAutoRideNum);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.AutoBtnOpen -= new Client.OnAutoBtnOpen(AutoBtnState);
    }

	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        m_AutoRideTenBtn.enable = false;
		m_AutoRideBtn.enable = false;
        Send();
    }
	
	void Send()
	{
		if (!enabled || !gameObject.active || string.IsNullOrEmpty(functionName)) return;
		if(target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.RequireReceiver);
	}

    void AutoBtnState(bool isOpen)
    {
        // Events arriving while the object is inactive are dropped, so the buttons keep their
        // current state.
        if (!gameObject.active)
        {
            return;
        }
        m_AutoRideBtn.enable = isOpen;
        m_AutoRideTenBtn.enable = isOpen;
    }

}

/*
 * Runs a toggle button for automatic riding: each click flips isClick and sends functionName1 to
 * the target when turning on, or functionName2 when turning off. The client's AutoBtnOpen event is
 * subscribed in Awake and removed in OnDestroy. When it fires, it enables or disables both ride
 * buttons and resets the toggle to off.
 */
using UnityEngine;

using net_protocol;

public class AutoRideClick : MonoBehaviour
{
	public UIImageButton m_AutoRideBtn;
	public UIImageButton m_AutoRideTenBtn;
	/// <summary>
	/// True while auto riding is switched on by this button; cleared whenever AutoBtnOpen fires
	/// while the object is active.
	/// </summary>
	private bool isClick = false;

	public GameObject target;
	public string functionName1;
	public string functionName2;

    void Awake()
    {
        Singleton<Client>.Instance.AutoBtnOpen += new Client.OnAutoBtnOpen(AutoBtnState);
    }
	// Use this for initialization
    void OnEnable()
    {
		if(!Client.VipMgr.Vip.CanAutoRide)
		{
			this.gameObject.SetActive(false);
			return;
		}

		UILabel label = m_AutoRideBtn.GetComponentInChildren<UILabel>();
		label.text = CDataMgr.GetText(EClientText.E_CT_3070);		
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
		isClick = !isClick;

		UILabel label = m_AutoRideBtn.GetComponentInChildren<UILabel>();
		if (isClick)
		{
			m_AutoRideTenBtn.enable = false;
			label.text = CDataMgr.GetText(EClientText.E_CT_3071);
			Send(functionName1);
		}
		else
		{
			Send(functionName2);	
		}
	}
	
	void Send(string functionName)
	{
		// Sends nothing while this component or its object is inactive, or when no method name is
		// set; a null target falls back to this object and stays set.
		if (!enabled || !gameObject.active || string.IsNullOrEmpty(functionName)) return;
		if(target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.RequireReceiver);
	}

    void AutoBtnState(bool isOpen)
    {
        if (!gameObject.active)
        {
            return;
        }
        m_AutoRideBtn.enable = isOpen;
        m_AutoRideTenBtn.enable = isOpen;
		isClick = false;
		UILabel label = m_AutoRideBtn.GetComponentInChildren<UILabel>();
		label.text = CDataMgr.GetText(EClientText.E_CT_3070);
    }

}

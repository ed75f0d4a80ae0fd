/*
 * Shows a small relive prompt whose optional countdown relives the player automatically. Display
 * sets the cost icon, the count text and the callback, then activates the object. While auto mode
 * is on, Update counts down m_iAutoReliveTime and UpdateTime refreshes the label. A relive,
 * whether from a click or from the countdown reaching zero, calls the handler with 1 and then
 * destroys the object.
 */
using UnityEngine;

public class UISmallRelive : MonoBehaviour
{
	public UILabel ReLiveText;
	public UILabel AutoReliveText;
	public	UILabel CountLabel;
	
	public UISprite		ReliveCoinSprite;
	public	delegate void OperateDHandler(int type);
	OperateDHandler m_OperateDhandler;
	
	bool m_bAutoRelive = false;
    /// <summary>
    /// Guards the countdown so the automatic relive fires at most once per Display.
    /// </summary>
    bool m_bAutoReliveCalled = false;
	float m_iAutoReliveTime = 5.0f;

    bool HasEnoughCoinToRelive
    {
        get 
        {
            // True when the player holds at least one of the item whose id is read from the game
            // config. When it is false, diamonds are shown as the cost instead.
            return ClientOperator.CheckItemIsEnough(CDataMgr.GameConfig.GetData<int>(55,WDB_GameConfig.Param),1,false,null);
        }
    }

	public void Update()
	{
		if (m_bAutoRelive && !m_bAutoReliveCalled)
		{
			m_iAutoReliveTime -= Time.deltaTime;
			UpdateTime ();
		}
	}
	
	public void Display(int totalCount,int count, OperateDHandler handler , bool auto)
	{
        if (HasEnoughCoinToRelive)
        {
            CountLabel.text = CDataMgr.GetText(EClientText.E_CT_40104);
            ReliveCoinSprite.spriteName = "ReliveCoin";
            ReliveCoinSprite.transform.localScale = new Vector3(45 ,45 , 1);
        }
        else
        {
            CountLabel.text = CDataMgr.GetText(EClientText.E_CT_40105);
            ReliveCoinSprite.spriteName = "diamond";
            ReliveCoinSprite.transform.localScale = new Vector3(23, 20, 1);
         
        }
		
        if (ReLiveText != null)
        {
            ReLiveText.text = CDataMgr.GetText(EClientText.E_CT_7044) + "(" + count.ToString() + "/" + totalCount.ToString() + ")";
        }
		m_OperateDhandler = handler;
		gameObject.SetActive(true);
		m_bAutoReliveCalled = false;
		// ChangeAuto runs only when the mode actually changes, so the label is shown or hidden
		// just on a switch.
		if(m_bAutoRelive != auto)
		{
			m_bAutoRelive = auto;
			ChangeAuto();
		}
		UpdateTime ();
	}
	
	void OnClick()
	{
		OnSendRelive();	
	}
	
	void ChangeAuto()
	{
		if(m_bAutoRelive)
		{		
			AutoReliveText.gameObject.SetActive(true);
		}
		else
		{
			AutoReliveText.gameObject.SetActive(false);
		}
	}
	
	void UpdateTime()
	{
		if(m_bAutoRelive)
		{
			// Clamping to exactly zero makes the equality check below hold. A frame that drives
			// the timer to -0.02 becomes 0, which shows "0" and triggers the relive.
			if( m_iAutoReliveTime <= 0.0f )
			{
				m_iAutoReliveTime = 0.0f;
			}
			
			// Ceil rounds the displayed seconds up, so 4.2 remaining shows "5".
			AutoReliveText.text = string.Format(CDataMgr.GetText(510),Mathf.Ceil(m_iAutoReliveTime).ToString());
			if(m_iAutoReliveTime == 0.0f && !m_bAutoReliveCalled)
			{
				m_bAutoReliveCalled	= true;		
				OnSendRelive();
			}
		}
	}
	
	void OnSendRelive()
	{
		if(m_OperateDhandler != null)
		{
			m_OperateDhandler(1);
		}
		DestroyAll();
	}
	
	void OnSendExit()
	{
		if(m_OperateDhandler != null)
		{
			// Code 0 reports exit; unlike OnSendRelive, this leaves the prompt alive.
			m_OperateDhandler(0);
		}
	}
	
	public void DestroyAll()
	{
		// Deactivates first so the prompt vanishes at once, since Destroy takes effect only at the
		// end of the frame.
		gameObject.SetActive(false);
		Object.Destroy( this.gameObject );
	}
}

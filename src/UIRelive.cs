/*
 * Drives the relive panel. Display resets both countdowns, picks the coin or diamond cost visuals,
 * stores the caller's handler and shows the panel. Update ticks both timers every frame, and
 * UpdateTime refreshes the auto-relive label and fires one relive when that countdown ends. The
 * relive and exit choices reach the caller only through the stored handler, as RELIVE or EXIT.
 */
using UnityEngine;

public class UIRelive : MonoBehaviour {

	public delegate void OperateDHandler(ELoseOperateType type);
	private OperateDHandler m_OperateDhandler = null;
    private bool m_bAutoRelive = false;
    private bool m_bAutoReliveCalled = false;
    public UILabel ReliveText1Label;
    public UILabel ReliveText2Label;
    public UISprite ReliveCoinImage;
    public UILabel AutoReliveText;
    /// <summary>
    /// Panel countdown in seconds, reset from CPlayerConfig.ReliveUITime in Display and clamped at
    /// 0 in UpdateTime.
    /// </summary>
    public float m_iTime = 30.0f;
    /// <summary>
    /// Auto-relive countdown, reset to 5 seconds by each Display.
    /// </summary>
    private float m_iAutoReliveTime = 5.0f;
    private int m_iShiftLeft = 110;

    private bool HasEnoughCoinToRelive
    {
        get {
            // True when at least one of the item whose id is the Param of GameConfig row 55 is
            // held. It is checked again at relive time, so it can differ from what Display showed.
            return ClientOperator.CheckItemIsEnough(CDataMgr.GameConfig.GetData<int>(55, WDB_GameConfig.Param), 1, false);
        }
    }
    
    // Update is called once per frame
    public void Update () {
		m_iTime -= Time.deltaTime;
        if (m_bAutoRelive)
        {
            m_iAutoReliveTime -= Time.deltaTime;
        }
        UpdateTime();
	}

    public void Display(OperateDHandler handler,bool auto)
    {
        m_iTime = CPlayerConfig.ReliveUITime;
        m_iAutoReliveTime = 5.0f;
        // MoveLabel shifts the widgets from their current positions, so it runs only when the mode
        // changes; calling it twice for one mode would move them twice.
        if (m_bAutoRelive != auto)
        {
            m_bAutoRelive = auto;  
            MoveLabel();
        }
        m_bAutoReliveCalled = false;
        UpdateTime();
        if (HasEnoughCoinToRelive)
        {
            ReliveText1Label.text = CDataMgr.GetText(EClientText.E_CT_40102);   
            ReliveCoinImage.spriteName = "ReliveCoin";
            ReliveCoinImage.transform.localScale = new Vector3(45, 45, 1);
        }
        else
        {
            
            ReliveText1Label.text = CDataMgr.GetText(EClientText.E_CT_40103);            
            ReliveCoinImage.spriteName = "diamond";
            ReliveCoinImage.transform.localScale = new Vector3(23, 20, 1); 
        }
        // The handler is stored after UpdateTime has already run. Because the countdown was just
        // reset to 5, that call cannot fire a relive.
        m_OperateDhandler = handler;
        gameObject.SetActive(true);
    }

    
    private void OnClickOk()
    {       
        OnSendRelive();
    }
    private void OnClickExit()
    {
        OnSendExit();
    }
    /// <summary>
    /// Enabling auto mode shifts the three widgets 110 units left and shows the auto label;
    /// disabling shifts them back by the same amount.
    /// </summary>
    private void MoveLabel() {
        if (m_bAutoRelive)
        {
            ReliveText1Label.transform.localPosition = new Vector3(ReliveText1Label.transform.localPosition.x - m_iShiftLeft, ReliveText1Label.transform.localPosition.y, ReliveText1Label.transform.localPosition.z);
            ReliveCoinImage.transform.localPosition = new Vector3(ReliveCoinImage.transform.localPosition.x - m_iShiftLeft, ReliveCoinImage.transform.localPosition.y, ReliveCoinImage.transform.localPosition.z);
            ReliveText2Label.transform.localPosition = new Vector3(ReliveText2Label.transform.localPosition.x - m_iShiftLeft, ReliveText2Label.transform.localPosition.y, ReliveText2Label.transform.localPosition.z);
            AutoReliveText.gameObject.SetActive(true);
        }
        else
        {
            ReliveText1Label.transform.localPosition = new Vector3(ReliveText1Label.transform.localPosition.x + m_iShiftLeft, ReliveText1Label.transform.localPosition.y, ReliveText1Label.transform.localPosition.z);
            ReliveCoinImage.transform.localPosition = new Vector3(ReliveCoinImage.transform.localPosition.x + m_iShiftLeft, ReliveCoinImage.transform.localPosition.y, ReliveCoinImage.transform.localPosition.z);
            ReliveText2Label.transform.localPosition = new Vector3(ReliveText2Label.transform.localPosition.x + m_iShiftLeft, ReliveText2Label.transform.localPosition.y, ReliveText2Label.transform.localPosition.z);
            AutoReliveText.gameObject.SetActive(false);
        }
    }

	public void UpdateTime(){
        if (m_bAutoRelive)
        {
           
            if (m_iAutoReliveTime <= 0)
            {
                m_iAutoReliveTime = 0;
            }
            // The label shows whole seconds rounded up, so 4.2 seconds remaining displays 5.
            AutoReliveText.text =  string.Format(CDataMgr.GetText(510), Mathf.Ceil(m_iAutoReliveTime).ToString());
            // Clamping to 0 makes this exact comparison reachable. The flag limits it to one
            // relive per Display, since the timer is still checked every frame.
            if (m_iAutoReliveTime == 0 && !m_bAutoReliveCalled)
            {
                m_bAutoReliveCalled = true;
                OnSendRelive();
            }
        }

		if (m_iTime < 0) {
			m_iTime = 0;
		}

	}
    public void OnLoseOperateHandler(ELoseOperateType type)
    {
        Debug.Log("OnLoseOperateHandler." + type);
        if (m_OperateDhandler != null){
            m_OperateDhandler(type);
        }
    }
	private void OnSendRelive(){
        // The diamond price comes from item 150009's Expend_2 and is used only when the relive
        // item is lacking. The diamond check calls SendRelive through the callback.
        int Price = CDataMgr.Item.GetData<int>(150009, CItemTableField.Expend_2); 
        if(HasEnoughCoinToRelive)
        {
            SendRelive();
        }else{
            ClientOperator.CheckBlueAndRedDiamond(Price, CDataMgr.GetText(7044), delegate()
            {
                SendRelive();
            });
        }
    }
    private void SendRelive()
    {        
        if (m_OperateDhandler != null)
            m_OperateDhandler(ELoseOperateType.RELIVE);
    }
	private void OnSendExit(){
		if (m_OperateDhandler != null)
			m_OperateDhandler(ELoseOperateType.EXIT);
	}
}

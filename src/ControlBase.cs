/*
 * A MonoBehaviour base that holds per-object state: a session ID, a send-message flag, a working
 * flag, a group type and model data. It also keeps cached references to the sprite animation,
 * sprite renderer and action control components. The SpriteAnimation and SpriteRender getters
 * fetch their component lazily on first use. The two visibility setters switch the renderer on or
 * off, and one of them also switches the whole GameObject. It also parses semicolon-separated
 * integer lists.
 */
using UnityEngine;
using EasyMotion2D;

public class ControlBase : MonoBehaviour {
	
	private char[] m_cSpilt = {';'};
	public long m_lSessionId = 0;				//会话ID
	protected bool mNeedSendMsg  = false;			// 当前是否需要发送消息
	protected bool m_bWorking = false; 
	protected SpriteAnimation m_sAnimation;
	protected SpriteRenderer m_sRender;
	protected ModelPlayer m_mData;
	protected ActionControl m_aActionControl;
	/// <summary>
	/// Start fills the component caches, but ActionControl has no lazy fallback, so it returns null
	/// until Start has run.
	/// </summary>
	public void Start(){
		m_sAnimation = GetComponent<SpriteAnimation>();
		m_sRender = GetComponent<SpriteRenderer>();
		m_aActionControl = GetComponent<ActionControl>();
	}


	public ActionControl ActionControl
	{
		get
		{
			return m_aActionControl;
		}
	}
	public int GroupType
	{
		get;
		set;
	}

	/// <summary>
	/// There is no getter. The setter shows or hides both the renderer and the GameObject, and
	/// raises alpha to 255 only when showing.
	/// </summary>
	public bool VisibleWithActiveSet
	{
		set
		{
			if (SpriteRender == null)
			{
				SpriteRender = GetComponent<SpriteRenderer>();
			}
			SpriteRender.visible = value;
			gameObject.SetActive(value);
			
			if (value)
			{
				SpriteRender.color.a = 255;
			}
		}
	}

	/// <summary>
	/// Unlike VisibleWithActiveSet, this leaves the GameObject's active state unchanged.
	/// </summary>
	public bool Visible
	{
		get
		{
			if (SpriteRender == null)
			{
				SpriteRender = GetComponent<SpriteRenderer>();
			}
			return SpriteRender.visible;
		}
		set
		{
			if (SpriteRender == null)
			{
				SpriteRender = GetComponent<SpriteRenderer>();
			}
			SpriteRender.visible = value ;

			if (value)
			{
				  SpriteRender.color.a = 255;
			}
		}
	}


	public ModelPlayer Data {
		get {
			return m_mData;
		}
		set {
			m_mData = value;
		}
	}
			

	
	public SpriteAnimation SpriteAnimation {
		get {
			if(m_sAnimation == null){
				m_sAnimation = GetComponent<SpriteAnimation>();
			}
			return m_sAnimation;
		}
	}
	public SpriteRenderer SpriteRender {
		get {
			if(m_sRender == null){
				m_sRender = GetComponent<SpriteRenderer>();
			}
			return m_sRender;
		}
		set {
			m_sRender = value;
		}
	}
	public bool NeedSendMsg {
		get {
			return mNeedSendMsg;
		}
		set {
			mNeedSendMsg = value;
		}
	}
	public long SessionId {
		get {
			return m_lSessionId;
		}
		set {
			m_lSessionId = value;
		}
	}
	public bool Working {
		
		get{
			return m_bWorking;
		}
		set
		{
			m_bWorking = value;
		}
	}
	
	/// <summary>
	/// "3;;7" gives [3,0,7]. An empty piece leaves 0 in its slot, so positions stay aligned with
	/// the input. A non-numeric piece makes int.Parse throw, and null input returns null.
	/// </summary>
	public int[] StrInts(string value){
		if(value != null){
	        string[] strArray = value.Split(m_cSpilt);
			if(strArray != null && strArray.Length > 0){
				int[] intArray = new int[strArray.Length];
				for (int i = 0; i < strArray.Length; i++) {
	                string strValue = strArray[i];
	                if (strValue != null && strValue != string.Empty)
	                {
						intArray[i] = int.Parse(strValue);
	                }
	            }
				return intArray;
			}
		}
		return null;
	}
	
	public int ActorType
	{
        get
        {
				// The result is -1 when no model data has been assigned.
				int actorType = -1;
				if ( m_mData != null )
				{
					actorType = m_mData.Type;
				}
                return actorType;
        }
	}
	

	
	//组类型
	void OnSetGroupType(int groupType)
	{
		GroupType = groupType;
	}
	

}

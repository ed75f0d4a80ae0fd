/*
 * Drives one roulette cell. SetData fills it only for its own grid position, and LightOn and
 * LightOff toggle its cursor. DisplayScale stores a direction and result, then plays a scale tween
 * whose finish callback sends them through Client. A click shows a tooltip built as XML from two
 * labels.
 */
using UnityEngine;
using net_protocol;


public class RouletteItemController : MonoBehaviour
{
	public int m_gridID ;
	public GameObject m_cursor;
	public UITexture m_logo;
	string m_tipsName;
	string m_tipsDes;
	int m_type;
	void OnEnable()
	{
		m_cursor.SetActive(false);
	}
	public void SetData(int itemID,string name, string des, int type,int pos)
	{
		// Each cell may be handed every item; only the cell whose m_gridID equals pos keeps the
		// data, and the others stay unchanged.
		if(pos == m_gridID)
		{
			m_tipsName = name;
			m_tipsDes = des;
			m_type = type;
			string icon = CDataMgr.Item.GetData<string>(itemID, CItemTableField.Icon);
			m_logo.material = Singleton<TextureMgr>.Instance.GetMaterial(icon, m_logo);
		}
		
	}
	
	public void LightOn()
	{
		m_cursor.SetActive(true);
	}
	
	public void StopGrid()
	{
		// Types 1 and 2 each show their own award message; any other type shows nothing.
		if(m_type == 2)
		{
              Client.DoRouletteAwardMessage(CDataMgr.GetText(EClientText.E_CT_3245));
		}
		if(m_type == 1)
		{
                 Client.DoRouletteAwardMessage(CDataMgr.GetText(EClientText.E_CT_3248));
		}
	}
	
	 int m_direction;
	 string m_result;
	public void DisplayScale(int direction, string result)
	{
		m_result = result;
		m_direction = direction;
		TweenScale tween = TweenScale.Begin(gameObject, 0.2f, new Vector3(1.2f, 1.2f, 1.2f));
		tween.method = UITweener.Method.EaseInOut;
		tween.style = UITweener.Style.PingPong;
		tween.eventReceiver = gameObject;
		// The finish callback is found by name on this gameObject, so this string must match
		// SendResult.
		tween.callWhenFinished = "SendResult";

	}
	
	void SendResult()
	{
		Client.DoRouletteResult(m_gridID, m_direction, m_result);
	}
	
	public void LightOff()
	{
		m_cursor.SetActive(false);
	}
	

	void OnClick()
	{
		string context = MakeXMLLable(Color.white, 24,m_tipsName);
		context += MakeXMLLable(Color.white, 20,m_tipsDes);
		Client.DoLoginAwardToolTips(MakeXMLLast(context),gameObject.transform.position,0);
	}
	
	/// <summary>
	/// 创建子Lable的XML片段
	/// </summary>
	/// <param name="fontSize">文字大小</param>
	/// <param name="content">文字内容</param>
	/// <returns>XML片段</returns> 
	private string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
	{
		// For example, white at size 24 gives font="24", r, g, b and a as 1.00, and Separator and
		// Compose as 0.
		return string.Format("<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f}\" g=\"{3:f}\" b=\"{4:f}\" a=\"{5:f}\" Separator=\"{6:d}\"  Compose=\"{7:d}\" />\n", fontSize, content, color.r, color.g, color.b, color.a, Separator, Compose);
	}
	
	/// <summary>
	/// 创建根节点
	/// </summary>
	/// <param name="nodes">XML节点字符串</param>
	/// <returns>整个的XML字符串</returns> 
	private string MakeXMLLast(string nodes)
	{
		return string.Format("<root>\n{0}</root>\n", nodes);
	}
}

/*
 * Lets the player enter a gift code, sends it to a web endpoint, and turns the server's reply into
 * an on-screen message. Start fills the labels and default icon from the first Compensate row
 * whose type column is 4. A click on the button runs SendCodePost, which keeps the button disabled
 * until a reply or error arrives. GiftTips handles the client's SerialCodeGain event: it clears
 * the input and uses BuildStrByAward to build the reward text and set iconName before it refreshes
 * the icon and shows a floating tip.
 */
using UnityEngine;
using System.Collections;

public class GiftCodeItemCell : MonoBehaviour {
	public UILabel m_title1;
	public UILabel m_title2;
	public UILabel m_Content1;
	public UILabel m_InputText;
	public UIImageButton m_ObtainBtn;
	
	public GameObject cellItem;
	
	/// <summary>
	/// Shared between Start, BuildStrByAward and GiftTips. If BuildStrByAward matches no reward
	/// type, it keeps its previous value, so the cell shows the last icon again.
	/// </summary>
	private string iconName;
	
	/// <summary>
	/// Subscribed in Awake and removed in OnDestroy, so the handler stays active while the object
	/// is disabled. Without the removal, the singleton would keep calling into a destroyed
	/// component.
	/// </summary>
	void Awake () {
		Singleton<Client>.Instance.SerialCodeGain += GiftTips;
	}
	
	void OnDestroy () {
		Singleton<Client>.Instance.SerialCodeGain -= GiftTips;
	}
	
	void Start()
	{
		// Rows are scanned in order and the loop stops at the first type-4 row. If there is none,
		// the labels keep their prefab text and iconName stays null.
		for (int i = 0; i < CDataMgr.Compensate.GetRecordCount(); i++)
		{
			var lineData = CDataMgr.Compensate.GetDataByNumber(i);
			int type = lineData.GetData<int>(1);
			
			if (type == 4)
			{
				m_title1.text = lineData.GetData<string>(2);
				m_Content1.text = lineData.GetData<string>(3);
				m_title2.text = lineData.GetData<string>(4);
				iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(7, 2);
	            
	            ItemCellImageData cell = cellItem.GetComponentInChildren<ItemCellImageData>();
	            cell.SetImageData(iconName);
				break;
			}
		}
	}
	
	/// <summary>
	/// Empty input is ignored. Disabling the button stops a second request from starting while the
	/// coroutine, started by name, is still waiting.
	/// </summary>
	void OnObtainBtn()
    {
		if (!string.IsNullOrEmpty(m_InputText.text))
        {
			StartCoroutine("SendCodePost");
			m_ObtainBtn.enable = false;
        }
    }
	
	IEnumerator SendCodePost()
	{
		string username = PlayerPrefs.GetString("arther_user");
		int    gameID = PlayerPrefs.GetInt("GameID");
		string activeCodeUrl = string.Empty;
		// Username and code are escaped so that characters such as spaces or '&' cannot break the
		// query string. The integer gameID goes into the third template slot unescaped.
		activeCodeUrl = string.Format(GameDefine.m_ActiveCodeURL, System.Uri.EscapeDataString(username), 
			                            System.Uri.EscapeDataString(m_InputText.text), gameID);
		WWW www = new WWW(activeCodeUrl);
		// Suspends the coroutine until the request finishes, whether it succeeds or fails.
		yield return www;
		
		// A transport error shows one generic message and skips reading the reply body.
		if (null != www.error)
		{
			Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3180), 0);
		}
		else
		{
			// Trim removes surrounding whitespace, so a reply such as "1\n" still matches "1".
			string resultText = www.text.Trim();
			if (resultText.Equals("1"))
			{
				// No tip is shown for success here; the reward tip comes later from GiftTips.
				CClientSendMessage.SendCompensationQuery();
			}
			else if (resultText.Equals("-105"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3079), 0);
			}
			else if (resultText.Equals("-106"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3080), 0);
			}
			else if (resultText.Equals("-107"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3081), 0);
			}
			else if (resultText.Equals("-108"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3082), 0);
			}
			else if (resultText.Equals("-109"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3083), 0);
			}
			else if (resultText.Equals("-110"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3084), 0);
			}
			else if (resultText.Equals("-111"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3085), 0);
			}
			else if (resultText.Equals("-112"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3086), 0);
			}
			else if (resultText.Equals("-113"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3087), 0);
			}
			else if (resultText.Equals("-114"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3088), 0);
			}
			else if(resultText.Equals("0"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8700), 0);
			}
			else if(resultText.Equals("-100"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8701), 0);
			}
			else if(resultText.Equals("-200"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8702), 0);
			}
			else if(resultText.Equals("-1414"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8703), 0);
			}
			else if(resultText.Equals("-1464"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8704), 0);
			}
			else if(resultText.Equals("-1465"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8705), 0);
			}
			else if(resultText.Equals("-1466"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8706), 0);
			}
			else if(resultText.Equals("-1481"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8707), 0);
			}
			else if(resultText.Equals("-1482"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8708), 0);
			}
			else if(resultText.Equals("-1505"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8709), 0);
			}
			else if(resultText.Equals("-2100"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8710), 0);
			}
			else if(resultText.Equals("-2103"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8711), 0);
			}
			else if(resultText.Equals("-11000"))
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(8712), 0);
			}
			else
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3179), 0);
			}
		}
		
		// Reached on every path after the request completes, so the button is always re-enabled
		// after a reply or error.
		m_ObtainBtn.enable = true;
	}
	
	void GiftTips(long giftId, string itemCode, int itemNum)
	{
        m_InputText.text = string.Empty;

		// Must run before SetImageData, because BuildStrByAward is what updates iconName for this
		// reward.
		string giftRewards = BuildStrByAward(itemCode, itemNum);

        ItemCellImageData cell = cellItem.GetComponentInChildren<ItemCellImageData>();
        cell.SetImageData(iconName);

		TextTip.Add("Prefab/UI/TextTip", this.gameObject, giftRewards, Color.green, Vector3.zero);
	}
	
	/// <summary>
	/// The code is split on '-': part 1 is the reward type and, for items only, part 2 is the item
	/// id. For example, if type maps to E_CARD_ITEM with id 1001 and number is 5, the result is
	/// that item's name plus " +5". With fewer than two parts or an unknown type, it returns an
	/// empty string. A non-numeric part makes Convert.ToInt32 throw, and an item code without a
	/// third part throws on data[2].
	/// </summary>
	public string BuildStrByAward(string code, int number)
    {
		string result = string.Empty;
		string[] data = code.Split('-');
		if (data.Length > 1)
		{
		    int type = System.Convert.ToInt32(data[1]);
		    switch (type)
		    {
		    case (int)REWARD.E_CARD_MONEY:
				// {1:d} prints the integer count as plain decimal, so 50 becomes "+50".
				result = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3003), number);
		        // Each reward type reads its icon from RewardTypeIcon with its own fixed first
		        // index.
		        iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(0, 2);
		        break;
		    case (int)REWARD.E_CARD_ARENA_MONEY:
		        result = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3004), number);
		        iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(1, 2);
		        break;
		    case (int)REWARD.E_CARD_ITEM:
		        string itemName = CDataMgr.Item.GetData<string>(System.Convert.ToInt32(data[2]), CItemTableField.ItemName);
		        result = string.Format("{0} +{1:d}", itemName, number);
                iconName = CDataMgr.Item.GetData<string>(System.Convert.ToInt32(data[2]), CItemTableField.Icon);
		        break;
		    case (int)REWARD.E_CARD_POWER:
		        result = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3005), number);
		        iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(2, 2);
		        break;
		    case (int)REWARD.E_CARD_TICKET:
		        result = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_4031), number);
		        iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(3, 2);
		        break;
		    case (int)REWARD.E_CARD_FRIENDSHIP:
		        result = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_7006), number);
		        iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(4, 2);
		        break;
		    case (int)REWARD.E_CARD_GUILD:
		        result = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_6005), number);
		        iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(5, 2);
		        break;
            case (int)REWARD.E_CARD_QIANGHUNSHANGJING:
                result = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_43), number);
                iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(6, 2);
                break;
            }
		}
        return result;
    }
	
}

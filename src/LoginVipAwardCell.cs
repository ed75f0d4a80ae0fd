/*
 * Builds a tooltip listing the franchise-table awards for the player's current VIP level when
 * clicked, and shows it at this object's position.
 */
using UnityEngine;

public class LoginVipAwardCell : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(object o)
	{
		WDBSheetLine line1 = CDataMgr.Franchise.GetData(Client.VipMgr.Vip.Level);
		int len = line1.m_Line.Length;
		string dsc = AwardUI.MakeXMLLable(Color.yellow, 24, CDataMgr.GetText(EClientText.E_CT_3063), 0, 0);

		// Columns from 2 on hold id, type and count triples, so a row of length 8 reads columns
		// 2–4 and 5–7. A null id ends the list, and a null count shows as 0.
		for(int i = 2;i < len;i+=3)
		{
			System.Object id = line1.GetData(i);

			if(id != null)
			{
				string type = line1.GetData<string>(i + 1);
				System.Object count = line1.GetData(i + 2);

				if(count != null)
				{
					dsc += AwardUI.GetXmlContent((int)id ,type , (int)count);
				}
				else
				{
					dsc += AwardUI.GetXmlContent((int)id ,type, 0);
				}
			}
			else
			{
				break;
			}
		}

		dsc = AwardUI.MakeXMLLast (dsc);

		Client.DoLoginAwardToolTips(dsc, gameObject.transform.position , 0);
	}
	
}

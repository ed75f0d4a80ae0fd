/*
 * Displays one constellation entry and reacts to its button. InitInfo copies id and level from the
 * given data and picks Active for level 0 or Up otherwise. It then fills the slider, icon, name,
 * description, cost and button text from Client.RuneMgr. OnGoBtn re-reads the entry's data by id,
 * then either opens a tips prefab when RuneMgr.IsTipsCell is set, or checks the cost and sends the
 * upgrade request. InitInfo has to run first, because OnGoBtn relies on the id and level it
 * stores.
 */
using UnityEngine;
using net_protocol;

public class ConstellationUpCell : MonoBehaviour
{
	public UITexture Texture_Icon;
	public UILabel Label_Name;
	public UILabel Label_Desc;
	public UILabel Label_Cost;
	public UILabel Label_Button; 
	public GameObject ButtonObj;
	public UISlider Slider_Pross;
	public UILabel Label_Pross;
	
	public int id;
	public int level;
	
	public EnumConstellationTypes CurrentType;
	
	GameObject prefab;
	PBConstellationLevel currentData;
	/// <summary>
	/// The prefab at this resource path is loaded on the first click and kept in the prefab field
	/// for later clicks.
	/// </summary>
	string path = "Prefab/UI/Constellation/ConstellationTipsCell";
	void OnGoBtn()
	{	
		if(Client.RuneMgr == null)
		{
			return;
		}

		if(prefab == null)
		{
			prefab = Resources.Load(path) as GameObject;
		}

		// The data is fetched again by id on every click rather than kept from InitInfo, so the
		// tips cell and the cost check see RuneMgr's current entry.
		currentData = Client.RuneMgr.GetSidPBdata(id);

		if(currentData == null)
		{
			Debug.Log("currentData == null");
			return;
		}
		ViewTipsCell();

	}

	void ViewTipsCell()
	{
		if(Client.RuneMgr.IsTipsCell)
		{	
			// The tips cell is added under this cell's great-grandparent, so the cell needs at
			// least three ancestors. It then receives the data and type and is placed at local z
			// -5.
			GameObject gameobj = NGUITools.AddChild(gameObject.transform.parent.parent.parent.gameObject , prefab);
			ConstellationTipsCell cell = gameobj.GetComponent<ConstellationTipsCell>();
			if(cell == null)
			{
				return;
			}
			cell.Init(currentData , CurrentType);
			cell.transform.localPosition = new Vector3(0,0,-5);
			cell.CurrData = currentData;

		}else {
			SetSendInfo();
		}
	}

	void SetSendInfo()
	{
		// Level 0 is checked against Client.ClientRole.coin and config entry 339, while higher
		// levels are checked against RuneStarPower and GetUpCost. Both paths send the same
		// SendConsUp(id), or show a notice when the amount is short.
		if(level == 0)
		{
			if(Client.ClientRole.coin >= CDataMgr.GameConfig.GetData<int>(339, WDB_GameConfig.Param))
			{
				CClientSendMessage.SendConsUp(id);
			}else{
				Client.DoTishiCentre(0, CDataMgr.GetText(5205), 2);
			}			
		}else{
			if(Client.RuneMgr.RuneStarPower >= Client.RuneMgr.GetUpCost(currentData)) 
			{	
				CClientSendMessage.SendConsUp(id);
			}else{
				Client.DoTishiCentre(0, CDataMgr.GetText(-201404), 2);
			}
		}
	}

	public void InitInfo(PBConstellationLevel data)
	{
		// The progress label is hidden on every init; SetSlider still writes its text.
		if(Label_Pross != null)
		{
			Label_Pross.gameObject.SetActive(false);
		}
		if(data == null)
		{
			Debug.Log("data == null");
			return;
		}
	
		id = data.id;
		level = data.level;
		
		CurrentType = GetCellType(level);

		SetSlider(id , level);
		SetIconName(data);
		SetDescCost(data);
		SetButton(data);
	}


	public EnumConstellationTypes GetCellType(int lv)
	{
		if(lv == 0)
		{
			return EnumConstellationTypes.Active;
		}
		return EnumConstellationTypes.Up;
	} 

	void SetSlider(int id , int level)
	{
		if(Client.RuneMgr == null)
		{
			return;
		}
		if(Slider_Pross != null )
		{
			// The slider value is level divided by GetSidNum(id) as a float, so level 3 of 10
			// gives 0.3.
			Slider_Pross.sliderValue = (level * 1.0f / Client.RuneMgr.GetSidNum(id));
		}
		if(Label_Pross != null)
		{
			Label_Pross.text = string.Format(CDataMgr.GetText(1004) , level , Client.RuneMgr.GetSidNum(id));
		}
	}

	void SetIconName(PBConstellationLevel data)
	{
		if(Client.RuneMgr == null)
		{
			return;
		}
		if(Texture_Icon != null)
		{
			Texture_Icon.material = Client.RuneMgr.GetStarTexture(data.id , Texture_Icon);
		}

		if(Label_Name != null)
		{
			Label_Name.text = Client.RuneMgr.GetName(data);
		}

	}

	void SetDescCost(PBConstellationLevel data)
	{

		if(Client.RuneMgr == null)
		{
			return;
		}
		if(Label_Desc != null)
		{		
			Label_Desc.text = Client.RuneMgr.GetDesc(data , false);
		}
		if(Label_Cost != null)
		{
			// A GetUpCost of -1 hides the cost label. Otherwise level 0 shows config value 339 and
			// higher levels show GetUpCost.
			if(Client.RuneMgr.GetUpCost(data) == -1)
			{
				Label_Cost.gameObject.SetActive(false);
			}else{
				if(data.level == 0)
				{
					Label_Cost.text = string.Format(CDataMgr.GetText(47668),CDataMgr.GameConfig.GetData<int>(339,WDB_GameConfig.Param));
				}else{
					Label_Cost.text = string.Format(CDataMgr.GetText(47669), Client.RuneMgr.GetUpCost(data));
				}				
				Label_Cost.gameObject.SetActive(true);
			}
		}
	}

	void SetButton(PBConstellationLevel data)
	{
		UIImageButton btn = ButtonObj.GetComponent<UIImageButton>();
		if(btn != null)
		{
			// The button is re-enabled first, so a disable from an earlier InitInfo does not carry
			// over.
			btn.enable = true;
		}
		Label_Button.text = CDataMgr.GetText(6081);
		// Level 0 uses text 8312. Above level 0, a cost of -1 switches to text 47670 and disables
		// the button; any other cost keeps the default text 6081.
		if(data.level == 0){
			Label_Button.text = CDataMgr.GetText(8312);
		}else{
			if(Client.RuneMgr.GetUpCost(data) == -1)
			{
				Label_Button.text = CDataMgr.GetText(47670);
				if(btn != null)
				{
					btn.enable = false;
				}
			}
		}
	}
}

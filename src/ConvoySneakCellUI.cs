/*
 * Icon for another convoying player on the main convoy view; setting Occupation loads the
 * profession's head image and fills star and name from Data. A click opens a ConvoySneakUI detail
 * panel next to it, passing the same data and owner.
 */
using UnityEngine;
using net_protocol;

public class ConvoySneakCellUI : MonoBehaviour {
	string path="NewUI/NewUIPrefabs/Convoys/ConvoySneakUI";
	
	public UITexture Texture_Icon;
	public ConvoyMainUI	Owner{get;set;}
	
	public PBConvoyPlayerAttr Data {get;set;}
	
	
	private int occup=0;
	
	public int Occupation{
		get{return occup;}
		// SetIcon reads Data for star and name, so Data must be assigned before Occupation or
		// those labels stay blank.
		set{occup = value; SetIcon(value);}
	}
	private GameObject prefab;
	
	public UILabel Label_Star;
	public UISprite Sprite_BG;
	public UILabel Label_Name;
	
	void SetIcon(int occupation){
		if (Texture_Icon != null) {
			WDBSheetLine sheetLine = CDataMgr.Players.GetData(Client.GetPlayerByProfession(occupation));
			if (sheetLine != null)
			{
				// set icon
				string iconName = sheetLine.GetData<string>(PlayerTableFiled.HeadImg);

				Texture_Icon.material = Singleton<TextureMgr>.Instance.GetMaterialPath (iconName, Texture_Icon,TextureMgr.TextureResizeType.ResizeBasedOnWidth);
				Texture_Icon.depth = 1;
			}
		}
		if(Label_Star!=null&&Data!=null){
			Label_Star.text=Data.star+"";
		}
		if(Label_Name!=null && Data != null){
			Label_Name.text = Data.role_name;
		}
	}
	
	void SneakClick(){
		if(Data!=null){
			// Clicks on a convoy whose time_up is zero or less are ignored.
			if(Data.time_up<=0){
				return ;
			}
			prefab=Resources.Load(path,typeof(GameObject)) as GameObject; 
			GameObject gb=NGUITools.AddChild(this.gameObject.transform.parent.gameObject,prefab);
			// The detail panel is added to this cell's parent at a fixed offset.
			gb.transform.localPosition=new Vector3(-135f,0,50);
			ConvoySneakUI convoySneakUI=gb.GetComponent<ConvoySneakUI>();
			if(convoySneakUI==null)
				return ;
			convoySneakUI.Data=Data;
			convoySneakUI.Owner=Owner;
		}
	}

}

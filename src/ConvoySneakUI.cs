/*
 * Detail popup for attacking another player's convoy. Setting Data fills the name, combat power,
 * star row and win description. The sneak button either offers to buy attempts when none remain or
 * asks the server to begin a sneak battle. While enabled it listens for sneaked-count updates,
 * stores the info in ConvoyMgr and rewrites the owner's count label.
 */
using UnityEngine;
using net_protocol;

public class ConvoySneakUI : MonoBehaviour {
	private PBConvoyPlayerAttr data;
	
	public UILabel Label_Name;
	public UILabel Label_Power;
	public UISprite[] Sprite_Star;
	public UISprite[] Sprite_StarGray;

	public UILabel Label_ConvoyTime;
	public UILabel Label_WinDesc;
	public UISprite Sprite_BG;

	private float currentTime;
	
	public ConvoyMainUI Owner{get;set;}
	
	public PBConvoyPlayerAttr Data{
		get{
			return this.data;
		}
		set{
			this.data=value;
			InitInfo(value);
		}
	}
	
	void InitInfo(PBConvoyPlayerAttr player){
		// Moves the background to x 135, keeping its y and z.
		this.Sprite_BG.transform.localPosition = new Vector3(135f, Sprite_BG.transform.localPosition.y, Sprite_BG.transform.localPosition.z);
		Label_Name.text=string.Format(CDataMgr.GetText(47491),player.role_name);
		Label_Power.text=string.Format(CDataMgr.GetText(47492),player.combat_power);
		// The first player.star sprites are lit and the rest are gray, so 3 stars out of 5 slots
		// show 3 lit and 2 gray; Sprite_StarGray must be at least as long as Sprite_Star.
		for(int i=0;i< Sprite_Star.Length;i++){
			if(i<player.star){
				Sprite_Star[i].gameObject.SetActive(true);
				Sprite_StarGray[i].gameObject.SetActive(false);
			}else{
				Sprite_Star[i].gameObject.SetActive(false);
				Sprite_StarGray[i].gameObject.SetActive(true);
			}
		}
		int quality = 0;
		quality = Client.ConvoyMgr.GetArmsConvoyRewardData(player.level,player.star,WDB_ArmsConvoyReward.WinNum_1);
		// The same value, reward times config 307 / 100, fills both placeholders.
		Label_WinDesc.text=string.Format(CDataMgr.GetText(47493),quality*CDataMgr.GameConfig.GetData<int>(307,WDB_GameConfig.Param)/100,quality*CDataMgr.GameConfig.GetData<int>(307,WDB_GameConfig.Param)/100);
	}

	/// <summary>
	/// Calls Client.Instance.Update every frame while the popup exists.
	/// </summary>
	void Update(){
		Client.Instance.Update();
	}
	
	/// <summary>
	/// Pads values below 10 with a leading zero, so 7 becomes "07".
	/// </summary>
	string TimeChange (int time)
	{
		string str = string.Empty;
		if(time < 10)
		{
			str = "0" + time.ToString();
		}
		else 
		{
			str = time.ToString();
		}
		return str;
	}

	void OnDropClick(){
		GameObject.Destroy(this.gameObject);
	}
	
	void OnSneakClick(){
		// Does nothing unless ConvoyMgr holds current convoy info.
		if(Client.ConvoyMgr!=null&&Client.ConvoyMgr.CurrentInfo!=null){
			if (Client.QueryDayCountByType(DayCountEnum.CONVOY_SNEAKCOUNT)<=0){
				// Same price rule as the revenge cell: config 302 plus config 303 for every three
				// attempts bought.
				int addSneakCount = Client.QueryDayCountByType(DayCountEnum.CONVOY_BUYSNEAKCOUNT);
				MessageBox box = new MessageBox();
				box.Show(string.Format(CDataMgr.GetText(47521),
				                       CDataMgr.GameConfig.GetData<int>(302,WDB_GameConfig.Param) 
				                       + CDataMgr.GameConfig.GetData<int>(303,WDB_GameConfig.Param) * (addSneakCount / 3)
				                       ,CDataMgr.GameConfig.GetData<int>(312,WDB_GameConfig.Param) - addSneakCount),this.gameObject,delegate 
				         {
					if(Client.ClientRole.coin >= CDataMgr.GameConfig.GetData<int>(302,WDB_GameConfig.Param) 
					   + CDataMgr.GameConfig.GetData<int>(303,WDB_GameConfig.Param) * (addSneakCount / 3))
					{
						CClientSendMessage.SendBuyConvoyCountMessage();
						return;
					}
					else
					{
						Client.DoTishiCentre(0,CDataMgr.GetText(5205),2);
						return;
					}
				});
			}else if(Data!=null){
				// sneak
				CClientSendMessage.SendConvoyBattleBegin(0,Data.role_id,0);
			}
		}
	}
	
	void OnEnable ()
	{
		Client.Instance.ConvoySneakedCount += new Client.OnConvoySneakedCount(SetSneakedCount);
	}
	void OnDisable ()
	{
		Client.Instance.ConvoySneakedCount -= new Client.OnConvoySneakedCount(SetSneakedCount);
	}
	/// <summary>
	/// Stores the new info first, because the owner's label reads define_times back from
	/// ConvoyMgr.CurrentInfo over the GameConfig 300 limit.
	/// </summary>
	public void SetSneakedCount(S2CConvoyInfo info)
	{
		if(Client.ConvoyMgr!=null){
			Client.ConvoyMgr.CurrentInfo=info;
		}
		if(Owner!=null){
			Owner.Label_SneakedCount.text = string.Format(CDataMgr.GetText(47517),Client.ConvoyMgr.CurrentInfo.define_times,
			                                              CDataMgr.GameConfig.GetData<int>(300,WDB_GameConfig.Param));
		}
	}
	
}

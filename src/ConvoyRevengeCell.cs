/*
 * One row of the convoy revenge list, filled from a battle result when Data is set. The button,
 * name and description depend on whether the local role was the defender or the attacker. A click
 * either offers to buy more sneak attempts when none remain or requests a revenge battle against
 * the attacker.
 */
using UnityEngine;
using net_protocol;

public class ConvoyRevengeCell : MonoBehaviour {
	private PBBattleResult data;
	public UILabel Label_Name;
	public UILabel Label_Desc;
	public UIImageButton Button_Revenge;
	public UILabel Label_Button;
	
	
	public PBBattleResult Data{
		get{
			return this.data;
		}
		set{
			this.data=value;
			InitInfo(value);
		}
	}
	
	/// <summary>
	/// The button is disabled once revenge has been taken. The description is the reward-table
	/// value times GameConfig 307 divided by 100 with integer division, so 200 with 15 gives 30; if
	/// the role is neither side, the labels stay unchanged.
	/// </summary>
	void InitInfo(PBBattleResult player){
		if(player==null)
			return;
		Button_Revenge.enable=!player.revenge;
		if(player.revenge){
			Label_Button.text=CDataMgr.GetText(47432);
		}else{
			Label_Button.text=CDataMgr.GetText(47431);
		}
		int quality=0;
		quality=Client.ConvoyMgr.GetArmsConvoyRewardData(player.defend_level,player.defend_star,WDB_ArmsConvoyReward.WinNum_1);
		if(player.defend_id == Client.ClientRole.role_id)
		{
			Label_Name.text = string.Format(CDataMgr.GetText(47528),player.attack_name);
			Label_Desc.text = string.Format(CDataMgr.GetText(47494),quality*CDataMgr.GameConfig.GetData<int>(307,WDB_GameConfig.Param)/100);
			Button_Revenge.gameObject.SetActive(true);
		}
		
		if(player.attack_id == Client.ClientRole.role_id)
		{
			Label_Name.text = string.Format(CDataMgr.GetText(47529),player.defend_name);
			Label_Desc.text = string.Format(CDataMgr.GetText(47495),quality*CDataMgr.GameConfig.GetData<int>(307,WDB_GameConfig.Param)/100);
			Button_Revenge.gameObject.SetActive(false);
		}
	}
	
	void OnRevengeClick(){

		// The buy price is config 302 plus config 303 for every three attempts already bought, so
		// a base of 50, a step of 10 and 7 bought gives 70; the second value is config 312 minus
		// the bought count. The callback checks coin against the same price before sending.
		if (Client.QueryDayCountByType(DayCountEnum.CONVOY_SNEAKCOUNT)<=0){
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
		}else if (Data != null && data.defend_id == Client.ClientRole.role_id) {
			// revenge
			CClientSendMessage.SendConvoyBattleBegin(1,Data.attack_id,data.result_id);
		}
	}
}

/*
 * Shows convoy results when Data is set. Role and mercenary experience are the reward-table value
 * for the role level and star plus extra_exp, the mercenary line is hidden when no mercenary is in
 * battle, and the sneaked line appears only for positive extra_exp. Confirming destroys the panel.
 */
using UnityEngine;
using net_protocol;

public class ConvoyRewardsUI : MonoBehaviour {
	S2CConvoyInfo data;

	public UILabel Label_RoleExp;
	public UILabel Label_MerExp;
	public UILabel Label_SneakedExp;
	
	public S2CConvoyInfo Data{
		get{
			return this.data;
		}
		set{
			this.data=value;
			InitData(value);
		}
	}
	
	void InitData(S2CConvoyInfo info){
		if(info==null)
			return ;
		int exp_1 = 0;
		exp_1 = Client.ConvoyMgr.GetArmsConvoyRewardData(
			Client.ClientRole.level, info.star,WDB_ArmsConvoyReward.WinNum_1);
		// A table value of 100 with extra_exp 20 shows 120.
		Label_RoleExp.text=string.Format(CDataMgr.GetText(47497),(exp_1 + info.extra_exp));
		// Without a MercenaryMgr, the mercenary label is left as it was.
		if(Client.MercenaryMgr!=null){
			if(Client.MercenaryMgr.CurBattleMercenary==null){
				Label_MerExp.gameObject.SetActive(false);
			}else{
				Label_MerExp.text=string.Format(CDataMgr.GetText(47498),(exp_1 + info.extra_exp));
				Label_MerExp.gameObject.SetActive(true);
			}
		}
		if(info.extra_exp<=0){
			Label_SneakedExp.text=string.Empty;
			Label_SneakedExp.gameObject.SetActive(false);
		}else{
			Label_SneakedExp.text=string.Format(CDataMgr.GetText(47499),(info.extra_exp));
			Label_SneakedExp.gameObject.SetActive(true);
		}
	}
	
	
	void OnSureClick(){
		GameObject.Destroy(this.gameObject);
	}
}

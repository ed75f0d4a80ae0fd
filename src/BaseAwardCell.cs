/*
 * Builds one arena reward cell. SetRank scans the ArenaAward table for rows whose type equals
 * mAwardType and whose rank span covers the given rank, and passes each matching row to
 * mAwardItem. The button helpers enable or disable mbtn and switch mlabel between two client
 * texts. Awake must run before SetRank, because it creates mAwardItem.
 */
using System;
using UnityEngine;

public class BaseAwardCell : MonoBehaviour {
	
	protected int mAwardType;
	protected UIImageButton mbtn;
	protected UILabel mlabel;
	protected WDBSheetLine mLine;
	public GameObject[] mItems;
	protected AwardItem mAwardItem;
	protected string mParticleName = "lingqu";
	
	public void Awake() {
		mAwardItem = new AwardItem ();
	}
	
	//设置排名
	public void SetRank(int rank)
	{
		//设置通用奖励以及普通奖励
		for (int i = 0; i < CDataMgr.ArenaAward.GetRecordCount(); i++) {					
			//查找是否类型匹配
			int awardType = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Type);			
			if (awardType == mAwardType)
			{
				int up = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Levelup);
				int down = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Leveldown);
				//跨度为比基线差的名次在down列为-1，设置为最大int
				if (down == -1){
					down = int.MaxValue;
				}

				//排名等级覆盖
				if (rank >= up && rank <= down)
				{
					int id = CDataMgr.ArenaAward.GetDataByNumber<int>(i, WDB_ArenaAward.Id);						
					mLine = CDataMgr.ArenaAward.GetData(id);
					mAwardItem.AddItem(mLine, mItems, 4, 3);
				}
			}
		}
	}

	public void ResetBtn(bool enable) {
		if (enable) {
			mbtn.enable = true;
			mlabel.text = CDataMgr.GetText(EClientText.E_CT_30062);
		} else {
			mbtn.enable = false;
			mlabel.text = CDataMgr.GetText(EClientText.E_CT_3029);
		}
	}
	
	//领取奖励后，设置提示，关闭按钮等
	protected void AddGetAwardTip(GameObject btnGO, string message)
	{
		// Does nothing when the cell is inactive, so a hidden cell shows no tip and its button
		// state is left unchanged.
		if (btnGO != null && gameObject.activeSelf)
		{
			mbtn.enable = false;
			mlabel.text = CDataMgr.GetText(EClientText.E_CT_3029);
			TextTip.Add("Prefab/UI/TextTip", btnGO, message, Color.green, Vector3.zero);				
		}
	}
	
	protected void ResetBtn(GameObject btnGO, int count, int num) {
		if (btnGO == null) {
			return;
		}
		mbtn.enable = false;
		mlabel.text = CDataMgr.GetText(EClientText.E_CT_3029);
		// The button ends up enabled only when count > 0 and num == 0. When count <= 0, the label
		// changes but the button stays disabled.
		if (count > 0) {
			if (num == 0) {
				mbtn.enable = true;
				mlabel.text = CDataMgr.GetText(EClientText.E_CT_30062);
			}
		} else {
			mlabel.text = CDataMgr.GetText(EClientText.E_CT_30062);
		}
	}
	
	protected void AddPariticleEffect()
	{
		GameObject particle = NGUITools.AddParticleByName(mParticleName, mbtn.gameObject);
		Vector3 oldPos = mbtn.gameObject.transform.position;
		// Uses the button's world x and y as the particle's local position and forces z to -50.
		particle.transform.localPosition = new Vector3(oldPos.x, oldPos.y, -50f);	
		
		// AutoDestroy is added by its type name and then marked as a particle.
		particle.AddComponent("AutoDestroy");
		particle.GetComponent<AutoDestroy>().isParticle = true;
	}	
}

/*
 * Shows one wing battle and its rewards. SetData stores the battle, fills the title and intro,
 * then rebuilds the reward items from the battle scene's item list. EnterScene sends the stored
 * battle id to the server, so it needs SetData to have run first.
 */
using UnityEngine;

public class WingBattleUI : MonoBehaviour {
	public GameObject ItemParent;
	public GameObject ItemPrefab;
	public UILabel Lbl_Title;
	public UILabel Lbl_Desc;
	public UILabel Lbl_SceneType;
	public UILabel Lbl_Tishi;
	public UILabel Lbl_SceneLevel;
	private St_WingMapBatt mCurMapBatt;
	public void SetData(St_WingMapBatt batt)
	{
		mCurMapBatt = batt;
		Lbl_Title.text = mCurMapBatt.Name;
		Lbl_Tishi.text = mCurMapBatt.Introduce;
		InitAwardItem();
	}
	void InitAwardItem ()
	{
		// Old items are removed first so repeated SetData calls do not stack rewards.
		NGUITools.RemoveChild(ItemParent.transform);
		GameScene scene = Client.BattleMgr.GetScene (mCurMapBatt.SceneId);
		if (scene != null) {
			// The text id is offset by gate type, so GateType 1 gives E_CT_7291 and 2 gives the
			// next entry.
			Lbl_SceneType.text = CDataMgr.GetText (EClientText.E_CT_7291 + (int)scene.GateType-1);
			Lbl_SceneLevel.text = CDataMgr.GameScene.GetData<int>(mCurMapBatt.SceneId, WDB_GameSceneField.UnLockLevel).ToString();
			for (int i=0; i<WDB_GameSceneField.MaxItemNum; i++) {
				AddItem (i, scene.Items [i]);
			}
		}
	}
	
	void AddItem (int index, int itemId)
	{
		// An id of -1 marks an empty slot. The index still counts, so later items keep their slot
		// positions.
		if (itemId == -1) {
			return;
		}
		GameObject item = ItemPrefab;
		GameObject itemobj = NGUITools.AddChild (ItemParent, item);
		itemobj.transform.localScale = Vector3.one;
		// Slots are spaced 65 apart from x = -260, so index 2 sits at -130.
		itemobj.transform.localPosition = new Vector3 (-260 + 65 * index, -105, 0);
		itemobj.GetComponent<ItemCellProto>().SetItemProto(itemId);
	}
	
	void EnterScene ()
	{
		net_protocol.PBInt pBInt = new net_protocol.PBInt ();
		pBInt.int_value = mCurMapBatt.BattId;
		Client.NetWork.SendNetMessage<net_protocol.PBInt> (NetOpcodes_C2SEnum.C2S_WING_ENTER_SCENE, pBInt);
	}

}

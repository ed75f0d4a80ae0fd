/*
 * Shows the relic currently being robbed and the candidate roles, and forwards the panel's button
 * actions. SetRoleInfo is the entry point: it first fills the relic and poker display through
 * SetRelicId and SetPokerNameOrIcon, then fills one PokerRobRoleInfoCell per role. The cost label
 * is refreshed on enable and on each stamina update from Client.Instance. The subscription is held
 * only while the object is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class PokerRobUIController : MonoBehaviour {

    public GameObject Target;
    public UISprite PokerIcon;
    public UISprite PokerNum;
    public UILabel PokerNameLbl;
    
    public UILabel RelicIndex;
    public UILabel RobCostLbl;
    public UILabel RemainLbl;
    public GameObject AddCountBtn;
    public UILabel TipsLabel;

    public GameObject RoleParent;
    /// <summary>
    /// A fixed pool of cells filled by position, so its length caps how many roles can appear.
    /// </summary>
    public PokerRobRoleInfoCell[] mRoleCells;

    /// <summary>
    /// Refreshes once before subscribing, so the label is correct even if no stamina update
    /// arrives. OnDisable removes the same handler, so a disabled panel is not updated.
    /// </summary>
    void OnEnable () {
        RefreshCostAndRemain(0);
        Client.Instance.StaminaUpdate += RefreshCostAndRemain;
    }


    void OnDisable() {
        Client.Instance.StaminaUpdate -= RefreshCostAndRemain;
    }

    void RefreshCostAndRemain(long value) {
        // The stamina value passed by the event is not read here; the label shows game config
        // entry 48.
        RobCostLbl.text = CDataMgr.GetGameConfigByIndex(48).ToString();
    }

    /// <summary>
    /// Sets the role info.
    /// </summary>
    /// <param name="roleInfoList">Role info list.</param>
    public void SetRoleInfo(List<net_protocol.PBSeizeRoleInfo> roleInfoList) {
        // The relic is shown before the list is checked, so it updates even when there are no
        // roles.
        SetRelicId(Client.PokerMgr.PokerRelicNowRob);
        if(roleInfoList == null || roleInfoList.Count == 0) {
            GameObjectOperator.SetGameObjectUnActive(RoleParent);
            GameObjectOperator.SetGameObjectActive(TipsLabel);
            return;
        }
        GameObjectOperator.SetGameObjectUnActive(TipsLabel);
        GameObjectOperator.SetGameObjectActive(RoleParent);
        // Example: with 5 cells and 3 roles, cells 0 to 2 are filled and cells 3 and 4 are hidden.
        // Roles beyond the cell count are not shown.
        for(int index = 0; index < mRoleCells.Length; index++) {
            if(index >= roleInfoList.Count) {
                GameObjectOperator.SetGameObjectUnActive(mRoleCells[index].gameObject);
                continue;
            }
            GameObjectOperator.SetGameObjectActive(mRoleCells[index].gameObject);
            mRoleCells[index].SetRoleCellInfo(roleInfoList[index]);
        }
    }

    void SetRelicId(int relicId) {
		// A negative id returns at once and leaves the previous relic display unchanged.
		if (relicId<0){
			return;
		}
        CItem cItem = new CItem(relicId,0);
        // The item's first parameter holds the poker id, and its third holds the amount shown in
        // RemainLbl.
        int pokerId = cItem.GetPara1();
        RemainLbl.text = ColorOperation.MakeGoldColor(cItem.GetPara3());
        PokerModel poker = new PokerModel(pokerId);
        SetPokerNameOrIcon(poker);
        // Takes the last character of the item name, so the name must not be empty.
        RelicIndex.text = cItem.GetName().Substring(cItem.GetName().Length - 1);
    }

    void SetPokerNameOrIcon(PokerModel pokerModel)
    {
        if (pokerModel == null)
        {
            return;
        }
        if (pokerModel.PokerType != 54 && pokerModel.PokerType != 53)  //角色或助手没有图片
        {
            GameObjectOperator.SetGameObjectActive(PokerIcon);
            GameObjectOperator.SetGameObjectActive(PokerNum);
            GameObjectOperator.SetGameObjectUnActive(PokerNameLbl);
            PokerIcon.spriteName = pokerModel.PokerSmallIcon;
            PokerNum.spriteName = pokerModel.PokerNumIcon;
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(PokerIcon);
            GameObjectOperator.SetGameObjectUnActive(PokerNum);
            GameObjectOperator.SetGameObjectActive(PokerNameLbl);
            PokerNameLbl.text = pokerModel.PokerName;
        }
    }

    void RefreshBtn() {
        CClientSendMessage.SendRelicRobQuery(Client.PokerMgr.PokerRelicNowRob);
    }

    void OnAddCountBtn() {
        ClientOperator.BuyStamina(true,false);
    }
    void OnClose() {
        if (Target != null) {
            // DontRequireReceiver lets the close go through silently when Target has no handler of
            // that name.
            Target.SendMessage("OnPokerRobUIClose", SendMessageOptions.DontRequireReceiver);
        }
    }
}

/*
 * Confirmation popup showing a configured cost; confirming sends a soul-open request for the
 * viewed mercenary slot, and either button destroys the popup.
 */
using UnityEngine;

public class SoulActiveConfirmTip : MonoBehaviour {
    public UILabel m_cost;

	// Use this for initialization
	void Start () {
        m_cost.text = CDataMgr.GetGameConfigByIndex(340) + "";
	}
	
	void OnConfirmBtn () {
        Debug.Log("Client.MercenaryMgr.ViewMercenarySlotId: " + Client.MercenaryMgr.ViewMercenarySlotId);
        CClientSendMessage.SendMercenarySoulOpen(Client.MercenaryMgr.ViewMercenarySlotId);
        DestroyImmediate(gameObject);
	}

    void OnCancleBtn()
    { 
        DestroyImmediate(gameObject);
    }
}

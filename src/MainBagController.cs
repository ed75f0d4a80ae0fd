/*
 * Hosts the main bag. The first enable creates a single bag from the prefab. While enabled, the
 * count label follows inventory changes. On destroy, an inventory rearrange request is sent if the
 * inventory reports that one is needed.
 */
using UnityEngine;

public class MainBagController : MonoBehaviour
{
	public GameObject m_BagPrefab;
	public UILabel m_CountRemainLbl;
	private GameObject m_BagObj;

	void OnDestroy()
	{
		OnRefreshBtn();
	}

	private void OnRefreshBtn()
	{
		if (Client.Inventory.NeedRearrange(BagUIController.UIBagEnum))
		{
			CClientSendMessage.SendInventoryRearrange(BagUIController.UIBagEnum);
		}
	}

	void OnEnable()
	{
		// The bag instance is added the first time this is enabled and reused on later
		// enables.
		if (m_BagObj == null)
		{
			GameObject bag = NGUITools.AddChild(gameObject, m_BagPrefab);
			bag.AddComponent<MainBag>();
			bag.transform.localPosition = new Vector3(0, 5, -1);
			m_BagObj = bag;
		}

		// Paired with the unsubscribe in OnDisable. The direct call afterwards fills the label
		// without waiting for the next change.
		Singleton<Client>.Instance.InventoryChange += SetCountLbl;
		SetCountLbl();
	}

	void OnDisable()
	{
		Singleton<Client>.Instance.InventoryChange -= SetCountLbl;
	}

	void SetCountLbl()
	{
		int curNum = 0;
		int maxNum = 0;

		Client.Inventory.GetMainBagSpace(out curNum, out maxNum);
		// A curNum of 23 with a maxNum of 40 displays as "23/40".
		m_CountRemainLbl.text = curNum + "/" + maxNum;
	}
}

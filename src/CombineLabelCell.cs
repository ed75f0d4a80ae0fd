/*
 * Fills two child labels with an item-combine entry's name and count string, redrawing when data
 * is set, on enable, and on each client inventory change while enabled.
 */
using UnityEngine;

public class CombineLabelCell : MonoBehaviour {

    private ItemCombineData mCombineData;

    public void SetCombineData(ItemCombineData combineData)
    {
        mCombineData = combineData;
        RefreshUI();
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.InventoryChange += RefreshUI;
        RefreshUI();
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.InventoryChange -= RefreshUI;
    }

    void RefreshUI()
    {
        if (mCombineData == null)
        {
            return;
        }
        // Child order decides the mapping: the first label found gets the name, the second the
        // count.
        Component[] labelComps = GameObjectOperator.GetComponentsInChildren<UILabel>(gameObject);
        (labelComps[0] as UILabel).text = new CItem(mCombineData.GetItemId(), 0).GetName();
        (labelComps[1] as UILabel).text = mCombineData.GetCountCanCombineStr();
    }
}

/*
 * Builds the assist shop list: for each row of the GangGvGAssistItem table it clones the item
 * template under the layout, registers the clone, and passes the row to the clone through
 * InitiateData. The layout is refreshed once after all rows are added.
 */
using UnityEngine;
public class AssistShopController : MonoBehaviour
{
    public UILineFlowLayout mAssistItemList;
    public GameObject mAssistItem;

    void Awake()
    {
        GameObject go = null;
        int count = CDataMgr.GangGvGAssistItem.GetRecordCount();
        // Cleared before adding so the layout holds only these clones.
        mAssistItemList.childrens.Clear();
        for (int i = 0; i < count ; i++)
        {
            go = NGUITools.AddChildNotLoseScale(mAssistItemList.gameObject, mAssistItem, null);
            GameObjectOperator.SetGameObjectActive(go);
            mAssistItemList.AddChild(go,false);

            WDBSheetLine lineData = CDataMgr.GangGvGAssistItem.GetDataByNumber(i);
            // DontRequireReceiver means a template without InitiateData is skipped silently.
            go.SendMessage("InitiateData", lineData, SendMessageOptions.DontRequireReceiver);
        }
        mAssistItemList.RefreshNow(false);
    }
    void Enable()
    {
        
    }
    void Update()
    {
        
    }
}

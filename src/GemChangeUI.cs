/*
 * Builds the gem change screen each time it is enabled. It instantiates the function page prefab
 * and a base bag prefab as children, adds a GemChangeBagController to the bag and moves the bag to
 * a fixed position. Disabling destroys both, so every enable starts with new instances.
 */
using UnityEngine;
/// <summary>
/// 宝石替换装备
/// </summary>
public class GemChangeUI : MonoBehaviour
{
    GameObject ResolveUIBag;
    GameObject LeftPage;
    string BaseBagePrefabPath = "NewBaseBags/BaseBag";
    string EquipResolveFunctionUIPath = "GemStone/GemChangeFunctionUI";
    Vector3 BagPostion = new Vector3(10.7f, 5.2f, -5.0f);

    void OnEnable()
    {
        InitLeftPage();
        InitBag();
    }

    void InitBag()
    {
        GameObject uiBase = (GameObject)Resources.Load(UIPrefabDummy.GetNewUIPrefabPath(BaseBagePrefabPath), typeof(GameObject));
        ResolveUIBag = NGUITools.AddChildNotLoseScale(this.gameObject, uiBase);
        // The controller is added to the new bag instance, not to the loaded prefab asset.
        ResolveUIBag.AddComponent<GemChangeBagController>();
        ResolveUIBag.transform.localPosition = BagPostion;
    }

    void InitLeftPage()
    {
        GameObject uiBase = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(EquipResolveFunctionUIPath), typeof(GameObject));
        LeftPage = NGUITools.AddChildNotLoseScale(this.gameObject, uiBase);
    }

    void OnDisable()
    {
        if (ResolveUIBag != null)
        {
            UnityEngine.Object.Destroy(ResolveUIBag);
        }
        if (LeftPage != null)
        {
            UnityEngine.Object.Destroy(LeftPage);
        }
    }
}

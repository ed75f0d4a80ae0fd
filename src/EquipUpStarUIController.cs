/*
 * Builds the up-star screen on each enable by instantiating the left function page and a base bag
 * as children of this GameObject. It attaches EquipUpStarBagController to the bag and destroys
 * both pages on disable.
 */
using UnityEngine;

/// <summary>
/// 装备升星系统主控制器
/// </summary>
public class EquipUpStarUIController : MonoBehaviour {

    private GameObject UpStarUIBag;//升星所用的背包
    private GameObject LeftPage;//升星左侧界面
    string BaseBagePrefabPath = "NewBaseBags/BaseBag";
    string EquipUpStarFunctionUIPath = "HeroEquipUI/EquipUpStarFunctionUI";
    void OnEnable()
    {
        InitLeftPage();
        InitBag();
    }

    Vector3 BagPostion = new Vector3(10.7f, 5.2f, -5f);
    private void InitBag()
    {
		// The bag prefab path goes through GetNewUIPrefabPath, while the left page uses
		// GetUIPrefabPath.
		Object bagobject = Resources.Load(UIPrefabDummy.GetNewUIPrefabPath(BaseBagePrefabPath), typeof(GameObject));
        UpStarUIBag = NGUITools.AddChildNotLoseScale(gameObject,bagobject as GameObject);
        UpStarUIBag.AddComponent<EquipUpStarBagController>();
        // Set after parenting, so the position is relative to this object.
        UpStarUIBag.transform.localPosition = BagPostion;
    }

    private void InitLeftPage()
    {
        Object leftobject =  Resources.Load(UIPrefabDummy.GetUIPrefabPath(EquipUpStarFunctionUIPath), typeof(GameObject));
        LeftPage = NGUITools.AddChildNotLoseScale(gameObject,leftobject as GameObject);
    }
	

    /// <summary>
    /// Without this, each enable would add another page and bag beside the old ones.
    /// </summary>
    void OnDisable()
    {
        if (UpStarUIBag != null)
        {
            GameObject.Destroy(UpStarUIBag);
        }
        if (LeftPage != null)
        {
            GameObject.Destroy(LeftPage);
        }
    }
}

/*
 * Builds the wash screen whenever enabled by instantiating the wash function page and a base bag
 * under this GameObject. It gives the bag an EquipWashBagController and a fixed local position. On
 * disable it destroys whichever of the two exist, so the next enable starts from fresh copies.
 */
using UnityEngine;

/// <summary>
/// 装备洗练系统主控制器
/// </summary>
public class EquipWashUIController : MonoBehaviour {

    private GameObject WashUIBag;//洗练所用的背包
    private GameObject LeftPage;//洗练左侧界面
    string BaseBagePrefabPath = "NewBaseBags/BaseBag";
    string EquipWashFunctionUIPath = "HeroEquipUI/EquipWashFunctionUI";
    void OnEnable()
    {
        InitLeftPage();
        InitBag();
    }

    /// <summary>
    /// Applied as a local position after the bag is parented here.
    /// </summary>
    Vector3 BagPostion = new Vector3(10.7f,5.2f, -5f);
    private void InitBag()
    {
        Object bagobject = Resources.Load(UIPrefabDummy.GetNewUIPrefabPath(BaseBagePrefabPath), typeof(GameObject));
        WashUIBag = NGUITools.AddChildNotLoseScale(gameObject,bagobject as GameObject);
        WashUIBag.AddComponent<EquipWashBagController>();
        WashUIBag.transform.localPosition = BagPostion;
    }

    private void InitLeftPage()
    {
        Object leftobject = Resources.Load(UIPrefabDummy.GetUIPrefabPath(EquipWashFunctionUIPath), typeof(GameObject));
        LeftPage = NGUITools.AddChildNotLoseScale(gameObject,leftobject as GameObject);
    }
	

    /// <summary>
    /// Null checks cover a disable before either page was created.
    /// </summary>
    void OnDisable()
    {
        if (WashUIBag != null)
        {
            GameObject.Destroy(WashUIBag);
        }
        if (LeftPage != null)
        {
            GameObject.Destroy(LeftPage);
        }
    }
}

/*
 * On each enable, builds the resolve screen from two prefabs: the function panel as the left page,
 * then a common bag given an EquipResolveBagController and placed at a fixed offset. On disable
 * both instances are destroyed, so every opening starts from fresh copies.
 */
using UnityEngine;

public class EquipResolveUIController : MonoBehaviour {
  GameObject ResolveUIBag;
  GameObject LeftPage;

  string BaseBagePrefabPath = "HeroCommon/CommonBag";
  string EquipResolveFunctionUIPath = "HeroEquipUI/EquipResolveFunctionUI";
  Vector3 BagPostion = new Vector3(49.5f, 110f, -5);


  void OnEnable() {
    InitLeftPage();
    InitBag();
  }

  void InitBag() {
    GameObject Prefab = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(BaseBagePrefabPath), typeof (GameObject));
    ResolveUIBag = NGUITools.AddChildNotLoseScale(gameObject, Prefab);
    ResolveUIBag.AddComponent<EquipResolveBagController>();
    ResolveUIBag.transform.localPosition = BagPostion;
  }

  void InitLeftPage() {
    GameObject Prefab = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(EquipResolveFunctionUIPath), typeof (GameObject));
    LeftPage = NGUITools.AddChildNotLoseScale(gameObject, Prefab);
  }

  void OnDisable() {
    if (ResolveUIBag != null) {
      Destroy(ResolveUIBag);
    }
    if (LeftPage != null) {
      Destroy(LeftPage);
    }
  }
}

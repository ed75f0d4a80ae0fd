/*
 * On each enable, builds the refactor screen from two prefabs: the function panel as the left
 * page, then a base bag given an EquipRefactorBagController and placed at a fixed offset. On
 * disable both instances are destroyed, so every opening starts from fresh copies.
 */
using UnityEngine;

public class EquipRefactorUIController : MonoBehaviour {
  GameObject RefactorUIBag;
  GameObject LeftPage;

  string BaseBagePrefabPath = "NewBaseBags/BaseBag";
  string EquipWashFunctionUIPath = "HeroEquipUI/EquipRefactorFunctionUI";
  Vector3 BagPostion = new Vector3(10.7f, 5.2f, -5);

  void OnEnable() {
    InitLeftPage();
    InitBag();

  }

  void InitBag() {
    // The bag prefab path resolves through GetNewUIPrefabPath, unlike the left page.
    GameObject Prefab = (GameObject)Resources.Load(UIPrefabDummy.GetNewUIPrefabPath(BaseBagePrefabPath), typeof (GameObject));
    RefactorUIBag = NGUITools.AddChildNotLoseScale(gameObject, Prefab);
    RefactorUIBag.AddComponent<EquipRefactorBagController>();
    RefactorUIBag.transform.localPosition = BagPostion;
  }

  void InitLeftPage() {
    GameObject Prefab = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(EquipWashFunctionUIPath), typeof (GameObject));
    LeftPage = NGUITools.AddChildNotLoseScale(gameObject, Prefab);
  }

  void OnDisable() {
    if (RefactorUIBag != null) {
      Destroy(RefactorUIBag);
    }
    if (LeftPage != null) {
      Destroy(LeftPage);
    }
  }
}

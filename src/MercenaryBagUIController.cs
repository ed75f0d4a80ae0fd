/*
 * Puts the base bag prefab under this object and attaches a MercenaryBagController to it.
 */
using System.Collections.Generic;

using UnityEngine;
public class MercenaryBagUIController : MonoBehaviour
{
    private string BaseBagePrefabPath = "NewBaseBags/BaseBag";
    public void AddBagPrefab(List<int> functionList, int bagID)
    {
        if (!string.IsNullOrEmpty(BaseBagePrefabPath))
        {
            GameObject child = NGUITools.AddChild(this.gameObject, Resources.Load(UIPrefabDummy.GetNewUIPrefabPath(BaseBagePrefabPath)) as GameObject);
            child.transform.localPosition = new Vector3(-238.8f, 68.1f, -4f);
            // These statics are shared by every MercenaryBagController, so each call overwrites
            // the settings before the new component reads them.
            MercenaryBagController.functionList = functionList;
            MercenaryBagController.bagID = bagID;
            MercenaryBagController h = child.AddComponent<MercenaryBagController>();
        }
    }
}

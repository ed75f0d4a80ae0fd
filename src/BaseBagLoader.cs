using UnityEngine;

/// <summary>
/// Puts the common bag (NewBaseBags/BaseBag) under this object when it is first shown, driven by
/// the bag controller a subclass names.
/// </summary>
public class BaseBagLoader : MonoBehaviour
{
    public string BagPrefabPath = "NewBaseBags/BaseBag";
    public Vector3 BagPosition = Vector3.zero;

    private GameObject mBag;

    protected virtual System.Type GetBagControllerComponentType()
    {
        return typeof(EquipBaseBagController);
    }

    void OnEnable()
    {
        if (mBag != null)
        {
            return;
        }
        GameObject prefab = Resources.Load(UIPrefabDummy.GetNewUIPrefabPath(BagPrefabPath), typeof(GameObject)) as GameObject;
        mBag = NGUITools.AddChildNotLoseScale(gameObject, prefab);
        mBag.AddComponent(GetBagControllerComponentType());
        mBag.transform.localPosition = BagPosition;
    }
}

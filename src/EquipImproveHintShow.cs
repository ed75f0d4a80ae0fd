using UnityEngine;

/// <summary>
/// Brings the better-equipment hint (Prefab/UI/EquipImproveHint and its EquipImproveHint) in under
/// this object for the piece Client.DoEquipImproveHint names.
/// </summary>
public class EquipImproveHintShow : MonoBehaviour
{
    void Awake()
    {
        Singleton<Client>.Instance.EquipImproveHint += OnEquipImproveHint;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.EquipImproveHint -= OnEquipImproveHint;
    }

    void OnEquipImproveHint(CEquipItem equip)
    {
        GameObject prefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath("EquipImproveHint"), typeof(GameObject)) as GameObject;
        NGUITools.AddChild(gameObject, prefab).GetComponent<EquipImproveHint>().SetEquipInfo(equip);
    }
}

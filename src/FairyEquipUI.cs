/*
 * Popup holding the info and combine panels for one equip slot; SetEuqipInfo opens it with the
 * info panel shown and the combine panel hidden. It destroys itself when a child forwards OnClose
 * or when any put-on event arrives while it is enabled, so equipping from the info panel closes
 * the popup.
 */
using UnityEngine;
using net_protocol;

public class FairyEquipUI : MonoBehaviour
{
    public FairyEquipInfoUI m_EquipInfoUI;
    public FairyEquipCombineUI m_EquipCombineUI;

    public void SetEuqipInfo(int euqipId,int pos,int fairyId)
    {
        GameObjectOperator.SetGameObjectActive(m_EquipInfoUI);
        GameObjectOperator.SetGameObjectUnActive(m_EquipCombineUI);
        m_EquipInfoUI.SetEquipId(euqipId, pos,fairyId);
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.FairyEquipPutOnEve += FairyEquipPutOnEve;
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.FairyEquipPutOnEve -= FairyEquipPutOnEve;
    }
    void OnClose()
    {
        Destroy(gameObject);
    }
    private void FairyEquipPutOnEve(PBFairyEquipPutOn equipPutOn)
    {
        if (gameObject != null)
        {
            Destroy(gameObject); 
        }
    }
   
}

/*
 * Position option in the call settings. OnEnable looks up the skill position of the fairy selected
 * there; the matching option gets a disabled collider and a grey label so it cannot be chosen
 * again, and the rest are enabled in white. The state is only rechecked when the cell is enabled.
 */
using UnityEngine;

public class FairyPosSelectCell : MonoBehaviour
{
    public int m_Pos;

    void OnEnable()
    {
        int currentPos = Singleton<Client>.Instance.FairyMgr.GetFairySkillPos(Singleton<Client>.Instance.FairyMgr.CallSettingSelectFairy.FairyId);
        BoxCollider clolider = GetComponent<BoxCollider>();
        if (currentPos == m_Pos)
        {
            clolider.enabled = false;
            GetComponentInChildren<UILabel>().color = Color.gray;
        }
        else
        {
            clolider.enabled = true;
            GetComponentInChildren<UILabel>().color = Color.white;
        }
    }
}

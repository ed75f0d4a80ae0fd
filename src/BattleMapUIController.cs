/*
 * Swaps UI state while this object is enabled. Enabling hides the award guide and turns off
 * auto-path display and level guide tips; disabling shows the guide again, activates m_Actives,
 * deactivates m_UnActives and turns guide tips back on.
 */
using UnityEngine;


public class BattleMapUIController : MonoBehaviour
{
    public GameObject[] m_Actives;
    public GameObject[] m_UnActives;
    public GameObject m_AwdGuide;

    void OnEnable()
    {
        if (m_AwdGuide != null) { m_AwdGuide.SetActive(false); }
        Client.DoShowAutoPath(false);
        Client.DoLevelGuideTips(false);

    }

    void OnDisable()
    {
        if (m_AwdGuide != null) { m_AwdGuide.SetActive(true); }
        // Null entries are skipped, but both arrays must be assigned.
        for (int i = 0; i < m_Actives.Length; i++)
        {
            if (null != m_Actives[i])
            {
                m_Actives[i].SetActive(true);
            }
        }

        for (int i = 0; i < m_UnActives.Length; i++)
        {
            if (null != m_UnActives[i])
            {
                m_UnActives[i].SetActive(false);
            }
        }
        print("BattleMapUIController ");
        Client.DoLevelGuideTips(true);
    }
}

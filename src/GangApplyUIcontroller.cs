/*
 * Shows the page each time it is enabled; OpenApplySetting opens the settings panel.
 */
using UnityEngine;

public class GangApplyUIcontroller : MonoBehaviour
{
    public GameObject page;
    public GameObject m_SettingPage;

    void OnEnable()
    {
        page.gameObject.SetActive(true);
    }

    void OpenApplySetting()
    {
        m_SettingPage.SetActive(true);
    }

}

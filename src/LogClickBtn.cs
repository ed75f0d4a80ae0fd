/*
 * Hides the log panel whenever this button is enabled and shows it when clicked.
 */
using UnityEngine;

public class LogClickBtn : MonoBehaviour {
    public GameObject m_Logs;
    void OnEnable()
    {
        m_Logs.SetActive(false);
    }
    void Start()
    {

    }
	void OnClick () {
        m_Logs.SetActive(true);
	}
}

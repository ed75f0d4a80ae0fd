/*
 * Switches a login window among its login, registration and disclaimer panels. Enabling the window
 * hides the login and disclaimer panels and resets the scrolling list. Closing while the
 * disclaimer is shown returns to the registration panel; otherwise the window destroys itself.
 */
using UnityEngine;
using System.IO;
public class LoginInputUI : MonoBehaviour {
	public GameObject m_LoginPage;
	public GameObject m_RegPage;
    public GameObject m_DisclaimerNode;
	public GameObject m_MoveList;
    public UILabel m_DiscLbl;
	// Use this for initialization
	void Awake () {
		
	}
	
	void OnEnable(){
		m_LoginPage.SetActive(false);
		m_MoveList.transform.localPosition = Vector3.zero;
        m_DisclaimerNode.SetActive(false);
	}
    
    private void DownloadDisclaimer()
    {
        if (File.Exists(Application.streamingAssetsPath + "/disclaimer.txt"))
        {
            StartCoroutine(ClientInitController.LoadDefineText("disclaimer", (text) =>
            {
                string gText = text;
                // Drops the first character of the loaded text before showing it.
                gText = gText.Remove(0, 1);
                m_DiscLbl.text = gText;

            }, ".txt"));
        }
    }

	public void ShowRegPage(){
		m_LoginPage.SetActive(false);
		m_RegPage.SetActive(true);
	}
	public void CloseRegPage(){
		m_LoginPage.SetActive(true);
		m_RegPage.SetActive(false);
	}
	/// <summary>
	/// With the disclaimer open, close acts as a back step rather than destroying the window.
	/// </summary>
	void OnClose(){
		
        if (m_DisclaimerNode.activeSelf)
        {
            m_DisclaimerNode.SetActive(false);
            m_RegPage.SetActive(true);
            return;
        }
        
		Destroy(gameObject);
	}
    void ShowDisclaimer()
    {
        m_DisclaimerNode.SetActive(true);
        m_MoveList.transform.localPosition = Vector3.zero;
        m_RegPage.SetActive(false);
        m_LoginPage.SetActive(false);
    }
}

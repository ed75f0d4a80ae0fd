using UnityEngine;

public class ChallengeConditionCell : MonoBehaviour
{
    public GameObject m_ok;
    public UILabel m_contentLabel;

    // Use this for initialization
    void Start()
    {
    
    }

    /// <summary>
    /// Shows the tick only when the condition is met.
    /// </summary>
    public void SetData(string descContent, bool isFinished)
    {
        //设置描述
        if(isFinished)
        {
            m_ok.SetActive(true);
        }
        else
        {
            m_ok.SetActive(false);
        }
        m_contentLabel.text = descContent;
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
}

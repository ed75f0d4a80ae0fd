using UnityEngine;

/// <summary>
/// The hero tower's lobby (scene PushTowerUIScene): its buttons queue for a match, leave the queue
/// and buy an attempt; the matching node shows while the server keeps the role queued, the count
/// label the attempts bought. The match found takes the role into the fight.
/// </summary>
public class PushTowerUIController : MonoBehaviour
{
    public GameObject m_Matching;
    public UILabel m_CountLabel;

    void Start()
    {
        m_Matching.SetActive(false);
        Client.Instance.PushTowerBeginMatch += OnBeginMatch;
        Client.Instance.PushTowerEndMatch += OnEndMatch;
        Client.Instance.OnPushCount += OnPushCount;
    }

    void OnDestroy()
    {
        Client.Instance.PushTowerBeginMatch -= OnBeginMatch;
        Client.Instance.PushTowerEndMatch -= OnEndMatch;
        Client.Instance.OnPushCount -= OnPushCount;
    }

    void OnMatchClick()
    {
        CClientSendMessage.SendPushTowerBeginMatch();
    }

    void OnCancelClick()
    {
        CClientSendMessage.SendPushTowerEndMatch();
    }

    void OnAddCountClick()
    {
        CClientSendMessage.SendPushAddCount();
    }

    void OnBeginMatch()
    {
        m_Matching.SetActive(true);
    }

    void OnEndMatch()
    {
        m_Matching.SetActive(false);
    }

    void OnPushCount(int count, int countId)
    {
        m_CountLabel.text = count.ToString();
    }
}

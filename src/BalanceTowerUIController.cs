using UnityEngine;

/// <summary>
/// The balance tower's lobby (scene BalanceTowerUIScene): its buttons queue for a match and leave
/// the queue; the matching node shows while the server keeps the role queued. The match found
/// takes the role into the fight.
/// </summary>
public class BalanceTowerUIController : MonoBehaviour
{
    public GameObject m_Matching;

    void Start()
    {
        m_Matching.SetActive(false);
        Client.Instance.BalanceTowerBeginMatch += OnBeginMatch;
        Client.Instance.BalanceTowerEndMatch += OnEndMatch;
    }

    void OnDestroy()
    {
        Client.Instance.BalanceTowerBeginMatch -= OnBeginMatch;
        Client.Instance.BalanceTowerEndMatch -= OnEndMatch;
    }

    void OnMatchClick()
    {
        CClientSendMessage.SendBalanceTowerBeginMatch();
    }

    void OnCancelClick()
    {
        CClientSendMessage.SendBalanceTowerEndMatch();
    }

    void OnBeginMatch()
    {
        m_Matching.SetActive(true);
    }

    void OnEndMatch()
    {
        m_Matching.SetActive(false);
    }
}
